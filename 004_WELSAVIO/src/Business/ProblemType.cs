/*
 * Lists why a paper cannot be submitted: a missing file, an unclosed process, or a badly set item.
 */
namespace WELSAVIO.Business {
    // 交卷时无法交卷的原因
    public enum ProblemType {
        FileNotExists,
        ProcessNotClose,
        ItemNotMark, // 题目设置不正确
    }
}
