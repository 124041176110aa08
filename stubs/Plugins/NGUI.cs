// Stand-in for NGUI (global namespace): widgets are MonoBehaviours that keep what is set (label text, sprite
// name, toggle and slider values, texture, text-list lines); grid, scroll view and panel calls change nothing
// else. UIEventListener holds the click handler; UIEventListener.Click(go) is the start's click. A tween
// finishes at once when played and then sends callWhenFinished to eventReceiver.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	/// <summary>No art: the sprite keeps its size.</summary>
	public void MakePixelPerfect() { }
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UITextList : MonoBehaviour
{
	/// <summary>Every text added, in order.</summary>
	public List<string> lines = new List<string>();
	public void Add(string text) { lines.Add(text); }
}

public class UIGrid : MonoBehaviour
{
	public bool repositionNow;
	/// <summary>No layout is computed; the request is only marked done.</summary>
	public void Reposition() { repositionNow = false; }
	void Update() { if (repositionNow) Reposition(); }
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() { }
	public void UpdateScrollbars(bool recalculateBounds) { }
}

public class UIPanel : MonoBehaviour
{
	public void Refresh() { }
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	/// <summary>The object's listener, added when it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		if (l == null) l = go.AddComponent<UIEventListener>();
		return l;
	}

	/// <summary>For the start: a click on go calls its onClick, if set. Returns whether one was called.</summary>
	public static bool Click(GameObject go)
	{
		UIEventListener l = go == null ? null : go.GetComponent<UIEventListener>();
		if (l == null || l.onClick == null) return false;
		l.onClick(go);
		return true;
	}
}

public class UITweener : MonoBehaviour
{
	public GameObject eventReceiver;
	public string callWhenFinished;

	/// <summary>Plays the tween; without animation it has finished at once.</summary>
	public void Play(bool forward)
	{
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished);
	}
}

public class TweenPosition : UITweener { }
