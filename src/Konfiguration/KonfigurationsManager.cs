using System;
using System.ComponentModel;
using System.Configuration;

namespace Konfigurations.Manager
{
    /// <summary>
    /// Reads a setting from appSettings of the program's .config file.
    /// </summary>
    public static class KonfigurationsManager
    {
        /// <summary>
        /// The setting as T, or standardwert when it is missing or not a T.
        /// </summary>
        public static T Lies<T>(string schluessel, T standardwert)
        {
            string wert = ConfigurationManager.AppSettings[schluessel];
            if (string.IsNullOrWhiteSpace(wert)) return standardwert;
            try
            {
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(wert.Trim());
            }
            catch (Exception)
            {
                return standardwert;
            }
        }
    }
}
