namespace WELSAVIO.Base.Util
{
    /// <summary>
    /// Win32 MARGINS: frame widths in pixels, in this order.
    /// </summary>
    public struct MARGINS
    {
        public int cxLeftWidth, cxRightWidth, cyTopHeight, cyBottomHeight;
    }
}
