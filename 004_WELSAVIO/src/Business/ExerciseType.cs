namespace WELSAVIO.Business
{
    /// <summary>
    /// ExamPoint is the exercise mode used when an invigilator finds cheating during a real exam.
    /// </summary>
    public enum ExerciseType
    {
        RealExam, // 真题
        Exercise, // 真实考试期间，做题人手动选择进入的练习
        ExamPoint, // 真实考试期间，当监考人发现考生有舞弊行为时切换到考点练习
        ExamPredication, // 模考预测试卷
        Homework, // 作业考核
        Preview, // 预考模式
        Explanation, // 讲解模式
        HomeworkExplanation, // 作业批阅时，进入讲解模式
    }
}
