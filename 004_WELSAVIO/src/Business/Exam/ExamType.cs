/*
 * Declares two exam kinds, Exam and Experience, as a plain enum.
 */
namespace WELSAVIO.Business.Exam {
    public enum ExamType {Exam,Experience}
}
