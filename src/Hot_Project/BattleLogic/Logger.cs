using System;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// Log of the battle logic: each line goes to logCallback, set by whoever runs the battle;
    /// with no callback set the line is dropped.
    /// </summary>
    public class Logger
    {
        private static Logger instance;

        public Action<string> logCallback;

        public static Logger inst()
        {
            if (instance == null)
            {
                instance = new Logger();
            }
            return instance;
        }

        public static void Log(string message)
        {
            inst().logCallback?.Invoke(message);
        }
    }
}
