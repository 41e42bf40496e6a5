// Stands in for the CefSharp browser engine (legacy API): the types and members the exam client uses.
// There is no engine behind them; see ChromiumWebBrowser for what the stand-in does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace CefSharp
{
    public class JavascriptResponse
    {
        public bool Success { get; set; }
        public object Result { get; set; }
        public string Message { get; set; }
    }

    public interface IWebBrowser
    {
        string Address { get; }
        IBrowser GetBrowser();
        Task<JavascriptResponse> EvaluateScriptAsync(string script);
    }

    public interface IBrowser
    {
        IBrowserHost GetHost();
        IFrame FocusedFrame { get; }
    }

    public interface IBrowserHost
    {
        void Invalidate(PaintElementType type);
    }

    public enum PaintElementType { View, Popup }

    public interface IFrame
    {
        string Url { get; }
        bool IsMain { get; }
        Task<JavascriptResponse> EvaluateScriptAsync(string script, string scriptUrl, int startLine);
        void ExecuteJavaScriptAsync(string code, string scriptUrl, int startLine);
    }

    public enum ReferrerPolicy { Default }

    public interface IRequest
    {
        string Url { get; }
        void SetReferrer(string referrerUrl, ReferrerPolicy policy);
    }

    public interface IResponse
    {
        int StatusCode { get; set; }
        string StatusText { get; set; }
    }

    public interface IRequestCallback { }

    public enum CefReturnValue { Cancel, Continue, ContinueAsync }

    public interface IRequestHandler
    {
        CefReturnValue OnBeforeResourceLoad(IWebBrowser browserControl, IBrowser browser, IFrame frame,
            IRequest request, IRequestCallback callback);
    }

    public interface IResourceHandler
    {
        Stream GetResponse(IResponse response, out long responseLength, out string redirectUrl);
    }

    public interface IResourceHandlerFactory
    {
        bool HasHandlers { get; }
        IResourceHandler GetResourceHandler(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request);
    }

    /// <summary>
    /// Answers a file's content with a stream; the mime type is taken from the file extension.
    /// </summary>
    public class ResourceHandler : IResourceHandler
    {
        private static readonly Dictionary<string, string> MimeTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            {".html", "text/html"}, {".htm", "text/html"}, {".js", "text/javascript"}, {".css", "text/css"},
            {".json", "application/json"}, {".png", "image/png"}, {".jpg", "image/jpeg"}, {".jpeg", "image/jpeg"},
            {".gif", "image/gif"}, {".svg", "image/svg+xml"}, {".mp3", "audio/mpeg"}, {".mp4", "video/mp4"}
        };

        private readonly Stream _stream;

        public ResourceHandler(string mimeType, Stream stream)
        {
            MimeType = mimeType;
            _stream = stream;
        }

        public string MimeType { get; set; }

        /// <summary>
        /// The response argument is left untouched here. CefSharp's ResourceHandler fills in the
        /// response's status code, status text and mime type before returning the stream. A null
        /// stream gives a length of 0 here.
        /// </summary>
        public virtual Stream GetResponse(IResponse response, out long responseLength, out string redirectUrl)
        {
            redirectUrl = null;
            responseLength = _stream?.Length ?? 0;
            return _stream;
        }

        /// <summary>
        /// The extension includes its dot (".js"); unknown or null gives "application/octet-stream".
        /// </summary>
        public static string GetMimeType(string extension)
        {
            // Only the twelve extensions in the table above are known here. CefSharp's own table
            // maps many more, so an extension it knows can still give application/octet-stream in
            // this stub.
            return extension != null && MimeTypes.TryGetValue(extension, out var mime) ? mime : "application/octet-stream";
        }
    }

    public interface ILoadHandler
    {
        void OnLoadingStateChange(IWebBrowser browserControl, LoadingStateChangedEventArgs loadingStateChangedArgs);
        void OnFrameLoadStart(IWebBrowser browserControl, FrameLoadStartEventArgs frameLoadStartArgs);
        void OnFrameLoadEnd(IWebBrowser browserControl, FrameLoadEndEventArgs frameLoadEndArgs);
        void OnLoadError(IWebBrowser browserControl, LoadErrorEventArgs loadErrorArgs);
    }

    public class LoadingStateChangedEventArgs : EventArgs { }

    public class LoadErrorEventArgs : EventArgs { }

    public class FrameLoadStartEventArgs : EventArgs
    {
        public FrameLoadStartEventArgs(IFrame frame) { Frame = frame; }
        public IFrame Frame { get; }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IFrame frame) { Frame = frame; }
        public IFrame Frame { get; }
    }

    public interface IDisplayHandler
    {
        void OnAddressChanged(IWebBrowser browserControl, AddressChangedEventArgs addressChangedArgs);
        void OnTitleChanged(IWebBrowser browserControl, TitleChangedEventArgs titleChangedArgs);
        void OnFaviconUrlChange(IWebBrowser browserControl, IBrowser browser, IList<string> urls);
        void OnFullscreenModeChange(IWebBrowser browserControl, IBrowser browser, bool fullscreen);
        bool OnTooltipChanged(IWebBrowser browserControl, ref string text);
        void OnStatusMessage(IWebBrowser browserControl, StatusMessageEventArgs statusMessageArgs);
        bool OnConsoleMessage(IWebBrowser browserControl, ConsoleMessageEventArgs consoleMessageArgs);
        bool OnAutoResize(IWebBrowser browserControl, IBrowser browser, Structs.Size newSize);
        void OnLoadingProgressChange(IWebBrowser browserControl, IBrowser browser, double progress);
    }

    public class AddressChangedEventArgs : EventArgs { }

    public class StatusMessageEventArgs : EventArgs { }

    public class TitleChangedEventArgs : EventArgs
    {
        public TitleChangedEventArgs(string title) { Title = title; }
        public string Title { get; }
    }

    public class ConsoleMessageEventArgs : EventArgs
    {
        public string Source { get; set; }
        public int Line { get; set; }
        public string Message { get; set; }
    }

    public class DraggableRegion
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Draggable { get; set; }
    }

    public interface IDragHandler
    {
        void OnDraggableRegionsChanged(IWebBrowser browserControl, IBrowser browser, IList<DraggableRegion> regions);
    }

    public interface ILifeSpanHandler
    {
        bool OnBeforePopup(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl,
            string targetFrameName, out IWebBrowser newBrowser);
        void OnAfterCreated(IWebBrowser browserControl, IBrowser browser);
        bool DoClose(IWebBrowser browserControl, IBrowser browser);
        void OnBeforeClose(IWebBrowser browserControl, IBrowser browser);
    }

    public class IsBrowserInitializedChangedEventArgs : EventArgs
    {
        public IsBrowserInitializedChangedEventArgs(bool isBrowserInitialized) { IsBrowserInitialized = isBrowserInitialized; }
        public bool IsBrowserInitialized { get; }
    }

    public static class WebBrowserExtensions
    {
        public static void ExecuteScriptAsync(this IWebBrowser browser, string script)
        {
            browser.EvaluateScriptAsync(script);
        }

        public static IFrame GetFocusedFrame(this IWebBrowser browser)
        {
            return browser.GetBrowser()?.FocusedFrame;
        }

        /// <summary>Without an engine there are no developer tools to show.</summary>
        public static void ShowDevTools(this IWebBrowser browser) { }

        /// <summary>
        /// This method does nothing here. In CefSharp it closes the developer tools window.
        /// </summary>
        public static void CloseDevTools(this IWebBrowser browser) { }
    }
}

namespace CefSharp.Structs
{
    public struct Size
    {
        public Size(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
    }
}

namespace CefSharp.Handler
{
    public class DefaultRequestHandler : IRequestHandler
    {
        public virtual CefReturnValue OnBeforeResourceLoad(IWebBrowser browserControl, IBrowser browser, IFrame frame,
            IRequest request, IRequestCallback callback)
        {
            return CefReturnValue.Continue;
        }
    }
}
