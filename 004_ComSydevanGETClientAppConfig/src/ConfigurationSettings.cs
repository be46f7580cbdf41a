using System;
using System.Configuration;
using Com.Sydevan.GET.Exceptions;

namespace Com.Sydevan.GET.ClientApp.Config
{
    /// <summary>
    /// Reads the application configuration file (appSettings)
    /// </summary>
    public static class ConfigurationSettings
    {
        /// <summary>
        /// Gets a setting that must be present in the appSettings of the application configuration file
        /// </summary>
        /// <param name="key">The key of the setting</param>
        /// <returns>The value of the setting</returns>
        /// <exception cref="SettingsException">The setting is missing or empty</exception>
        public static string GetMandatoryConfigSetting(string key)
        {
            string value = ConfigurationManager.AppSettings[key];
            if (String.IsNullOrEmpty(value))
                throw new SettingsException("appSettings", key);
            return value;
        }
    }
}
