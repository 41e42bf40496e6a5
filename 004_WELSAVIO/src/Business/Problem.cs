/*
 * Data carrier for one problem: its ProblemType and, where relevant, a process name.
 */
namespace WELSAVIO.Business
{
    /// <summary>
    /// 一个妨碍交卷的问题：答题文件不存在，或程序（ProcessName）未关闭
    /// </summary>
    public class Problem
    {
        public ProblemType Type { get; set; }

        public string ProcessName { get; set; }
    }
}
