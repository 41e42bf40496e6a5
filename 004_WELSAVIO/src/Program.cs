using System;
using System.Windows.Forms;
using WELSAVIO.Base.Form;
using WELSAVIO.Business;

namespace WELSAVIO
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            // The launcher window is named "Login": going back to it closes every other window.
            Application.Run(WebForm.CreateLocalFileBaseApplicationPath(WebForm.DefaultTitle, Pages.Instance.Launcher(),
                name: "Login"));
        }
    }
}
