using System;
using System.Configuration;
using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    public interface ISettingsService
    {
        T GetValue<T>(string key);
    }

    /// <summary>
    /// Reads the settings from the application's configuration file (appSettings).
    /// </summary>
    public class SettingsService : ISettingsService
    {
        /// <returns>the value of the key converted to T; default(T) (null for a string) when the key is absent</returns>
        public T GetValue<T>(string key)
        {
            string value = ConfigurationManager.AppSettings[key];
            return value == null ? default(T) : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
