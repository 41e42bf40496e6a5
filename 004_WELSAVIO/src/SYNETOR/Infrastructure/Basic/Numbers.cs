using System;
using System.Globalization;

namespace SYNETOR.Infrastructure.Basic
{
    public class Numbers
    {
        /// <summary>
        /// A number, or text holding one, as int; null or anything else gives defaultValue.
        /// </summary>
        public static int ToInt(object value, int defaultValue)
        {
            if (value == null) return defaultValue;
            try
            {
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }
}
