/*
 * Replaces UnityEngine.Debug for code in the global namespace with a static wrapper. Each method
 * forwards to the matching Unity call only while isDebugBuild is true, so that one flag silences
 * all logging and debug drawing.
 */
using UnityEngine;


public static class Debug {

    /// <summary>
    /// Public and writable at runtime, and true by default.
    /// </summary>
    public static bool isDebugBuild = true;
    private static string hr = "\n\n-------------------------------------------------------------------------------";

    /// <summary>
    /// Only this overload appends the hr separator line; the context overload and the error and
    /// warning methods do not.
    /// </summary>
    public static void Log(object message) {
        if (isDebugBuild) {
            UnityEngine.Debug.Log(message + hr);
        }
    }

    public static void Log(object message, Object context) {
        if (isDebugBuild) {
            UnityEngine.Debug.Log(message, context);
        }
    }

    public static void LogError(object message) {
        if (isDebugBuild) {
            UnityEngine.Debug.LogError(message);
        }
    }

    public static void LogError(object message, Object context) {
        if (isDebugBuild) {
            UnityEngine.Debug.LogError(message, context);
        }
    }

    /// <summary>
    /// Calls ToString first, so a null message throws here, unlike Log and LogError.
    /// </summary>
    public static void LogWarning(object message) {
        if (isDebugBuild) {
            UnityEngine.Debug.LogWarning(message.ToString());
        }
    }

    public static void LogWarning(object message, Object context) {
        if (isDebugBuild) {
            UnityEngine.Debug.LogWarning(message.ToString(), context);
        }
    }

    public static void DrawLine(Vector3 start, Vector3 end, Color color) {
        if (isDebugBuild) {
            UnityEngine.Debug.DrawLine(start, end, color);
        }
    }

    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) {
        if (isDebugBuild) {
            UnityEngine.Debug.DrawRay(start, dir, color, duration);
        }
    }

}
