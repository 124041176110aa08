// Stand-in for Unity's engine: MonoBehaviour (coroutines, Invoke) and the yield instructions (WaitForSeconds, Coroutine, AsyncOperation).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal object waitFor;       // what the routine yielded last
        internal int yieldFrame;
        internal double resumeAt;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        public bool isDone => done;
        /// <summary>
        /// In this stub progress is only ever 0 or 1; Unity's AsyncOperation.progress also reports
        /// values in between while the operation runs.
        /// </summary>
        public float progress => done ? 1f : 0f;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null, false);
        public Coroutine StartCoroutine(string methodName, object value) => StartCoroutine(methodName, value, true);

        Coroutine StartCoroutine(string methodName, object value, bool hasArg)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName, hasArg ? 1 : 0) ?? (hasArg ? Host.FindMethod(GetType(), methodName, 0) : null);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator e;
            try { e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException ex) { Host.LogException(ex.InnerException); return null; }
            return Host.StartCoroutine(this, e, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in Host.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true;
        }
        public void StopAllCoroutines()
        {
            foreach (var c in Host.coroutines) if (c.owner == this) c.done = true;
        }

        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Host.time + time, rate = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Host.time + time, rate = repeatRate });
        public void CancelInvoke() { foreach (var i in Host.invokes) if (i.owner == this) i.cancelled = true; }
        public void CancelInvoke(string methodName) { foreach (var i in Host.invokes) if (i.owner == this && i.method == methodName) i.cancelled = true; }
    }
}
