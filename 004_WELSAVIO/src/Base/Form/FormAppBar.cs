using System.Drawing;
using System.Windows.Forms;
using WELSAVIO.Business;

namespace WELSAVIO.Base.Form
{
    /// <summary>
    /// The floating bar of a paper's engine (timer and buttons), docked at the bottom of the
    /// working area, above the other windows.
    /// </summary>
    public class FormAppBar : System.Windows.Forms.Form
    {
        private readonly IPaperEngine _engine;

        public FormAppBar(IPaperEngine engine)
        {
            _engine = engine;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            var area = Screen.PrimaryScreen.WorkingArea;
            Bounds = new Rectangle(area.Left, area.Bottom - 48, area.Width, 48);
        }
    }
}
