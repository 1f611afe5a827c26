/// <summary>
/// Wraps LogUtil so that each call forwards only when GameConfigManager.Instance.IsFightingMsgLog
/// is true. The flag is read on every call, so a change applies at once. When it is false the
/// message is dropped and the format arguments are never formatted.
/// </summary>
public static class HotLogUtil
{
    public static void LogFormat(string message, params object[] args)
    {
        if (GameConfigManager.Instance.IsFightingMsgLog)
        {
            LogUtil.LogFormat(message, args);
        }
    }

    public static void Log(string message) 
    {
        if (GameConfigManager.Instance.IsFightingMsgLog)
        {
            LogUtil.LogInfo(message);
        }
    }

    public static void LogWarning(string message)
    {
        if (GameConfigManager.Instance.IsFightingMsgLog)
        {
            LogUtil.LogWarning(message);
        }
    }

    public static void LogErrorFormat(string message, params object[] args)
    {
        if (GameConfigManager.Instance.IsFightingMsgLog)
        {
            LogUtil.LogErrorFormat(message, args);
        }
    }

    public static void LogError(string message)
    {
        if (GameConfigManager.Instance.IsFightingMsgLog)
        {
            LogUtil.LogError(message);
        }
    }
}
