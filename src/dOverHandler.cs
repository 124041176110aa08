/// <summary>
/// Delegate type for callbacks that take a CobsBT and return nothing.
/// </summary>
public delegate void dOverHandler(CobsBT cb);
