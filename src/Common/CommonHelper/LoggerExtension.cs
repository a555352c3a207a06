using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    /// <summary>
    /// Logs under the type name of the source object.
    /// </summary>
    public static class LoggerExtension
    {
        public static void LogDebug(this object source, string message, params object[] args) => For(source).LogDebug(message, args);

        public static void LogInfo(this object source, string message, params object[] args) => For(source).LogInfo(message, args);

        public static void LogError(this object source, string message, params object[] args) => For(source).LogError(message, args);

        private static Logger For(object source) => new Logger(source == null ? "?" : source.GetType().Name);
    }
}
