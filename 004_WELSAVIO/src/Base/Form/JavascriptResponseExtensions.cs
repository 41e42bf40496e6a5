using CefSharp;

namespace WELSAVIO.Base.Form
{
    public static class JavascriptResponseExtensions
    {
        /// <summary>
        /// The answer of a page script (WebForm.ExecuteJavascript) unwrapped as Response.WrapFromJsCall does.
        /// </summary>
        public static Response<T> ToResponse<T>(this JavascriptResponse response)
        {
            return Response<T>.WrapFromJsCall(response);
        }
    }
}
