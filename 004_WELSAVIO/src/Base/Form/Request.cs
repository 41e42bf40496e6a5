using CefSharp;

namespace WELSAVIO.Base.Form
{
    /// <summary>
    /// A copy of a browser request, for a handler that answers after the browser's own request
    /// object is gone.
    /// </summary>
    public class Request : IRequest
    {
        public Request(IRequest request)
        {
            Url = request.Url;
        }

        public string Url { get; }

        public string ReferrerUrl { get; private set; }

        public ReferrerPolicy ReferrerPolicy { get; private set; }

        public void SetReferrer(string referrerUrl, ReferrerPolicy policy)
        {
            ReferrerUrl = referrerUrl;
            ReferrerPolicy = policy;
        }
    }
}
