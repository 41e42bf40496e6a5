using System.Collections.Generic;

namespace WELSAVIO.Base.Form
{
    /// <summary>
    /// The bars docked at the top of the screen while a window is in full screen mode; a full
    /// screen window goes below the last one.
    /// </summary>
    public static class ApplicationBar
    {
        public static readonly List<System.Windows.Forms.Form> ApplicationBars = new List<System.Windows.Forms.Form>();
    }
}
