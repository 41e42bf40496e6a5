/*
 * Reads appSettings values from the application configuration; Get falls back to the given default
 * when the key is absent or reading fails.
 */
using System;
using System.Linq;

namespace WELSAVIO.Base.Util
{
    public class AppConfig
    {
        public static string GetServer()
        {
           // The server key must exist: for a missing key the indexer gives null and ToString
           // throws.
           return System.Configuration.ConfigurationManager.AppSettings["server"].ToString();
        }

        public static string Get(string key, string defaultValue)
        {
            try
            {
                if (System.Configuration.ConfigurationManager.AppSettings.AllKeys.Contains(key))
                {
                    return System.Configuration.ConfigurationManager.AppSettings.Get(key);
                }
                return defaultValue;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }
}
