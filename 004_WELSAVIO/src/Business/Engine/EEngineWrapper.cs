using WELSAVIO.Base.Form;

namespace WELSAVIO.Business.Engine
{
    /// <summary>
    /// The exercise engine as the pages of a window see it ("EEngine").
    /// </summary>
    public partial class EEngineWrapper
    {
        private readonly WebForm _webForm;

        public EEngineWrapper(WebForm webForm)
        {
            _webForm = webForm;
        }
    }
}
