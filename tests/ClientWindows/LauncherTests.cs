/*
 * Starts the program's entry point on an STA thread and checks the launcher window it opens. The
 * launcher's URL must end with the launcher path from Pages, and its browser must register the
 * bridge objects under their names. Each "Sync" name has to be the same instance as its plain
 * name, and Pages, UM and Share have to be the shared Instance objects. Closing the launcher must
 * end the UI thread within 20 seconds and remove the form from WebForm.Browsers.
 */
using System;
using System.Linq;
using System.Threading;
using CefSharp.WinForms;
using WELSAVIO.Base.Form;
using WELSAVIO.Base.JSB;
using WELSAVIO.Business;
using Xunit;

namespace Tests.ClientWindows
{
    [Collection("Client windows")]
    public class LauncherTests
    {
        [Fact]
        public void StartOpensTheLauncherWithItsBridgeObjects()
        {
            var main = typeof(WebForm).Assembly.EntryPoint;
            var ui = new Thread(() => main.Invoke(null, null));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();

            WebForm launcher = null;
            Assert.True(SpinWait.SpinUntil(() => (launcher = WebForm.FindByName("Login").FirstOrDefault()) != null
                                                 && launcher.GetBrowser().IsBrowserInitialized, 20000));
            Assert.EndsWith(Pages.Instance.Launcher(), launcher.Url);

            ChromiumWebBrowser browser = launcher.GetBrowser();
            var objects = browser.JavascriptObjects;
            Assert.IsType<JSBridge>(objects["JSBridge"]);
            Assert.Same(objects["JSBridge"], objects["JSBridgeSync"]);
            Assert.Same(objects["TEngine"], objects["TEngineSync"]);
            Assert.Same(objects["EEngine"], objects["EEngineSync"]);
            Assert.Same(Pages.Instance, objects["Pages"]);
            Assert.IsType<HostEnvironment>(objects["Host"]);
            Assert.Same(UserMgr.Instance, objects["UM"]);
            Assert.Same(Shareable.Instance, objects["Share"]);
            Assert.Same(objects["PaperUtil"], objects["PaperUtilSync"]);

            // Closing the launcher ends the program.
            launcher.Invoke(new Action(launcher.Close));
            // Join returns false on timeout, so this asserts that Main actually returned after the
            // launcher closed.
            Assert.True(ui.Join(20000));
            Assert.DoesNotContain(launcher, WebForm.Browsers);
        }
    }
}
