// The start: plays the part of Unity's scenes and player. This file is the player's side: it reads
// commands (one a line) and turns them into frames, key presses, taps on uniSWF clips, clicks on NGUI
// objects, swipes, GUI clicks, collisions and triggers, and prints what `show` asks for.
// The game's own log goes to standard output through Debug.Log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The player's side. Commands (one a line):
	/// <c>step [N]</c> frames · <c>wait SECONDS</c> · <c>tap CLIP/PATH [X Y]</c> (uniSWF; "name[N]": the N-th clip of that name; X Y: the finger's screen position) ·
	/// <c>drag CLIP/PATH X Y</c> (uniSWF: press, drop the dragged clip at X Y, release) · <c>slide VALUE</c> (the first GUI slider or
	/// scrollbar of the next OnGUI pass, which is run) · <c>click OBJECT</c> (NGUI onClick of the
	/// active object by name or path) · <c>send OBJECT METHOD [ARG]</c> (SendMessage; ARG is the rest of the line, as the method's parameter takes it: a number or a string) · <c>type OBJECT [TEXT]</c> (into an NGUI input) ·
	/// <c>key KEYCODE</c> (pressed for the next frame, which is run) · <c>swipe up|down|left|right</c> · <c>gui LABEL</c> (clicked
	/// in the next OnGUI pass, which is run) · <c>collide TAG</c> / <c>trigger TAG</c> (the player and the nearest object of that tag
	/// ahead of it in z; both hear of it) · <c>show</c> · <c>quit</c>. Errors print one line "error: ..." and the run goes on.
	/// <c>show</c> prints "scene: NAME", one line per visible uniSWF clip ("path" or "path: text"), "gui ..." per element the last
	/// OnGUI pass drew ("gui button LABEL", "gui text TEXT", ...), then for active NGUI objects
	/// "label PATH: text", "sprite PATH: spriteName", "toggle PATH: on|off", and "alert: TEXT" while the alert view is up.
	/// </summary>
	public static class Start
	{
		/// <summary>
		/// Sets the nation, registers every scene builder and loads the first scene (null: the logo).
		/// Set the nation before anything touches GlobalData or Localized.Instance: GlobalData's static
		/// fields read Localized.Instance, which is built once, for the nation current at that moment.
		/// </summary>
		public static void Boot(Local nation, string firstScene = null)
		{
			Localized.currentNation = nation;
			Scenes.Register();
			Host.LoadScene(firstScene ?? GlobalData.SCENE_NAME_LOGO);
		}

		/// <summary>Reads commands until `quit`, the end of input, or the game quitting.</summary>
		public static void Run(TextReader input, TextWriter output)
		{
			string line;
			while (!Host.HasQuit && (line = input.ReadLine()) != null)
			{
				string cmd = line.Trim();
				if (cmd == "quit") break;
				string text = Command(cmd);
				if (text.Length > 0)
				{
					output.Write(text);
					output.Flush();
				}
			}
		}

		// The billing SDK's success answer and what it gives: the player cannot send these, purchases stay with the SDK.
		static readonly HashSet<string> PaidOnly = new HashSet<string> { "_PurchaseSuccess", "purchaseSuccess", "UstoreBuyBanana",
			"UstoreBuyCoin", "BuyBananaAtSigin", "BuyCoinAtSigin", "AddJuhuasuan", "UnlockAllRole", "UnlockOneRole",
			"BuyXinshoulibaoSuccess", "BuySuccess", "BuySuccessTofuhuo", "FufeiSuccess" };

		// A number as the player types it (a dot for decimals, whatever the machine's culture).
		static bool Num(string text, out float value) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

		/// <summary>ARG (the rest of the line) as the receiving method's one parameter takes it: a number where it wants one, else the string.</summary>
		static object Arg(GameObject go, string method, string arg)
		{
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
				if (mb.gameObject == go)
					foreach (var m in mb.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
						if (m.Name == method && m.GetParameters() is var ps && ps.Length == 1 && ps[0].ParameterType.IsPrimitive)
							return Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture);
			return arg;
		}

		/// <summary>Runs one command line and returns what it prints (empty for most commands).</summary>
		public static string Command(string line)
		{
			var o = new StringBuilder();
			line = (line ?? "").Trim();
			if (line.Length == 0 || line.StartsWith("#")) return "";
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			string verb = w[0];
			string rest = line.Substring(verb.Length).Trim();
			try
			{
				switch (verb)
				{
					case "step":
						{
							int n = 1;
							if (w.Length > 1 && !int.TryParse(w[1], out n)) return Err(o, "step: not a number: " + w[1]);
							Host.Step(n);
							break;
						}
					case "wait":
						{
							float s;
							if (w.Length < 2 || !Num(w[1], out s))
								return Err(o, "wait: needs SECONDS");
							Host.Wait(s);
							break;
						}
					case "tap":
						{
							if (rest.Length == 0) return Err(o, "tap: needs CLIP/PATH");
							float x, y;   // optional: where on the screen the finger is (Input.mousePosition)
							if (w.Length == 4 && Num(w[2], out x)
								&& Num(w[3], out y))
							{ Host.MousePosition = new Vector3(x, y, 0); rest = w[1]; }
							if (!Hooks.Tap(rest)) return Err(o, "tap: no clip at " + rest);
							break;
						}
					case "click":
						{
							if (rest.Length == 0) return Err(o, "click: needs OBJECT");
							GameObject go = Find(rest);
							if (go == null) return Err(o, "click: no active object " + rest);
							if (!Hooks.Click(go)) return Err(o, "click: " + rest + " has no onClick");
							break;
						}
					case "send":
						{
							string[] p = line.Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
							if (p.Length < 3) return Err(o, "send: needs OBJECT METHOD [ARG]");
							if (PaidOnly.Contains(p[2])) return Err(o, "send: " + p[2] + " answers a payment: only the billing SDK sends it");
							GameObject go = Find(p[1]);
							if (go == null) return Err(o, "send: no active object " + p[1]);
							if (p.Length > 3) go.SendMessage(p[2], Arg(go, p[2], p[3].Trim()));
							else go.SendMessage(p[2]);
							break;
						}
					case "type":
						{
							// NGUI's UIInput: what the player types lands in the input's label (its own, or child "Label").
							string[] p = line.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
							GameObject go = p.Length > 1 ? Find(p[1]) : null;
							UILabel l = go == null ? null : go.GetComponent<UILabel>() ?? go.transform.Find("Label")?.GetComponent<UILabel>();
							if (l == null) return Err(o, "type: needs an active input (a UILabel or one in child Label) and TEXT");
							l.text = p.Length > 2 ? p[2].Trim() : "";
							break;
						}
					case "key":
						{
							KeyCode key;
							if (w.Length < 2 || !Enum.TryParse<KeyCode>(w[1], true, out key)) return Err(o, "key: unknown key " + rest);
							Host.PressKey(key);
							Host.Step(1);
							break;
						}
					case "drag":
						{
							float x = 0, y = 0;
							if (w.Length < 4 || !Num(w[2], out x)
								|| !Num(w[3], out y))
								return Err(o, "drag: needs CLIP/PATH X Y");
							if (!Hooks.Drag(w[1], x, y)) return Err(o, "drag: no clip at " + w[1]);
							break;
						}
					case "slide":
						{
							float v;
							if (w.Length < 2 || !Num(w[1], out v))
								return Err(o, "slide: needs VALUE");
							Host.SlideGui(v);
							Host.Step(1);
							break;
						}
					case "swipe":
						if (w.Length < 2 || !Hooks.Swipe(w[1].ToLowerInvariant())) return Err(o, "swipe: up|down|left|right");
						break;
					case "pinch":
						{
							float v;
							if (w.Length < 2 || !Num(w[1], out v)) return Err(o, "pinch: needs VALUE");
							Hooks.Pinch(v);
							break;
						}
					case "gui":
						if (rest.Length == 0) return Err(o, "gui: needs LABEL");
						Host.ClickGui(rest);
						Host.Step(1);
						break;
					case "collide":
					case "trigger":
						{
							if (w.Length < 2) return Err(o, verb + ": needs TAG");
							GameObject player = Player();
							if (player == null) return Err(o, verb + ": no player (Cmain.myChar or an object tagged \"man\")");
							GameObject other = NearestAhead(player, w[1]);
							if (other == null) return Err(o, verb + ": no object tagged " + w[1] + " ahead of the player");
							// Both objects hear of it, as in Unity.
							if (verb == "collide") { Host.Collide(player, other); Host.Collide(other, player); }
							else { Host.Trigger(player, other); Host.Trigger(other, player); }
							break;
						}
					case "show":
						Show(o);
						break;
					default:
						return Err(o, "unknown command: " + verb);
				}
			}
			catch (Exception e)
			{
				return Err(o, verb + ": " + e.GetType().Name + ": " + e.Message);
			}
			return o.ToString();
		}

		static string Err(StringBuilder o, string text)
		{
			o.Append("error: ").Append(text).Append('\n');
			return o.ToString();
		}

		// ---------------------------------------------------------------- show

		static void Show(StringBuilder o)
		{
			o.Append("scene: ").Append(Host.CurrentScene).Append('\n');
			foreach (string s in Hooks.SwfLines()) o.Append(s).Append('\n');
			foreach (string s in Host.GuiDrawn) o.Append("gui ").Append(s).Append('\n');
			foreach (GameObject root in Host.Roots())
				ShowNgui(root.transform, root.name, o);
			string alert = AlertText();
			if (alert != null) o.Append("alert: ").Append(alert.Replace("\n", "\\n")).Append('\n');
		}

		static void ShowNgui(Transform t, string path, StringBuilder o)
		{
			if (!t.gameObject.activeSelf) return;
			UILabel label = t.GetComponent<UILabel>();
			if (label != null) o.Append("label ").Append(path).Append(": ").Append((label.text ?? "").Replace("\n", "\\n")).Append('\n');
			UISprite sprite = t.GetComponent<UISprite>();
			if (sprite != null) o.Append("sprite ").Append(path).Append(": ").Append(sprite.spriteName).Append('\n');
			UIToggle toggle = t.GetComponent<UIToggle>();
			if (toggle != null) o.Append("toggle ").Append(path).Append(": ").Append(toggle.value ? "on" : "off").Append('\n');
			for (int i = 0; i < t.childCount; i++)
			{
				Transform c = t.GetChild(i);
				ShowNgui(c, path + "/" + c.name, o);
			}
		}

		/// <summary>The shown AlertView's text: "UI Root"'s descendant Anchor_AlertView, when active.</summary>
		static string AlertText()
		{
			foreach (GameObject root in Host.Roots())
			{
				if (root.name != "UI Root" || !root.activeSelf) continue;
				Transform a = FindActive(root.transform, "Anchor_AlertView");
				if (a == null) continue;
				Transform lc = a.Find("label_contents");
				UILabel l = lc != null ? lc.GetComponent<UILabel>() : null;
				return l != null ? (l.text ?? "") : "";
			}
			return null;
		}

		static Transform FindActive(Transform t, string name)
		{
			if (!t.gameObject.activeSelf) return null;
			if (t.name == name) return t;
			for (int i = 0; i < t.childCount; i++)
			{
				Transform r = FindActive(t.GetChild(i), name);
				if (r != null) return r;
			}
			return null;
		}

		// ---------------------------------------------------------------- finding objects

		/// <summary>
		/// An active object (in an active hierarchy) by name, or by path "a/b/c" (the names of the object and
		/// its nearest ancestors; a leading '/' anchors it at a root). First match in tree order.
		/// </summary>
		public static GameObject Find(string nameOrPath)
		{
			bool anchored = nameOrPath.StartsWith("/");
			string[] parts = nameOrPath.Trim('/').Split('/');
			foreach (GameObject root in Host.Roots())
			{
				GameObject r = FindIn(root.transform, parts, anchored);
				if (r != null) return r;
			}
			return null;
		}

		static GameObject FindIn(Transform t, string[] parts, bool anchored)
		{
			if (!t.gameObject.activeSelf) return null;
			if (t.name == parts[parts.Length - 1] && PathMatches(t, parts, anchored)) return t.gameObject;
			for (int i = 0; i < t.childCount; i++)
			{
				GameObject r = FindIn(t.GetChild(i), parts, anchored);
				if (r != null) return r;
			}
			return null;
		}

		static bool PathMatches(Transform t, string[] parts, bool anchored)
		{
			Transform cur = t;
			for (int i = parts.Length - 1; i >= 0; i--)
			{
				if (cur == null || cur.name != parts[i]) return false;
				cur = cur.parent;
			}
			return !anchored || cur == null;
		}

		static IEnumerable<Transform> All(Transform t)
		{
			if (!t.gameObject.activeSelf) yield break;
			yield return t;
			for (int i = 0; i < t.childCount; i++)
				foreach (Transform c in All(t.GetChild(i))) yield return c;
		}

		/// <summary>The player: the game's Cmain.myChar, else the active object tagged "man".</summary>
		public static GameObject Player()
		{
			if (Cmain._instance != null && Cmain._instance.myChar != null) return Cmain._instance.myChar.gameObject;
			foreach (GameObject root in Host.Roots())
				foreach (Transform t in All(root.transform))
					if (t.gameObject.tag == "man") return t.gameObject;
			return null;
		}

		/// <summary>The active object of that tag nearest ahead of the player in z (not behind it).</summary>
		public static GameObject NearestAhead(GameObject player, string tag)
		{
			float pz = player.transform.position.z;
			GameObject best = null;
			float bestDz = float.MaxValue;
			foreach (GameObject root in Host.Roots())
				foreach (Transform t in All(root.transform))
				{
					if (t.gameObject == player || t.gameObject.tag != tag) continue;
					float dz = t.position.z - pz;
					if (dz >= 0 && dz < bestDz) { bestDz = dz; best = t.gameObject; }
				}
			return best;
		}
	}
}
