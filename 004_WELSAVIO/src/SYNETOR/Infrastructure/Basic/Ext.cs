using System;

namespace SYNETOR.Infrastructure.Basic
{
    public class Ext
    {
        /// <summary>
        /// Cuts the value to the given number of decimals without rounding: Sub(1.239, 2) is 1.23.
        /// </summary>
        public static double Sub(double value, int decimals)
        {
            var factor = Math.Pow(10, decimals);
            return Math.Truncate(value * factor) / factor;
        }
    }
}
