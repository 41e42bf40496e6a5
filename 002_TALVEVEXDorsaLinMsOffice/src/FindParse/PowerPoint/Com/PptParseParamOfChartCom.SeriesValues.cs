/*
 * Turns a PowerPoint chart series' Values or XValues into one comma-separated string. Each
 * non-null element is passed to JoinToString, which rounds numeric text to two decimals and adds a
 * trailing comma. RemoveLastSplitChar then drops the final comma.
 */
using System;
using System.Linq;
using System.Text;
using TALVEVEX.DorsaLin.Log;
using Microsoft.Office.Interop.PowerPoint;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com
{
    public partial class PptParseParamOfChartCom : AbstractPptParseParamOfChart
    {
        ILogger log = LoggerClient.GetLogger("PptParseParamOfChartCom");

        /// <summary>
        /// Null elements are skipped and leave no empty slot, so an all-null series yields an empty
        /// string.
        /// </summary>
        private string GetSeriesValues(Series ArrySeries)
        {
            StringBuilder strlsValues = new StringBuilder(string.Empty);
            string strSeriesValue = string.Empty;
            foreach (object item in (ArrySeries.Values as Array))
            {
                if (item != null)
                {
                    //设置数据的精确度为两位
                    JoinToString(strlsValues, item);
                }
            }

            strSeriesValue = RemoveLastSplitChar(strlsValues.ToString());
            return strSeriesValue;
        }
        /// <summary>
        /// Same path as GetSeriesValues but over the category (X) values, which are often text and
        /// then pass through unrounded.
        /// </summary>
        private string GetSeriesXValues(Series ArrySeries)
        {
            string strSeriesXValue = string.Empty;
            StringBuilder strlsXValues = new StringBuilder(string.Empty);
            foreach (object item in (ArrySeries.XValues as Array))
            {
                if (item != null)
                {
                    //设置数据的精确度为两位
                    JoinToString(strlsXValues, item);
                }
            }
            strSeriesXValue = RemoveLastSplitChar(strlsXValues.ToString());
            return strSeriesXValue;
        }
        /// <summary>
        /// Parsing uses the current culture, but output is invariant, so the decimal point is
        /// always '.'. Math.Round rounds halves to even, so 3.14159 gives "3.14," and 0.125 gives
        /// "0.12,". Text such as "Q1" gives "Q1,".
        /// </summary>
        private void JoinToString(StringBuilder sb, object item)
        {
            if (IsNumeric(item.ToString()))
                sb.Append(Math.Round(double.Parse(item.ToString()), 2).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",");
            else
                sb.Append(item.ToString() + ",");
        }
        /// <summary>
        /// Only one trailing comma is removed, and null or whitespace input is returned unchanged.
        /// </summary>
        public static string RemoveLastSplitChar(string strSrc)
        {
            if (string.IsNullOrWhiteSpace(strSrc))
                return strSrc;
            else if (strSrc.EndsWith(","))
                return strSrc.Substring(0, strSrc.Length - 1);
            else return strSrc;
        }
        /// <summary>
        /// Null or empty input is treated as non-numeric without attempting a parse.
        /// </summary>
        public static bool IsNumeric(string strSrc)
        {
            if (string.IsNullOrEmpty(strSrc))
                return false;
            else
            {
                double num;
                if (Double.TryParse(strSrc, out num))
                    return true;
                else return false;
            }
        }


    }
}
