using System;
using System.IO;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    /// <summary>
    /// The per-user folders of the application (created when missing).
    /// </summary>
    public static class ApplicationPathHelper
    {
        public static string GetApplicationDataPath()
        {
            return Directory.CreateDirectory(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JaldeMex", "SoMachineBasic")).FullName;
        }

        public static string GetApplicationLogsPath()
        {
            return Directory.CreateDirectory(Path.Combine(GetApplicationDataPath(), "Logs")).FullName;
        }
    }
}
