// Stand-in for uniSWF (namespaces pumpkin.*, plus the global MovieClipOverlayCameraBehaviour): Flash-style
// display lists without SWF art. `new MovieClip("file.swf:symbol")` is a blank clip; a child looked up by a
// name that is not there is created blank on first lookup (missing art). Clips keep what is set; a playing clip
// advances one frame per engine frame and ENTER_FRAME is dispatched each frame through every stage (via
// Host.FrameHook). For the start: Stage.Describe() lists the visible clips, Stage.Tap(path) taps one and
// Stage.Drag(path, x, y) drags one.
using System;
using System.Collections.Generic;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;

namespace pumpkin { internal sealed class PumpkinNamespace { } }
namespace pumpkin.geom { internal sealed class GeomNamespace { } }
namespace pumpkin.tween { internal sealed class TweenNamespace { } }
namespace pumpkin.swf { internal sealed class SwfNamespace { } }

namespace pumpkin.events
{
	public class CEvent
	{
		public const string ENTER_FRAME = "enterFrame";
		public string type;
		/// <summary>The object whose listener is being called.</summary>
		public object currentTarget;
		public CEvent(string type) { this.type = type; }
	}

	public class MouseEvent : CEvent
	{
		public const string CLICK = "click";
		public const string MOUSE_DOWN = "mouseDown";
		public const string MOUSE_UP = "mouseUp";
		public const string MOUSE_LEAVE = "mouseLeave";
		public const string MOUSE_MOVE = "mouseMove";
		public MouseEvent(string type) : base(type) { }
	}

	public class EventDispatcher
	{
		public delegate void EventCallback(CEvent e);

		readonly Dictionary<string, List<EventCallback>> listeners = new Dictionary<string, List<EventCallback>>();

		public void addEventListener(string type, EventCallback listener)
		{
			if (listener == null) return;
			if (!listeners.TryGetValue(type, out var list)) listeners[type] = list = new List<EventCallback>();
			if (!list.Contains(listener)) list.Add(listener);
		}

		public void removeEventListener(string type, EventCallback listener)
		{
			if (listeners.TryGetValue(type, out var list)) list.Remove(listener);
		}

		public bool hasEventListener(string type) => listeners.TryGetValue(type, out var list) && list.Count > 0;

		/// <summary>Calls this object's listeners for e.type (a listener removed meanwhile is still called this time, as in Flash).</summary>
		public void dispatchEvent(CEvent e)
		{
			if (!listeners.TryGetValue(e.type, out var list) || list.Count == 0) return;
			e.currentTarget = this;
			foreach (var l in list.ToArray()) l(e);
		}
	}
}

namespace pumpkin.display
{
	public class DisplayObject : EventDispatcher
	{
		public string name;
		public float x, y;
		public float scaleX = 1f, scaleY = 1f;
		public float alpha = 1f;
		public bool visible = true;
		/// <summary>No art, so no size.</summary>
		public float width => 0f;
		public float height => 0f;
		public DisplayObjectContainer parent { get; internal set; }
		internal bool dragging;
		public void startDrag() { dragging = true; }
		public void stopDrag() { dragging = false; }

		/// <summary>The segment of this object in a clip path: its name, or the symbol after ':' in its uri.</summary>
		internal virtual string PathName => name ?? "";
	}

	public class DisplayObjectContainer : DisplayObject
	{
		internal readonly List<DisplayObject> children = new List<DisplayObject>();

		public int numChildren => children.Count;

		public DisplayObject addChild(DisplayObject child)
		{
			if (child == null) return null;
			child.parent?.children.Remove(child);
			children.Add(child);
			child.parent = this;
			return child;
		}

		public DisplayObject removeChild(DisplayObject child)
		{
			if (child != null && children.Remove(child)) child.parent = null;
			return child;
		}

		public DisplayObject getChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

		/// <summary>The first child of that name; when there is none (missing art) a blank one is created and added.
		/// The blank is a TextField, which is also a MovieClip, so callers may cast it either way.</summary>
		public DisplayObject getChildByName(string name)
		{
			foreach (var c in children) if (c.name == name) return c;
			return addChild(new TextField { name = name });
		}

		public T getChildByName<T>(string name) where T : DisplayObject => getChildByName(name) as T;
	}

	public class MovieClip : DisplayObjectContainer
	{
		public readonly string symbolUri;
		public int currentFrame { get; private set; } = 1;
		internal bool playing = true;
		public Rect clipRect;
		public Color colorTransform = Color.white;
		public bool mouseChildrenEnabled = true;

		public MovieClip(string symbolUri) { this.symbolUri = symbolUri; }

		public void gotoAndStop(int frame) { currentFrame = Math.Max(1, frame); playing = false; }
		public void gotoAndPlay(int frame) { currentFrame = Math.Max(1, frame); playing = true; }
		public void play() { playing = true; }
		public void stop() { playing = false; }
		internal void Advance() { if (playing) currentFrame++; }

		internal override string PathName
		{
			get
			{
				if (!string.IsNullOrEmpty(name) || symbolUri == null) return name ?? "";
				int i = symbolUri.LastIndexOf(':');
				return i >= 0 ? symbolUri.Substring(i + 1) : symbolUri;
			}
		}
	}

	public class Stage : DisplayObjectContainer
	{
		/// <summary>Every stage made (MovieClipOverlayCameraBehaviour removes its own on OnDestroy).</summary>
		public static readonly List<Stage> all = new List<Stage>();
		internal MovieClipOverlayCameraBehaviour owner;

		public Stage()
		{
			all.Add(this);
			Host.FrameHook -= OnFrame;   // exactly one subscription
			Host.FrameHook += OnFrame;
		}

		/// <summary>Stages that show: not owned, or owned by a live, enabled behaviour on an active object.
		/// Stages of destroyed owners are dropped from the list.</summary>
		static List<Stage> Live()
		{
			all.RemoveAll(s => s.owner is not null && !s.owner);
			return all.FindAll(s => s.owner is null || (s.owner.enabled && s.owner.gameObject.activeInHierarchy));
		}

		static void Collect(DisplayObjectContainer c, List<DisplayObject> into)
		{
			foreach (var ch in c.children)
			{
				into.Add(ch);
				if (ch is DisplayObjectContainer cc) Collect(cc, into);
			}
		}

		/// <summary>Once a frame: playing clips advance, then ENTER_FRAME goes to every object that listens.</summary>
		static void OnFrame()
		{
			var objs = new List<DisplayObject>();
			foreach (var s in Live()) { objs.Add(s); Collect(s, objs); }
			foreach (var o in objs) if (o is MovieClip mc) mc.Advance();
			foreach (var o in objs) if (o.hasEventListener(CEvent.ENTER_FRAME)) o.dispatchEvent(new CEvent(CEvent.ENTER_FRAME));
		}

		/// <summary>For the start: one line per visible clip, "path" or "path: text" for a text field with text.
		/// Hidden clips and everything under them are left out.</summary>
		public static List<string> Describe()
		{
			var lines = new List<string>();
			foreach (var s in Live()) DescribeInto(s, "", lines);
			return lines;
		}

		static void DescribeInto(DisplayObjectContainer c, string prefix, List<string> lines)
		{
			foreach (var ch in c.children)
			{
				if (!ch.visible) continue;
				string path = prefix + ch.PathName;
				lines.Add(ch is TextField tf && !string.IsNullOrEmpty(tf.text) ? path + ": " + tf.text : path);
				if (ch is DisplayObjectContainer cc) DescribeInto(cc, path + "/", lines);
			}
		}

		/// <summary>For the start: taps the visible clip at "a/b/c" (names from the stage down, topmost first,
		/// every stage searched; "name[N]" is the N-th visible child of that name, from the bottom, 0 first):
		/// MOUSE_DOWN, MOUSE_UP, CLICK, each bubbling up to the stage. False when not found.</summary>
		public static bool Tap(string path) => Press(path, null);

		/// <summary>For the start: as Tap, and a clip that started dragging on MOUSE_DOWN is dropped at (x, y)
		/// before MOUSE_UP.</summary>
		public static bool Drag(string path, float x, float y) => Press(path, new Vector2(x, y));

		static bool Press(string path, Vector2? to)
		{
			string[] segs = (path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
			if (segs.Length == 0) return false;
			var stages = Live();
			DisplayObject hit = null;
			for (int i = stages.Count - 1; i >= 0 && hit == null; i--) hit = Find(stages[i], segs, 0);
			if (hit == null) return false;
			foreach (var type in new[] { MouseEvent.MOUSE_DOWN, MouseEvent.MOUSE_UP, MouseEvent.CLICK })
			{
				if (type == MouseEvent.MOUSE_UP && to is Vector2 p && hit.dragging) { hit.x = p.x; hit.y = p.y; }
				var e = new MouseEvent(type);
				for (DisplayObject o = hit; o != null; o = o.parent) o.dispatchEvent(e);
			}
			return true;
		}

		static DisplayObject Find(DisplayObjectContainer c, string[] segs, int at)
		{
			string seg = segs[at];
			int nth = -1, b = seg.IndexOf('[');
			if (b > 0 && seg.EndsWith("]") && int.TryParse(seg.Substring(b + 1, seg.Length - b - 2), out nth)) seg = seg.Substring(0, b);
			else nth = -1;
			var found = c.children.FindAll(ch => ch.visible && ch.PathName == seg);
			if (nth >= 0) found = nth < found.Count ? new List<DisplayObject> { found[nth] } : new List<DisplayObject>();
			for (int i = found.Count - 1; i >= 0; i--)
			{
				var ch = found[i];
				if (at == segs.Length - 1) return ch;
				if (ch is DisplayObjectContainer cc)
				{
					var r = Find(cc, segs, at + 1);
					if (r != null) return r;
				}
			}
			return null;
		}
	}
}

namespace pumpkin.text
{
	/// <summary>A text field; it derives from MovieClip so that a blank child cast either way works.</summary>
	public class TextField : MovieClip
	{
		public string text = "";
		public TextField() : base(null) { }
	}
}

/// <summary>A camera behaviour that owns one uniSWF stage, made on first access.</summary>
public class MovieClipOverlayCameraBehaviour : MonoBehaviour
{
	Stage _stage;

	public Stage stage
	{
		get
		{
			if (_stage == null) _stage = new Stage { owner = this };
			return _stage;
		}
	}

	protected virtual void OnDestroy()
	{
		if (_stage != null) Stage.all.Remove(_stage);
	}
}
