namespace WELSAVIO.Business {
    //! 可供使用的所有按钮
    public enum AppBarButtonEnum {
        // 自定义按钮
        //! 显示或者隐藏答题扩展面板
        ShowOrHidAnswerPanel,
        //! 伸展或者收缩试题内容
        ExpandOrShrink,

        // 系统按钮，由客户端自动添加
        //! 回复进度
        ReplyProgress,
        //! 帮助
        Help,
        //! 提交单选题
        SubmitChoice,
        //! 提交当前试卷
        SubmitPaper,
        //! 提交作业
        SubmitHomework,
        //! 退出试题讲解
        ExitExplanation,
        //! 退出单选试题讲解
        ExitChoiceExplanation,
        //! 重做题目[不是可用的按钮，而仅是提供一个键值用于客户端输入autoit热键时使用]
        ReQuestion,
        //! 返回主界面[不是可用的按钮，而仅是提供一个键值用于客户端输入autoit热键时使用]
        BackToHome
    }
}
