namespace UnityEngine
{
    /// <summary>
    /// The game's own log, written through the engine's Debug; the category names the part of the
    /// game that logs, "NONE" for none.
    /// </summary>
    public static class Logger
    {
        public static void LogWarning(string message, LogLevel level = LogLevel.Warning, string category = "NONE")
        {
            Log(message, level, category);
        }

        public static void LogError(string message, LogLevel level = LogLevel.Error, string category = "NONE")
        {
            Log(message, level, category);
        }

        private static void Log(string message, LogLevel level, string category)
        {
            string text = "[" + category + "] " + message;
            if (level == LogLevel.Error)
                Debug.LogError(text);
            else
                Debug.LogWarning(text);
        }
    }
}
