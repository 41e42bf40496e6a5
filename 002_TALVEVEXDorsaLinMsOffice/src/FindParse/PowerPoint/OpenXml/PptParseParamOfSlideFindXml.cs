/*
 * Reads a run's font property from one slide of a .pptx file with the Open XML SDK, with the
 * package opened read-only. After the path and key checks, the slide is found in presentation
 * order and the shapes are narrowed by TextFrame. The first paragraph that has runs and whose text
 * contains Find, ignoring case, decides the answer. Only the run's own properties are read, so
 * values inherited from paragraph, layout or master settings show as empty or false.
 */
using System;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.Log;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.OpenXml
{
    /// <summary>
    /// 从pptx文件中查找包含Find文字的文本，读取其字体属性（xml格式）
    /// </summary>
    public class PptParseParamOfSlideFindXml : AbstractPptParseParamOfSlideFind
    {
        private ILogger log = LoggerClient.GetLogger("PptParseParamOfSlideFindXml");

        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            string fileFullName = obj as string;
            // An empty path throws, while an unknown key or a missing slide only sets error info.
            if (string.IsNullOrEmpty(fileFullName))
            {
                log.Debug("考生目标文件为空");
                throw new IllegalMarkParamException("PptParseParamOfSlideFindXml", "目标文件为空！");
            }
            PptSlideFindEnum propType = PptSlideFindEnum.NotSupport;
            try
            {
                propType = (PptSlideFindEnum)Enum.Parse(typeof(PptSlideFindEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                propType = PptSlideFindEnum.NotSupport;
            }
            var ksAnswer = new KsAnswerOfString();
            if (propType == PptSlideFindEnum.NotSupport)
            {
                ksAnswer.ErrInfo = "不支持的属性类型！";
                return ksAnswer;
            }
            using (PresentationDocument pptDoc = PresentationDocument.Open(fileFullName, false))
            {
                // SlideIdList holds the slides in presentation order, so index SlideNum - 1 is the
                // slide at that position; for SlideNum 3 it is slideIds[2].
                var slideIds = pptDoc.PresentationPart.Presentation.SlideIdList.Elements<P.SlideId>().ToList();
                if (this.SlideNum > slideIds.Count)
                {
                    ksAnswer.ErrInfo = "未在文件中找到指定的幻灯片！";
                    return ksAnswer;
                }
                var slidePart = (SlidePart)pptDoc.PresentationPart.GetPartById(slideIds[this.SlideNum - 1].RelationshipId);
                // A null Find becomes empty text, which every paragraph contains, so the first
                // paragraph with runs matches.
                string find = (this.Find ?? "").ToLower();
                //TextFrame大于0时只查找该序号的文本框；第一个包含查找文字的段落，整段属性取其首个文字块，部分属性取包含查找文字的文字块
                var shapes = slidePart.Slide.Descendants<P.Shape>().ToList();
                // Descendants includes shapes inside groups, counted in document order. A
                // TextFrame past the end leaves no shapes, and the search ends in the not-found
                // error.
                if (this.TextFrame > 0)
                {
                    shapes = shapes.Skip(this.TextFrame - 1).Take(1).ToList();
                }
                foreach (A.Paragraph para in shapes.SelectMany(s => s.Descendants<A.Paragraph>()))
                {
                    var runs = para.Elements<A.Run>().ToList();
                    // Matching uses the whole paragraph text, so a Find split across several runs
                    // still matches here.
                    if (runs.Count == 0 || !para.InnerText.ToLower().Contains(find))
                    {
                        continue;
                    }
                    bool isPart = propType.ToString().StartsWith("SlidePart");
                    // When no single run holds Find, as with text split across runs, the part
                    // lookup falls back to the first run.
                    A.Run run = isPart ? (runs.FirstOrDefault(r => r.InnerText.ToLower().Contains(find)) ?? runs[0]) : runs[0];
                    // A run with no properties is read as an empty set, so each case below reports
                    // its absent value.
                    A.RunProperties rPr = run.RunProperties ?? new A.RunProperties();
                    switch (propType)
                    {
                        case PptSlideFindEnum.SlideFontSize:
                        case PptSlideFindEnum.SlidePartFontSize:
                            // Sizes are stored in hundredths of a point: 2400 gives "24" and 1050
                            // gives "10.5", formatted with the current culture.
                            ksAnswer.KsAnswerTxt = rPr.FontSize == null ? "" : (rPr.FontSize.Value / 100.0).ToString();
                            break;
                        case PptSlideFindEnum.SlideFontName:
                        case PptSlideFindEnum.SlidePartFontName:
                            ksAnswer.KsAnswerTxt = rPr.GetFirstChild<A.LatinFont>()?.Typeface?.Value ?? "";
                            break;
                        case PptSlideFindEnum.SlideFontName_FarEast:
                        case PptSlideFindEnum.SlidePartFontName_FarEast:
                            ksAnswer.KsAnswerTxt = rPr.GetFirstChild<A.EastAsianFont>()?.Typeface?.Value ?? "";
                            break;
                        case PptSlideFindEnum.SlideFontBold:
                        case PptSlideFindEnum.SlidePartFontBold:
                            ksAnswer.KsAnswerTxt = rPr.Bold != null && rPr.Bold.Value ? "true" : "false";
                            break;
                        case PptSlideFindEnum.SlidePartFontUnderline:
                            // Any underline kind other than None counts as underlined.
                            ksAnswer.KsAnswerTxt = rPr.Underline != null && rPr.Underline.Value != A.TextUnderlineValues.None ? "true" : "false";
                            break;
                        default:
                            // Other parsed keys return no text, only this description.
                            ksAnswer.KsAnswerDescription = "目前尚未对【" + propType + "】属性进行解析。";
                            break;
                    }
                    return ksAnswer;
                }
            }
            ksAnswer.ErrInfo = string.Format("第{0}张幻灯片中未找到'{1}'", this.SlideNum, this.Find);
            return ksAnswer;
        }
    }
}
