/// <summary>
/// Id-only callback. CmyInstButton.mh takes handlers of this type, such as btClick.
/// </summary>
public delegate void myHnd(int id);
