/*
 * Reads the animation setting of one chart on one slide of a candidate's PowerPoint package,
 * chosen by matching OpvbKey.PropKey against PptChartEnum. The package is opened read-only with
 * the Open XML SDK, slide SlideNum (1-based) is located through the slide id list, and the slide's
 * timing tree is searched for chart build elements. ChartNum picks which build element in document
 * order is read. Only ChartAnimationEffectOptions_Sequence produces an answer; any other supported
 * key returns an answer with neither text nor ErrInfo.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using DocumentFormat.OpenXml.Packaging;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.Log;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using DocumentFormat.OpenXml.Presentation;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.OpenXml
{
    /// <summary>
    /// title:PPT解析参数，PptParseParamOfChartXml对象,xml格式
    /// describe:PPT解析参数，PptParseParamOfChartXml对象
    /// </summary>
    [Description("XMl例")]
    public class PptParseParamOfChartXml : AbstractPptParseParamOfChart
    {
        private ILogger log = LoggerClient.GetLogger("PptParseParamOfChartXml");

        /// <summary>
        /// 解析Xml文档
        /// </summary>(xml格式)，获取到关键属性后，返回
        /// <param name="obj">扣分对象（文件的完整目录）</param>
        /// <returns></returns>
        public override IKsAnswer GetKsAnswer(object obj,string scoringResourcePath)
        {
            // A non-string obj becomes null and is rejected by the empty check below.
            string strPptPackageFileName = obj as string;

            if (string.IsNullOrEmpty(strPptPackageFileName))
            {
                log.Debug("考生目标文件为空");
                throw new IllegalMarkParamException("PptParseParamOfBodyXml", "目标文件为空！");
            }
            PptChartEnum proType = PptChartEnum.NotSupport;

            try
            {
                // Case-insensitive parse; an unknown or missing key falls back to NotSupport and
                // is reported through ErrInfo instead of an exception.
                proType = (PptChartEnum)Enum.Parse(typeof(PptChartEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception ex)
            {
                proType = PptChartEnum.NotSupport;
            }

            //声明分值对象
            var ksAnswer = new KsAnswerOfString();
            if (proType == PptChartEnum.NotSupport)
            {
                ksAnswer.ErrInfo = "不支持的属性类型！";
                return ksAnswer;
            }

            // Opened read-only; the using block closes the package on every return path inside it.
            using (PresentationDocument presentationDoc = PresentationDocument.Open(strPptPackageFileName, false))
            {
                PresentationPart presentationDocPart = presentationDoc.PresentationPart;
                if (presentationDocPart == null)
                {
                    ksAnswer.ErrInfo = "打开文件‘"+strPptPackageFileName+"’出错";
                    return ksAnswer;
                }
                DocumentFormat.OpenXml.Presentation.Presentation presentation = presentationDocPart.Presentation;

                // The slide id list holds the slides in presentation order, each pointing to its
                // slide part by relationship id.
                OpenXmlElementList slideIds = presentation.SlideIdList.ChildElements;
                //幻灯片总数
                int slideNum = slideIds.Count;

                // SlideNum is 1-based, so on a 4-slide file values up to 4 pass this check.
                if (this.SlideNum > slideNum)
                {
                    //没有指定的幻灯片，不能解析
                    ksAnswer.ErrInfo = "未在文件中找到指定的幻灯片！";
                    return ksAnswer;
                }

                //获取一张幻灯片
                SlideId slideId = slideIds[this.SlideNum-1] as SlideId;
                // The relationship id resolves the slide part through the presentation part, which
                // owns these relationships.
                string slideRelsId = slideId.RelationshipId;
                SlidePart slidePart = presentationDocPart.GetPartById(slideRelsId) as SlidePart;
                if (proType == PptChartEnum.ChartAnimationEffectOptions_Sequence)
                {
                    //自定义动画内容
                    string chartAnim = "";
                    // Descendants never returns null, so this test only fails when the slide has
                    // no timing element and the null-conditional yields null.
                    if (slidePart.Slide.Descendants<Timing>().FirstOrDefault()?.Descendants<BuildGraphics>() != null)
                    {
                        int num = 0;
                        // Only the first timing element of the slide is searched; build elements
                        // are counted in document order.
                        foreach (var bc in slidePart.Slide.Descendants<Timing>().FirstOrDefault().Descendants<BuildGraphics>())
                        {
                            if (bc == null)
                            {
                                ksAnswer.ErrInfo = "考生未设置动画效果选项！";
                                return ksAnswer;
                            }
                            num++;
                            // ChartNum below 1 is treated as 1; e.g. ChartNum 2 with three build
                            // elements reads the second one.
                            if (num == (ChartNum < 1 ? 1 : ChartNum))
                            {
                                // "As one object" build wins over any sub-element setting;
                                // otherwise the chart build's Build attribute decides.
                                if (bc.BuildAsOne != null)
                                {
                                    chartAnim = "作为一个对象";
                                }
                                else if (bc.BuildSubElement.BuildChart != null)
                                {
                                    // With the Build attribute absent, the fixed text for sending
                                    // all at once is returned.
                                    if (bc.BuildSubElement.BuildChart.Build == null)
                                    {
                                        chartAnim = "整批发送";
                                    }
                                    else
                                    {
                                        // A present Build attribute is reported as the SDK enum
                                        // member name.
                                        chartAnim = bc.BuildSubElement.BuildChart.Build.Value.ToString();
                                    }
                                }
                                break;
                            }
                        }
                    }
                    // An empty result covers both a slide without timing and a ChartNum larger
                    // than the number of build elements.
                    if (!string.IsNullOrEmpty(chartAnim))
                    {
                        ksAnswer.KsAnswerTxt = chartAnim;
                    }
                    else
                    {
                        ksAnswer.ErrInfo = "考生未设置动画效果选项！";
                    }
                }
            }
            // For keys other than the sequence key this returns an answer with no text and no
            // ErrInfo.
            return ksAnswer;
        }
    }
}
