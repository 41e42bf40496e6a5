using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;

namespace WELSAVIO.Base.Form
{
    public partial class WebForm
    {
        private const int DefaultWidth = 1024;
        private const int DefaultHeight = 768;

        /// <summary>
        /// A width or height of -1 (or less than 1) takes the default size. The browser, its handlers
        /// and the objects for the page scripts are all set up before the window is first shown.
        /// </summary>
        public WebForm(string title, string url, int width, int height, IDictionary<string, object> properties = null,
            string name = null)
        {
            Index = ++Indexer;
            Id = Guid.NewGuid().ToString("N");
            WindowName = name;
            Url = url;
            Text = title;
            Size = new Size(width > 0 ? width : DefaultWidth, height > 0 ? height : DefaultHeight);

            _webBrowser = new ChromiumWebBrowser(url)
            {
                Dock = DockStyle.Fill,
                LoadHandler = new FrameLoadHandler(this),
                DisplayHandler = new DisplayHandler(this),
                RequestHandler = new RefererResourceHandler(),
                ResourceHandlerFactory = new ResourceFactory()
            };
            _webBrowser.TitleChanged += OnReceivedTitle;
            _webBrowser.IsBrowserInitializedChanged += (sender, args) =>
            {
                if (args.IsBrowserInitialized)
                {
                    InitWhileWebViewIsInitialized();
                }
            };
            InitWhileWebViewIsPreInitialization(properties, null);
            SupportWindowDrag();
            Controls.Add(_webBrowser);

            lock (Browsers)
            {
                Browsers.Add(this);
            }
        }

        /// <summary>
        /// The part of the page that drags the window, as the page reports it (-webkit-app-region).
        /// </summary>
        internal Region DraggableRegion { get; set; }

        /// <summary>
        /// Callers name the arguments; param comes first so that a positional (title, url) call
        /// keeps binding to the overload taking a size. No caller packs its page in a zip yet, so
        /// zipFileName is taken and not used.
        /// </summary>
        public static WebForm CreateLocalFileBaseApplicationPath(IDictionary<string, object> param = null,
            string title = DefaultTitle, string entryPageUrl = null, string zipFileName = null)
        {
            return CreateLocalFileBaseApplicationPath(title, entryPageUrl, -1, -1, param);
        }

        /// <summary>
        /// Runs the script in the page and waits for its answer.
        /// </summary>
        public JavascriptResponse ExecuteJavascript(string script)
        {
            return _webBrowser.EvaluateScriptAsync(script).Result;
        }
    }
}
