using TALVEVEX.DorsaLin.CommonUtils;

namespace TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon
{
    /// <summary>
    /// Centring checks that compare a shape's offset with the position that would centre it.
    /// </summary>
    public class JudgeShapePosition
    {  
        /// <summary>
        /// 判断图表是否水平居中
        /// </summary>
        /// <param name="sildeWidth"></param>
        /// <param name="shpLeft"></param>
        /// <param name="shpWidth"></param>
        /// <returns></returns>
        public static bool IsCenterOfHorizontal(float sildeWidth,float shpLeft,float shpWidth)
        {
            // A shape is centred when left = (width / 2) - (shape width / 2). For example, slide
            // 720 and shape 200 give 260. The comparison goes through strings, so it depends on
            // how IsEqualOfNumberic handles its tolerance.
            return StringUtils.IsEqualOfNumberic(shpLeft.ToString(), (sildeWidth / 2d - shpWidth / 2d).ToString());
        }
        /// <summary>
        /// 判断图表垂直居中
        /// </summary>
        /// <param name="sildeHeight"></param>
        /// <param name="shpTop"></param>
        /// <param name="shpHeight"></param>
        /// <returns></returns>
        public static bool IsCenterOfVertical(float sildeHeight, float shpTop, float shpHeight)
        {
            return StringUtils.IsEqualOfNumberic(shpTop.ToString(), (sildeHeight / 2d - shpHeight / 2d).ToString());
        }
    }
}
