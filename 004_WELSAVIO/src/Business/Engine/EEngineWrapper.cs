using WELSAVIO.Base.Form;

namespace WELSAVIO.Business.Engine
{
    /// <summary>
    /// The exercise engine as the pages of a window see it ("EEngine"). There is no exercise engine in this
    /// code; the directories are those of the running exam.
    /// </summary>
    public partial class EEngineWrapper
    {
        private readonly WebForm _webForm;

        public EEngineWrapper(WebForm webForm)
        {
            _webForm = webForm;
        }

        public string GetKsDirectory() => new ExamEngineWrapper(_webForm).GetKsDirectory();

        public string GetActiveItemPaperResourceDirectory() => new ExamEngineWrapper(_webForm).GetActiveItemPaperResourceDirectory();
    }
}
