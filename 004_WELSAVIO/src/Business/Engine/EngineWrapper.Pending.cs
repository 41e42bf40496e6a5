using WELSAVIO.Base.Util.FS;

namespace WELSAVIO.Business.Engine
{
    // Hold the place of the wrappers' engine calls until the exam engine is in the build; this
    // file goes then. No engine runs yet, so there is no instance and no active question.
    public partial class ExamEngineWrapper
    {
        public static bool IsNoInstance() => true;

        public string GetKsDirectory() => FileSynchronizer.KsFileDirectory;

        public string GetActiveItemPaperResourceDirectory() => "";
    }

    public partial class EEngineWrapper
    {
        public string GetKsDirectory() => FileSynchronizer.KsFileDirectory;

        public string GetActiveItemPaperResourceDirectory() => "";
    }
}
