namespace SYNETOR.Infrastructure.SupportFunction
{
    /// <summary>
    /// Pending: the jsbridge branch brings ProcessHelper (welsavio.md 2c); this holds KillProcess for ExamEngine
    /// until then. Delete it when that lands.
    /// </summary>
    public static class ProcessHelper
    {
        public static void KillProcess(string processName)
        {
            SYNETOR.QB.FileOperationItem.Mark.CommonUtils.ProcessHelper.KillProcesses(new[] { processName });
        }
    }
}
