/*
 * Answers scoring queries about text formatting in a Word document opened with the Open XML SDK,
 * returning each result as a KsAnswerOfString. GetKsAnswer takes the MainDocumentPart and parses
 * OpvbKey.PropKey into a WordParaFindEnum. It then runs one branch per property. Most branches
 * find a paragraph by its 1-based Para index, or scan the body when Para is -1, pick the first
 * child whose text lies within Find, and read that child's run properties for fill, outline,
 * reflection, shadow, size, spacing or color. Colors found this way become readable Chinese names
 * through word_Get_tTestColor, which feeds word_TestColorChange, and through
 * word_TestContentChange_xml, which also reads the document's theme part. Para, Find, Count and
 * OpvbKey are read from the inherited parameter state, so they must be filled in before
 * GetKsAnswer runs.
 */
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using A = DocumentFormat.OpenXml.Drawing;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.OpenXml
{
    /// <summary>
    /// 段落查找方法参数类
    /// WordprocessingDocument(OpenXml)
    /// </summary>
    public class WordParseParamOfParaFindXml : AbstractWordParseParamOfParaFind
    {
        /// <summary>
        /// Logger obtained from the shared LoggerClient under this class's name.
        /// </summary>
        private Log.ILogger log = Log.LoggerClient.GetLogger("WordParseParamOfParaFindXml");

        public WordParseParamOfParaFindXml()
        {
        }

        /// <summary>
        /// Produces one answer for the property named by OpvbKey.PropKey. A wrong obj type is the
        /// only case that throws on purpose; an unsupported key is reported through ErrInfo, and a
        /// missing target text becomes a not-found sentence in KsAnswerTxt. Each branch stores its
        /// own default first (无, false, an empty string or nothing), so a property that is absent
        /// on the matched text leaves that default as the answer.
        /// </summary>
        public override DorsaLinRule.KsAnswer.IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            // Every path returns this same object, after the chosen branch has filled KsAnswerTxt,
            // ErrInfo or KsAnswerDescription on it.
            var retKsAnswer = new DorsaLinRule.KsAnswer.KsAnswerOfString();
            // The as-cast yields null for any other type, including a whole WordprocessingDocument
            // rather than its main part, and the guard below turns that into an
            // IllegalMarkParamException.
            MainDocumentPart vwdWordDoc = obj as MainDocumentPart;
            if (null == vwdWordDoc)
            {
                throw new IllegalMarkParamException(typeof(WordParseParamOfParaFindXml).Name, "不是要求的WordprocessingDocument(OpenXml)类型");
            }

            WordParaFindEnum findEnum = WordParaFindEnum.NotSupport;
            try
            {
                // Parsing ignores case, so a key such as fillTextEffect selects FillTextEffect,
                // and Enum.Parse also accepts a numeric string as an underlying value. A key that
                // names no member, or a null key, throws inside Enum.Parse, and the catch turns
                // that into NotSupport.
                findEnum = (WordParaFindEnum)Enum.Parse(typeof(WordParaFindEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception e)
            {
                findEnum = WordParaFindEnum.NotSupport;
            }
            // Unsupported keys end here with ErrInfo set and KsAnswerTxt not assigned.
            if (findEnum == WordParaFindEnum.NotSupport)
            {
                retKsAnswer.ErrInfo = "不支持的属性类型！";
                return retKsAnswer;
            }
            // Body lookups start from this root element; the theme-based branches reach the theme
            // through vwdWordDoc instead.
            Document document = vwdWordDoc.Document;
            // Describes the fill of the matched text as 填充, 纯色填充 or 渐变填充 plus a color name,
            // optionally followed by a comma, a theme-slot name and a transparency percentage.
            if (findEnum == WordParaFindEnum.FillTextEffect)
            {
                string tTestColor = ""; // 目标字体对象的文本背景色
                // tTestColor_ThemeColor carries the numeric theme value looked up with
                // ThemeColorName2, tTestColor_IndexColor a theme name looked up with
                // ThemeColorName1, and tTestColor_ThemeColorStr the suffix written after the comma
                // at the end.
                string tTestColor_ThemeColor = "";
                string tTestColor_IndexColor = "";
                string tTestColor_ThemeColorStr = "";
                // Stays null until a child matches, and every path that gets past the not-found
                // check below has it assigned.
                DocumentFormat.OpenXml.Wordprocessing.RunProperties spanColor = null;
                // Para is 1-based. ElementAtOrDefault returns null past the end and also for a
                // negative index, so a Para of 0 or less, or one beyond the paragraph count, ends
                // in the not-found answer. Descendants walks the whole body in document order, so
                // paragraphs nested in tables and other containers are counted too.
                Paragraph vwdRange = document.Body.Descendants<Paragraph>().ElementAtOrDefault(this.Para - 1);
                int i = 0;
                // Only the paragraph's direct children are tested. A child matches when its text
                // is not blank and is a substring of Find, not the other way round: with Find =
                // "Hello World", a run holding "Hello" matches but one holding "Hello World!" does
                // not. The first match wins.
                for (; vwdRange != null && i < vwdRange.ChildElements.Count; ++i)
                {
                    string strTempText = vwdRange.ChildElements[i].InnerText;
                    if (!string.IsNullOrWhiteSpace(strTempText) && this.Find.Contains(strTempText))
                    {
                        // The first RunProperties inside the matched child is used. When the child
                        // has none, an empty RunProperties stands in, so every later property read
                        // sees null and takes the no-fill path instead of failing on a null
                        // reference.
                        spanColor = vwdRange.ChildElements[i].Descendants<DocumentFormat.OpenXml.Wordprocessing.RunProperties>().FirstOrDefault() ?? new DocumentFormat.OpenXml.Wordprocessing.RunProperties();
                        // break leaves before ++i runs, so after a match i is still below
                        // ChildElements.Count; the test below relies on i == Count meaning that no
                        // child matched.
                        break;
                    }
                }
                if (vwdRange == null || i == vwdRange.ChildElements.Count)
                {
                    // The not-found result is a sentence naming Find, not an ErrInfo entry.
                    retKsAnswer.KsAnswerTxt = "全文中没有" + this.Find + "信息";
                    return retKsAnswer;
                }
                // The FillTextEffect element takes precedence, and the plain Color is consulted
                // only when it is absent. A FillTextEffect with none of the no-fill, solid or
                // gradient children leaves tTestColor empty, and the answer is then an empty
                // string.
                if (spanColor.FillTextEffect != null)
                {
                    // An explicit no-fill child gives 填充 - 无 with no theme suffix.
                    if (spanColor.FillTextEffect.NoFillEmpty != null)
                    {
                        tTestColor = "填充 - 无";
                    }
                    else if (spanColor.FillTextEffect.SolidColorFillProperties != null)
                    {
                        if (spanColor.FillTextEffect.SolidColorFillProperties.RgbColorModelHex != null)
                        {
                            // A literal hex color becomes a table name, or a 红：…、绿：…、蓝：… breakdown
                            // when the table has no entry.
                            tTestColor = "纯色填充 - " + this.word_Get_tTestColor(spanColor.FillTextEffect.SolidColorFillProperties.RgbColorModelHex.Val.Value);
                        }
                        else if (spanColor.FillTextEffect.SolidColorFillProperties.SchemeColor != null)
                        {
                            // The numeric scheme index is filled in unless the run's Color carries
                            // a ThemeColor equal to None. When it is skipped,
                            // tTestColor_ThemeColor stays empty, ThemeColorName2 finds no case,
                            // and the color part reads only "纯色填充 - ".
                            if (spanColor.Color == null || spanColor.Color.ThemeColor == null || spanColor.Color.ThemeColor.Value != DocumentFormat.OpenXml.Wordprocessing.ThemeColorValues.None)
                            {
                                // Convert.ToInt32 on the enum value gives its underlying number,
                                // and that number's string is the key ThemeColorName2 switches on.
                                tTestColor_ThemeColor = Convert.ToInt32(spanColor.FillTextEffect.SolidColorFillProperties.SchemeColor.Val.Value).ToString();
                            }
                            // ThemeColorName2 gives a color name when the theme's name equals the
                            // literal in that method, and a column label under any other theme.
                            tTestColor = "纯色填充 - " + this.word_TestContentChange_xml("ThemeColorName2", vwdWordDoc, tTestColor_ThemeColor);
                            // The scheme value's text form, such as accent1 or tx1, is mapped to a
                            // Chinese theme-slot name for the suffix after the comma.
                            tTestColor_ThemeColorStr = spanColor.FillTextEffect.SolidColorFillProperties.SchemeColor.Val.ToString();
                            tTestColor_ThemeColorStr = this.word_TestContentChange_xml("ThemeColorName1", vwdWordDoc, tTestColor_ThemeColorStr);
                            //19.6修改 s: 增加阴影透明度
                            var alphaNode = spanColor.FillTextEffect.SolidColorFillProperties.SchemeColor.Descendants<DocumentFormat.OpenXml.Office2010.Word.Alpha>().FirstOrDefault();
                            if (alphaNode != null)
                            {
                                // The attribute is cast to int and then divided by 1000 with
                                // integer division, so a stored 40000 appends " 透明度40%" and 12500
                                // appends " 透明度12%".
                                tTestColor_ThemeColorStr = tTestColor_ThemeColorStr + " 透明度" + (int)(alphaNode.Val) / 1000 + "%";
                            }
                            //19.6修改 e: 增加阴影透明度

                        }
                        else
                        {
                            // A solid fill that has neither a hex color nor a scheme color.
                            tTestColor = "纯色填充 - 无";
                        }
                    }
                    else if (spanColor.FillTextEffect.GradientFillProperties != null)
                    {
                        // For gradients only the first GradientStopList is examined. The first hex
                        // color anywhere in it is preferred, even if an earlier stop uses a scheme
                        // color, so a gradient with several stops is described by one color. A
                        // gradient without a stop list leaves tTestColor empty.
                        if (spanColor.FillTextEffect.Descendants<DocumentFormat.OpenXml.Office2010.Word.GradientStopList>().FirstOrDefault() != null)
                        {
                            if (spanColor.FillTextEffect.Descendants<DocumentFormat.OpenXml.Office2010.Word.GradientStopList>().FirstOrDefault().Descendants<DocumentFormat.OpenXml.Office2010.Word.RgbColorModelHex>().FirstOrDefault() != null)
                            {
                                tTestColor = "渐变填充 - " + this.word_Get_tTestColor(spanColor.FillTextEffect.Descendants<DocumentFormat.OpenXml.Office2010.Word.GradientStopList>().FirstOrDefault().Descendants<DocumentFormat.OpenXml.Office2010.Word.RgbColorModelHex>().FirstOrDefault().Val.Value);
                            }
                            else if (spanColor.FillTextEffect.Descendants<DocumentFormat.OpenXml.Office2010.Word.GradientStopList>().FirstOrDefault().Descendants<DocumentFormat.OpenXml.Office2010.Word.SchemeColor>().FirstOrDefault() != null)
                            {
                                // Mirrors the solid scheme path: the ThemeColor None test, a
                                // number for ThemeColorName2 and a text form for ThemeColorName1.
                                if (spanColor.Color == null || spanColor.Color.ThemeColor == null || spanColor.Color.ThemeColor.Value != DocumentFormat.OpenXml.Wordprocessing.ThemeColorValues.None)
                                {
                                    tTestColor_ThemeColor = Convert.ToInt32(spanColor.FillTextEffect.Descendants<DocumentFormat.OpenXml.Office2010.Word.GradientStopList>().FirstOrDefault().Descendants<DocumentFormat.OpenXml.Office2010.Word.SchemeColor>().FirstOrDefault().Val.Value).ToString();
                                }
                                tTestColor = "渐变填充 - " + this.word_TestContentChange_xml("ThemeColorName2", vwdWordDoc, tTestColor_ThemeColor);
                                // Here the scheme value's InnerText is used directly, giving the
                                // same kind of accent1 or tx1 text as the solid-fill path.
                                tTestColor_ThemeColorStr = spanColor.FillTextEffect.Descendants<DocumentFormat.OpenXml.Office2010.Word.GradientStopList>().FirstOrDefault().Descendants<DocumentFormat.OpenXml.Office2010.Word.SchemeColor>().FirstOrDefault().Val.InnerText;
                                tTestColor_ThemeColorStr = this.word_TestContentChange_xml("ThemeColorName1", vwdWordDoc, tTestColor_ThemeColorStr);
                                if (spanColor.FillTextEffect.Descendants<DocumentFormat.OpenXml.Office2010.Word.GradientStopList>().FirstOrDefault().Descendants<DocumentFormat.OpenXml.Office2010.Word.SchemeColor>().FirstOrDefault().Descendants<DocumentFormat.OpenXml.Office2010.Word.Alpha>().FirstOrDefault() != null)
                                {
                                    // The same integer-division transparency as the solid case,
                                    // read from the first Alpha under the first scheme color of
                                    // the stop list.
                                    tTestColor_ThemeColorStr = tTestColor_ThemeColorStr + " 透明度" + (int)(spanColor.FillTextEffect.Descendants<DocumentFormat.OpenXml.Office2010.Word.GradientStopList>().FirstOrDefault().Descendants<DocumentFormat.OpenXml.Office2010.Word.SchemeColor>().FirstOrDefault().Descendants<DocumentFormat.OpenXml.Office2010.Word.Alpha>().FirstOrDefault().Val) / 1000 + "%";
                                }
                            }
                            else
                            {
                                // A stop list that holds neither a hex color nor a scheme color.
                                tTestColor = "渐变填充 - 无";
                            }
                        }
                    }
                }
                else if (spanColor.Color != null)
                {
                    // With no FillTextEffect, a themed Color is reported as a solid fill. The
                    // ThemeColor text form, for example accent1, gives the suffix name through
                    // ThemeColorName1, and its numeric value gives the main name through
                    // ThemeColorName2.
                    if (spanColor.Color.ThemeColor != null)
                    {
                        tTestColor_IndexColor = spanColor.Color.ThemeColor.InnerText;
                        tTestColor_ThemeColor = Convert.ToInt32(spanColor.Color.ThemeColor.Value).ToString();
                        tTestColor_IndexColor = this.word_TestContentChange_xml("ThemeColorName1", vwdWordDoc, tTestColor_IndexColor);
                        tTestColor_ThemeColor = this.word_TestContentChange_xml("ThemeColorName2", vwdWordDoc, tTestColor_ThemeColor);
                        tTestColor = "纯色填充 - " + tTestColor_ThemeColor;
                        tTestColor_ThemeColorStr = tTestColor_IndexColor;
                    }
                    else
                    {
                        // An unthemed Color holds hex text or auto. auto is reported as 自动, and
                        // anything else goes through word_Get_tTestColor, which needs at least six
                        // hex digits.
                        tTestColor_ThemeColor = spanColor.Color.Val.Value;
                        tTestColor = "纯色填充 - " + (tTestColor_ThemeColor == "auto" ? "自动" : this.word_Get_tTestColor(tTestColor_ThemeColor));
                    }
                }
                else
                {
                    // Neither FillTextEffect nor Color is set, so the text has no explicit fill.
                    tTestColor = "填充 - 无";
                }
                // The comma is added only when a theme suffix was collected. A hex color gives,
                // for example, "纯色填充 - 红：10、绿：11、蓝：12", while a scheme color adds the theme name
                // and any transparency, such as ", 强调文字颜色 1 透明度40%".
                retKsAnswer.KsAnswerTxt = tTestColor + (tTestColor.Trim().IndexOf("-") != tTestColor.Trim().Length && tTestColor_ThemeColorStr != "" ? ", " : "") + tTestColor_ThemeColorStr;
            }
            else if (findEnum == WordParaFindEnum.FillTextEffectType)
            {
                // Reports only the gradient type of the matched text's fill. The answer stays 无
                // unless a GradientFillProperties element exists under the FillTextEffect, so
                // solid fills and no fill also read 无.
                retKsAnswer.KsAnswerTxt = "无";
                DocumentFormat.OpenXml.Wordprocessing.RunProperties spanColor = null;
                // Uses the same paragraph lookup, child matching and not-found answer as the
                // FillTextEffect branch.
                Paragraph vwdRange = document.Body.Descendants<Paragraph>().ElementAtOrDefault(this.Para - 1);
                int i = 0;
                for (; vwdRange != null && i < vwdRange.ChildElements.Count; ++i)
                {
                    string strTempText = vwdRange.ChildElements[i].InnerText;
                    if (!string.IsNullOrWhiteSpace(strTempText) && this.Find.Contains(strTempText))
                    {
                        spanColor = vwdRange.ChildElements[i].Descendants<DocumentFormat.OpenXml.Wordprocessing.RunProperties>().FirstOrDefault() ?? new DocumentFormat.OpenXml.Wordprocessing.RunProperties();
                        break;
                    }
                }
                if (vwdRange == null || i == vwdRange.ChildElements.Count)
                {
                    retKsAnswer.KsAnswerTxt = "全文中没有" + this.Find + "信息";
                    return retKsAnswer;
                }
                //段落1 找字体中的文本 
                if (spanColor.FillTextEffect != null)
                {
                    StringBuilder temp = new StringBuilder();
                    // Once a gradient is present, the answer becomes whatever temp holds, which is
                    // empty if the gradient has neither a linear shade nor a path shade element.
                    if (spanColor.FillTextEffect.Descendants<DocumentFormat.OpenXml.Office2010.Word.GradientFillProperties>().Count() > 0)
                    {
                        var level1 = spanColor.FillTextEffect.Descendants<DocumentFormat.OpenXml.Office2010.Word.GradientFillProperties>().FirstOrDefault();
                        var linearShadeProp = level1.Descendants<DocumentFormat.OpenXml.Office2010.Word.LinearShadeProperties>().FirstOrDefault();
                        if (linearShadeProp != null)
                        {
                            // String.Format only puts 线性 in front of the preformatted angle text,
                            // giving for example "线性|方向角度:5400000". The angle is written as
                            // stored, with no unit conversion.
                            temp.Append(String.Format("线性{0}", "|方向角度:" + linearShadeProp.Angle.Value));
                        }
                        else
                        {
                            var pathShadeProp = level1.Descendants<DocumentFormat.OpenXml.Office2010.Word.PathShadeProperties>().FirstOrDefault();
                            if (pathShadeProp != null)
                            {
                                // Path values other than the three listed append nothing.
                                switch (pathShadeProp.Path.Value)
                                {
                                    case DocumentFormat.OpenXml.Office2010.Word.PathShadeTypeValues.Circle:
                                        temp.Append("射线");
                                        break;
                                    case DocumentFormat.OpenXml.Office2010.Word.PathShadeTypeValues.Rect:
                                        temp.Append("矩形");
                                        break;
                                    case DocumentFormat.OpenXml.Office2010.Word.PathShadeTypeValues.Shape:
                                        temp.Append("路径");
                                        break;
                                }
                            }
                        }
                        retKsAnswer.KsAnswerTxt = temp.ToString();
                    }
                }
            }
            else if (findEnum == WordParaFindEnum.FontSpacing || findEnum == WordParaFindEnum.Points || findEnum == WordParaFindEnum.FontColor || findEnum == WordParaFindEnum.TextShadowStyle)
            {
                // These four properties share one scan, which can cover many paragraphs. It
                // returns at the first matching child with that child's value, or with an empty
                // string when the property is absent there, so a later match is never consulted.
                retKsAnswer.KsAnswerTxt = "";
                DocumentFormat.OpenXml.Wordprocessing.RunProperties spanColor = null;
                Paragraph vwdRange = document.Body.Descendants<Paragraph>().ElementAtOrDefault(this.Para - 1);
                // i and p bound the inclusive range of 0-based paragraph indexes to scan. Para =
                // -1 scans from the first paragraph; any other value scans only paragraph Para -
                // 1.
                int i = this.Para == -1 ? 0 : this.Para - 1;
                int p = 0;
                if (this.Para == -1)
                {
                    //2019.6.5 添加 g 限制最大只取值 TALVEVEX.DorsaLin.CommonUtils.ScoringConst.GetWordParasMax() 段落
                    int paract = document.Body.Descendants<Paragraph>().Count();
                    // The whole-document scan is capped at GetWordParasMax paragraphs: with 500
                    // paragraphs and a maximum of 300, p becomes 299 and indexes 0 to 299 are
                    // scanned. A body with no paragraphs gives p = -1, so the loop does not run
                    // and the not-found answer follows.
                    int wptMax = TALVEVEX.DorsaLin.CommonUtils.ScoringConst.GetWordParasMax();
                    if (paract > wptMax)
                    {
                        paract = wptMax;
                    }

                    p = paract - 1;
                }
                else
                {
                    p = this.Para - 1;
                }
              
                // A negative range start, from a Para of 0 or below other than -1, finds no
                // paragraph because ElementAtOrDefault returns null for negative indexes.
                for (int d = i; d <= p; d++)
                {
                    // Each pass looks the paragraph up again by its index among the body's
                    // descendants.
                    vwdRange = document.Body.Descendants<Paragraph>().ElementAtOrDefault(d);
                    for (int j = 0; vwdRange != null && j < vwdRange.ChildElements.Count; ++j)
                    {
                        string strTempText = vwdRange.ChildElements[j].InnerText;
                        // Uses the same rule as the single-paragraph branches: the child's
                        // non-blank text must be a substring of Find.
                        if (!string.IsNullOrWhiteSpace(strTempText) && this.Find.Contains(strTempText))
                        {
                            spanColor = vwdRange.ChildElements[j].Descendants<DocumentFormat.OpenXml.Wordprocessing.RunProperties>().FirstOrDefault() ?? new DocumentFormat.OpenXml.Wordprocessing.RunProperties();
                            if (findEnum == WordParaFindEnum.FontSpacing)
                            {
                                if (spanColor.Spacing != null)
                                {
                                    // The spacing value is reported as stored in the run
                                    // properties, without conversion.
                                    retKsAnswer.KsAnswerTxt = spanColor.Spacing.Val.ToString();
                                }
                            }
                            else if (findEnum == WordParaFindEnum.Points)
                            {
                                if (spanColor.FontSize != null)
                                {
                                    // FontSize is stored in half-points, so a stored 24 becomes
                                    // "12" and 25 becomes "12.5".
                                    retKsAnswer.KsAnswerTxt = (Convert.ToDouble(spanColor.FontSize.Val.Value) / 2).ToString();
                                }
                            }
                            else if (findEnum == WordParaFindEnum.FontColor)
                            {
                                if (spanColor.Color != null)
                                {
                                    // The Color value as text, such as a six-digit hex string or
                                    // auto. Theme colors are not resolved in this branch.
                                    retKsAnswer.KsAnswerTxt = spanColor.Color.Val.ToString();
                                }
                            }
                            else if (findEnum == WordParaFindEnum.TextShadowStyle)
                            {
                                if (spanColor.Shadow14 != null)
                                {
                                    //阴影类型
                                    Boolean boolOuterShadow = false;
                                    // A Shadow14 whose four scale and skew values are all zero and
                                    // whose alignment is None is called inner. Any nonzero value,
                                    // or any other alignment, makes it outer.
                                    if (spanColor.Shadow14.VerticalScalingFactor == 0 && spanColor.Shadow14.VerticalSkewAngle == 0 && spanColor.Shadow14.HorizontalScalingFactor == 0 && spanColor.Shadow14.HorizontalSkewAngle == 0 && spanColor.Shadow14.Alignment == DocumentFormat.OpenXml.Office2010.Word.RectangleAlignmentValues.None)
                                    {
                                        boolOuterShadow = false;
                                    }
                                    else
                                    {
                                        boolOuterShadow = true;
                                    }
                                    if (boolOuterShadow == false)
                                    {
                                        retKsAnswer.KsAnswerTxt = "msoShadowStyleInnerShadow";
                                    }
                                    else
                                    {
                                        retKsAnswer.KsAnswerTxt = "msoShadowStyleOuterShadow";
                                    }
                                }
                            }
                            // Returns on the first matching child even when the property was
                            // missing there, which leaves the empty default.
                            return retKsAnswer;
                        }
                    }
                }
                // Reached only when no paragraph in the range had a matching child.
                retKsAnswer.KsAnswerTxt = "全文中没有" + this.Find + "信息";
                return retKsAnswer;
            }
            else if (findEnum == WordParaFindEnum.IsTextEffectReflectionExist)
            {
                // The answer is the text true or false; false stays when the matched run has no
                // Reflection element.
                retKsAnswer.KsAnswerTxt = "false";
                DocumentFormat.OpenXml.Wordprocessing.RunProperties spanColor = null;
                Paragraph vwdRange = document.Body.Descendants<Paragraph>().ElementAtOrDefault(this.Para - 1);
                int i = 0;
                for (; vwdRange != null && i < vwdRange.ChildElements.Count; ++i)
                {
                    string strTempText = vwdRange.ChildElements[i].InnerText;
                    if (!string.IsNullOrWhiteSpace(strTempText) && this.Find.Contains(strTempText))
                    {
                        spanColor = vwdRange.ChildElements[i].Descendants<DocumentFormat.OpenXml.Wordprocessing.RunProperties>().FirstOrDefault() ?? new DocumentFormat.OpenXml.Wordprocessing.RunProperties();
                        break;
                    }
                }
                if (vwdRange == null || i == vwdRange.ChildElements.Count)
                {
                    retKsAnswer.KsAnswerTxt = "全文中没有" + this.Find + "信息";
                    return retKsAnswer;
                }
                if (spanColor.Reflection != null)
                {
                    retKsAnswer.KsAnswerTxt = "true";
                }
            }
            else if (findEnum == WordParaFindEnum.TextEffectReflectionInfo)
            {
                // Reports the reflection's attributes as one pipe-separated key:value string. When
                // the matched run has no reflection, KsAnswerTxt keeps whatever the new answer
                // object started with.
                DocumentFormat.OpenXml.Wordprocessing.RunProperties spanColor = null;
                Paragraph vwdRange = document.Body.Descendants<Paragraph>().ElementAtOrDefault(this.Para - 1);
                int i = 0;
                for (; vwdRange != null && i < vwdRange.ChildElements.Count; ++i)
                {
                    string strTempText = vwdRange.ChildElements[i].InnerText;
                    if (!string.IsNullOrWhiteSpace(strTempText) && this.Find.Contains(strTempText))
                    {
                        spanColor = vwdRange.ChildElements[i].Descendants<DocumentFormat.OpenXml.Wordprocessing.RunProperties>().FirstOrDefault() ?? new DocumentFormat.OpenXml.Wordprocessing.RunProperties();
                        break;
                    }
                }
                if (vwdRange == null || i == vwdRange.ChildElements.Count)
                {
                    retKsAnswer.KsAnswerTxt = "全文中没有" + this.Find + "信息";
                    return retKsAnswer;
                }
                if (spanColor.Reflection != null)
                {
                    DocumentFormat.OpenXml.Office2010.Word.Reflection reflection = spanColor.Reflection;
                    // Thirteen attributes are read through .Value in a fixed order, from
                    // BlurRadius to Alignment, and written as stored, for example
                    // "BlurRadius:6350|StartingOpacity:…|…|Alignment:…".
                    retKsAnswer.KsAnswerTxt = string.Format("BlurRadius:{0}|StartingOpacity:{1}|StartPosition:{2}|EndingOpacity:{3}|EndPosition:{4}|DistanceFromText:{5}|DirectionAngle:{6}|FadeDirection:{7}|HorizontalScalingFactor:{8}|VerticalScalingFactor:{9}|HorizontalSkewAngle:{10}|VerticalSkewAngle:{11}|Alignment:{12}", reflection.BlurRadius.Value, reflection.StartingOpacity.Value, reflection.StartPosition.Value, reflection.EndingOpacity.Value, reflection.EndPosition.Value, reflection.DistanceFromText.Value, reflection.DirectionAngle.Value, reflection.FadeDirection.Value, reflection.HorizontalScalingFactor.Value, reflection.VerticalScalingFactor.Value, reflection.HorizontalSkewAngle.Value, reflection.VerticalSkewAngle.Value, reflection.Alignment.Value);
                }
            }
            else if (findEnum == WordParaFindEnum.ParaNumberStyle_PicFontSize)
            {
                // The answer does not depend on Para or Find. It takes the first FontSize found
                // anywhere in the numbering definitions, in document order. Without a numbering
                // part, or without any FontSize in it, KsAnswerTxt is left unset.
                NumberingDefinitionsPart numberingDefinitionsPart = document.MainDocumentPart.NumberingDefinitionsPart;
                if (numberingDefinitionsPart != null)
                {
                    if (numberingDefinitionsPart.Numbering.Descendants<DocumentFormat.OpenXml.Wordprocessing.FontSize>().FirstOrDefault() != null)
                    {
                        try
                        {
                            int tTestColor = Convert.ToInt32(numberingDefinitionsPart.Numbering.Descendants<DocumentFormat.OpenXml.Wordprocessing.FontSize>().FirstOrDefault().Val.Value);
                            // w:sz is in half-points, so a numbering w:sz of 21 gives "10.5", as
                            // in the Points branch.
                            retKsAnswer.KsAnswerTxt = (tTestColor / 2d).ToString();
                        }
                        catch (Exception e)
                        {
                            // Read or conversion failures are reported in ErrInfo, with the
                            // exception message appended, instead of being thrown.
                            retKsAnswer.ErrInfo = "ParaNumberStyle_PicFontSize值读取或转化错误" + e.Message;
                        }
                    }
                }
            }
            else if (findEnum == WordParaFindEnum.TextOutlineEffectColor) 
            {
                // Reports the solid color of the matched text's outline. 无 stays when there is no
                // outline, when its fill is not solid, or when the solid fill has neither a hex
                // color nor a scheme color.
                retKsAnswer.KsAnswerTxt = "无";
                DocumentFormat.OpenXml.Wordprocessing.RunProperties spanColor = null;
                Paragraph vwdRange = document.Body.Descendants<Paragraph>().ElementAtOrDefault(this.Para - 1);
                int i = 0;
                for (; vwdRange != null && i < vwdRange.ChildElements.Count; ++i)
                {
                    string strTempText = vwdRange.ChildElements[i].InnerText;
                    if (!string.IsNullOrWhiteSpace(strTempText) && this.Find.Contains(strTempText))
                    {
                        spanColor = vwdRange.ChildElements[i].Descendants<DocumentFormat.OpenXml.Wordprocessing.RunProperties>().FirstOrDefault() ?? new DocumentFormat.OpenXml.Wordprocessing.RunProperties();
                        break;
                    }
                }
                if (vwdRange == null || i == vwdRange.ChildElements.Count)
                {
                    retKsAnswer.KsAnswerTxt = "全文中没有" + this.Find + "信息";
                    return retKsAnswer;
                }
                if (spanColor.TextOutlineEffect != null)
                {
                    // The first solid-fill element anywhere under the outline is used.
                    var tTestColor = spanColor.TextOutlineEffect.Descendants<DocumentFormat.OpenXml.Office2010.Word.SolidColorFillProperties>().FirstOrDefault();
                    if (spanColor.TextOutlineEffect != null && tTestColor != null)
                    {
                        if (tTestColor.RgbColorModelHex != null)
                        {
                            // Hex colors become a table name or a 红：…、绿：…、蓝：… breakdown.
                            retKsAnswer.KsAnswerTxt = this.word_Get_tTestColor(tTestColor.RgbColorModelHex.Val.Value);
                        }
                        else if (tTestColor.SchemeColor != null)
                        {
                            string tTestColor_ThemeColorStrTemp = tTestColor.SchemeColor.Val.ToString();
                            // Scheme colors become a theme-slot name. A scheme value that
                            // ThemeColorName1 does not list yields an empty string, which replaces
                            // 无.
                            tTestColor_ThemeColorStrTemp = this.word_TestContentChange_xml("ThemeColorName1", vwdWordDoc, tTestColor_ThemeColorStrTemp);
                            retKsAnswer.KsAnswerTxt = tTestColor_ThemeColorStrTemp;
                        }
                    }
                }
            }
            else if (findEnum == WordParaFindEnum.TextOutlineEffectLineWidth)
            {
                retKsAnswer.KsAnswerTxt = "无";
                DocumentFormat.OpenXml.Wordprocessing.RunProperties spanColor = null;
                Paragraph vwdRange = document.Body.Descendants<Paragraph>().ElementAtOrDefault(this.Para - 1);
                int i = 0;
                for (; vwdRange != null && i < vwdRange.ChildElements.Count; ++i)
                {
                    string strTempText = vwdRange.ChildElements[i].InnerText;
                    if (!string.IsNullOrWhiteSpace(strTempText) && this.Find.Contains(strTempText))
                    {
                        spanColor = vwdRange.ChildElements[i].Descendants<DocumentFormat.OpenXml.Wordprocessing.RunProperties>().FirstOrDefault() ?? new DocumentFormat.OpenXml.Wordprocessing.RunProperties();
                        break;
                    }
                }
                if (vwdRange == null || i == vwdRange.ChildElements.Count)
                {
                    retKsAnswer.KsAnswerTxt = "全文中没有" + this.Find + "信息";
                    return retKsAnswer;
                }
                if (spanColor.TextOutlineEffect != null)
                {
                    // The outline's line width is returned as stored; with no outline element, 无
                    // stays.
                    retKsAnswer.KsAnswerTxt = spanColor.TextOutlineEffect.LineWidth;
                }
            }
            else if (findEnum == WordParaFindEnum.TextOutlineColor)
            {
                // Describes a gradient outline as its stops followed by its shade type. Unlike the
                // other run-level branches, this one matches text without regard to case and can
                // find the paragraph by occurrence instead of by index.
                retKsAnswer.KsAnswerTxt = "无";
                DocumentFormat.OpenXml.Wordprocessing.RunProperties spanColor = null;
                Paragraph vwdRange = null;
                int j = 0;
                // With Para = -1 the target is the Count-th paragraph (1-based) whose text
                // contains Find, ignoring case. Later matches do not replace it, because it is
                // assigned only when the counter equals Count.
                if (this.Para == -1)
                {
                    int tTestCount = 0;
                    int wptTempMax=1;
                    int wptMax = TALVEVEX.DorsaLin.CommonUtils.ScoringConst.GetWordParasMax();

                    //2019.6.5 添加 s 限制最大只取值 TALVEVEX.DorsaLin.CommonUtils.ScoringConst.GetWordParasMax() 段落
                    foreach (DocumentFormat.OpenXml.Wordprocessing.Paragraph p in document.Body.Descendants<DocumentFormat.OpenXml.Wordprocessing.Paragraph>())
                    {
                        if (p.InnerText.ToUpper().Contains(this.Find.ToUpper()))
                        {
                            tTestCount++;
                            if (this.Count == tTestCount)
                            {
                                vwdRange = p;
                            }
                        }
                        // wptTempMax counts the paragraphs examined, and the scan stops once it
                        // exceeds wptMax. The test runs after each paragraph, so with wptMax = 3
                        // paragraphs one to four are examined before the break.
                        if (wptTempMax > wptMax)
                        {
                            wptTempMax = wptMax;
                            break;
                        }
                        else {
                            wptTempMax++;
                        }
                       
                    }
                }
                else
                {
                    // Any other Para picks that 1-based paragraph directly, and Count is ignored.
                    vwdRange = document.Body.Descendants<Paragraph>().ElementAtOrDefault(this.Para - 1);
                }
                for (; vwdRange != null && j < vwdRange.ChildElements.Count; ++j)
                {
                    string tTestContenttext = vwdRange.ChildElements[j].InnerText;
                    // Both sides are upper-cased here, so a run holding "hello" matches Find =
                    // "Hello World".
                    if (!string.IsNullOrWhiteSpace(tTestContenttext) && this.Find.ToUpper().Contains(tTestContenttext.ToUpper()))
                    {
                        spanColor = vwdRange.ChildElements[j].Descendants<DocumentFormat.OpenXml.Wordprocessing.RunProperties>().FirstOrDefault() ?? new DocumentFormat.OpenXml.Wordprocessing.RunProperties();
                        break;
                    }
                }
                if (vwdRange == null || j == vwdRange.ChildElements.Count)
                {
                    // The not-found sentence names the whole text for Para = -1 and the paragraph
                    // number otherwise, for example 段落3中没有…信息.
                    retKsAnswer.KsAnswerTxt = (Para == -1 ? "全文" : "段落" + Para) + "中没有" + Find + "信息";
                    return retKsAnswer;
                }
                if (spanColor.TextOutlineEffect != null)
                {
                    StringBuilder sbTemp = new StringBuilder();

                    var level1 = spanColor.TextOutlineEffect.Descendants<DocumentFormat.OpenXml.Office2010.Word.GradientFillProperties>().FirstOrDefault();
                    // An outline without a gradient fill returns with 无 still in KsAnswerTxt.
                    if (level1 == null)
                    {
                        return retKsAnswer;
                    }
                    // Each stop contributes its position and hex color joined by an underscore,
                    // with nothing between stops: stops at 0 with 000000 and at 100000 with FFFFFF
                    // give "0_000000100000_FFFFFF".
                    foreach (var gradientStop in level1.GradientStopList.Descendants<DocumentFormat.OpenXml.Office2010.Word.GradientStop>())
                    {
                        sbTemp.Append(gradientStop.StopPosition + "_" + gradientStop.RgbColorModelHex.Val);
                    }
                    // A single | separates the stop list from the shade description, so a linear
                    // outline reads "…|线性|方向角度:5400000".
                    sbTemp.Append("|");
                    var linearShadeProp = level1.Descendants<DocumentFormat.OpenXml.Office2010.Word.LinearShadeProperties>().FirstOrDefault();
                    if (linearShadeProp != null)
                    {
                        sbTemp.Append(String.Format("线性|方向角度:{0}", linearShadeProp.Angle.Value));
                    }
                    else
                    {
                        var pathShadeProp = level1.Descendants<DocumentFormat.OpenXml.Office2010.Word.PathShadeProperties>().FirstOrDefault();
                        if (pathShadeProp != null)
                        {
                            var direction = "";
                            // A direction is derived only for circle and rectangle paths, from the
                            // four edge offsets of the fill-to rectangle; the shape path leaves it
                            // empty.
                            if (pathShadeProp.Path.Value == DocumentFormat.OpenXml.Office2010.Word.PathShadeTypeValues.Circle || pathShadeProp.Path.Value == DocumentFormat.OpenXml.Office2010.Word.PathShadeTypeValues.Rect)
                            {
                                var top = (int)pathShadeProp.FillToRectangle.Top;
                                var bottom = (int)pathShadeProp.FillToRectangle.Bottom;
                                var left = (int)pathShadeProp.FillToRectangle.Left;
                                var right = (int)pathShadeProp.FillToRectangle.Right;
                                // The tests run in this order and the first hit wins. All four
                                // offsets at 50000 give 中心辐射, but all four at 0 already pass the
                                // first test and give 从右下角. Any combination that passes none of
                                // the tests leaves the direction empty.
                                if (right == 0 && bottom == 0)
                                    direction = "从右下角";
                                else if (left == 0 && bottom == 0)
                                    direction = "从左下角";
                                else if (top == bottom && left == right && bottom == left)
                                    direction = "中心辐射";
                                else if (right == 0 && top == 0)
                                    direction = "从右上角";
                                else if (left == 0 && top == 0)
                                    direction = "从左上角";
                            }
                            // The shade type and direction are appended, for example "射线|方向:中心辐射".
                            // A circle or rectangle without a recognized direction ends in an
                            // empty value after 方向:.
                            switch (pathShadeProp.Path.Value)
                            {
                                case DocumentFormat.OpenXml.Office2010.Word.PathShadeTypeValues.Circle:
                                    sbTemp.Append(String.Format("射线|方向:{0}", direction));
                                    break;
                                case DocumentFormat.OpenXml.Office2010.Word.PathShadeTypeValues.Rect:
                                    sbTemp.Append(String.Format("矩形|方向:{0}", direction));
                                    break;
                                case DocumentFormat.OpenXml.Office2010.Word.PathShadeTypeValues.Shape:
                                    sbTemp.Append("路径");
                                    break;
                            }
                        }
                    }
                    retKsAnswer.KsAnswerTxt = sbTemp.ToString();
                }
            }
            //超链接颜色
            else if (findEnum == WordParaFindEnum.FollowedHyperlinkThemeColor)
            {
                // Returns the hex value of the theme's first followed-hyperlink color, independent
                // of Para and Find. It needs a theme part whose followed-hyperlink color is given
                // as a hex RGB value.
                ThemePart ThemePart = vwdWordDoc.ThemePart;
                DocumentFormat.OpenXml.Drawing.Theme themePart = ThemePart.Theme;
                var dp = themePart.Descendants<A.FollowedHyperlinkColor>().FirstOrDefault();
                retKsAnswer.KsAnswerTxt = dp.RgbColorModelHex.Val.ToString();
            }
            else if (findEnum == WordParaFindEnum.HyperlinkThemeColor)
            {
                // Same as the branch above, for the theme's hyperlink color.
                ThemePart ThemePart = vwdWordDoc.ThemePart;
                A.Theme themePart = ThemePart.Theme;
                var dp = themePart.Descendants<A.Hyperlink>().FirstOrDefault();
                retKsAnswer.KsAnswerTxt = dp.RgbColorModelHex.Val.ToString();
            }
            else if (findEnum == WordParaFindEnum.HyperlinkColor)
            {
                // Looks first for a Hyperlink element whose text contains Find, matching case.
                // When one exists, the answer is the theme's hyperlink hex color, not a color set
                // on the link's own runs.
                foreach (Hyperlink p in document.Body.Descendants<Hyperlink>())
                {
                    if (p.InnerText.Contains(this.Find))
                    {
                        A.Hyperlink themePart = vwdWordDoc.ThemePart.Theme.Descendants<A.Hyperlink>().FirstOrDefault();
                        retKsAnswer.KsAnswerTxt = themePart.RgbColorModelHex.Val.ToString();
                        break;
                    }
                }
                // Within this branch KsAnswerTxt is assigned only by the loop above, so null here
                // means no Hyperlink element matched, and the field-code form is tried next.
                if (retKsAnswer.KsAnswerTxt == null)
                {
                    int tTestCount = 0;
                    int wptTempMax = 1;
                    int wptMax = TALVEVEX.DorsaLin.CommonUtils.ScoringConst.GetWordParasMax();

                    //2019.6.5 添加 s 限制最大只取值 TALVEVEX.DorsaLin.CommonUtils.ScoringConst.GetWordParasMax() 段落
                    foreach (DocumentFormat.OpenXml.Wordprocessing.Paragraph p in document.Body.Descendants<DocumentFormat.OpenXml.Wordprocessing.Paragraph>())
                    {
                        if (p.InnerText.Contains(this.Find))
                        {
                            tTestCount++;
                            // In the Count-th paragraph containing Find (1-based, matching case),
                            // the answer is the first Color under the parent of the first field
                            // instruction containing HYPERLINK. If that element has no Color, the
                            // answer stays unset.
                            if (this.Count == tTestCount)
                            {
                                foreach (FieldCode p2 in p.Descendants<FieldCode>())
                                {
                                    if (p2.InnerText.Contains("HYPERLINK"))
                                    {
                                        var linkColor = p2.Parent.Descendants<Color>().FirstOrDefault();
                                        if (linkColor != null)
                                        {
                                            retKsAnswer.KsAnswerTxt = linkColor.Val.ToString();
                                        }
                                        // Only the first HYPERLINK instruction in the paragraph is
                                        // considered, whether or not it had a color.
                                        break;
                                    }
                                }
                            }
                        }
                        // The same paragraph cap as the TextOutlineColor scan, checked after each
                        // paragraph.
                        if (wptTempMax > wptMax)
                        {
                            wptTempMax = wptMax;
                            break;
                        }
                        else
                        {
                            wptTempMax++;
                        }

                    }
                }
                // The description is set for every outcome of this branch; Find = abc gives
                // ‘abc’超链接颜色.
                retKsAnswer.KsAnswerDescription =string.Format("‘{0}’超链接颜色",this.Find) ;
            }
            // Branches that do not return early all end here with whatever they stored.
            return retKsAnswer;
        }

        /// <summary>
        /// 测试颜色转换
        /// </summary>
        /// <param name="tTestColor"></param>
        /// <returns></returns>
        public String word_Get_tTestColor(String tTestColor)
        {
            String colorTemp = "";
            // Expects at least six hex digits in RRGGBB order, and parses each pair in base 16:
            // "0A0B0C" becomes "RGB(10,11,12)". Characters after the sixth are ignored. Fewer than
            // six characters make Substring throw, and a non-hex digit makes Convert.ToInt32
            // throw.
            colorTemp = "RGB(" + System.Convert.ToInt32(tTestColor.Substring(0, 2), 16).ToString() + "," + System.Convert.ToInt32(tTestColor.Substring(2, 2), 16).ToString() + "," + System.Convert.ToInt32(tTestColor.Substring(4, 2), 16).ToString() + ")";
            // The empty source skips the Index and ThemeColor tables and takes the RGB path. That
            // path finishes the example as 红：10、绿：11、蓝：12, because 789258 has no table entry.
            return word_TestColorChange("", colorTemp);
        }

        /// <summary>
        /// 颜色转换，包括空间值，通用用颜色
        /// wdColorIndex枚举,Index是wdColorIndex枚举值，ThemeColor是msoThemeColorIndex的值
        /// </summary>
        /// <param name="tTestSource">Index是wdColorIndex枚举值，ThemeColor是msoThemeColorIndex的值</param>
        /// <param name="tTestColor"></param>
        /// <returns></returns>
        public String word_TestColorChange(String tTestSource, String tTestColor)
        {
            // retStrTemp starts as the original input, so a value that no table maps comes back as
            // it was given; in the RGB path the converted number is used only for the lookup.
            String retStrTemp = tTestColor;
            // The source picks the table by suffix: it must be longer than the suffix and end with
            // it. "FontColorIndex" selects the Index table, while a bare "Index" or an empty
            // source falls through to the RGB path.
            if (tTestSource.Length > 5 && tTestSource.Substring(tTestSource.Length - 5, 5) == "Index")
            {
                // Index values are decimal strings, and values not listed come back unchanged.
                switch (tTestColor)
                {
                    case "-1": //由文档作者定义的颜色
                        retStrTemp = "由文档作者定义的颜色";
                        break;
                    case "0": //自动
                        retStrTemp = "自动";
                        break;
                    case "1": //黑色
                        retStrTemp = "黑色";
                        break;
                    case "2": //蓝色
                        retStrTemp = "蓝色";
                        break;
                    case "3": //青绿色
                        retStrTemp = "青绿色";
                        break;
                    case "4": //鲜绿色
                        retStrTemp = "鲜绿色";
                        break;
                    case "5": //粉红色
                        retStrTemp = "粉红色";
                        break;
                    case "6": //红色
                        retStrTemp = "红色";
                        break;
                    case "7": //黄色
                        retStrTemp = "黄色";
                        break;
                    case "8": //白色
                        retStrTemp = "白色";
                        break;
                    case "9": //深蓝色
                        retStrTemp = "深蓝色";
                        break;
                    case "10": //青色
                        retStrTemp = "青色";
                        break;
                    case "11": //绿色
                        retStrTemp = "绿色";
                        break;
                    case "12": //紫色
                        retStrTemp = "紫色";
                        break;
                    case "13": //深红色
                        retStrTemp = "深红色";
                        break;
                    case "14": //深黄
                        retStrTemp = "深黄";
                        break;
                    case "15": //50% 灰色底纹
                        retStrTemp = "50% 灰色底纹";
                        break;
                    case "16": //25% 灰色底纹
                        retStrTemp = "25% 灰色底纹";
                        break;
                    default:
                        break;
                }
            }
            else if (tTestSource.Length > 10 && tTestSource.Substring(tTestSource.Length - 10, 10) == "ThemeColor")
            {
                // ThemeColor values map theme-slot numbers to names. The cases are not in numeric
                // order, and numbers not listed come back unchanged.
                switch (tTestColor)
                {
                    case "-1":
                        retStrTemp = "无颜色";
                        break;
                    case "4":
                        retStrTemp = "强调文字颜色 1 ";
                        break;
                    case "5":
                        retStrTemp = "强调文字颜色 2";
                        break;
                    case "6":
                        retStrTemp = "强调文字颜色 3";
                        break;
                    case "7":
                        retStrTemp = "强调文字颜色 4";
                        break;
                    case "8":
                        retStrTemp = "强调文字颜色 5";
                        break;
                    case "9":
                        retStrTemp = "强调文字颜色 6";
                        break;
                    case "12":
                        retStrTemp = "背景色 1";
                        break;
                    case "14":
                        retStrTemp = "背景色 2";
                        break;
                    case "10":
                        retStrTemp = "超链接颜色";
                        break;
                    case "11":
                        retStrTemp = "已访问的超链接颜色";
                        break;
                    case "0":
                        retStrTemp = "深色主色 1";
                        break;
                    case "2":
                        retStrTemp = "深色主色 2";
                        break;
                    case "1":
                        retStrTemp = "浅色主色 1";
                        break;
                    case "3":
                        retStrTemp = "浅色主色 2";
                        break;
                    case "13":
                        retStrTemp = "文本颜色 1";
                        break;
                    case "15":
                        retStrTemp = "文本颜色 2";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Rewrites an "RGB(r,g,b)" string, whose prefix is matched without regard to case,
                // into the single number r + g*256 + b*65536 so it can be compared with the
                // decimal keys below. RGB(10,11,12) becomes 10 + 2816 + 786432 = 789258. The
                // prefix test needs an input at least four characters long.
                if (tTestColor.Substring(0, 4).ToUpper() == "RGB(" && tTestColor.Substring(tTestColor.Length - 1, 1) == ")")
                {
                    String pPiece = tTestColor.Substring(4);
                    pPiece = pPiece.Substring(0, pPiece.Length - 1);
                    int intRedTemp, intBlueTemp, intGreenTemp;
                    int pPieceIndex = pPiece.IndexOf(",");
                    // The parts are split at the first and second commas and parsed as decimal;
                    // Convert.ToInt32 accepts spaces around each number.
                    intRedTemp = System.Convert.ToInt32(pPiece.Substring(0, pPieceIndex));
                    pPiece = pPiece.Substring(pPieceIndex + 1);
                    pPieceIndex = pPiece.IndexOf(",");
                    intGreenTemp = System.Convert.ToInt32(pPiece.Substring(0, pPieceIndex));
                    intBlueTemp = System.Convert.ToInt32(pPiece.Substring(pPieceIndex + 1));
                    tTestColor = (intRedTemp + intGreenTemp * 256 + intBlueTemp * 256 * 256).ToString();

                }
                if (tTestColor.Substring(0, 1).ToUpper() == "#" && tTestColor.Substring(2).Length == 6)
                {
                    String strR, strG, strB;
                    strG = tTestColor.Substring(2, 2);
                    strB = (tTestColor.Substring(4, 2));
                    strR = (tTestColor.Substring(6, 2));
                    tTestColor = (Convert.ToInt32("&H" + strG) + Convert.ToInt32("&H" + strB) * 256 + Convert.ToInt32("&H" + strR) * 256 * 256).ToString();
                }
                // Keys are decimal strings of the combined value and must match exactly, so a
                // value with leading zeros or surrounding spaces misses every case.
                switch (tTestColor)
                {
                    case "13421619":
                        retStrTemp = "水绿色";
                        break;
                    case "-16777216":
                        retStrTemp = "自动配色默认值；通常为黑色";
                        break;
                    case "0":
                        retStrTemp = "黑色";
                        break;
                    case "16711680":
                        retStrTemp = "蓝色";
                        break;
                    case "10053222":
                        retStrTemp = "蓝灰色";
                        break;
                    case "65280":
                        retStrTemp = "鲜绿色";
                        break;
                    case "13209":
                        retStrTemp = "褐色";
                        break;
                    case "8388608":
                        retStrTemp = "深蓝色";
                        break;
                    case "13056":
                        retStrTemp = "深绿色";
                        break;
                    case "128":
                        retStrTemp = "深红色";
                        break;
                    case "6697728":
                        retStrTemp = "深青色";
                        break;
                    case "32896":
                        retStrTemp = "深黄色";
                        break;
                    case "52479":
                        retStrTemp = "金色";
                        break;
                    case "15987699":
                        retStrTemp = "5% 灰色底纹";
                        break;
                    case "15132390":
                        retStrTemp = "10% 灰色底纹";
                        break;
                    case "14737632":
                        retStrTemp = "12.5% 灰色底纹";
                        break;
                    case "14277081":
                        retStrTemp = "15% 灰色底纹";
                        break;
                    case "13421772":
                        retStrTemp = "20% 灰色底纹";
                        break;
                    case "12632256":
                        retStrTemp = "25% 灰色底纹";
                        break;
                    case "11776947":
                        retStrTemp = "30% 灰色底纹";
                        break;
                    case "10921638":
                        retStrTemp = "35% 灰色底纹";
                        break;
                    case "10526880":
                        retStrTemp = "37.5% 灰色底纹";
                        break;
                    case "10066329":
                        retStrTemp = "40% 灰色底纹";
                        break;
                    case "9211020":
                        retStrTemp = "45% 灰色底纹";
                        break;
                    case "8421504":
                        retStrTemp = "50% 灰色底纹";
                        break;
                    case "7566195":
                        retStrTemp = "55% 灰色底纹";
                        break;
                    case "6710886":
                        retStrTemp = "60% 灰色底纹";
                        break;
                    case "6316128":
                        retStrTemp = "62.5% 灰色底纹";
                        break;
                    case "5855577":
                        retStrTemp = "65% 灰色底纹";
                        break;
                    case "5000268":
                        retStrTemp = "70% 灰色底纹";
                        break;
                    case "4210752":
                        retStrTemp = "75% 灰色底纹";
                        break;
                    case "3355443":
                        retStrTemp = "80% 灰色底纹";
                        break;
                    case "2500134":
                        retStrTemp = "85% 灰色底纹";
                        break;
                    case "2105376":
                        retStrTemp = "87.5% 灰色底纹";
                        break;
                    case "1644825":
                        retStrTemp = "90% 灰色底纹";
                        break;
                    case "789516":
                        retStrTemp = "95% 灰色底纹";
                        break;
                    case "32768":
                        retStrTemp = "绿色";
                        break;
                    case "10040115":
                        retStrTemp = "靛蓝色";
                        break;
                    case "16751052":
                        retStrTemp = "淡紫色";
                        break;
                    case "16737843":
                        retStrTemp = "浅蓝色";
                        break;
                    case "13434828":
                        retStrTemp = "浅绿色";
                        break;
                    case "39423":
                        retStrTemp = "浅橙色";
                        break;
                    case "16777164":
                        retStrTemp = "浅青绿色";
                        break;
                    case "10092543":
                        retStrTemp = "浅黄色";
                        break;
                    case "52377":
                        retStrTemp = "酸橙色";
                        break;
                    case "13107":
                        retStrTemp = "橄榄色";
                        break;
                    case "26367":
                        retStrTemp = "橙色";
                        break;
                    case "16764057":
                        retStrTemp = "淡蓝色";
                        break;
                    case "16711935":
                        retStrTemp = "粉红色";
                        break;
                    case "6697881":
                        retStrTemp = "梅红色";
                        break;
                    case "255":
                        retStrTemp = "红色";
                        break;
                    case "13408767":
                        retStrTemp = "玫瑰色";
                        break;
                    case "6723891":
                        retStrTemp = "海绿色";
                        break;
                    case "16763904":
                        retStrTemp = "天蓝色";
                        break;
                    case "10079487":
                        retStrTemp = "棕黄色";
                        break;
                    case "8421376":
                        retStrTemp = "青色";
                        break;
                    case "16776960":
                        retStrTemp = "青绿色";
                        break;
                    case "8388736":
                        retStrTemp = "紫色";
                        break;
                    case "16777215":
                        retStrTemp = "白色";
                        break;
                    case "65535":
                        retStrTemp = "黄色";
                        break;
                    case "192":
                        retStrTemp = "标准色 深红";
                        break;
                    case "49407":
                        retStrTemp = "标准色 橙色";
                        break;
                    case "5296274":
                        retStrTemp = "标准色 浅绿";
                        break;
                    case "5287936":
                        retStrTemp = "标准色 绿色";
                        break;
                    case "15773696":
                        retStrTemp = "标准色 浅蓝";
                        break;
                    case "12611584":
                        retStrTemp = "标准色 蓝色";
                        break;
                    case "6299648":
                        retStrTemp = "标准色 深蓝";
                        break;
                    case "10498160":
                        retStrTemp = "标准色 紫色";
                        break;
                    default:
                        // Any other plain number is split back into its three parts: 789258 % 256
                        // = 10, 789258 / 256 % 256 = 11, and 789258 / 65536 % 256 = 12, giving
                        // 红：10、绿：11、蓝：12. Non-numeric input, such as a color name, comes back
                        // unchanged.
                        String strPattern = "^(-?\\d+)(\\.\\d+)?$";
                        Regex re = new Regex(strPattern);
                        if (re.IsMatch(tTestColor.Trim()))
                        {
                            retStrTemp = "红：" + System.Convert.ToInt64(tTestColor) % 256 + "、绿：" + System.Convert.ToInt32(System.Convert.ToInt64(tTestColor) / 256) % 256 + "、蓝：" + System.Convert.ToInt32(System.Convert.ToInt64(tTestColor) / 65536) % 256;
                        }
                        break;
                }
            }
            return retStrTemp;
        }

        /// <summary>
        /// 颜色值转换，空间值。
        /// 部分常用颜色转换为中文？
        /// </summary>
        /// <param name="tTestSource">ThemeColorName1 或 ThemeColorName2</param>
        /// <param name="mdPart"></param>
        /// <param name="tTestContent"></param>
        /// <returns></returns>
        public String word_TestContentChange_xml(String tTestSource, MainDocumentPart mdPart, String tTestContent)
        {
            // Returns an empty string for any source or value it does not list, so callers that
            // concatenate the result get no text instead of the raw value.
            String retstrTemp = "";
            switch (tTestSource)
            {
                case "ThemeColorName1":
                    // Accepts both the long theme color names (accent1, dark1, text1) and the
                    // short scheme names (dk1, lt1, tx1, bg1), and maps each pair to the same
                    // Chinese slot name. Matching is case-sensitive, so followedHyperlink must
                    // keep its capital H.
                    switch (tTestContent)
                    {
                        case "none":
                            retstrTemp = "无";
                            break;
                        case "accent1":
                            retstrTemp = "强调文字颜色 1";
                            break;
                        case "accent2":
                            retstrTemp = "强调文字颜色 2";
                            break;
                        case "accent3":
                            retstrTemp = "强调文字颜色 3";
                            break;
                        case "accent4":
                            retstrTemp = "强调文字颜色 4";
                            break;
                        case "accent5":
                            retstrTemp = "强调文字颜色 5";
                            break;
                        case "accent6":
                            retstrTemp = "强调文字颜色 6";
                            break;
                        case "background1":
                        case "bg1":
                            retstrTemp = "背景 1";
                            break;
                        case "background2":
                        case "bg2":
                            retstrTemp = "背景 2";
                            break;
                        case "hyperlink":
                            retstrTemp = "超链接颜色";
                            break;
                        case "followedHyperlink":
                            retstrTemp = "已访问的超链接颜色";
                            break;
                        case "dark1":
                        case "dk1":
                            retstrTemp = "深色主色 1";
                            break;
                        case "dark2":
                        case "dk2":
                            retstrTemp = "深色主色 2";
                            break;
                        case "light1":
                        case "lt1":
                            retstrTemp = "浅色主色 1";
                            break;
                        case "light2":
                        case "lt2":
                            retstrTemp = "浅色主色 2";
                            break;
                        case "text1":
                        case "tx1":
                            retstrTemp = "文本 1";
                            break;
                        case "text2":
                        case "tx2":
                            retstrTemp = "文本 2";
                            break;
                        default:
                            break;
                    }
                    break;
                case "ThemeColorName2":
                    // The numeric key is read according to the document's theme name, so this path
                    // needs a main document part that has a theme part; the name is compared as
                    // text against a fixed literal.
                    switch (mdPart.ThemePart.Theme.Name.ToString())
                    {
                        // Under the matching theme the ten listed numbers map to color names; any
                        // other number gives an empty string.
                        case "Office 主题\u200B\u200B":
                            string colorName = "";
                            switch (tTestContent)
                            {
                                case "13":
                                    colorName = "白色";
                                    break;
                                case "14":
                                    colorName = "黑色";
                                    break;
                                case "15":
                                    colorName = "茶色";
                                    break;
                                case "16":
                                    colorName = "深蓝";
                                    break;
                                case "4":
                                    colorName = "蓝色";
                                    break;
                                case "5":
                                    colorName = "红色";
                                    break;
                                case "6":
                                    colorName = "橄榄色";
                                    break;
                                case "7":
                                    colorName = "紫色";
                                    break;
                                case "8":
                                    colorName = "水绿色";
                                    break;
                                case "9":
                                    colorName = "橙色";
                                    break;
                                default:
                                    break;
                            }
                            retstrTemp = colorName;
                            break;
                        default:
                            // Under any other theme the same ten numbers map to column positions
                            // instead of names, for example "13" to 第一列 and "9" to 第十列.
                            string columnLabel = "";
                            switch (tTestContent)
                            {
                                case "13":
                                    columnLabel = "第一列";
                                    break;
                                case "14":
                                    columnLabel = "第二列";
                                    break;
                                case "15":
                                    columnLabel = "第三列";
                                    break;
                                case "16":
                                    columnLabel = "第四列";
                                    break;
                                case "4":
                                    columnLabel = "第五列";
                                    break;
                                case "5":
                                    columnLabel = "第六列";
                                    break;
                                case "6":
                                    columnLabel = "第七列";
                                    break;
                                case "7":
                                    columnLabel = "第八列";
                                    break;
                                case "8":
                                    columnLabel = "第九列";
                                    break;
                                case "9":
                                    columnLabel = "第十列";
                                    break;
                                default:
                                    break;
                            }
                            retstrTemp = columnLabel;
                            break;
                    }
                    break;
                default:
                    break;
            }
            return retstrTemp;
        }
    }
}
