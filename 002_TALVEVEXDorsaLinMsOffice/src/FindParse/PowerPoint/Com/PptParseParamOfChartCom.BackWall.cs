/*
 * Reads one fill property of a chart's 3-D background surface and returns it as text in a string
 * answer. Define1 picks the surface and Define2 picks the property, both compared
 * case-insensitively, and both must be set on the instance before the call. Bad or empty input is
 * reported through ErrInfo instead of an exception.
 */
using Microsoft.Office.Interop.PowerPoint;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com
{
    public partial class PptParseParamOfChartCom: AbstractPptParseParamOfChart
    {
        /// <summary>
        /// Define1 accepts BackWall, SideWall or Floor; Define2 accepts FillType, GradientStyle,
        /// PresetGradientType, PresetTexture or TextureType.
        /// </summary>
        private IKsAnswer GetChartBackWallPropVals(Chart chart)
        {
            KsAnswerOfString ksAnswerOfString = new KsAnswerOfString();
            // Declared dynamic so the wall objects and the floor object, which are different
            // interop types, can share one late-bound Fill lookup below.
            dynamic dynamicObj = null;
            if (string.IsNullOrEmpty(this.Define1))
            {
                ksAnswerOfString.ErrInfo = "Define1参数为空！";
                return ksAnswerOfString;
            }
            if ("BackWall".Equals(this.Define1, System.StringComparison.OrdinalIgnoreCase))
            {
                dynamicObj = chart.BackWall;
            }
            else if ("SideWall".Equals(this.Define1, System.StringComparison.OrdinalIgnoreCase))
            {
                dynamicObj = chart.SideWall;
            }
            else if ("Floor".Equals(this.Define1, System.StringComparison.OrdinalIgnoreCase))
            {
                dynamicObj = chart.Floor;
            }
            // Any Define1 value other than the three names leaves this null, so it gets the same
            // error as a surface that came back null.
            if (dynamicObj == null)
            {
                ksAnswerOfString.ErrInfo = "获取指定背景对象为空！";
                return ksAnswerOfString;
            }

            if (dynamicObj == null || string.IsNullOrEmpty(this.Define2))
            {
                ksAnswerOfString.ErrInfo = "Define2参数为空！";
                return ksAnswerOfString;
            }
            // For example, Define2 "filltype" matches here and the fill type is stored as its
            // string form.
            if ("FillType".Equals(this.Define2, System.StringComparison.OrdinalIgnoreCase))
            {
                ksAnswerOfString.KsAnswerTxt = dynamicObj.Fill.Type.ToString();
            }
            else if ("GradientStyle".Equals(this.Define2, System.StringComparison.OrdinalIgnoreCase))
            {
                ksAnswerOfString.KsAnswerTxt = dynamicObj.Fill.GradientStyle.ToString();
            }
            else if ("PresetGradientType".Equals(this.Define2, System.StringComparison.OrdinalIgnoreCase))
            {
                ksAnswerOfString.KsAnswerTxt = dynamicObj.Fill.PresetGradientType.ToString();
            }
            else if ("PresetTexture".Equals(this.Define2, System.StringComparison.OrdinalIgnoreCase))
            {
                ksAnswerOfString.KsAnswerTxt = dynamicObj.Fill.PresetTexture.ToString();
            }
            else if ("TextureType".Equals(this.Define2, System.StringComparison.OrdinalIgnoreCase))
            {
                ksAnswerOfString.KsAnswerTxt = dynamicObj.Fill.TextureType.ToString();
            }
            // If Define2 names none of the five properties, the answer comes back with neither
            // KsAnswerTxt nor ErrInfo set.
            return ksAnswerOfString;
        }
    }
}
