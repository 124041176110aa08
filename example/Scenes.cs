// The start: plays the part of Unity's scenes and player. This file registers a builder for every scene
// and holds the small helpers the builders share (objects, NGUI message buttons, prefabs, blank art,
// the main camera and the alert view that every scene carries).
//
// A builder creates what the scene file held and nothing more: the game's MonoBehaviours on objects named
// as the code looks them up, their public references wired, prefabs as inactive templates, blank art.
// Engine rule to keep in mind: AddComponent on an active object runs Awake and OnEnable at once; on an
// inactive object they wait until it is activated; Start runs before the first Update, in order of addition.
using System;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>Registers a builder for every scene the start knows. Tests call the same (after setting
		/// Localized.currentNation: this reads GlobalData, whose static fields build Localized.Instance).</summary>
		public static void Register()
		{
			Host.RegisterScene(GlobalData.SCENE_NAME_LOGO, Logo);
			Host.RegisterScene(GlobalData.SCENE_NAME_TITLE, Title);
			Host.RegisterScene("charStore", CharStore);
			Host.RegisterScene("mapTool2", MapTool2);
			Host.RegisterScene("ctest", Ctest);
			Host.RegisterScene("demo", Demo);
			Host.RegisterScene(GameScene, Game);
		}

		// ---------------------------------------------------------------- helpers

		/// <summary>A new object under parent (or a root), inactive when asked.</summary>
		static GameObject Obj(string name, GameObject parent = null, bool active = true)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			if (!active) go.SetActive(false);
			return go;
		}

		/// <summary>
		/// An NGUI button that the scene wires by message (UIButtonMessage in Unity): a click sends
		/// <paramref name="method"/> to the target's object.
		/// </summary>
		static GameObject Button(string name, GameObject parent, Component target, string method)
		{
			GameObject b = Plain(name, parent);
			UIEventListener.Get(b).onClick = g => target.gameObject.SendMessage(method);
			return b;
		}

		/// <summary>An NGUI toggle wired by message: a click flips UIToggle.value (as NGUI's UIToggle does)
		/// and sends <paramref name="method"/> to the target's object.</summary>
		static GameObject Toggle(string name, GameObject parent, Component target, string method)
		{
			GameObject b = Plain(name, parent);
			UIToggle toggle = b.AddComponent<UIToggle>();
			UIEventListener.Get(b).onClick = g => { toggle.value = !toggle.value; target.gameObject.SendMessage(method); };
			return b;
		}

		/// <summary>
		/// A plain NGUI button whose click the game's own code wires (UIEventListener in Start). Its art is a
		/// blank UISprite named after the button, so `show` lists the buttons on screen.
		/// </summary>
		static GameObject Plain(string name, GameObject parent, bool active = true)
		{
			GameObject b = Obj(name, parent, active);
			b.AddComponent<UISprite>().spriteName = name;
			return b;
		}

		static UILabel Label(string name, GameObject parent, string text = "")
		{
			UILabel l = Obj(name, parent).AddComponent<UILabel>();
			l.text = text;
			return l;
		}

		static UISprite Sprite(string name, GameObject parent, string spriteName, bool active = true)
		{
			UISprite s = Obj(name, parent, active).AddComponent<UISprite>();
			s.spriteName = spriteName;
			return s;
		}

		/// <summary>
		/// The main camera: Camera.main, with the AudioSource and CglobalSound that every uniSWF button
		/// plays its click through (CmyInstButton → Camera.main.GetComponent("CglobalSound").playButton()).
		/// </summary>
		static GameObject MainCamera()
		{
			GameObject cam = Obj("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<AudioSource>();
			cam.AddComponent<CglobalSound>().snd_button = Art.Clip("snd_button");
			return cam;
		}

		/// <summary>
		/// "UI Root" (NGUI) with its "Anchor_AlertView" (inactive until an alert shows it): AlertView, the
		/// direct child "label_contents", the OK button and the cancel button "button_close" (hidden by
		/// AlertView for styles without a cancel).
		/// </summary>
		static GameObject UIRoot()
		{
			GameObject root = Obj("UI Root");
			GameObject anchor = Obj("Anchor_AlertView", root, false);
			AlertView alert = anchor.AddComponent<AlertView>();
			Label("label_contents", anchor);
			Button("button_ok", anchor, alert, "alertViewOKBtnPressed");
			Button("button_close", anchor, alert, "alertViewCancelBtnPressed");
			return root;
		}
	}

	/// <summary>Blank placeholders for the art the scenes reference (there is no art here).</summary>
	public static class Art
	{
		public static AudioClip Clip(string name)
		{
			var c = new AudioClip();
			c.name = name;
			return c;
		}

		public static Material Material(string name)
		{
			var m = new Material((Shader)null);
			m.name = name;
			return m;
		}

		public static TextAsset Text(string name, string text)
		{
			var t = new TextAsset(text);
			t.name = name;
			return t;
		}
	}
}
