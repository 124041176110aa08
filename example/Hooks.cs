// The start: plays the part of Unity's scenes and player. This file is the player's hands on the plugins:
// the uniSWF tap and listing, the NGUI click and the touch-plugin swipe, each through the hook its stand-in
// offers for the start.
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	static class Hooks
	{
		/// <summary>uniSWF: MOUSE_DOWN, MOUSE_UP, CLICK on the visible clip at that path.</summary>
		public static bool Tap(string path) => pumpkin.display.Stage.Tap(path);

		/// <summary>uniSWF: MOUSE_DOWN, the clip that started dragging dropped at (x, y), MOUSE_UP, CLICK.</summary>
		public static bool Drag(string path, float x, float y) => pumpkin.display.Stage.Drag(path, x, y);

		/// <summary>uniSWF: one line per visible clip ("path" or "path: text").</summary>
		public static List<string> SwfLines() => pumpkin.display.Stage.Describe();

		/// <summary>NGUI: calls the object's UIEventListener.onClick.</summary>
		public static bool Click(GameObject go) => UIEventListener.Click(go);

		/// <summary>Touch plugin: press, drag and release in that direction.</summary>
		public static bool Swipe(string dir) => Gesture.Swipe(dir);

		/// <summary>Touch plugin: a pinch (positive: fingers spread).</summary>
		public static void Pinch(float val) => Gesture.Pinch(val);
	}
}
