using WELSAVIO.Base.Form;

namespace WELSAVIO.Business.Engine
{
    /// <summary>
    /// The exam engine as the pages of a window see it ("TEngine").
    /// </summary>
    public partial class ExamEngineWrapper
    {
        private readonly WebForm _webForm;

        public ExamEngineWrapper(WebForm webForm)
        {
            _webForm = webForm;
        }
    }
}
