using System;
using System.IO;

namespace WELSAVIO.Base.Util
{
    public class NativeUtils
    {
        /// <summary>
        /// Connection string of the virtual file store, vfs.dat in the program's folder.
        /// </summary>
        public static string GetConnectString()
        {
            return "Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vfs.dat");
        }
    }
}
