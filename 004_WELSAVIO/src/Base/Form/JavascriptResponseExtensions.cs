using CefSharp;

namespace WELSAVIO.Base.Form
{
    public static class JavascriptResponseExtensions
    {
        /// <summary>
        /// The answer of a page script (see ExecuteJavascript) as a Response.
        /// </summary>
        public static Response<T> ToResponse<T>(this JavascriptResponse call) => Response<T>.WrapFromJsCall(call);
    }
}
