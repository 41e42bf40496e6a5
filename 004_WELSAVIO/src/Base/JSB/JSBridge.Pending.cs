using WELSAVIO.Base.Form;

namespace WELSAVIO.Base.JSB
{
    /// <summary>
    /// Holds the place of the bridge in JSBridge.cs until that file is in the build (it needs
    /// utilities not written yet); delete this file when JSBridge.cs comes in.
    /// </summary>
    public class JSBridge
    {
        private readonly WebForm _webForm;

        public JSBridge(WebForm webForm)
        {
            _webForm = webForm;
        }
    }
}
