namespace WELSAVIO.Business {
    //! 试卷引擎提供的服务
    public interface IPaperEngine {
        //! 获取考生头像
        string GetKsAvatar();
        //! 获取考生准考证号
        string GetKsTicketNumber();
        //! 获取考生姓名
        string GetKsName();
        //! 试卷总时长
        ulong GetTotalDurationSeconds();
        //! 试卷当前正执行的业务类型
        string GetTimerType();
        //! 获取剩余时长，单位是秒
        ulong GetRemainDurationSeconds();
        //! 获取试题所有可用的按钮
        string GetAppBarButtons();
        //! 是否已支持独立的计时器
        bool IsEnabledTimer();
    }
}
