using System.Windows.Forms;

namespace WELSAVIO.Base.Util
{
    public class NativeUtils
    {
        /// <summary>
        /// Connection string of the virtual file store, vfs.dat next to the executable.
        /// </summary>
        public static string GetConnectString()
        {
            return "Data Source=" + Application.StartupPath + "/vfs.dat";
        }
    }
}
