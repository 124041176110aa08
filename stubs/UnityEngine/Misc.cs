// Stand-in for Unity's engine: audio, legacy Animation, Animator, immediate-mode GUI (GUI, GUILayout, Event).
// Audio and animation keep what they are told (clip, playing flag, parameters); the GUI answers the start's clicks and slides
// and lists what each OnGUI pass draws.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AudioClip : Object { }
    public class AnimationClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>Stand-in extra: the clip last given to PlayOneShot.</summary>
        public AudioClip LastOneShot { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => LastOneShot = clip;
    }

    /// <summary>Legacy Animation: Play records the clip name (there are no clips to run, so it keeps "playing").</summary>
    public class Animation : Behaviour
    {
        public WrapMode wrapMode { get; set; }
        /// <summary>Stand-in extra: name of the clip last played (null before any Play).</summary>
        public string CurrentClip { get; private set; }
        public bool isPlaying => CurrentClip != null;
        public bool IsPlaying(string name) => CurrentClip == name;
        public bool Play(string animation) { CurrentClip = animation; return true; }
        public void Rewind() { }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash { get; internal set; }
    }

    /// <summary>Records parameters; with no controller the current state is the empty default (nameHash 0).</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, int> ints = new Dictionary<string, int>();
        internal override void OnCloned() { bools = new Dictionary<string, bool>(bools); ints = new Dictionary<string, int>(ints); }
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetInteger(string name, int value) => ints[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => default;
        /// <summary>CRC-32 of the UTF-8 name, as Unity hashes state and parameter names.</summary>
        public static int StringToHash(string name) => (int)Crc.Crc32(Encoding.UTF8.GetBytes(name ?? ""));
    }

    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8 }

    public class Event
    {
        static readonly Event repaint = new Event { type = EventType.Repaint };
        public EventType type { get; set; }
        /// <summary>A Repaint event during OnGUI, null outside it.</summary>
        public static Event current => Host.inGUI ? repaint : null;
    }

    /// <summary>A button returns true once, in the OnGUI pass after Host.ClickGui(its text); a toggle flips then; the first
    /// slider or scrollbar of the pass after Host.SlideGui takes that value. Each element drawn is listed in Host.GuiDrawn.</summary>
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        internal static bool Clicked(string text) => Host.inGUI && text != null && Host.guiNow.Remove(text);
        internal static T Drawn<T>(T result, string line)
        {
            if (Host.inGUI) Host.guiDrawn.Add(color.r == 1 && color.g == 1 && color.b == 1 ? line : line + " " + color);
            return result;
        }
        internal static float Slid(float value, float min, float max, string kind)
        {
            if (Host.inGUI && Host.slideNow is float v) { value = Mathf.Clamp(v, min, max); Host.slideNow = null; }
            return Drawn(value, kind + " " + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        public static bool Button(Rect position, string text) => Drawn(Clicked(text), "button " + text);
        public static bool Toggle(Rect position, bool value, string text)
        {
            bool v = Clicked(text) ? !value : value;
            return Drawn(v, "toggle " + (string.IsNullOrEmpty(text) ? "" : text + ": ") + (v ? "on" : "off"));
        }
        /// <summary>As in Unity, the value runs from leftValue to rightValue - size.</summary>
        public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue) => Slid(value, leftValue, rightValue - size, "scrollbar");
        public static string TextField(Rect position, string text) => Drawn(text, "text " + text);
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static bool Button(string text, params GUILayoutOption[] options) => GUI.Drawn(GUI.Clicked(text), "button " + text);
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) => GUI.Slid(value, leftValue, rightValue, "slider");
        public static void Label(string text, params GUILayoutOption[] options) => GUI.Drawn(0, "label " + text);
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
    }
}
