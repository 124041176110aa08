// Stand-in for the touch-input plugin (InputTouches-style Gesture / DragInfo, global namespace): static events
// the game subscribes to. No touch screen here: Gesture.Swipe(dir) is the start's swipe, raising a press at the
// screen centre, one drag 100 px in that direction (Unity screen coordinates, y up) and the release; Gesture.Pinch(val) is
// the start's pinch.
using UnityEngine;

public class DragInfo
{
	public Vector2 pos;
	public Vector2 delta;
	public DragInfo(Vector2 pos, Vector2 delta) { this.pos = pos; this.delta = delta; }
}

public class Gesture
{
	public delegate void DownHandler(Vector2 pos);
	public delegate void UpHandler(Vector2 pos);
	public delegate void DraggingHandler(DragInfo dragInfo);
	public delegate void RotateHandler(float val);
	public delegate void PinchHandler(float val);

	public static event DownHandler onDownE;
	public static event DraggingHandler onDraggingE;
	public static event UpHandler onUpE;
	public static event RotateHandler onRotateE;
	public static event PinchHandler onPinchE;

	/// <summary>For the start: a swipe "up", "down", "left" or "right". False for any other direction.</summary>
	public static bool Swipe(string dir)
	{
		Vector2 d;
		switch (dir)
		{
			case "up": d = new Vector2(0f, 1f); break;
			case "down": d = new Vector2(0f, -1f); break;
			case "left": d = new Vector2(-1f, 0f); break;
			case "right": d = new Vector2(1f, 0f); break;
			default: return false;
		}
		Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Vector2 delta = d * 100f;
		Vector2 end = start + delta;
		onDownE?.Invoke(start);
		onDraggingE?.Invoke(new DragInfo(end, delta));
		onUpE?.Invoke(end);
		return true;
	}

	/// <summary>For the start: a pinch; a positive value spreads the fingers.</summary>
	public static void Pinch(float val) => onPinchE?.Invoke(val);
}
