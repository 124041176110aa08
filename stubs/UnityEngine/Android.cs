// Stand-in for Unity's engine: the Android Java bridge (AndroidJavaObject / AndroidJavaClass) and the Java side it
// reaches here — the device activity (com.unity3d.player.UnityPlayer.currentActivity) and the China billing SDK.
// Java answers the game as UnitySendMessage does: on the next frame, to a GameObject by name (Host.SendMessageByName).
using System;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        const string UnityPlayer = "com.unity3d.player.UnityPlayer";
        readonly string className;
        readonly Func<object> target;   // resolved at each call, so a replaced AndroidBridge.Billing is seen at once

        internal AndroidJavaObject(string className, Func<object> target) { this.className = className; this.target = target; }

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);
        public ReturnType Call<ReturnType>(string methodName, params object[] args) => As<ReturnType>(Invoke(methodName, args));

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            if (className != UnityPlayer && methodName == "instance" && args.Length == 0)
                return As<ReturnType>(new AndroidJavaObject(className, () => AndroidBridge.Billing));
            throw new Exception("java.lang.NoSuchMethodError: no static method " + methodName + " in class " + className);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (className == UnityPlayer && fieldName == "currentActivity")
                return As<FieldType>(new AndroidJavaObject("android.app.Activity", () => AndroidBridge.Device));
            throw new Exception("java.lang.NoSuchFieldError: no static field " + fieldName + " in class " + className);
        }

        public void Dispose() { }

        object Invoke(string methodName, object[] args)
        {
            object t = target?.Invoke();
            args ??= Array.Empty<object>();
            MethodInfo m = null;
            if (t != null)
                foreach (var mi in t.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                    if (mi.Name == methodName && mi.GetParameters().Length == args.Length) { m = mi; break; }
            if (m == null) throw new Exception("java.lang.NoSuchMethodError: no method " + methodName + " in class " + className);
            try { return m.Invoke(t, args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        static T As<T>(object v)
        {
            if (v == null) return default;
            if (v is T t) return t;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(v.GetType().Name, () => v);
            return (T)Convert.ChangeType(v, typeof(T));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, null) { }
    }

    public static class AndroidBridge
    {
        public const string AppVersion = "1.0.0";
        /// <summary>The China billing SDK in use (unpaid). Only tests replace it, with a subclass that pays.</summary>
        public static ChinaBilling Billing { get; set; } = new ChinaBilling();
        /// <summary>The device (UnityPlayer.currentActivity).</summary>
        public static AndroidDevice Device { get; } = new AndroidDevice();
    }

    /// <summary>The game's Android activity. The push flag is kept in &lt;DataPath&gt;/android_push ("True" by default).</summary>
    public class AndroidDevice
    {
        const string Receiver = "AndroidAPIManager";
        static string PushFile => Path.Combine(Application.persistentDataPath, "android_push");

        public void getDeviceTokenWithVersion() =>
            Host.SendMessageByName(Receiver, "setDeviceTokenWithVersion", SystemInfo.deviceUniqueIdentifier + "&" + AndroidBridge.AppVersion);
        public void getPushInfo() =>
            Host.SendMessageByName(Receiver, "setPushInfo", File.Exists(PushFile) ? File.ReadAllText(PushFile).Trim() : "True");
        public void setPushRegister(string registered) =>
            File.WriteAllText(PushFile, string.Equals(registered, "true", StringComparison.OrdinalIgnoreCase) ? "True" : "False");
        public void sendEmail(string address) => Console.WriteLine("[Android] opens the mail app: mailto:" + address);
        public void requestPurchase(string itemCode) => Console.WriteLine("[Android] in-app purchase requested: " + itemCode);
        public void consumePurchase(string itemCode) => Host.SendMessageByName(Receiver, "consumeSuccess", itemCode);
    }

    /// <summary>The China billing SDK: purchases stay unpaid (answers _PurchaseFail to the object holding Manager).</summary>
    public class ChinaBilling
    {
        public virtual void InAppInit() => Console.WriteLine("[China billing] SDK initialised");
        public virtual void InAppBuyItem(string code)
        {
            Console.WriteLine("[China billing] purchase of " + code + ": not paid");
            Answer("_PurchaseFail", code);
        }
        public virtual void exitGame() => Application.Quit();
        public virtual bool IsFirstStart() => true;
        public virtual bool IsJS() => true;
        public virtual int getCarrier() => 0;
        public virtual void moreGames() => Console.WriteLine("[China billing] opens the more-games page");

        /// <summary>UnitySendMessage to the GameObject holding a component whose type is named "Manager".</summary>
        protected static void Answer(string method, string code)
        {
            foreach (var go in Host.objects.ToArray())
                if (!go.destroyed && go.GetComponent("Manager") != null) { Host.SendMessageByName(go.name, method, code); return; }
            Debug.LogWarning("[China billing] no Manager object to answer " + method + "(" + code + ")");
        }
    }
}
