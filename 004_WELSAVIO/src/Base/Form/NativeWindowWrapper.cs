/*
 * Lets a CefSharp page hosted in a WebForm open each popup as a new WebForm owned by the current
 * one, and closes the hosting form when the page asks to close.
 */
using System;
using CefSharp;

namespace WELSAVIO.Base.Form
{
    /// <summary>
    /// 在 WebForm 中包装一个网页（如帮助）：网页弹出的窗口在新的 WebForm 中打开，网页关闭时关闭所在的 WebForm
    /// </summary>
    public class NativeWindowWrapper : ILifeSpanHandler
    {
        private readonly WebForm _webForm;

        public NativeWindowWrapper(WebForm webForm)
        {
            _webForm = webForm;
        }

        public bool OnBeforePopup(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl,
            string targetFrameName, out IWebBrowser newBrowser)
        {
            newBrowser = null;
            // The popup form is queued on the form's thread with BeginInvoke, so this handler
            // returns at once; returning true cancels Chromium's own popup window, and newBrowser
            // stays null.
            _webForm.BeginInvoke(new Action(() => WebForm.Create(_webForm.Text, targetUrl).Show(_webForm)));
            return true;
        }

        public void OnAfterCreated(IWebBrowser browserControl, IBrowser browser)
        {
        }

        public bool DoClose(IWebBrowser browserControl, IBrowser browser)
        {
            // Returning true stops CEF from closing the browser window itself; the form is closed
            // later on its own thread instead.
            _webForm.BeginInvoke(new Action(_webForm.Close));
            return true;
        }

        public void OnBeforeClose(IWebBrowser browserControl, IBrowser browser)
        {
        }
    }
}
