/*
 * Two values record what started a paper submission: Manually or Programatically.
 */
namespace WELSAVIO.Business {
    // 用于标记该次上缴的试卷是由用户手动触发的还是程序触发的
    public enum SubmitCause {
        Manually,
        Programatically
    }
}
