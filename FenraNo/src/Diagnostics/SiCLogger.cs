using NLog;

namespace FenraNo.Diagnostics
{
    /// <summary>
    /// The control library's log, written through NLog under the logger name "FenraNo".
    /// </summary>
    public static class SiCLogger
    {
        private static readonly Logger Logger = LogManager.GetLogger("FenraNo");

        public static void Trace(string message)
        {
            Logger.Trace(message);
        }

        public static void Debug(string message)
        {
            Logger.Debug(message);
        }
    }
}
