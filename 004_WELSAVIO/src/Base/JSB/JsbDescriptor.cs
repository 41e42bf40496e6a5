using System;

namespace WELSAVIO.Base.JSB
{
    /// <summary>
    /// An extra object for the page scripts, registered under Name (async) and Name + "Sync".
    /// </summary>
    public class JsbDescriptor
    {
        [Flags]
        public enum JsbType
        {
            ASync = 1,
            Sync = 2
        }

        public JsbType Type { get; set; }
        public string Name { get; set; }
        public object Object { get; set; }
    }
}
