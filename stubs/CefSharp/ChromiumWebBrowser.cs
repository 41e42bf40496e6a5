// Stands in for the CefSharp browser engine: the WinForms browser control, without an engine.
// It renders nothing; it keeps its address, title, handlers and the objects registered for the page scripts.
// Scripts fail (there is no engine) unless whoever plays the page answers them through ScriptHandler.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        private readonly Dictionary<string, object> _javascriptObjects = new Dictionary<string, object>();
        private readonly Browser _browser;

        public ChromiumWebBrowser(string address)
        {
            Address = address;
            _browser = new Browser(this);
        }

        private string _title;

        public string Address { get; }

        /// <summary>
        /// The page title. Whoever plays the page sets it, as a page sets document.title; the
        /// change is reported as the engine reports it.
        /// </summary>
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                var args = new TitleChangedEventArgs(value);
                DisplayHandler?.OnTitleChanged(this, args);
                TitleChanged?.Invoke(this, args);
            }
        }

        public bool IsBrowserInitialized { get; private set; }

        public event EventHandler<IsBrowserInitializedChangedEventArgs> IsBrowserInitializedChanged;

        public event EventHandler<TitleChangedEventArgs> TitleChanged;

        public ILoadHandler LoadHandler { get; set; }
        public IDisplayHandler DisplayHandler { get; set; }
        public IRequestHandler RequestHandler { get; set; }
        public IResourceHandlerFactory ResourceHandlerFactory { get; set; }
        public IDragHandler DragHandler { get; set; }
        public ILifeSpanHandler LifeSpanHandler { get; set; }

        /// <summary>
        /// Plays the page: answers each script the browser is asked to run. Unset, every script fails.
        /// </summary>
        public Func<string, JavascriptResponse> ScriptHandler { get; set; }

        /// <summary>The objects registered for the page scripts, by the name the scripts use.</summary>
        public IReadOnlyDictionary<string, object> JavascriptObjects => _javascriptObjects;

        public void RegisterJsObject(string name, object objectToBind)
        {
            _javascriptObjects[name] = objectToBind;
        }

        public void RegisterAsyncJsObject(string name, object objectToBind)
        {
            _javascriptObjects[name] = objectToBind;
        }

        public Task<JavascriptResponse> EvaluateScriptAsync(string script)
        {
            var handler = ScriptHandler;
            return Task.FromResult(handler != null
                ? handler(script)
                : new JavascriptResponse { Success = false, Message = "No browser engine to run the script" });
        }

        public IBrowser GetBrowser()
        {
            return _browser;
        }

        /// <summary>
        /// The browser counts as initialized once its window exists, as with the engine.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (IsBrowserInitialized) return;
            IsBrowserInitialized = true;
            IsBrowserInitializedChanged?.Invoke(this, new IsBrowserInitializedChangedEventArgs(true));
        }

        private class Browser : IBrowser, IBrowserHost, IFrame
        {
            private readonly ChromiumWebBrowser _owner;

            public Browser(ChromiumWebBrowser owner)
            {
                _owner = owner;
            }

            public IBrowserHost GetHost() => this;

            public IFrame FocusedFrame => this;

            public void Invalidate(PaintElementType type) => _owner.Invalidate();

            public string Url => _owner.Address;

            public bool IsMain => true;

            public Task<JavascriptResponse> EvaluateScriptAsync(string script, string scriptUrl, int startLine) =>
                _owner.EvaluateScriptAsync(script);

            public void ExecuteJavaScriptAsync(string code, string scriptUrl, int startLine) =>
                _owner.EvaluateScriptAsync(code);
        }
    }
}
