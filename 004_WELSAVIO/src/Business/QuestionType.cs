/*
 * Enumerates question categories for the paper parser, from Choice through Office applications to
 * Unknown.
 */
namespace WELSAVIO.Business {
    //! 输入试卷解析器时需要的类型
    public enum QuestionType {
        Choice,
        WindowsBasic,
        InternetBasic,
        Word,
        Excel,
        PowerPoint,
        Unknown, // 不存在的试题类型
    }
}
