namespace WELSAVIO.Business {
    //! 操作系统控制器服务
    public interface IOsController {
        //! 锁定屏幕
        void LockScreen();
        //! 解锁屏幕
        void UnlockScreen();
    }
}
