/*
 * Rectangle given by its four edges, laid out in the order left, top, right, bottom.
 */
using System;

namespace WELSAVIO.Base.Util
{
    public struct RECT
    {
        public Int32 left, top, right, bottom;
        public RECT(Int32 left, Int32 top, Int32 right, Int32 bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }

        public static RECT FromXYWH(Int32 x, Int32 y, Int32 width, Int32 height)
        {
            // Right and bottom are origin plus size, so (10, 20, 100, 50) gives right 110 and
            // bottom 70.
            return new RECT(x, y, x + width, y + height);
        }
    }
}
