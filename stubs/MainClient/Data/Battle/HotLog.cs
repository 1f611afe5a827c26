// Stand-in for the main client's log front used by the hot code: messages go to the trace
// listeners the host sets up.
using System.Diagnostics;

namespace Hot_Project
{
    public static class HotLog
    {
        /// <summary>When set, battles push their detail log to the server.</summary>
        public static bool isPushDetailLog;

        public static void Info(string format, params object[] args) { Write("INFO", format, args); }
        public static void Warn(string format, params object[] args) { Write("WARN", format, args); }
        public static void Error(string format, params object[] args) { Write("ERROR", format, args); }

        internal static void Write(string level, string format, object[] args)
        {
            string text = args == null || args.Length == 0 ? format : string.Format(format, args);
            Trace.WriteLine(text, level);
        }
    }
}
