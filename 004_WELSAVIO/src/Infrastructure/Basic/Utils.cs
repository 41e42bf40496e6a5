using System.Windows.Forms;

namespace WELSAVIO.Infrastructure.Basic
{
    public class Utils
    {
        /// <summary>
        /// Ends the client and starts it again with the same command line.
        /// </summary>
        public static void Restart()
        {
            Application.Restart();
        }
    }
}
