using System.Diagnostics;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    public static class LoggerManager
    {
        public static Logger Get<T>()
        {
            return new Logger(typeof(T).Name);
        }
    }

    /// <summary>
    /// Writes to System.Diagnostics.Trace, prefixed with the level and the source name.
    /// The message is formatted only when arguments are given (a message with braces and no arguments is written as is).
    /// </summary>
    public class Logger
    {
        private readonly string _source;

        public Logger(string source)
        {
            _source = source;
        }

        public void LogDebug(string message, params object[] args) => Write("DEBUG", message, args);

        public void LogInfo(string message, params object[] args) => Write("INFO", message, args);

        public void LogError(string message, params object[] args) => Write("ERROR", message, args);

        private void Write(string level, string message, object[] args)
        {
            string text = args != null && args.Length > 0 ? string.Format(message, args) : message;
            Trace.WriteLine(string.Format("{0} {1}: {2}", level, _source, text));
        }
    }
}
