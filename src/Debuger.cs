using UnityEngine;

/// <summary>
/// The game's own log, switched on and off by EnableLog.
/// </summary>
public static class Debuger
{
    public static bool EnableLog = true;

    public static void Log(object message)
    {
        if (EnableLog)
        {
            Debug.Log(message);
        }
    }

    public static void LogWarning(object message)
    {
        if (EnableLog)
        {
            Debug.LogWarning(message);
        }
    }

    public static void LogError(object message)
    {
        if (EnableLog)
        {
            Debug.LogError(message);
        }
    }
}

namespace SimpleDebug
{
}
