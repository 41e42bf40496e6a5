/*
 * Reads one page-layout property of an open Word document through COM and returns it as text in a
 * KsAnswerOfString. GetKsAnswer parses the configured property key into a WordPageSetupEnum and
 * dispatches on it. Most keys read the PageSetup, Borders or header/footer of section SectionsNum;
 * header and footer keys go through GetHeaderInfo, and length keys go through GetWordMargin, which
 * reports centimetres. GetSectionsOrPageNum can locate text described by Define7 and return its
 * section or page number. GetHeaderInfo and the text-watermark branch write that section back into
 * SectionsNum, so later reads on the same object use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Word;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using TALVEVEX.DorsaLin.Log;
using System.Windows;
using System.Text.RegularExpressions;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    /// <summary>
    /// Works from inherited settings. SectionsNum is the 1-based section that most branches read.
    /// Define1, Define2, Define7 and Define8 carry keyword options, HeaderFooterIndex picks a
    /// header or footer, and Find_TextFrameNum indexes inline shapes. Location lookups overwrite
    /// SectionsNum, so one instance carries that value from call to call.
    /// </summary>
    public class WordParseParamOfPageSetupCom : AbstractWordParseParamOfPageSetup
    {
        private ILogger log = LoggerClient.GetLogger("WordParseParamOfPageSetupCom");

        /// <summary>
        /// obj must be a Word _Document. The answer holds the value text in KsAnswerTxt, an
        /// optional unit note in KsAnswerDescription, or a reason in ErrInfo. The property to read
        /// comes from OpvbKey.PropKey.
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            _Document doc = obj as _Document;
            // A null obj, or any object that is not a _Document, ends the call with
            // IllegalMarkParamException before any property is read.
            if (doc == null)
            {
                throw new IllegalMarkParamException("WordParseParamOfPageSetupCom", "不是要求的MSWord._Document类型");
            }

            WordPageSetupEnum wortPageSetupEnu = WordPageSetupEnum.NotSupport;
            try
            {
                // Matching ignores case, so "papersize" selects PaperSize. An unknown or null key
                // throws, and the catch below turns it into NotSupport. A numeric string also
                // parses, to the enum value with that number.
                wortPageSetupEnu = (WordPageSetupEnum)Enum.Parse(typeof(WordPageSetupEnum), this.OpvbKey.PropKey, true);
            }
            catch (System.Exception)
            {
                wortPageSetupEnu = WordPageSetupEnum.NotSupport;
            }


            // Whichever branch matches fills this one answer object. It is returned at the end
            // unless that branch returns early.
            KsAnswerOfString ksAnsWord = new KsAnswerOfString();//针对Word属性的答案

            //针对不支持的属性
            if (wortPageSetupEnu == WordPageSetupEnum.NotSupport)
            {
                // An unsupported key stops here with only ErrInfo set, before any COM property is
                // touched.
                ksAnsWord.ErrInfo = "不支持的属性类型！";
                return ksAnsWord;
            }

            //针对特殊的属性
            if (wortPageSetupEnu == WordPageSetupEnum.Zoom)//针对文档显示比例的属性提取
            {
                // Zoom is handled before the section count check because it reads the view of the
                // application's active window pane, not a section. The answer is the integer
                // percentage, such as "100".
                ksAnsWord.KsAnswerTxt = doc.Application.ActiveWindow.ActivePane.View.Zoom.Percentage.ToString();
                return ksAnsWord;
            }

            // With 2 sections and SectionsNum 3, the answer carries only ErrInfo and every
            // property branch below is skipped. SectionsNum equal to the section count passes.
            if (doc.Sections.Count < SectionsNum)
            {
                // Falling through to the final return leaves KsAnswerTxt as the new answer object
                // set it.
                ksAnsWord.ErrInfo = "Section数量小于参数指定";
            }
            else {

                //Word页面设置属性
                if (wortPageSetupEnu == WordPageSetupEnum.PaperWidth
                    || wortPageSetupEnu == WordPageSetupEnum.PaperHeight
                    || wortPageSetupEnu == WordPageSetupEnum.Page_TopMargin
                    || wortPageSetupEnu == WordPageSetupEnum.Page_BottomMargin
                    || wortPageSetupEnu == WordPageSetupEnum.Page_LeftMargin
                    || wortPageSetupEnu == WordPageSetupEnum.Page_RightMargin
                    || wortPageSetupEnu == WordPageSetupEnum.Page_GutterCm
                    || wortPageSetupEnu == WordPageSetupEnum.Page_HeaderDistanceCm
                    || wortPageSetupEnu == WordPageSetupEnum.Page_FooterDistanceCm)
                {
                    // These nine keys share GetWordMargin, which writes a centimetre value and a
                    // unit note into this same answer object.
                    GetWordMargin(doc, ksAnsWord, wortPageSetupEnu);
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.Page_Margin)
                {
                    // Raw values in points, joined by single spaces in top, bottom, left, right
                    // order; for example "72 72 90 90".
                    string wordPsTxt = doc.Sections[SectionsNum].PageSetup.TopMargin.ToString()
                        + " " + doc.Sections[SectionsNum].PageSetup.BottomMargin.ToString()
                        + " " + doc.Sections[SectionsNum].PageSetup.LeftMargin.ToString()
                        + " " + doc.Sections[SectionsNum].PageSetup.RightMargin.ToString();
                    ksAnsWord.KsAnswerTxt = wordPsTxt.ToString();
                    ksAnsWord.KsAnswerDescription = " (单位:磅) ";
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.Page_MarginCm)
                {
                    // Same order as Page_Margin, but each margin is converted to centimetres and
                    // rounded to one decimal with "f1", giving for example "2.5 2.5 3.2 3.2".
                    string wordPsTxt = MsOfficeConvert.PToCm(doc.Sections[SectionsNum].PageSetup.TopMargin).ToString("f1")
                       + " " + MsOfficeConvert.PToCm(doc.Sections[SectionsNum].PageSetup.BottomMargin).ToString("f1")
                       + " " + MsOfficeConvert.PToCm(doc.Sections[SectionsNum].PageSetup.LeftMargin).ToString("f1")
                       + " " + MsOfficeConvert.PToCm(doc.Sections[SectionsNum].PageSetup.RightMargin).ToString("f1");
                    ksAnsWord.KsAnswerTxt = wordPsTxt.ToString();
                    ksAnsWord.KsAnswerDescription = " (单位:厘米) ";
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.PaperSize)
                {
                    // The WdPaperSize value is printed through ToString, so a defined member
                    // appears by its enum name rather than its number.
                    ksAnsWord.KsAnswerTxt = doc.Sections[SectionsNum].PageSetup.PaperSize.ToString();
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.CustomLabels)
                {
                    // Walks the application's custom mailing labels, not the document. Every label
                    // whose name contains Define1, ignoring case, appends its requested measures,
                    // so two matching labels give two runs of entries back to back.
                    foreach (CustomLabel cl in doc.Application.MailingLabel.CustomLabels)
                    {
                        if (cl.Name.ToUpper().Contains(Define1.ToUpper()))
                        {
                            // Each length is multiplied by 0.03527 and printed with two decimals
                            // under a CM label. A TopMargin of 72 gives 2.53944, written
                            // "上边距:2.54CM|". Define2 keywords choose which entries appear, always
                            // in this fixed order.
                            if (Define2.Contains("上边距"))
                            {
                                ksAnsWord.KsAnswerTxt += string.Format("上边距:{0}CM|", (cl.TopMargin*0.03527).ToString("0.00"));
                            }
                            if (Define2.Contains("侧边距")) {
                                ksAnsWord.KsAnswerTxt += string.Format("侧边距:{0}CM|", (cl.SideMargin * 0.03527).ToString("0.00"));
                            }
                            if (Define2.Contains("纵向跨度"))
                            {
                                ksAnsWord.KsAnswerTxt += string.Format("纵向跨度:{0}CM|", (cl.VerticalPitch * 0.03527).ToString("0.00"));
                            }
                            if (Define2.Contains("横向跨度"))
                            {
                                ksAnsWord.KsAnswerTxt += string.Format("横向跨度:{0}CM|", (cl.HorizontalPitch * 0.03527).ToString("0.00"));
                            }
                            if (Define2.Contains("标签高度"))
                            {
                                ksAnsWord.KsAnswerTxt += string.Format("标签高度:{0}CM|", (cl.Height * 0.03527).ToString("0.00"));
                            }
                            if (Define2.Contains("标签宽度"))
                            {
                                ksAnsWord.KsAnswerTxt += string.Format("标签宽度:{0}CM|", (cl.Width * 0.03527).ToString("0.00"));
                            }
                            if (Define2.Contains("标签列数"))
                            {
                                // Column and row counts are printed as plain integers, without the
                                // scaling used for lengths.
                                ksAnsWord.KsAnswerTxt += string.Format("标签列数:{0}|", cl.NumberAcross.ToString());
                            }
                            if (Define2.Contains("标签行数"))
                            {
                                ksAnsWord.KsAnswerTxt += string.Format("标签行数:{0}|", cl.NumberDown.ToString());
                            }
                            if (Define2.Contains("页面大小"))
                            {
                                ksAnsWord.KsAnswerTxt += string.Format("页面大小:{0}|",cl.PageSize.ToString());
                            }
                        }
                    }
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.MirrorMargins)
                {
                    // Word reports true as -1, so negating gives "1" when mirror margins are on
                    // and "0" when they are off. The two header/footer flags further down are
                    // negated the same way.
                    ksAnsWord.KsAnswerTxt = (doc.Sections[SectionsNum].PageSetup.MirrorMargins * -1).ToString();
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.TwoPagesOnOne)
                {
                    // TwoPagesOnOne is printed as read, without the negation used for
                    // MirrorMargins.
                    ksAnsWord.KsAnswerTxt = doc.Sections[SectionsNum].PageSetup.TwoPagesOnOne.ToString();
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.PaperOrientation)
                {
                    ksAnsWord.KsAnswerTxt = doc.Sections[SectionsNum].PageSetup.Orientation.ToString();
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.PageNums)
                {
                    // Counts pages for the whole document, whatever SectionsNum is; the true
                    // argument includes footnotes and endnotes in the statistic.
                    ksAnsWord.KsAnswerTxt = doc.ComputeStatistics(WdStatistic.wdStatisticPages, true).ToString();//页面数	
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.OddAndEvenPagesHeaderFooter)
                {
                    ksAnsWord.KsAnswerTxt = (doc.Sections[SectionsNum].PageSetup.OddAndEvenPagesHeaderFooter * -1).ToString();
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.DifferentFirstPageHeaderFooter)
                {
                    ksAnsWord.KsAnswerTxt = (doc.Sections[SectionsNum].PageSetup.DifferentFirstPageHeaderFooter * -1).ToString();
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.LinesPage)
                {
                    // LinesPage and PageSetup_LinesPage both read the same PageSetup value.
                    ksAnsWord.KsAnswerTxt = doc.Sections[SectionsNum].PageSetup.LinesPage.ToString();
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.PageSetup_CharsLine)
                {
                    ksAnsWord.KsAnswerTxt = doc.Sections[SectionsNum].PageSetup.CharsLine.ToString();
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.PageSetup_LinesPage)
                {
                    ksAnsWord.KsAnswerTxt = doc.Sections[SectionsNum].PageSetup.LinesPage.ToString();
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.Page_BorderOutsideLineStyle)
                {
                    // The outside line style is read first as enum text. Only when that text
                    // equals "9999999" is each border listed separately.
                    string borderOutsideLineStyle = doc.Sections[SectionsNum].Borders.OutsideLineStyle.ToString();

                    if (borderOutsideLineStyle == "9999999")
                    {
                        // The label restarts the string and per-border entries follow it. Art
                        // style details are collected in a second string that is appended last,
                        // e.g. "线型：Top:1|Left:1|Bottom:1|Right:1|艺术型:…|宽度:…|".
                        borderOutsideLineStyle = "线型：";
                        string artdwdOutsideLineStyle = "";
                        int j = 0;
                        foreach (Border border in doc.Sections[SectionsNum].Borders)
                        {
                            // Labels come from enumeration position. The first border is called
                            // Top and also supplies ArtStyle and ArtWidth; positions 1 to 3 are
                            // Left, Bottom and Right; any later border gets only its number.
                            switch (j)
                            {
                                case 0:
                                    borderOutsideLineStyle += "Top:";
                                    artdwdOutsideLineStyle += "艺术型:" + border.ArtStyle +"|";
                                    artdwdOutsideLineStyle += "宽度:" + border.ArtWidth +"|";
                                    break;
                                case 1:
                                    borderOutsideLineStyle += "Left:";
                                    break;
                                case 2:
                                    borderOutsideLineStyle += "Bottom:";
                                    break;
                                case 3:
                                    borderOutsideLineStyle += "Right:";
                                    break;
                                default: break;
                            }
                            // The line style is written as its integer value, followed by "|".
                            borderOutsideLineStyle += Convert.ToInt32(border.LineStyle) + "|";//边框线型
                            j++;
                        }
                        borderOutsideLineStyle += artdwdOutsideLineStyle;
                    }
                    ksAnsWord.KsAnswerTxt = borderOutsideLineStyle;
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.Page_BorderOutsideLineWidth)
                {
                    ksAnsWord.KsAnswerTxt = doc.Sections[SectionsNum].Borders.OutsideLineWidth.ToString();
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.Page_BorderOutsideColor)
                {
                    ksAnsWord.KsAnswerTxt = doc.Sections[SectionsNum].Borders.OutsideColor.ToString();
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.Page_BorderShadow)
                {
                    // Shadow is written as an integer rather than as its text form.
                    ksAnsWord.KsAnswerTxt = Convert.ToInt32(doc.Sections[SectionsNum].Borders.Shadow).ToString();
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.Page_GutterPos)
                {
                    ksAnsWord.KsAnswerTxt = doc.Sections[SectionsNum].PageSetup.GutterPos.ToString();
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.PageVerticalAlignment)
                {
                    ksAnsWord.KsAnswerTxt = doc.Sections[SectionsNum].PageSetup.VerticalAlignment.ToString();
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.LineNumbering)
                {
                    // Active uses Word's -1 for on and 0 for off. Any other value leaves
                    // KsAnswerTxt as it was.
                    int addLineNumber = doc.Sections[SectionsNum].PageSetup.LineNumbering.Active;
                    switch (addLineNumber)
                    {
                        case -1://添加了行号
                            // A restart mode other than the three listed adds no text, so the
                            // answer then begins directly with "|起始编号：".
                            switch (doc.Sections[SectionsNum].PageSetup.LineNumbering.RestartMode)
                            {
                                case WdNumberingRule.wdRestartContinuous:
                                    ksAnsWord.KsAnswerTxt = "连续";
                                    break;
                                case WdNumberingRule.wdRestartPage:
                                    ksAnsWord.KsAnswerTxt = "每页重编行号";
                                    break;
                                case WdNumberingRule.wdRestartSection:
                                    ksAnsWord.KsAnswerTxt = "每节重编行号";
                                    break;
                                default: break;
                            }
                            // Example: continuous numbering starting at 1, distance 0, every 5
                            // lines gives "连续|起始编号：1|距正文：0|行号间隔：5".
                            ksAnsWord.KsAnswerTxt += "|起始编号："+doc.Sections[SectionsNum].PageSetup.LineNumbering.StartingNumber.ToString();
                            ksAnsWord.KsAnswerTxt += "|距正文：" + doc.Sections[SectionsNum].PageSetup.LineNumbering.DistanceFromText.ToString();
                            ksAnsWord.KsAnswerTxt += "|行号间隔：" + doc.Sections[SectionsNum].PageSetup.LineNumbering.CountBy.ToString();
                            break;
                        case 0://没有添加行号
                            ksAnsWord.KsAnswerTxt = "无";
                            break;
                        default:break;
                    }
                }
                //页眉页脚样式属性
                else if (wortPageSetupEnu == WordPageSetupEnum.HeaderText || wortPageSetupEnu == WordPageSetupEnum.HeaderLinkToPrevious || wortPageSetupEnu == WordPageSetupEnum.HeaderTextShape
                    || wortPageSetupEnu == WordPageSetupEnum.FooterText || wortPageSetupEnu == WordPageSetupEnum.FooterFields || wortPageSetupEnu == WordPageSetupEnum.HeaderFields
                    || wortPageSetupEnu == WordPageSetupEnum.FooterTextAlignment || wortPageSetupEnu == WordPageSetupEnum.HeaderTextRegex || wortPageSetupEnu == WordPageSetupEnum.FooterPageNumbersStyle
                    || wortPageSetupEnu == WordPageSetupEnum.StartingNumber || wortPageSetupEnu == WordPageSetupEnum.PageNumberRestartNumberingAtSection || wortPageSetupEnu == WordPageSetupEnum.FooterPageNumbersCount
                    || wortPageSetupEnu == WordPageSetupEnum.FooterShowFirstPageNumber || wortPageSetupEnu == WordPageSetupEnum.RestartNumberingAtSection || wortPageSetupEnu == WordPageSetupEnum.HeaderShapeWidth
                    || wortPageSetupEnu == WordPageSetupEnum.HeaderShapeHeight || wortPageSetupEnu == WordPageSetupEnum.HeaderBorderBottomWidth || wortPageSetupEnu == WordPageSetupEnum.HeaderBorderBottomColor
                    || wortPageSetupEnu == WordPageSetupEnum.HeaderBorderBottomStyle || wortPageSetupEnu == WordPageSetupEnum.Page_BorderShadow || wortPageSetupEnu == WordPageSetupEnum.HeaderStartingNumber
                    || wortPageSetupEnu == WordPageSetupEnum.FooterStartingNumber || wortPageSetupEnu == WordPageSetupEnum.HeaderPageNumberStyle || wortPageSetupEnu == WordPageSetupEnum.HeaderPoints
                    || wortPageSetupEnu == WordPageSetupEnum.HeaderFont || wortPageSetupEnu == WordPageSetupEnum.HeaderTextAlignment || wortPageSetupEnu == WordPageSetupEnum.HeaderProperties
                    || wortPageSetupEnu == WordPageSetupEnum.FooterProperties || wortPageSetupEnu == WordPageSetupEnum.FooterPageShapeStyleNum || wortPageSetupEnu == WordPageSetupEnum.FooterPageShapeStyle
                    || wortPageSetupEnu == WordPageSetupEnum.HeaderFontNameFarEast|| wortPageSetupEnu == WordPageSetupEnum.HeaderShapeAlternativeText
                    || wortPageSetupEnu == WordPageSetupEnum.HeadersTextAll || wortPageSetupEnu == WordPageSetupEnum.FootersTextAll
                    || wortPageSetupEnu == WordPageSetupEnum.SectionNumber)
                {
                    // GetHeaderInfo first relocates SectionsNum from Define7. It returns an empty
                    // string when that location is not found, except for SectionNumber.
                    ksAnsWord.KsAnswerTxt = GetHeaderInfo(doc, wortPageSetupEnu);
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.RangeTextPageNumber)
                {
                    // Page number at the end of the Define7 location. Without Define7, or when
                    // nothing is found, the answer is "-1".
                    ksAnsWord.KsAnswerTxt = GetSectionsOrPageNum(doc, 1).ToString();
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.IsHeaderExist)
                {
                    // The header counts as existing when its text, with paragraph marks, line
                    // feeds and \a removed, is not empty or whitespace; the answer is "True" or
                    // "False". The GetHeaderInfo call also resets SectionsNum.
                    ksAnsWord.KsAnswerTxt = (!string.IsNullOrWhiteSpace(GetHeaderInfo(doc,WordPageSetupEnum.HeaderText))).ToString();
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.IsFooterExist)
                {
                    ksAnsWord.KsAnswerTxt = (!string.IsNullOrWhiteSpace(GetHeaderInfo(doc, WordPageSetupEnum.FooterText))).ToString();
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.PageCustomAttr)
                {//自定义的属性 页面边距等 
                    // Starts empty so the margin parts can be appended in top, bottom, left, right
                    // order.
                    ksAnsWord.KsAnswerTxt = "";
                    // Nothing is added unless Define1 contains "页面边距"; each side keyword then adds
                    // that side's margin.
                    if (Define1.Contains("页面边距"))
                    {
                        // One scratch answer is reused. GetWordMargin overwrites its text on each
                        // call, so each part holds only its own margin.
                        KsAnswerOfString tempKsAns = new KsAnswerOfString();
                        if (Define1.Contains("上边距"))
                        {
                            GetWordMargin(doc, tempKsAns, WordPageSetupEnum.Page_TopMargin);
                            // The centimetre text is parsed back to double and reformatted with
                            // "F" under the current culture, e.g. 2.5 becomes "2.50|" where that
                            // culture shows two decimals.
                            ksAnsWord.KsAnswerTxt += string.Format("{0:F}|", Convert.ToDouble(tempKsAns.KsAnswerTxt));
                        }
                        if (Define1.Contains("下边距"))
                        {
                            GetWordMargin(doc, tempKsAns, WordPageSetupEnum.Page_BottomMargin);
                            ksAnsWord.KsAnswerTxt += string.Format("{0:F}|", Convert.ToDouble(tempKsAns.KsAnswerTxt));
                        }
                        if (Define1.Contains("左边距"))
                        {
                            GetWordMargin(doc, tempKsAns, WordPageSetupEnum.Page_LeftMargin);
                            ksAnsWord.KsAnswerTxt += string.Format("{0:F}|", Convert.ToDouble(tempKsAns.KsAnswerTxt));
                        }
                        if (Define1.Contains("右边距"))
                        {
                            GetWordMargin(doc, tempKsAns, WordPageSetupEnum.Page_RightMargin);
                            ksAnsWord.KsAnswerTxt += string.Format("{0:F}|", Convert.ToDouble(tempKsAns.KsAnswerTxt));
                        }
                    }
                    // Trimming drops the final separator: with top and left requested, the answer
                    // reads like "2.50|3.20".
                    ksAnsWord.KsAnswerTxt = ksAnsWord.KsAnswerTxt.Trim(new char[] { '|' });
                    // The description repeats Define1, showing which parts were requested.
                    ksAnsWord.KsAnswerDescription = Define1;
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.WaterMarkText)
                {
                    // The located section replaces SectionsNum for the rest of this object's use.
                    // A location that is not found yields -1, and no section is read.
                    SectionsNum = GetSectionsOrPageNum(doc, 0);
                    if (SectionsNum < 1)
                    {
                        ksAnsWord.ErrInfo = "未找到指定位置";
                        return ksAnsWord;
                    }

                    // The watermark is read from the located section, in the header that
                    // GetHfByIndex picks from HeaderFooterIndex.
                    Section seciton = doc.Sections[SectionsNum];
                    StringBuilder waterMarkInfo = new StringBuilder();
                    ShapeRange sr = seciton.Headers[GetHfByIndex(doc, HeaderFooterIndex)].Range.ShapeRange;
                    foreach (Microsoft.Office.Interop.Word.Shape shape in sr)
                    {//存在艺术字形式的水印     艺术字形式与文本形式的水印会同时存在            文本形式的水印属于shape
                        // HasText uses Word's -1 for true. A text-frame shape contributes its
                        // text, then font name, size, RGB colour and transparency when Define1
                        // names them, each ending in ";".
                        if (shape.TextFrame.HasText == -1
                            && !string.IsNullOrEmpty(shape.TextFrame.TextRange.Text))
                        {//Shape默认 
                            waterMarkInfo.Append(shape.TextFrame.TextRange.Text + ";");
                            if (Define1.Contains("字体"))
                            {
                                waterMarkInfo.Append(shape.TextFrame.TextRange.Font.Name + ";");
                            }
                            if (Define1.Contains("字号"))
                            {
                                waterMarkInfo.Append(shape.TextFrame.TextRange.Font.Size.ToString() + ";");
                            }
                            if (Define1.Contains("颜色"))
                            {
                                waterMarkInfo.Append(shape.TextFrame.TextRange.Font.TextColor.RGB + ";");
                            }
                            if (Define1.Contains("半透明"))
                            {
                                waterMarkInfo.Append(shape.TextFrame.TextRange.Font.Fill.Transparency + ";");
                            }
                        }



                        // A text-effect shape adds its own text and settings. Here the colour and
                        // transparency come from the shape fill, not from a text range.
                        if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoTextEffect &&
                            !string.IsNullOrEmpty(shape.TextEffect.Text))
                        {//如果为艺术字水印
                            waterMarkInfo.Append(shape.TextEffect.Text + ";");
                            if (Define1.Contains("字体"))
                            {
                                waterMarkInfo.Append(shape.TextEffect.FontName + ";");
                            }
                            if (Define1.Contains("字号"))
                            {
                                waterMarkInfo.Append(shape.TextEffect.FontSize.ToString() + ";");
                            }
                            if (Define1.Contains("颜色"))
                            {
                                waterMarkInfo.Append(shape.Fill.ForeColor.RGB + ";");
                            }
                            if (Define1.Contains("半透明"))
                            {
                                waterMarkInfo.Append(shape.Fill.Transparency + ";");
                            }
                        }

                        // Layout is added for every shape in the header, whatever its kind, when
                        // Define1 asks for it. Any non-zero rotation reads 斜式 and zero reads 水平.
                        if (Define1.Contains("版式"))
                        {//版式:Raw:0 斜式：45度左右斜（Rotation）                        
                            waterMarkInfo.Append(string.Format("版式：{0}", shape.Rotation != 0 ? "斜式" : "水平;"));
                        }

                    }

                    // Returns here, so the section count branch and the final return are not
                    // reached for this key.
                    ksAnsWord.KsAnswerTxt = waterMarkInfo.ToString();

                    return ksAnsWord;
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.WaterMarkPicture)
                {//获取图片水印
                    // Uses SectionsNum as it stands, with no Define7 lookup. It also reads the
                    // header's Shapes collection rather than the header range's ShapeRange.
                    Section seciton = doc.Sections[SectionsNum];
                    StringBuilder waterMarkInfo = new StringBuilder();// InLineShapes 和 shapes对象有 ShapeKind  和 Format  两个属性。 
                    Shapes imageInfos = seciton.Headers[GetHfByIndex(doc, HeaderFooterIndex)].Shapes;
                    int waterMarkNum = 0;
                    foreach (Shape shape in imageInfos)
                    {
                        if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoPicture)
                        {//图形 && (图片颜色为水印) &&图片未隐藏				 
                            // A picture counts when it is visible and either Define2 contains
                            // "不限制位置" or at least one of Left and Top differs from -999995.
                            if ( (Define2.Contains("不限制位置") || shape.Left != -999995 || shape.Top != -999995)
                                && shape.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
                            {
                                if (Define1.Contains("颜色"))
                                {//检测  IsPictureIconic 可能并不存在亮度对比度属性         
                                    // Brightness and contrast are compared as two-decimal strings.
                                    // Exactly 0.85 and 0.15 produce "颜色：冲蚀;"; any other pair is
                                    // reported as numbers, e.g. "亮度：0.50;对比度：0.50;".
                                    if ((shape.PictureFormat.Brightness).ToString("0.00") == "0.85" && (shape.PictureFormat.Contrast).ToString("0.00") == "0.15")
                                    {
                                        waterMarkInfo.Append("颜色：冲蚀;");
                                    }
                                    else
                                    {
                                        waterMarkInfo.Append(string.Format("亮度：{0};", shape.PictureFormat.Brightness.ToString("0.00")));
                                        waterMarkInfo.Append(string.Format("对比度：{0};", shape.PictureFormat.Contrast.ToString("0.00")));
                                    }
                                }


                                //Word中水印大小是根据水印图片最初大小按比例计算的
                                //比如原照片大小是 11像素*宽 15像素*高            / 则最后那幅水印图片 宽 = 11磅 * 78 / 72  高=15磅*78/72                            
                                if (Define1.Contains("宽"))
                                {
                                    // Width and height are converted to centimetres with one
                                    // decimal. "宽" and "高" are matched anywhere in Define1.
                                    waterMarkInfo.Append(String.Format("宽：{0};", MsOfficeConvert.PToCm(shape.Width).ToString("0.0")));
                                }


                                if (Define1.Contains("高"))
                                {
                                    waterMarkInfo.Append(String.Format("高：{0};", MsOfficeConvert.PToCm(shape.Height).ToString("0.0")));
                                }


                                if (Define1.Contains("环绕方式"))
                                {
                                    // The wrap type is printed as its WdWrapType enum name.
                                    waterMarkInfo.Append(String.Format("环绕方式：{0};", shape.WrapFormat.Type.ToString()));
                                }

                                if (Define1.Contains("位置"))
                                {
                                    string filterStr = "";
                                    // The rule text starts three characters after "位置" and ends at
                                    // the next ")". Example: "位置：Left:1-3|居中;Top:0-2)" gives
                                    // "Left:1-3|居中;Top:0-2", which is split into one rule per
                                    // side.
                                    filterStr = Define1.Substring(Define1.IndexOf("位置") + 3);
                                    filterStr = filterStr.Substring(0, filterStr.IndexOf(")"));
                                    string[] infos = filterStr.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

                                    foreach (var info in infos)
                                    {
                                        // Each rule is Name:range, with an optional "|" followed
                                        // by an alignment word.
                                        string[] values = info.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                                        int valueIndex = values[1].IndexOf("|");
                                        string valueStr = valueIndex != -1 ? values[1].Substring(0, valueIndex) : values[1];


                                        // The range before any "|" is split at its first "-" into
                                        // lower and upper limits, so "1-3|居中" gives 1 and 3.
                                        double downLimit = Convert.ToDouble(valueStr.Substring(0, valueStr.IndexOf("-")));
                                        double upLimit = Convert.ToDouble(valueStr.Substring(valueStr.IndexOf("-") + 1));

                                        double currentValue = -1;
                                        bool isMeetNeeds = false;
                                        string isAlignStr = "";

                                        // Left and Top round the position and compare it with
                                        // Word's WdShapePosition constants. A match yields an
                                        // alignment word and leaves currentValue at -1; otherwise
                                        // the position in centimetres is kept for the range test.
                                        switch (values[0])
                                        {
                                            case "Left":
                                                long leftValue = Convert.ToInt64(shape.Left);
                                                switch (leftValue)
                                                {
                                                    case (long)WdShapePosition.wdShapeLeft: isAlignStr = "左对齐"; break;
                                                    case (long)WdShapePosition.wdShapeCenter: isAlignStr = "居中"; break;
                                                    case (long)WdShapePosition.wdShapeRight: isAlignStr = "右对齐"; break;
                                                    default:
                                                        currentValue = MsOfficeConvert.PToCm(shape.Left);
                                                        isAlignStr = MsOfficeConvert.PToCm(shape.Left).ToString();
                                                        break;
                                                }
                                                break;
                                            case "Top":
                                                long topValue = Convert.ToInt64(shape.Top);
                                                switch (topValue)
                                                {
                                                    case (long)WdShapePosition.wdShapeTop: isAlignStr = "顶端对齐"; break;
                                                    case (long)WdShapePosition.wdShapeCenter: isAlignStr = "居中"; break;
                                                    case (long)WdShapePosition.wdShapeBottom: isAlignStr = "下对齐"; break;
                                                    case (long)WdShapePosition.wdShapeInside: isAlignStr = "内部"; break;
                                                    case (long)WdShapePosition.wdShapeOutside: isAlignStr = "外部"; break;
                                                    default:
                                                        currentValue = MsOfficeConvert.PToCm(shape.Top);
                                                        isAlignStr = MsOfficeConvert.PToCm(shape.Top).ToString();
                                                        break;
                                                }
                                                break;
                                        }
                                        // Numeric positions pass when they lie inside the
                                        // inclusive limits. With the example rule, a shape at 2 cm
                                        // passes Left. Names other than Left and Top stay false.
                                        if (currentValue != -1)
                                        {
                                            isMeetNeeds = currentValue >= downLimit && currentValue <= upLimit;
                                        }
                                        else
                                        {
                                            // An alignment word passes only when the rule had a
                                            // "|" part containing it, so a centred shape passes
                                            // "Left:1-3|居中" but not "Left:1-3".
                                            if (valueIndex != -1 &&  values[1].Contains(isAlignStr))
                                            {
                                                isMeetNeeds = true;
                                            }

                                        }
                                        // The answer gets entries such as "Left：True;". The
                                        // description also shows the measured value, e.g.
                                        // "Left：True(2cm);", and an empty "(cm)" is dropped.
                                        waterMarkInfo.Append(String.Format("{0}：{1};", values[0], isMeetNeeds));
                                        ksAnsWord.KsAnswerDescription += string.Format("{0}：{1}({2}cm);", values[0], isMeetNeeds,isAlignStr).Replace("(cm)","");
                                    }
                                }
                                // Every qualifying picture is counted, even when Define1 asks
                                // nothing about it.
                                waterMarkNum++;
                            }
                        }
                    }

                    // With "数量", the count is appended after any other details. Without it, a
                    // count of zero sets ErrInfo while the text stays as built.
                    if (Define1.Contains("数量"))
                    {
                        waterMarkInfo.Append(waterMarkNum);
                    }
                    else if (waterMarkNum == 0)
                    {
                        ksAnsWord.ErrInfo = "未设置图片水印";
                    }

                    // Trailing and leading ";" are trimmed, so a single colour entry reads
                    // "颜色：冲蚀".
                    ksAnsWord.KsAnswerTxt = waterMarkInfo.ToString().Trim(new char[] { ';' });

                    return ksAnsWord;
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.textpathOfPic)
                {
                    Section seciton = doc.Sections[SectionsNum];
                    StringBuilder picInfo = new StringBuilder();// InLineShapes 和 shapes对象有 ShapeKind  和 Format  两个属性。 
                    // Unlike the picture-watermark branch, this one scans the header range's
                    // ShapeRange and counts every picture, visible or not.
                    ShapeRange imageInfos = seciton.Headers[GetHfByIndex(doc,HeaderFooterIndex)].Range.ShapeRange;
                    int picNum = 0;
                    foreach (Shape shape in imageInfos)
                    {
                        if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoPicture)
                        {//InlineShapes Type    //图形//图片//进行压缩//图片位置 居中//图片颜色压缩              

                            picNum++;
                            if (Define1.Contains("图片大小"))
                            {
                                // Size is height then width, rounded to whole points, e.g.
                                // "100*150|".
                                picInfo.Append(string.Format("{0}*{1}|", shape.Height.ToString("0"), shape.Width.ToString("0")));
                            }
                            if (Define1.Contains("图片颜色"))
                            {
                                picInfo.Append(string.Format("{0}|", shape.PictureFormat.ColorType.ToString()));
                            }
                        }
                    }

                    // Parts are joined without separators. With two pictures and both count and
                    // existence requested, the answer starts "2True", followed by any size or
                    // colour entries.
                    if (Define1.Contains("图片个数"))
                    {
                        ksAnsWord.KsAnswerTxt += picNum.ToString();
                    }
                    if (Define1.Contains("是否存在"))
                    {
                        ksAnsWord.KsAnswerTxt += (picNum > 0).ToString();
                    }
                    ksAnsWord.KsAnswerTxt += picInfo.ToString().Trim(new char[] { '|' });

                    return ksAnsWord;
                }
                else if (wortPageSetupEnu == WordPageSetupEnum.HeaderBuiltIn)
                {
                    //Head in Foot中的方盒
                    Section seciton = doc.Sections[SectionsNum];
                    // Lists the content controls in the chosen header of section SectionsNum by
                    // title, using "无" when a title is null.
                    ContentControls headInFootContentCole = seciton.Headers[GetHfByIndex(doc, HeaderFooterIndex)].Range.ContentControls;
                    string contentControlInfo = "";
                    if (headInFootContentCole.Count > 0)
                    {
                        StringBuilder controlNames = new StringBuilder();
                        foreach (ContentControl conCont in headInFootContentCole)
                        {
                            controlNames.Append(string.Format("{0}|",conCont.Title == null ? "无" : conCont.Title.ToString()));
                        }
                        contentControlInfo = string.Format("|部件:{0}", controlNames.ToString());
                    }
                    
                    // Example: two controls, one titled A and one untitled, give
                    // "文档部件个数:2|部件:A|无|"; with none the answer is only "文档部件个数:0".
                    ksAnsWord.KsAnswerTxt = string.Format("文档部件个数:{0}{1}", headInFootContentCole.Count, contentControlInfo);
                }
                else
                {
                    // Keys that parse but have no branch here end with this ErrInfo.
                    ksAnsWord.ErrInfo = "此属性解析未实现!";
                }
            }

            return ksAnsWord;
        }

        /// <summary>
        /// Maps HeaderFooterIndex to a header type using the document-level PageSetup. 1 gives the
        /// first-page header only when different-first-page is on. Values other than 1 and 2 give
        /// the even-page header only when odd-and-even is on. Everything else falls back to
        /// primary; for example, 3 with odd-and-even off gives primary.
        /// </summary>
        private WdHeaderFooterIndex GetHfByIndex(_Document doc,int hfIndex)
        {
            string HF = hfIndex == 1 ? "首页" : hfIndex == 2 ? "奇数页" : "偶数页";

            //此算法没有计算到每节的 关联到前节选项 若选中 则以前节优先
            int hfIndex1 = 1;//hfIndex不越界 不空           
            if (HF.Equals("首页") && doc.PageSetup.DifferentFirstPageHeaderFooter!=0)//如果文档的"文档"中勾选了"首页特殊处理"
            {
                hfIndex1 = 2;
            }
            if (HF.Equals("偶数页") && doc.PageSetup.OddAndEvenPagesHeaderFooter!=0)//如果文档的"文档"中勾选了"奇偶页不同"
            {
                hfIndex1 = 3;
            }

            if (hfIndex1 == 2)
            {
                return WdHeaderFooterIndex.wdHeaderFooterFirstPage;
            }
            else if (hfIndex1 == 3)
            {
                return WdHeaderFooterIndex.wdHeaderFooterEvenPages;
            }
            else {
                return WdHeaderFooterIndex.wdHeaderFooterPrimary;
            }
        }

        /// <summary>
        /// Same mapping as GetHfByIndex, but the flags come from one section's PageSetup, so
        /// sections with different settings can give different header types.
        /// </summary>
        private WdHeaderFooterIndex GetSectionHfByIndex(Section sec, int hfIndex)
        {
            string HF = hfIndex == 1 ? "首页" : hfIndex == 2 ? "奇数页" : "偶数页";

            //此算法没有计算到每节的 关联到前节选项 若选中 则以前节优先
            int hfIndex1 = 1;//hfIndex不越界 不空           
            if (HF.Equals("首页") && sec.PageSetup.DifferentFirstPageHeaderFooter != 0)//如果文档的"文档"中勾选了"首页特殊处理"
            {
                hfIndex1 = 2;
            }
            if (HF.Equals("偶数页") && sec.PageSetup.OddAndEvenPagesHeaderFooter != 0)//如果文档的"文档"中勾选了"奇偶页不同"
            {
                hfIndex1 = 3;
            }

            if (hfIndex1 == 2)
            {
                return WdHeaderFooterIndex.wdHeaderFooterFirstPage;
            }
            else if (hfIndex1 == 3)
            {
                return WdHeaderFooterIndex.wdHeaderFooterEvenPages;
            }
            else
            {
                return WdHeaderFooterIndex.wdHeaderFooterPrimary;
            }
        }

        /// <summary>
        /// Returns the section number (type 0) or the adjusted page number (type 1) at the end of
        /// the range that Define7 describes. Without Define7 it returns SectionsNum for type 0 and
        /// -1 for type 1. When a location is requested but not found, both types return -1.
        /// </summary>
        private int GetSectionsOrPageNum(_Document doc, int type)
        {
            //int type = 0 :GetSectionsNum type = 1:GetPageNum
            int result = (type == 1) ? -1 : SectionsNum;//获取页面序号属性，默认返回-1，获取节序号默认为SectionsNum

            if (!string.IsNullOrEmpty(Define7))
            {//非目录内容定位
                Range foundRange = null;

                // For "目录", the range is the first half, by character positions, of the first
                // table of contents.
                if (Define7.Equals("目录"))
                {
                    if (doc.TablesOfContents.Count > 0)
                    {
                        Range range = doc.TablesOfContents[1].Range;
                        Object start1 = range.Start;
                        Object end = range.Start + (range.End - range.Start) / 2;
                        foundRange = doc.Range(ref start1, ref end);
                    }
                }
                // For "图表目录", the same first-half range is taken from the first table of figures.
                if (Define7.Equals("图表目录"))
                {
                    if (doc.TablesOfFigures.Count > 0)
                    {
                        Range range = doc.TablesOfFigures[1].Range;
                        Object end = range.Start;
                        Object start1 = range.Start + (range.End - range.Start) / 2;
                        foundRange = doc.Range(ref end, ref start1);
                    }
                }
                else
                {//首先需对定位到的位置进行验证  先段落 后精确定位
                    // Define7 is upper-cased, stripped of spaces and split on "内容：", "|段落：" and
                    // "##". "内容：ABC|段落：3##5" yields ["ABC", "3", "5"]: the search text and the
                    // first and last paragraph. Fewer than three parts leaves foundRange
                    // unchanged.
                    string[] findInfos = Define7.ToUpper().Replace(" ","").Split(new string[] { "内容：", "|段落：","##" }, StringSplitOptions.RemoveEmptyEntries);
                    if (findInfos.Length > 2)
                    {
                        int pSum = doc.Paragraphs.Count;
                        int pStart = Convert.ToInt32(findInfos[1]);
                        int pEnd = Convert.ToInt32(findInfos[2]);

                        int histStart = 0;
                        int histEnd = 0;
                        // Tables of contents and figures are gathered so that paragraph numbers
                        // can be shifted past them.
                        List<object> ranges = new List<object>();
                        for (int j = 1; j <= doc.TablesOfContents.Count; j++)
                        {
                            ranges.Add(doc.TablesOfContents[j]);
                        }
                        for (int j = 1; j <= doc.TablesOfFigures.Count; j++)
                        {
                            ranges.Add(doc.TablesOfFigures[j]);
                        }
                        // Walks from the last table back. While the start paragraph lies before a
                        // table, both numbers grow by the paragraph count from the document start
                        // to that table's end. The first table already behind the start paragraph
                        // stops the walk. For example, pStart 3 with a table ending at paragraph
                        // 10 becomes 13.
                        for (int j = ranges.Count - 1; j >= 0; j--)//从对象后置起 防止前置段落参数改变
                        {
                            // The list holds two different COM table types, so Range is read
                            // through dynamic.
                            Range range = ((dynamic)ranges[j]).Range;
                            if (doc.Paragraphs[pStart].Range.Start < range.Start)
                            {//如果当前段落参数在目录内的话 
                                int count = doc.Range(0, range.End).Paragraphs.Count;
                                pStart = count + pStart;
                                pEnd = count + pEnd;
                            }
                            else
                            {//若当前段落参数已经在目录之前了 则此目录段落参数已经无需切换
                                break;
                            }
                        }

                        // Numbers past the last paragraph are clamped, so pEnd 40 in a
                        // 30-paragraph document reads up to paragraph 30.
                        if (pStart > pSum)
                        {//防止越界
                            pStart = pSum;
                        }
                        if (pEnd > pSum)
                        {//防止越界
                            pEnd = pSum;
                        }

                        // The search span runs from the start of the first paragraph to the end of
                        // the last one, in document positions.
                        histStart = doc.Paragraphs[pStart].Range.Start;
                        histEnd = doc.Paragraphs[pEnd].Range.End;

                        foundRange = doc.Range(histStart, histEnd);


                        object missing = System.Reflection.Missing.Value;


                        // Square brackets and parentheses are escaped so they match literally.
                        // Other regular-expression characters in the search text keep their
                        // special meaning.
                        Regex regex = new Regex(findInfos[0].Replace("[", "\\[").Replace("]", "\\]").Replace("(", "\\(").Replace(")", "\\)"));     //设置匹配模式       
                        MatchCollection matches = regex.Matches(foundRange.Text); //找到所有匹配      
                        if (matches.Count > 0)
                        {
                            // The offset of the first match within the span's text is added to
                            // histStart to build a range as long as the search text. If that range
                            // does not hold the text, Word's Find runs over the span instead. With
                            // no match at all, foundRange stays the whole paragraph span.
                            Range range = doc.Range(histStart + matches[0].Index, histStart + matches[0].Index + findInfos[0].Length);//此处模拟Find.Execute
                            if (!range.Text.Contains(findInfos[0]))
                            {
                                foundRange.Find.Execute(findInfos[0].Replace("\\r\\r", "\r\r"), ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                            }
                            else
                            {
                                foundRange = range;
                            }
                        }
                    }
                }

                // Only a requested location that was not resolved reaches this -1; the default
                // result is not used.
                if (foundRange == null)
                {
                    return -1;
                }


                switch (type)
                {
                    case 0://没有页面序号属性的时候
                        // The section or page is taken at the end of the found range.
                        result = Convert.ToInt32(foundRange.Information[WdInformation.wdActiveEndSectionNumber]);
                        break;
                    case 1:
                        result = Convert.ToInt32(foundRange.Information[WdInformation.wdActiveEndAdjustedPageNumber]);
                        break;

                }

            }

            return result;
        }

        private string GetHeaderInfo(_Document doc, WordPageSetupEnum HeaderEnu)
        {
            // Every header or footer query first relocates SectionsNum, and the new value stays on
            // the object for later branches and calls.
            SectionsNum = GetSectionsOrPageNum(doc, 0);//属性如果配置节的话能方便很多

            // SectionNumber is answered before the range check, so a location that is not found
            // gives "-1" here rather than an empty string.
            if (HeaderEnu == WordPageSetupEnum.SectionNumber)
            {
                return SectionsNum.ToString();
            }
            if (SectionsNum < 1)
            {
                return "";
            }


            string strResult = "";

            WdHeaderFooterIndex sectionIndex = 0;
            // Define8 decides how HeaderFooterIndex is read. "1" uses document-level flags through
            // GetHfByIndex, "2" uses the section's own flags, and anything else maps 1, 2 and 3
            // straight to primary, first-page and even headers. The first two treat 1 as first
            // page, the direct map treats it as primary.
            if (this.Define8.Equals("1"))
            {//Sections.item(1)全局按页码选择页眉
                sectionIndex = GetHfByIndex(doc, HeaderFooterIndex);
            }
            else if (this.Define8.Equals("2"))
            {//sections按节选择页眉
                sectionIndex = GetSectionHfByIndex(doc.Sections[SectionsNum], HeaderFooterIndex);
            }
            else
            {
                switch (HeaderFooterIndex)
                {
                    case 1: sectionIndex = WdHeaderFooterIndex.wdHeaderFooterPrimary; break;
                    case 2: sectionIndex = WdHeaderFooterIndex.wdHeaderFooterFirstPage; break;
                    case 3: sectionIndex = WdHeaderFooterIndex.wdHeaderFooterEvenPages; break;
                }
            }


            if (HeaderEnu == WordPageSetupEnum.HeaderText)
            {
                // Paragraph marks, line feeds and \a characters are removed, so a two-line header
                // "A\rB\r" becomes "AB".
                strResult = doc.Sections[SectionsNum].Headers[sectionIndex].Range.Text.Replace("\r", "").Replace("\n", "").Replace("\a", "");
            }
            else if (HeaderEnu == WordPageSetupEnum.HeaderTextRegex)
            {
                string headerStr = doc.Sections[SectionsNum].Headers[sectionIndex].Range.Text.Replace("\r", "").Replace("\n", "").Replace("\a", "");
                // For "日期", the whole header text must parse as a date under the current culture.
                // Otherwise Define1 is a case-insensitive pattern searched anywhere in the text.
                // Either way the answer is "True" or "False".
                if (Define1.Equals("日期"))
                {
                    try
                    {
                        Convert.ToDateTime(headerStr);
                        strResult = "True";
                    }
                    catch 
                    {
                        strResult = "False";
                    }
                }
                else
                {
                    Regex regex = new Regex(Define1, RegexOptions.IgnoreCase);
                    Match mc = regex.Match(headerStr);
                    if (mc.Success)
                    {
                        strResult = "True";
                    }
                    else
                    {
                        strResult = "False";
                    }
                }
            }
            else if (HeaderEnu == WordPageSetupEnum.HeaderLinkToPrevious)
            {
                // LinkToPrevious is printed through ToString as read from the header.
                strResult = doc.Sections[SectionsNum].Headers[sectionIndex].LinkToPrevious.ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.HeaderTextShape)
            {//检测特定艺术字页眉
                foreach (Microsoft.Office.Interop.Word.Shape shape in doc.Sections[SectionsNum].Headers[sectionIndex].Range.ShapeRange)
                {
                    try
                    {
                        // Half-width and full-width spaces are removed and the text is upper-cased
                        // before Contains, so letters in Define1 must be upper case and written
                        // without spaces. A COM error on a shape skips only that shape.
                        if (shape.TextFrame.TextRange.Text.Replace(" ", "").Replace("　", "").ToUpper().Contains(Define1))
                        {
                            if (Define2.Contains("相对垂直位置"))
                            {
                                strResult += shape.RelativeVerticalPosition.ToString()+"|";
                            }

                            if (Define2.Contains("垂直翻转"))
                            {
                                strResult += shape.VerticalFlip.ToString()+"|";
                            }
                            if (Define2.Contains("旋转"))
                            {//arrow block frame line oval rectangle right triangle 等艺术字无法获取rotation
                                strResult += shape.Rotation.ToString() + "|";
                            }

                            if (Define2.Contains("字体颜色"))
                            {
                                strResult += shape.TextFrame.TextRange.Font.TextColor.RGB.ToString() + "|";
                            }

                        }
                    }
                    catch { }
                }
                // Each requested value ended with "|", so trimming leaves them separated only
                // between entries.
                strResult = strResult.Trim(new char[] { '|' });
            }
            else if (HeaderEnu == WordPageSetupEnum.FooterText)
            {
                strResult = doc.Sections[SectionsNum].Footers[sectionIndex].Range.Text.Replace("\r", "").Replace("\n", "").Replace("\a", "");
            }
            else if (HeaderEnu == WordPageSetupEnum.FooterFields)
            {
                // filedtype:14 返回 " PAGE   \* MERGEFORMAT "  这个中间的 " PAGE "
                strResult = "";
                // Field codes in the footer range come first, then those inside shapes. Each code
                // ends with "|" and the result is not trimmed.
                foreach (Field fld in doc.Sections[SectionsNum].Footers[sectionIndex].Range.Fields)
                {
                    strResult += fld.Code.Text + "|";
                }

                foreach (dynamic item in doc.Sections[SectionsNum].Footers[sectionIndex].Range.ShapeRange)
                {
                    string shapeType = ((Microsoft.Office.Core.MsoShapeType)Convert.ToInt32(item.Type)).ToString();
                    // The MsoShapeType name decides whether a shape is a group. Group members are
                    // read one by one from index 1, so one failing member does not stop the rest.
                    if (shapeType.ToUpper().Contains("GROUP"))
                    {//如果是组合文本框则进入此层判断获取文本框内内容 FooterFields需特殊处理
                        for (int i = 1; i <= item.GroupItems.Count; i++)
                        {
                            try
                            {
                                foreach (Field fld in item.GroupItems[i].TextFrame.TextRange.Fields)
                                {
                                    strResult += fld.Code.Text + "|";
                                }
                            }
                            catch { }
                        }
                    }
                    else
                    {//如果不是组合文本框
                        try
                        {
                            foreach (Field fld in item.TextFrame.TextRange.Fields)
                            {
                                strResult += fld.Code.Text + "|";
                            }
                        }
                        catch
                        {
                            //可能shape冲蚀水印导致拿取Fileds出错
                        }

                    }
                }
            }
            else if (HeaderEnu == WordPageSetupEnum.HeaderFields)
            {
                strResult = "";
                // Header field codes, each followed by "|", are left untrimmed, matching
                // FooterFields.
                foreach (Field fld in doc.Sections[SectionsNum].Headers[sectionIndex].Range.Fields)
                {
                    strResult += fld.Code.Text + "|";
                }
            }
            else if (HeaderEnu == WordPageSetupEnum.FooterTextAlignment)
            {
                // One alignment name per footer paragraph, each followed by "|".
                foreach (Paragraph paragraph in doc.Sections[SectionsNum].Footers[sectionIndex].Range.Paragraphs)
                {
                    strResult += paragraph.Alignment.ToString() + "|";
                }
            }
            else if (HeaderEnu == WordPageSetupEnum.FooterPageNumbersStyle)//Word页脚不包含带圆圈页码样式是AddIn
            {
                // The footer's page number style is printed through ToString on its NumberStyle.
                strResult = doc.Sections[SectionsNum].Footers[sectionIndex].PageNumbers.NumberStyle.ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.StartingNumber)
            {
                strResult = (doc.Sections[SectionsNum].Footers[sectionIndex].PageNumbers.StartingNumber).ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.PageNumberRestartNumberingAtSection)
            {
                strResult = doc.Sections[SectionsNum].Footers[sectionIndex].PageNumbers.RestartNumberingAtSection.ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.RestartNumberingAtSection)
            {
                strResult = doc.Sections[SectionsNum].Footers[sectionIndex].PageNumbers.RestartNumberingAtSection.ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.FooterPageNumbersCount)//页码数 比如这个题 1 共4页 只有数字页 这个属性只返回1（Count）
            {
                strResult = (doc.Sections[SectionsNum].Footers[sectionIndex].PageNumbers.Count).ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.FooterShowFirstPageNumber)//首页是否有页码  返回false和 true 
            {
                // ShowFirstPageNumber is printed as read, through ToString.
                strResult = doc.Sections[SectionsNum].Footers[sectionIndex].PageNumbers.ShowFirstPageNumber.ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.HeaderStartingNumber)
            {
                strResult = (doc.Sections[SectionsNum].Headers[sectionIndex].PageNumbers.StartingNumber).ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.HeaderPageNumberStyle)//Word页脚不包含带圆圈页码样式是AddIn
            {
                strResult = doc.Sections[SectionsNum].Headers[sectionIndex].PageNumbers.NumberStyle.ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.FooterStartingNumber)
            {
                strResult = (doc.Sections[SectionsNum].Footers[sectionIndex].PageNumbers.StartingNumber).ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.HeaderShapeAlternativeText)
            {
                // Find_TextFrameNum is a 1-based index into the header's inline shapes; the same
                // index serves the width and height keys below.
                strResult = doc.Sections[SectionsNum].Headers[sectionIndex].Range.InlineShapes.Item(Find_TextFrameNum).AlternativeText;
            }
            else if (HeaderEnu == WordPageSetupEnum.HeaderShapeWidth)
            {
                strResult = doc.Sections[SectionsNum].Headers[sectionIndex].Range.InlineShapes.Item(Find_TextFrameNum).Width.ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.HeaderShapeHeight)
            {
                strResult = doc.Sections[SectionsNum].Headers[sectionIndex].Range.InlineShapes.Item(Find_TextFrameNum).Height.ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.HeaderBorderBottomWidth)
            {
                // Reads the bottom border of the header range. The next two branches read its
                // colour and line style the same way.
                strResult = doc.Sections[SectionsNum].Headers[sectionIndex].Range.Borders.Item(WdBorderType.wdBorderBottom).LineWidth.ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.HeaderBorderBottomColor)
            {
                strResult = doc.Sections[SectionsNum].Headers[sectionIndex].Range.Borders.Item(WdBorderType.wdBorderBottom).Color.ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.HeaderBorderBottomStyle)
            {
                strResult = doc.Sections[SectionsNum].Headers[sectionIndex].Range.Borders.Item(WdBorderType.wdBorderBottom).LineStyle.ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.HeaderPoints)
            {
                strResult = doc.Sections[SectionsNum].Headers[sectionIndex].Range.Font.Size.ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.HeaderFont)
            {
                strResult = doc.Sections[SectionsNum].Headers[sectionIndex].Range.Font.Name.ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.HeaderFontNameFarEast)
            {
                strResult = doc.Sections[SectionsNum].Headers[sectionIndex].Range.Font.NameFarEast.ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.HeaderProperties)
            {
                Range rng = doc.Sections[SectionsNum].Headers[sectionIndex].Range;
                // GetHeaderOrFooterProperties builds the name:value list from the Define1
                // keywords.
                strResult += this.GetHeaderOrFooterProperties(rng);
            }
            else if (HeaderEnu == WordPageSetupEnum.FooterProperties)
            {
                Range rng = doc.Sections[SectionsNum].Footers[sectionIndex].Range;
                strResult += this.GetHeaderOrFooterProperties(rng);
            }
            else if (HeaderEnu == WordPageSetupEnum.HeaderTextAlignment)
            {
                // Reads the alignment of all header paragraphs together, through the Paragraphs
                // collection.
                strResult = doc.Sections[SectionsNum].Headers[sectionIndex].Range.Paragraphs.Alignment.ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.FooterPageShapeStyleNum)
            {
                // Counts the footer's shapes; FooterPageShapeStyle below lists their names
                // instead.
                strResult = doc.Sections[SectionsNum].Footers[sectionIndex].Shapes.Count.ToString();
            }
            else if (HeaderEnu == WordPageSetupEnum.FooterPageShapeStyle)
            {//首页显示页码选项被勾选之后会添加一个元素（首页添加无法返回   删除元素之后可以用字体名称来区分首页）
                Shapes shapesInfo = doc.Sections[SectionsNum].Footers[sectionIndex].Shapes;
                foreach (Shape item in shapesInfo)
                {
                    strResult += item.Name + "|";
                    
                }
                strResult = strResult.Trim(new char[] { '|' });
            }
            else if (HeaderEnu == WordPageSetupEnum.HeadersTextAll || HeaderEnu == WordPageSetupEnum.FootersTextAll)
            {
                // The header is read first and swapped for the footer when FootersTextAll is
                // asked.
                HeaderFooter hf = doc.Sections[SectionsNum].Headers[sectionIndex];
                if (HeaderEnu == WordPageSetupEnum.FootersTextAll)
                {
                    hf = doc.Sections[SectionsNum].Footers[sectionIndex];
                }


                // Unlike HeaderText, only paragraph marks are removed, so line feeds and \a
                // characters remain in the answer.
                strResult = hf.Range.Text;

                if (!string.IsNullOrEmpty(strResult))
                {
                    strResult = strResult.Replace("\r", "");
                }
            }

            return strResult;

        }


        /// <summary>
        /// Writes the chosen length of section SectionsNum, converted with MsOfficeConvert.PToCm,
        /// into ksAns along with a centimetre unit note. The value is not rounded. A key outside
        /// the nine handled leaves the source at 0.
        /// </summary>
        private void GetWordMargin(_Document doc, KsAnswerOfString ksAns, WordPageSetupEnum wordPsEnu)
        {
            float sourValue = 0;
            if (wordPsEnu == WordPageSetupEnum.PaperWidth)
            {
                sourValue = doc.Sections[SectionsNum].PageSetup.PageWidth;
            }
            else if (wordPsEnu == WordPageSetupEnum.PaperHeight)
            {
                sourValue = doc.Sections[SectionsNum].PageSetup.PageHeight;
            }
            else if (wordPsEnu == WordPageSetupEnum.Page_TopMargin)
            {
                sourValue = doc.Sections[SectionsNum].PageSetup.TopMargin;
            }
            else if (wordPsEnu == WordPageSetupEnum.Page_BottomMargin)
            {
                sourValue = doc.Sections[SectionsNum].PageSetup.BottomMargin;
            }
            else if (wordPsEnu == WordPageSetupEnum.Page_LeftMargin)
            {
                sourValue = doc.Sections[SectionsNum].PageSetup.LeftMargin;
            }
            else if (wordPsEnu == WordPageSetupEnum.Page_RightMargin)
            {
                sourValue = doc.Sections[SectionsNum].PageSetup.RightMargin;
            }
            else if (wordPsEnu == WordPageSetupEnum.Page_GutterCm)
            {
                sourValue = doc.Sections[SectionsNum].PageSetup.Gutter;
            }
            else if (wordPsEnu == WordPageSetupEnum.Page_HeaderDistanceCm)
            {
                sourValue = doc.Sections[SectionsNum].PageSetup.HeaderDistance;
            }
            else if (wordPsEnu == WordPageSetupEnum.Page_FooterDistanceCm)
            {
                sourValue = doc.Sections[SectionsNum].PageSetup.FooterDistance;
            }

            // Conversion happens once, after the branch, so every handled key gets the same unit
            // and description.
            double sourValueTem = MsOfficeConvert.PToCm(sourValue);
            ksAns.KsAnswerTxt = sourValueTem.ToString();
            ksAns.KsAnswerDescription = " (单位:厘米) ";
        }

        /// <summary>
        /// 页眉页脚的属性：按Define1中列出的属性名返回"名称:值"，以"|"分隔
        /// </summary>
        private string GetHeaderOrFooterProperties(Range rng)
        {
            string str = "";
            if (Define1.Contains("文字")) str += string.Format("文字:{0}|", rng.Text);
            if (Define1.Contains("字体")) str += string.Format("字体:{0}|", rng.Font.Name);
            if (Define1.Contains("字号")) str += string.Format("字号:{0}|", rng.Font.Size);
            // Bold is negated so that Word's -1 for bold shows as 1.
            if (Define1.Contains("加粗")) str += string.Format("加粗:{0}|", rng.Font.Bold * -1);
            if (Define1.Contains("颜色")) str += string.Format("颜色:{0}|", rng.Font.TextColor.RGB);
            if (Define1.Contains("对齐")) str += string.Format("对齐:{0}|", rng.ParagraphFormat.Alignment);
            // Each property appears only when its keyword is in Define1, in fixed order; asking
            // for 字体 and 字号 gives "字体:宋体|字号:10.5".
            return str.Trim('|');
        }
    }
}
