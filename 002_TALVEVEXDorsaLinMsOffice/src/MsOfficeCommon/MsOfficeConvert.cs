/*
 * Converts points to centimetres by dividing by 28.35 points per centimetre and rounding to two
 * places, with halves rounded away from zero. For example, 72 gives 2.5397…, which rounds to 2.54.
 */
using System;

namespace TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon
{
    public class MsOfficeConvert
    {
        private const double BTOCM = 28.35;
        public static double PToCm(float src)
        {
            return Math.Round(src / BTOCM, 2, MidpointRounding.AwayFromZero);
        }
    }
}
