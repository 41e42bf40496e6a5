using System.Collections.Generic;
using System.Configuration;
using Newtonsoft.Json;

namespace WELSAVIO.Base.JSB
{
    /// <summary>
    /// The host as a page sees it ("Host"): the properties its window was opened with, then the
    /// application settings. Instance has only the settings.
    /// </summary>
    public class HostEnvironment
    {
        public static HostEnvironment Instance { get; } = new HostEnvironment(null);

        private readonly IDictionary<string, object> _properties;

        public HostEnvironment(IDictionary<string, object> properties)
        {
            _properties = properties ?? new Dictionary<string, object>();
        }

        /// <summary>
        /// A value that is not a string is given as JSON; an unknown name gives null.
        /// </summary>
        public string GetProperty(string name)
        {
            if (_properties.TryGetValue(name, out var value))
            {
                return value as string ?? JsonConvert.SerializeObject(value);
            }

            return ConfigurationManager.AppSettings[name];
        }
    }
}
