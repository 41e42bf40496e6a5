/*
 * Turns a parameter string into an int. Null or empty gives 0, and other text goes through
 * Convert.ToInt32, which throws on non-numeric or out-of-range input. For example, "12" gives 12.
 */
using System;

namespace TALVEVEX.DorsaLin.MsOffice
{
    public class OfficeParseUtils
    {
        public static int SetFindParam(string strSrc)
        {
            if (string.IsNullOrEmpty(strSrc))
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(strSrc);
            }
        }
    }
}
