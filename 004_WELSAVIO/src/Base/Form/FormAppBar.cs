/*
 * Keeps a borderless, topmost bar along the bottom of the primary screen's work area. The bar
 * shows the GetKsName and GetKsTicketNumber text, a countdown, and the buttons listed by the paper
 * engine, and a click on a button is raised as one of the class's events. Every update goes
 * through RunOnUiThread, so other threads may call UpdateBar, RefreshData, RefreshTimer and
 * ClearBar. RefreshData rebuilds the buttons and then the timer text, while ClearBar empties all
 * three without moving the bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WELSAVIO.Business;

namespace WELSAVIO.Base.Form
{
    /// <summary>
    /// 底部AppBar：考生、剩余时间和试卷引擎给出的按钮。没有试卷引擎时是空的。
    /// </summary>
    public class FormAppBar : System.Windows.Forms.Form
    {
        private const int BarHeight = 48;

        private readonly IPaperEngine _engine;
        private readonly Label _ks = new Label { Dock = DockStyle.Left, AutoSize = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Label _timer = new Label { Dock = DockStyle.Left, AutoSize = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true };

        public event Action AppBarProgressClicked;
        public event Action AppBarSubmitClicked;
        public event Action AppBarReplyWindowClicked;
        public event Action FinishChoiceQuestionClicked;
        public event Action AppBarHelpClicked;

        public FormAppBar(IPaperEngine engine)
        {
            _engine = engine;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            // Docked controls are laid out starting from the last one added, so _ks sits at the
            // far left, _timer to its right, and _buttons against the right edge.
            Controls.Add(_buttons);
            Controls.Add(_timer);
            Controls.Add(_ks);
            UpdateBar();
            RefreshData();
        }

        /// <summary>
        /// 贴在屏幕工作区底部，占满宽度
        /// </summary>
        public void UpdateBar()
        {
            RunOnUiThread(() =>
            {
                // Example: a work area of 0,0,1920,1040 gives Bounds of 0,992,1920,48.
                var area = Screen.PrimaryScreen.WorkingArea;
                Bounds = new Rectangle(area.Left, area.Bottom - BarHeight, area.Width, BarHeight);
                BringToFront();
            });
        }

        public void RefreshData()
        {
            RunOnUiThread(() =>
            {
                _ks.Text = _engine == null ? "" : _engine.GetKsName() + "  " + _engine.GetKsTicketNumber();
                // Clearing first keeps repeated refreshes from stacking duplicate buttons.
                _buttons.Controls.Clear();
                // GetAppBarButtons gives comma-separated enum names; for example,
                // "Help,SubmitPaper" adds two buttons in that order. Enum.Parse throws for any
                // name that is not an AppBarButtonEnum member.
                foreach (var name in (_engine?.GetAppBarButtons() ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    AddButton((AppBarButtonEnum) Enum.Parse(typeof(AppBarButtonEnum), name));
                }

                RefreshTimer();
            });
        }

        public void RefreshTimer()
        {
            RunOnUiThread(() =>
            {
                // Example: 3725 remaining seconds shows "  剩余时间 01:02:05". A null engine or a
                // disabled timer blanks the label.
                _timer.Text = _engine != null && _engine.IsEnabledTimer()
                    ? "  剩余时间 " + TimeSpan.FromSeconds(_engine.GetRemainDurationSeconds()).ToString(@"hh\:mm\:ss")
                    : "";
            });
        }

        public void ClearBar()
        {
            RunOnUiThread(() =>
            {
                _buttons.Controls.Clear();
                _ks.Text = _timer.Text = "";
            });
        }

        private void AddButton(AppBarButtonEnum button)
        {
            string text;
            Action click;
            // An enum value without a case here adds no button.
            switch (button)
            {
                case AppBarButtonEnum.ShowOrHidAnswerPanel:
                    text = "试题回答";
                    click = () => AppBarReplyWindowClicked?.Invoke();
                    break;
                case AppBarButtonEnum.ReplyProgress:
                    text = "答题进度";
                    click = () => AppBarProgressClicked?.Invoke();
                    break;
                case AppBarButtonEnum.Help:
                    text = "帮助";
                    click = () => AppBarHelpClicked?.Invoke();
                    break;
                case AppBarButtonEnum.SubmitChoice:
                    text = "结束选择题作答";
                    click = () => FinishChoiceQuestionClicked?.Invoke();
                    break;
                case AppBarButtonEnum.SubmitPaper:
                    text = "交卷";
                    click = () => AppBarSubmitClicked?.Invoke();
                    break;
                default:
                    return;
            }

            var control = new Button { Name = button.ToString(), Text = text, AutoSize = true };
            // The event is looked up at click time, so handlers attached after the bar is built
            // still run.
            control.Click += (sender, args) => click();
            _buttons.Controls.Add(control);
        }

        // 计时器在其他线程中刷新；已关闭的AppBar不再刷新
        private void RunOnUiThread(Action action)
        {
            if (IsDisposed) return;
            // BeginInvoke queues the work and returns at once, so callers on other threads do not
            // wait for the update.
            if (InvokeRequired) BeginInvoke(action);
            else action();
        }
    }
}
