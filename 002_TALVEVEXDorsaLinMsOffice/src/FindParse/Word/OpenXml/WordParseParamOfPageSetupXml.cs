/*
 * Reads one page-setup property, selected by OpvbKey.PropKey, from a Word document's main part
 * through the Open XML SDK and returns it as a string answer. GetKsAnswer first turns the key into
 * a WordPageSetupEnum value, then runs exactly one branch. The branches read the page background,
 * watermark shapes in header parts, text boxes in the body, header and footer layouts recognised
 * by their XML structure, or duotone colours of header pictures. Inherited members supply the
 * inputs: Find_TextFrameNum gives a 1-based text box position and Define1 selects which colours
 * are reported. Results go into KsAnswerTxt and problems into ErrInfo; only the type check throws.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing.Pictures;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Vml;
using DocumentFormat.OpenXml.Wordprocessing;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using Duotone = DocumentFormat.OpenXml.Drawing.Duotone;
using PresetColor = DocumentFormat.OpenXml.Drawing.PresetColor;
using SchemeColor = DocumentFormat.OpenXml.Drawing.SchemeColor;
using DocProperties = DocumentFormat.OpenXml.Drawing.Wordprocessing.DocProperties;

// ReSharper disable once CheckNamespace
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.OpenXml
{
    /// <summary>
    ///  OpenXml的页面设置答案检索对应参数
    /// </summary>
    public class WordParseParamOfPageSetupXml : AbstractWordParseParamOfPageSetup
    {
        /// <summary>
        /// 获取检索结果
        /// </summary>
        /// <param name="obj">文档</param>       
        /// <returns></returns>
        public override IKsAnswer GetKsAnswer(Object obj, string scoringResourcePath)
        {
            // A single KsAnswerOfString carries either the found text in KsAnswerTxt or an
            // explanation in ErrInfo, and every return path hands back this same instance.
            var ksAnswerOfStr = new KsAnswerOfString();
            // The caller must pass the MainDocumentPart itself, because the cast yields null for a
            // null argument or for any other object, including the package object.
            var mainDocumentPart = obj as MainDocumentPart;
            // A wrong input type is the only condition that throws here; every later problem is
            // reported through ErrInfo or an empty answer instead.
            if (mainDocumentPart == null) { throw new IllegalMarkParamException("WordParseParamOfPageSetupXml", "不是要求的WordprocessingDocument(OpenXml)类型"); }
            // NotSupport acts as the sentinel for both unparsable keys and keys that name no
            // handled property.
            var type = WordPageSetupEnum.NotSupport;
            try
            {
                // Parsing ignores case, so a PropKey of "TEXTPATH" or "TextPath" both select
                // textpath; a null or unknown key makes Enum.Parse throw, which the catch turns
                // into NotSupport.
                type = (WordPageSetupEnum)Enum.Parse(typeof(WordPageSetupEnum), OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                type = WordPageSetupEnum.NotSupport;
            }
            // Unsupported keys end here with ErrInfo set and no KsAnswerTxt, before any part of
            // the document is read.
            if (type == WordPageSetupEnum.NotSupport)
            {
                ksAnswerOfStr.ErrInfo = "不支持的属性类型！";
                return ksAnswerOfStr;
            }

            // The Document root is used by the background, text box and header-style branches; the
            // watermark and footer branches read header and footer parts instead.
            var document = mainDocumentPart.Document;

            // Starting from an empty string means any missing link in the background chain below
            // produces an empty answer rather than an error.
            var outObjStr = "";

            // Walks DocumentBackground, Background and Fill one level at a time; any missing level
            // leaves outObjStr empty, so the answer is "" when no background exists.
            if (type == WordPageSetupEnum.BackgroundFrameTitle)
            {
                if (document.DocumentBackground != null)
                {
                    if (document.DocumentBackground.Background != null)
                    {
                        if (document.DocumentBackground.Background.Fill != null)
                        {
                            // Only a frame-type fill is reported; solid, gradient, pattern and
                            // other fill types leave the answer empty even when a title is
                            // present.
                            if (document.DocumentBackground.Background.Fill.Type.Value == FillTypeValues.Frame)
                            {
                                if (document.DocumentBackground.Background.Fill.Title != null)
                                {
                                    // A Title attribute that exists but has no value is reported
                                    // with the fixed message below, distinct from the empty answer
                                    // for a missing attribute.
                                    if (document.DocumentBackground.Background.Fill.Title.HasValue)
                                    {
                                        outObjStr = document.DocumentBackground.Background.Fill.Title.Value.ToString();
                                    }
                                    else
                                    {
                                        outObjStr = "没有设置背景";
                                    }
                                }
                            }
                        }
                    }
                }

                // Assigned once after the nested checks, so every outcome of the chain, empty or
                // not, ends up in the answer.
                ksAnswerOfStr.KsAnswerTxt = outObjStr;
            }
            else if (type == WordPageSetupEnum.textpath)
            {
                // The count is taken once; the scan below reaches each header part by position
                // through ElementAt, so it walks the parts enumeration again on every step.
                var headerPartCount = mainDocumentPart.HeaderParts.Count();
                #region  没有支持样式检索
                var i = 0;
                var shV = 0;
                // Scans header parts in order and stops at the first one that contains any VML
                // Shape; after the break, i holds that part's index and is reused below.
                for (i = 0; i < headerPartCount; i++)
                {
                    shV = 0;
                    var shape = mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<Shape>().FirstOrDefault();
                    if (shape != null)
                    {
                        shV = 1;
                        break;
                    }
                }
                #endregion
                // Reaching this point with shV still 0 means no header part holds a VML shape,
                // which is reported as no watermark set.
                if (shV == 0)
                {
                    i = 0;
                    ksAnswerOfStr.ErrInfo = "未设置水印";
                    return ksAnswerOfStr;
                }
                // Only the first VML shape in the chosen header is examined; later shapes in the
                // same header or in other headers are never looked at.
                var findText = string.Empty;
                //文字水印会有 textpath
                if (mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<Shape>().FirstOrDefault().Descendants<TextPath>().FirstOrDefault() != null)
                {
                    // A text watermark's answer is the string attribute of its textpath element,
                    // so the value can be compared directly with the required watermark text.
                    findText = mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<Shape>().FirstOrDefault().Descendants<TextPath>().FirstOrDefault().String;
                }
                else
                {
                    //图片水印 会有 Vml.ImageData
                    if (mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<Shape>().FirstOrDefault().Descendants<ImageData>().FirstOrDefault() != null)
                    {
                        // When the first shape carries image data instead of a textpath, the
                        // answer becomes an explanatory sentence rather than text, so it will not
                        // equal an expected watermark string.
                        findText = "设置了图片水印，而题目要求文字水印。";
                    }
                    else
                    {
                        // A shape with neither textpath nor image data yields a fixed message
                        // instead of an empty string.
                        findText = "没有按照题目的要求设置文字水印。";
                    }
                }
                ksAnswerOfStr.KsAnswerTxt = findText;
            }
            else if (type == WordPageSetupEnum.textpathOfPic)
            {
                // Same first-shape search as the text watermark branch: header parts in order,
                // stopping at the first that contains a VML Shape.
                var headerPartCount = mainDocumentPart.HeaderParts.Count();
                #region  没有支持样式检索
                var i = 0;
                var shV = 0;
                // After the loop, i is the index of the header part holding the first VML shape,
                // or the loop ends and the check below returns an error.
                for (i = 0; i < headerPartCount; i++)
                {
                    shV = 0;
                    var shape = mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<Shape>().FirstOrDefault();
                    if (shape != null)
                    {
                        shV = 1;
                        break;
                    }
                }
                #endregion
                // No VML shape in any header means no watermark of either kind, so the same
                // ErrInfo as the text branch is returned.
                if (shV == 0)
                {
                    i = 0;
                    ksAnswerOfStr.ErrInfo = "未设置水印";
                    return ksAnswerOfStr;
                }
                var findText = string.Empty;
                //图片水印会有 Vml.ImageData
                if (mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<Shape>().FirstOrDefault().Descendants<TextPath>().FirstOrDefault() != null)
                {
                    // The textpath test comes first, so a shape with a textpath is reported as the
                    // wrong kind even if it also carries image data.
                    findText = "设置了文字水印，而题目要求图片水印。";
                }
                else
                {
                    if (mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<Shape>().FirstOrDefault().Descendants<ImageData>().FirstOrDefault() != null)
                    {
                        // For a picture watermark the answer is the Title attribute of the first
                        // image data element, not the image file itself.
                        findText = mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<Shape>().FirstOrDefault().Descendants<ImageData>().FirstOrDefault().Title;
                    }
                    else
                    {
                        // A shape without textpath or image data yields a fixed sentence rather
                        // than an empty answer.
                        findText = "没有按照题目的要求设置图片水印。";
                    }
                }
                // Every path that passed the shape check reaches this assignment with either the
                // title or a message.
                ksAnswerOfStr.KsAnswerTxt = findText;
            }
            else if (type == WordPageSetupEnum.textpathPos)
            {
                // Uses the same header scan as the other watermark branches to locate the first
                // VML shape, with i pointing at its header part afterwards.
                var headerPartCount = mainDocumentPart.HeaderParts.Count();
                #region  没有支持样式检索
                var i = 0;
                var shV = 0;
                for (i = 0; i < headerPartCount; i++)
                {
                    shV = 0;
                    var shape = mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<Shape>().FirstOrDefault();
                    if (shape != null)
                    {
                        shV = 1;
                        break;
                    }
                }
                #endregion
                if (shV == 0)
                {
                    i = 0;
                    ksAnswerOfStr.ErrInfo = "未设置水印";
                    return ksAnswerOfStr;
                }
                var findText = string.Empty;
                //文字水印会有 textpath
                if (mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<Shape>().FirstOrDefault().Descendants<TextPath>().FirstOrDefault() != null)
                {
                    // Orientation is read from the shape's own style attribute, not from the
                    // textpath style; when the shape has no textpath, findText stays empty.
                    findText = mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<Shape>().FirstOrDefault().Style.Value;
                }
                // The test looks for the exact substring ";rotation:", so a rotation entry placed
                // first in the style, with no semicolon before it, is not found. Example:
                // "position:absolute;rotation:315;width:400pt" gives "斜式", while an empty findText
                // gives "水平".
                if (findText.IndexOf(";rotation:") > -1)
                {
                    findText = "斜式";
                }
                else
                {
                    findText = "水平";
                }
                // Picture watermarks, and shapes without a textpath, always end as "水平" because
                // findText stays empty.
                ksAnswerOfStr.KsAnswerTxt = findText;
            }
            else if (type == WordPageSetupEnum.textpathTotalInfo)
            {
                // Combined watermark branch; it finds the first header part with a VML shape
                // exactly as the other watermark branches do.
                var headerPartCount = mainDocumentPart.HeaderParts.Count();
                #region  没有支持样式检索
                var i = 0;
                var shV = 0;
                // The loop leaves i on the first header part that contains a VML Shape; shV
                // records whether such a part was found.
                for (i = 0; i < headerPartCount; i++)
                {
                    shV = 0;
                    var shape = mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<Shape>().FirstOrDefault();
                    if (shape != null)
                    {
                        shV = 1;
                        break;
                    }
                }
                #endregion
                if (shV == 0)
                {
                    i = 0;
                    ksAnswerOfStr.ErrInfo = "未设置水印";
                    return ksAnswerOfStr;
                }
                // findText stays empty, and the answer is "", when the first shape has no
                // textpath, for example a picture watermark.
                var findText = string.Empty;
                //文字水印会有 textpath
                if (mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<Shape>().FirstOrDefault().Descendants<TextPath>().FirstOrDefault() != null)
                {
                    // The shape is looked up once and reused below, unlike the repeated lookups in
                    // the other watermark branches.
                    var findShap = mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<Shape>().FirstOrDefault();

                    // The watermark text comes first in the combined answer and is taken from the
                    // textpath's string attribute.
                    var findTxt = (String)findShap.Descendants<TextPath>().FirstOrDefault().String;
                    // style here is the textpath's own style, which holds the font settings, while
                    // style1 below is the outer shape style that holds placement and rotation.
                    var style = findShap.Descendants<TextPath>().FirstOrDefault().Style.Value;
                    var style1 = findShap.Style.Value;


                    // FillColor is read from the shape's attribute as written in the file and
                    // added to the answer unchanged.
                    var fillColor = findShap.FillColor.Value;

                    // Fields are joined with "|" in a fixed order: text, textpath style, fill
                    // colour, orientation, then an optional opacity flag. Example:
                    // "机密|font-family:&quot;宋体&quot;;font-size:1pt|silver|斜式|半透明".
                    findText = $"{findTxt}|{style}|{fillColor}";

                    // Appends the orientation using the same ";rotation:" substring test on the
                    // shape style as the textpathPos branch.
                    if (style1.IndexOf(";rotation:") > -1)
                    {
                        findText = findText + "|斜式";
                    }
                    else
                    {
                        findText = findText + "|水平";
                    }
                    //Fill
                    if (findShap.Descendants<Fill>().FirstOrDefault() != null)
                    {
                        // Only the first fill element is checked; any non-blank opacity value
                        // appends the flag, whatever the level, and no flag is added when the fill
                        // or its opacity is absent.
                        if (
                            !string.IsNullOrWhiteSpace(
                                findShap.Descendants<Fill>().FirstOrDefault().Opacity.Value)
                            )
                        {
                            // The opacity flag is the optional fifth field, so answers contain
                            // four or five "|"-separated fields depending on the fill.
                            findText = findText + "|半透明";
                        }
                    }

                }
                // Assigned for every shape found; a shape without a textpath gives an empty answer
                // rather than an error.
                ksAnswerOfStr.KsAnswerTxt = findText;
            }
            else if (type == WordPageSetupEnum.TextBoxContent)
            {
                // Text box branch: text boxes are counted as Office 2010 TextBoxInfo2 elements in
                // the body, so text boxes in headers, footers or notes are not counted.
                var findtxt = string.Empty;
                // The count sets the upper bound for Find_TextFrameNum, which is a 1-based
                // position in document order.
                var tbCnt =
                    document.Body.Descendants<DocumentFormat.OpenXml.Office2010.Word.DrawingShape.TextBoxInfo2>()
                        .Count();
                //找到了第几个
                if (Find_TextFrameNum > tbCnt)
                {
                    // An index beyond the number of text boxes sets ErrInfo; the empty findtxt is
                    // still written to KsAnswerTxt afterwards.
                    ksAnswerOfStr.ErrInfo = "找的第" + Find_TextFrameNum + "没在指定的文档范围之内！";
                }
                else
                {
                    // ElementAt(Find_TextFrameNum - 1) turns the 1-based position into a
                    // zero-based index, so 1 selects the first text box in the body.
                    var vTextFrame =
                        document.Body.Descendants<DocumentFormat.OpenXml.Office2010.Word.DrawingShape.TextBoxInfo2>()
                        .ElementAt(Find_TextFrameNum - 1);
                    // All Text descendants are joined with no separator, so text from separate
                    // paragraphs runs together; for example runs "Hello" and "World" in two
                    // paragraphs give "HelloWorld".
                    var Css = vTextFrame.Descendants<Text>().Count();
                    for (int i = 0; i < Css; i++)
                    {
                        findtxt += vTextFrame.Descendants<Text>().ElementAt(i).InnerText;
                    }
                }
                // Reached on both paths, so an out-of-range index yields an empty answer together
                // with ErrInfo.
                ksAnswerOfStr.KsAnswerTxt = findtxt;
            }
            else if (type == WordPageSetupEnum.TextBoxRotation)
            {
                var findtxt = string.Empty;
                // Rotation is read from VML elements, not from TextBoxInfo2; legacy VML rectangles
                // are tried first.
                var tbCnt = document.Body.Descendants<Rectangle>().Count();
                var otherType = false;
                // When the position exceeds the number of rectangles, counting switches to VML
                // Shape elements and otherType records which list the index now refers to.
                if (Find_TextFrameNum > tbCnt)
                {
                    // The position then counts among shapes only, not rectangles and shapes
                    // together, so with 2 rectangles and position 3 the third VML shape is used.
                    tbCnt = document.Body.Descendants<DocumentFormat.OpenXml.Vml.Shape>().Count();
                    otherType = true;
                }
                //找到了第几个
                if (Find_TextFrameNum > tbCnt)
                {
                    // Out of range even among shapes: ErrInfo is set and the answer stays empty.
                    ksAnswerOfStr.ErrInfo = "找的第" + Find_TextFrameNum + "没在指定的文档范围之内！";
                }
                else
                {
                    var style = string.Empty;
                    // otherType picks the element list that matches the count checked above, so
                    // the index and the list always refer to the same collection.
                    if (!otherType)
                    {
                        var rec = document.Body.Descendants<Rectangle>().ElementAt(Find_TextFrameNum - 1);
                        style = rec.Style.Value;
                    }
                    else
                    {
                        var shp = document.Body.Descendants<DocumentFormat.OpenXml.Vml.Shape>().ElementAt(Find_TextFrameNum - 1);
                        style = shp.Style.Value;
                    }
                    // The lazy group captures everything after "rotation:" up to the next
                    // semicolon. Example: "position:absolute;rotation:45;width:100pt" yields "45";
                    // a rotation entry at the end of the style without a trailing semicolon does
                    // not match and the answer stays empty.
                    var reg = new Regex("rotation:(.+?);");
                    if (reg.IsMatch(style))
                    {
                        findtxt = reg.Match(style).Groups[1].ToString();
                    }
                }
                // A style without any rotation entry gives an empty answer without ErrInfo, which
                // lets a caller tell "no rotation" apart from "no such text box".
                ksAnswerOfStr.KsAnswerTxt = findtxt;
            }
            else if (type == WordPageSetupEnum.TextBoxInSertMERGEFORMAT)
            {
                var findtxt = string.Empty;
                // Field-code branch: locates the text box by the same 1-based TextBoxInfo2
                // position as the content branch.
                var tbCnt =
                    document.Body.Descendants<DocumentFormat.OpenXml.Office2010.Word.DrawingShape.TextBoxInfo2>()
                        .Count();
                //找到了第几个
                if (Find_TextFrameNum > tbCnt)
                {
                    // The range check uses the same bound as the content branch and leaves the
                    // answer empty when it fails.
                    ksAnswerOfStr.ErrInfo = "找的第" + Find_TextFrameNum + "没在指定的文档范围之内！";
                }
                else
                {
                    var vTextFrame =
                        document.Body.Descendants<DocumentFormat.OpenXml.Office2010.Word.DrawingShape.TextBoxInfo2>()
                        .ElementAt(Find_TextFrameNum - 1);

                    // Only the first paragraph inside the text box is scanned, so field codes in
                    // later paragraphs of the box are not reported.
                    if (vTextFrame.Descendants<Paragraph>().FirstOrDefault() != null)
                    {
                        // Every run in that paragraph is visited and each run's child elements are
                        // checked in document order.
                        int ccnt = vTextFrame.Descendants<Paragraph>().FirstOrDefault().Descendants<Run>().Count();
                        for (int i = 0; i < ccnt; i++)
                        {
                            var chdCnt = vTextFrame.Descendants<Paragraph>().FirstOrDefault().Descendants<Run>().ElementAt(i).ChildElements.Count();
                            if (chdCnt > 0)
                            {
                                for (int j = 0; j < chdCnt; j++)
                                {
                                    // Children are matched by local name rather than type, so any
                                    // element named instrText is accepted whatever its namespace
                                    // prefix.
                                    var l = vTextFrame.Descendants<Paragraph>().FirstOrDefault().Descendants<Run>().ElementAt(i).ChildElements[j].LocalName;
                                    if (l.Equals("instrText", StringComparison.OrdinalIgnoreCase))
                                    {
                                        var clv = vTextFrame.Descendants<Paragraph>().FirstOrDefault().Descendants<Run>().ElementAt(i).ChildElements[j].InnerText;
                                        // Only field instructions containing the literal
                                        // "MERGEFORMAT" are collected; the check is
                                        // case-sensitive, unlike the element-name check above.
                                        if (clv.IndexOf("MERGEFORMAT") > -1)
                                        {
                                            // Matches are joined with commas and no spaces.
                                            // Example: instructions " PAGE \* MERGEFORMAT " and "
                                            // DATE \* MERGEFORMAT " give " PAGE \* MERGEFORMAT ,
                                            // DATE \* MERGEFORMAT ".
                                            if (string.IsNullOrEmpty(findtxt))
                                            {
                                                findtxt = clv;
                                            }
                                            else
                                            {
                                                findtxt = findtxt + ",";
                                                findtxt = findtxt + clv;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // An empty answer here means either no matching field code or an out-of-range
                // position, the latter also setting ErrInfo.
                ksAnswerOfStr.KsAnswerTxt = findtxt;
            }
            else if (type == WordPageSetupEnum.TextBoxTop)
            {
                var findtxt = string.Empty;
                // Top-position branch: locates the text box by the same 1-based TextBoxInfo2
                // position as the other text box branches.
                var tbCnt =
                    document.Body.Descendants<DocumentFormat.OpenXml.Office2010.Word.DrawingShape.TextBoxInfo2>()
                        .Count();
                //找到了第几个
                if (Find_TextFrameNum > tbCnt)
                {
                    // When this ErrInfo is set, KsAnswerTxt is not assigned in this branch,
                    // because the assignment sits inside the else path.
                    ksAnswerOfStr.ErrInfo = "找的第" + Find_TextFrameNum + "没在指定的文档范围之内！";
                }
                else
                {
                    var vTextFrame =
                        document.Body.Descendants<DocumentFormat.OpenXml.Office2010.Word.DrawingShape.TextBoxInfo2>()
                        .ElementAt(Find_TextFrameNum - 1);

                    // Walks four levels up from the text box info to an enclosing element and
                    // takes its first child; the value is used only when that child is a
                    // SimplePosition, otherwise the answer stays empty.
                    DocumentFormat.OpenXml.Drawing.Wordprocessing.SimplePosition vs =
                        vTextFrame.Parent.Parent.Parent.Parent.ElementAt(0) as DocumentFormat.OpenXml.Drawing.Wordprocessing.SimplePosition;
                    if (vs != null)
                    {
                        // The answer is the Y coordinate of the simple position written as a
                        // number string, in whatever unit the file stores.
                        findtxt = vs.Y.Value.ToString();
                    }
                    ksAnswerOfStr.KsAnswerTxt = findtxt;
                }
            }
            else if (type == WordPageSetupEnum.HeaderStyle)
            {
                var findtxt = "";
                var itm1 = 0;
                // Header-style branch: first picks one header part, then classifies it by which
                // kinds of children it has and by identifiers found in them.
                var headerPartCount = mainDocumentPart.HeaderParts.Count();
                #region  没有支持样式检索
                var i = 0;
                var shV = 0;
                // Stops at the first header part that contains any SdtRun, SdtBlock,
                // AlternateContent or Table, or that contains a positional tab; the negated
                // all-null test is true as soon as one of these is present.
                for (i = 0; i < headerPartCount; i++)
                {
                    //页眉有样式的检索
                    if (!(mainDocumentPart.HeaderParts.ElementAt(i).Header.Elements<SdtRun>().FirstOrDefault() == null
                        && mainDocumentPart.HeaderParts.ElementAt(i).Header.Elements<SdtBlock>().FirstOrDefault() == null
                        && mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<SdtRun>().FirstOrDefault() == null
                        && mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<SdtBlock>().FirstOrDefault() == null
                        && mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<AlternateContent>().FirstOrDefault() == null
                        && mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<Table>().FirstOrDefault() == null)
                        || mainDocumentPart.HeaderParts.ElementAt(i).Header.Descendants<PositionalTab>().FirstOrDefault() != null)
                    {
                        shV = 1;
                        break;
                    }
                }
                // When no header part matches, i is reset to the first header part, so the
                // classification below still runs on that part.
                if (shV == 0)
                {
                    i = 0;

                }
                #endregion
                // element is the chosen Header root; the tests below look mainly at its direct
                // children in a fixed order: SdtBlock, then Paragraph, then AlternateContent, then
                // Table.
                var element = mainDocumentPart.HeaderParts.ElementAt(i).Header;

                // A header with any top-level SdtBlock is classified by how many such blocks it
                // has; this test runs first, so such headers never reach the Paragraph or Table
                // tests.
                if (element.Elements<SdtBlock>().FirstOrDefault() != null)
                {
                    itm1 = element.Elements<SdtBlock>().Count();
                    if (itm1 == 1)
                    {
                        // With one block, a temporary SDT inside it is checked first and decides
                        // "空白" before any drawing or identifier is considered.
                        if (element.Elements<SdtBlock>().FirstOrDefault().Descendants<TemporarySdt>().FirstOrDefault() != null)
                        {
                            findtxt = "空白";
                        }
                        else if (element.Descendants<AlternateContent>().FirstOrDefault() != null)
                        {
                            // When no DocProperties exists under the first AlternateContent,
                            // findtxt stays "" for this case.
                            if (element.Descendants<AlternateContent>().FirstOrDefault().Descendants<DocProperties>().FirstOrDefault() != null)
                            {
                                // The id and name of the first drawing's DocProperties are joined
                                // with no separator; for example Id 468 and Name "组 468" give
                                // "468组 468".
                                var divid = element.Descendants<AlternateContent>()
                                    .FirstOrDefault()
                                    .Descendants<DocProperties>()
                                    .FirstOrDefault().Id.Value.ToString() +
                                            element.Descendants<AlternateContent>()
                                                .FirstOrDefault()
                                                .Descendants<DocProperties>()
                                                .FirstOrDefault().Name.Value.ToString();
                                // Only this one exact joined string maps to a named style; any
                                // other id or name gives "其它型".
                                if ("468组 468".Equals(divid))
                                {
                                    findtxt = "细条纹";
                                }
                                else
                                {
                                    findtxt = "其它型";
                                }
                            }
                        }
                        else
                        {
                            // The default is set before the identifier check, so a missing SdtId
                            // or an unknown value still yields "其它型".
                            findtxt = "其它型";
                            // The SdtId of the first top-level block is turned into its decimal
                            // string and compared with fixed identifier strings.
                            if (element.Elements<SdtBlock>().FirstOrDefault().Descendants<SdtId>().FirstOrDefault()
                                != null)
                            {
                                string itv = element.Elements<SdtBlock>()
                                    .FirstOrDefault()
                                    .Descendants<SdtId>()
                                    .FirstOrDefault()
                                    .Val.Value.ToString();
                                if ("77738743".Equals(itv))
                                {
                                    findtxt = "字母表型";
                                }
                                else if ("270665196".Equals(itv))
                                {
                                    findtxt = "堆积型";
                                }
                            }
                        }
                    }
                    else if (itm1 == 2)
                    {
                        // Two top-level blocks are classified by count alone, with no identifier
                        // check.
                        findtxt = "传统型";
                    }
                    else if (itm1 == 3)
                    {
                        // With three blocks the first block's SdtId decides between the odd-page
                        // and even-page variants; an unknown id keeps "其它型".
                        findtxt = "其它型";
                        if (element.Elements<SdtBlock>().FirstOrDefault().Descendants<SdtId>().FirstOrDefault()
                            != null)
                        {
                            string itv = element.Elements<SdtBlock>()
                                .FirstOrDefault()
                                .Descendants<SdtId>()
                                .FirstOrDefault()
                                .Val.Value.ToString();
                            if ("77807649".Equals(itv))
                            {
                                findtxt = "小室型（偶数页）";
                            }
                            else if ("77887899".Equals(itv))
                            {
                                findtxt = "小室型（奇数页)";
                            }
                        }
                        // Assigning and returning here gives the same result as the assignment at
                        // the end of the branch; the code after this block is not reached for this
                        // case.
                        ksAnswerOfStr.KsAnswerTxt = findtxt;
                        return ksAnswerOfStr;
                    }
                    else
                    {
                        // Any other block count, such as four or more, is reported as "其它型".
                        findtxt = "其它型";
                    }
                }
                else if (element.Elements<Paragraph>().FirstOrDefault() != null)
                {
                    // Headers that start with plain paragraphs default to "其它型" and are refined by
                    // the inline content controls of the first top-level paragraph.
                    findtxt = "其它型";
                    // The SdtRun count in that first paragraph selects the next test: 3, 1 or 2
                    // controls; any other count keeps the default.
                    if (element.Elements<Paragraph>().FirstOrDefault().Descendants<SdtRun>().FirstOrDefault() !=
                        null)
                    {
                        itm1 =
                            element.Elements<Paragraph>().FirstOrDefault().Descendants<SdtRun>().Count();
                        // Three inline controls count as the blank three-column layout only when a
                        // temporary SDT is present; otherwise "其它型" remains.
                        if (itm1 == 3)
                        {
                            if (element.Elements<Paragraph>()
                                    .FirstOrDefault()
                                    .Descendants<TemporarySdt>()
                                    .FirstOrDefault() != null)
                            {
                                findtxt = "空白(三栏)";
                            }
                        }
                        else if (itm1 == 1)
                        {
                            // With one inline control, a drawing anywhere in the header takes
                            // priority over the control's SdtId.
                            if (element.Descendants<AlternateContent>().FirstOrDefault() != null)
                            {
                                if (element.Descendants<AlternateContent>()
                                        .FirstOrDefault()
                                        .Descendants<DocProperties>()
                                        .FirstOrDefault() != null)
                                {
                                    // Same id-plus-name key as the block case; for example Id 41
                                    // and Name "矩形 41" join to "41矩形 41".
                                    var itsp =
                                        element.Descendants<AlternateContent>()
                                            .FirstOrDefault()
                                            .Descendants<DocProperties>()
                                            .FirstOrDefault()
                                            .Id.Value.ToString() +
                                        element.Descendants<AlternateContent>()
                                            .FirstOrDefault()
                                            .Descendants<DocProperties>()
                                            .FirstOrDefault()
                                            .Name.Value.ToString();
                                    if ("63组 63".Equals(itsp))
                                    {
                                        findtxt = "现代型（偶数页）";
                                    }
                                    else if ("465组 465".Equals(itsp))
                                    {
                                        findtxt = "现代型（奇数页）";
                                    }
                                    else if ("464文本框 464".Equals(itsp))
                                    {
                                        findtxt = "堆积型";
                                    }
                                    else if ("41矩形 41".Equals(itsp))
                                    {
                                        findtxt = "奥斯汀";
                                    }
                                    else
                                    {
                                        findtxt = "其它型";
                                    }
                                }
                            }
                            else
                            {
                                // Without any AlternateContent, the SdtId of the first inline
                                // control is used; if it has none, the default "其它型" stays.
                                if (
                                    element.Elements<Paragraph>()
                                        .FirstOrDefault()
                                        .Descendants<SdtRun>()
                                        .FirstOrDefault()
                                        .Descendants<SdtId>()
                                        .FirstOrDefault() != null)
                                {
                                    var itsp = element.Elements<Paragraph>()
                                        .FirstOrDefault()
                                        .Descendants<SdtRun>()
                                        .FirstOrDefault()
                                        .Descendants<SdtId>()
                                        .FirstOrDefault()
                                        .Val.Value.ToString();
                                    // Identifiers are compared as signed decimal strings, so
                                    // negative ids such as the second entry only match in their
                                    // "-" form.
                                    if ("168006723".Equals(itsp))
                                    {
                                        findtxt = "原创（偶数页）";
                                    }
                                    else if ("-874611903".Equals(itsp))
                                    {
                                        findtxt = "原创（奇数页）";
                                    }
                                    else if ("540890930".Equals(itsp))
                                    {
                                        findtxt = "中间（偶数页）";
                                    }
                                    else if ("540932446".Equals(itsp))
                                    {
                                        findtxt = "中间（奇数页）";
                                    }
                                    else if ("643548194".Equals(itsp))
                                    {
                                        findtxt = "网络";
                                    }
                                    else
                                    {
                                        findtxt = "其它型";
                                    }
                                }
                            }
                        }
                        else if (itm1 == 2)
                        {
                            // With two inline controls only the first control's SdtId is compared;
                            // unmatched ids keep the "其它型" default.
                            if (
                                element.Elements<Paragraph>()
                                    .FirstOrDefault()
                                    .Descendants<SdtRun>()
                                    .FirstOrDefault()
                                    .Descendants<SdtId>()
                                    .FirstOrDefault() != null)
                            {
                                var itsp = element.Elements<Paragraph>()
                                    .FirstOrDefault()
                                    .Descendants<SdtRun>()
                                    .FirstOrDefault()
                                    .Descendants<SdtId>()
                                    .FirstOrDefault()
                                    .Val.Value.ToString();
                                if ("23587694".Equals(itsp))
                                {
                                    findtxt = "平衡（偶数页）";
                                }
                                else if ("-1276170500".Equals(itsp))
                                {
                                    findtxt = "平衡（奇数页）";
                                }
                                else if ("78404852".Equals(itsp))
                                {
                                    findtxt = "危险性";
                                }
                            }
                        }
                    }
                    else
                    {
                        // A first paragraph without inline controls is tested for exactly two
                        // positional tabs.
                        if (element.Elements<Paragraph>()
                                .FirstOrDefault()
                                .Descendants<PositionalTab>()
                                .Count() == 2)
                        {
                            // Both a centre and a right tab are required; for example tabs Center
                            // plus Right give "空白(三栏)", while two Center tabs keep "其它型".
                            if (element.Elements<Paragraph>()
                                    .FirstOrDefault()
                                    .Descendants<PositionalTab>()
                                    .Count(t => t.Alignment.Value == AbsolutePositionTabAlignmentValues.Center) > 0 &&
                                element.Elements<Paragraph>()
                                    .FirstOrDefault()
                                    .Descendants<PositionalTab>()
                                    .Count(t => t.Alignment.Value == AbsolutePositionTabAlignmentValues.Right) > 0)
                            {
                                findtxt = "空白(三栏)";
                            }
                        }
                    }
                }
                else if (element.Elements<AlternateContent>().FirstOrDefault() != null)
                {
                    // ReSharper disable once InvertIf
                    if (element.Descendants<AlternateContent>().FirstOrDefault().Descendants<DocProperties>().FirstOrDefault() != null)
                    {
                        // Reached only when the header has a top-level AlternateContent but no
                        // top-level SdtBlock or Paragraph; the id-plus-name key is built the same
                        // way as above.
                        var divid = element.Descendants<AlternateContent>()
                               .FirstOrDefault()
                               .Descendants<DocProperties>()
                               .FirstOrDefault().Id.Value.ToString() +
                                    element.Descendants<AlternateContent>()
                                        .FirstOrDefault()
                                        .Descendants<DocProperties>()
                                        .FirstOrDefault().Name.Value.ToString();
                        // Each pair names its own key; a key such as "225组 196" shows that the id
                        // and the number in the name need not agree.
                        if ("225组 196".Equals(divid))
                        {
                            findtxt = "瓷砖型";
                        }
                        else if ("248矩形 7".Equals(divid))
                        {
                            findtxt = "透视";
                        }
                        else if ("59矩形 4".Equals(divid))
                        {
                            findtxt = "新闻纸";
                        }
                        else if ("473文本框 473".Equals(divid))
                        {
                            findtxt = "运动型（偶数页）";
                        }
                        else if ("475文本框 475".Equals(divid))
                        {
                            findtxt = "运动型（奇数页）";
                        }
                        else
                        {
                            findtxt = "其它型";
                        }
                        // findtxt stays "" when the drawing has no DocProperties, and the
                        // assignment after the branch chain still writes it.
                        ksAnswerOfStr.KsAnswerTxt = findtxt;
                    }
                }
                else if (element.Elements<Table>().FirstOrDefault() != null)
                {
                    // Table headers are classified by three table properties of the first
                    // top-level table: borders, default cell margins and indentation.
                    var etb = element.Elements<Table>().FirstOrDefault().Descendants<TableBorders>().FirstOrDefault();
                    var etd = element.Elements<Table>().FirstOrDefault().Descendants<TableCellMarginDefault>().FirstOrDefault();
                    var ttd = element.Elements<Table>().FirstOrDefault().Descendants<TableIndentation>().FirstOrDefault();
                    // The order of the tests sets precedence: indentation with borders first,
                    // indentation alone second, borders with cell margins third; only tables
                    // without indentation and without that pair reach the SdtCell checks.
                    if (etb != null && ttd != null)
                    {
                        findtxt = "反差型（偶数页）";
                    }
                    else if (ttd != null)
                    {
                        findtxt = "反差型（奇数页）";
                    }
                    else if (etb != null && etd != null)
                    {
                        findtxt = "年刊型";
                    }
                    else
                    {
                        // Tables with cell margins but no borders go to one set of SdtCell ids,
                        // tables without cell margins to another.
                        if (etd != null)
                        {
                            // The null-conditional guards tables that have no SdtCell, in which
                            // case findtxt stays "".
                            if (
                                element.Elements<Table>()
                                    .FirstOrDefault()
                                    .Descendants<SdtCell>()
                                    .FirstOrDefault()
                                    ?.Descendants<SdtId>()
                                    .FirstOrDefault() != null)
                            {
                                var etvl = element.Elements<Table>()
                                    .FirstOrDefault()
                                    .Descendants<SdtCell>()
                                    .FirstOrDefault()
                                    .Descendants<SdtId>()
                                    .FirstOrDefault().Val.Value.ToString();
                                if ("77625188".Equals(etvl))
                                {
                                    findtxt = "朴素型（偶数页）";
                                }
                                else if ("77677290".Equals(etvl))
                                {
                                    findtxt = "朴素型（奇数页）";
                                }
                                else if ("77580493".Equals(etvl))
                                {
                                    findtxt = "边线型";
                                }
                            }
                        }
                        else
                        {
                            // Same SdtCell lookup as above, compared against a different set of
                            // identifiers.
                            if (
                                element.Elements<Table>()
                                    .FirstOrDefault()
                                    .Descendants<SdtCell>()
                                    .FirstOrDefault()
                                    ?.Descendants<SdtId>()
                                    .FirstOrDefault() != null)
                            {
                                var etvl = element.Elements<Table>()
                                    .FirstOrDefault()
                                    .Descendants<SdtCell>()
                                    .FirstOrDefault()
                                    .Descendants<SdtId>()
                                    .FirstOrDefault().Val.Value.ToString();
                                if ("78223375".Equals(etvl))
                                {
                                    findtxt = "飞越型（偶数页）";
                                }
                                else if ("78273368".Equals(etvl))
                                {
                                    findtxt = "飞越型（奇数页）";
                                }
                                else if ("23280118".Equals(etvl))
                                {
                                    findtxt = "拼版型（偶数页）";
                                }
                                else if ("23771477".Equals(etvl))
                                {
                                    findtxt = "拼版型（奇数页）";
                                }
                                else
                                {
                                    // Only this second list falls back to "其它型"; an unmatched id
                                    // in the first list leaves findtxt "".
                                    findtxt = "其它型";
                                }
                            }
                        }
                    }
                    ksAnswerOfStr.KsAnswerTxt = findtxt;
                }
                // Written for every header path, including those that only set findtxt; a header
                // matching none of the four child kinds gives "".
                ksAnswerOfStr.KsAnswerTxt = findtxt;
            }
            else if (type == WordPageSetupEnum.FooterStyleAndContent)
            {
                // Footer branch: footer parts are scanned in order and the first one that matches
                // a known pattern sets the answer and ends the loop.
                var Ftfm = "";
                #region   页脚
                // Footers that match no pattern are skipped, and the loop goes on to the next
                // footer part.
                var headerltcnt = mainDocumentPart.FooterParts.Count();
                for (var fi = 0; fi < headerltcnt; fi++)
                {
                    // Any Spacing element decides the footer and ends the loop, even when the
                    // count is only 1.
                    if (mainDocumentPart.FooterParts.ElementAt(fi).Footer.Descendants<Spacing>().FirstOrDefault() != null)
                    {
                        // With one Spacing element the answer is the empty Ftfm; with more, the
                        // style and the footer text are joined. Example: texts "第", "1", "页" give
                        // "瓷砖型|第1页".
                        if (mainDocumentPart.FooterParts.ElementAt(fi).Footer.Descendants<Spacing>().Count() > 1)
                        {
                            Ftfm = "瓷砖型";
                            string Txtk = string.Empty;
                            foreach (var bxs in mainDocumentPart.FooterParts.ElementAt(fi).Footer.Descendants<Text>())
                            {
                                Txtk += bxs.Text;
                            }
                            Ftfm = $"瓷砖型|{Txtk}";
                        }
                        // This assignment and break run for every footer that has a Spacing
                        // element, so later footer parts are not examined.
                        ksAnswerOfStr.KsAnswerTxt = Ftfm;
                        break;
                    }
                    else if (mainDocumentPart.FooterParts.ElementAt(fi).Footer.Descendants<TopBorder>().FirstOrDefault() != null)
                    {
                        // A top border in the footer, with no Spacing element, marks this style;
                        // the answer carries the style and all text nodes joined without
                        // separators.
                        Ftfm = "字母表型";
                        string Txtk = string.Empty;
                        foreach (var bxs in mainDocumentPart.FooterParts.ElementAt(fi).Footer.Descendants<Text>())
                        {
                            Txtk += bxs.Text;
                        }
                        Ftfm = $"字母表型|{Txtk}";
                        ksAnswerOfStr.KsAnswerTxt = Ftfm;
                        break;
                    }
                    else if (mainDocumentPart.FooterParts.ElementAt(fi).Footer.Elements<Paragraph>().FirstOrDefault() != null)
                    {
                        // The paragraph tests mirror the header's blank three-column checks, but
                        // the answer is given only on a match.
                        var footer = mainDocumentPart.FooterParts.ElementAt(fi).Footer;
                        if (footer.Elements<Paragraph>().FirstOrDefault().Descendants<SdtRun>().FirstOrDefault() != null)
                        {
                            // Three inline controls plus a temporary SDT give the blank
                            // three-column style together with the footer's whole inner text.
                            var itm1 = footer.Elements<Paragraph>().FirstOrDefault().Descendants<SdtRun>().Count();
                            if (itm1 == 3)
                            {
                                if (footer.Elements<Paragraph>().FirstOrDefault().Descendants<TemporarySdt>().FirstOrDefault() != null)
                                {
                                    Ftfm = "空白(三栏)";
                                    ksAnswerOfStr.KsAnswerTxt = $"{Ftfm}|{footer.InnerText}";
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Without inline controls, exactly two positional tabs, one centre and
                            // one right, mark the same blank three-column style.
                            if (footer.Elements<Paragraph>()
                                    .FirstOrDefault()
                                    .Descendants<PositionalTab>()
                                    .Count() == 2)
                            {
                                if (footer.Elements<Paragraph>()
                                        .FirstOrDefault()
                                        .Descendants<PositionalTab>()
                                        .Count(t => t.Alignment.Value == AbsolutePositionTabAlignmentValues.Center) > 0 &&
                                    footer.Elements<Paragraph>()
                                        .FirstOrDefault()
                                        .Descendants<PositionalTab>()
                                        .Count(t => t.Alignment.Value == AbsolutePositionTabAlignmentValues.Right) > 0)
                                {
                                    Ftfm = "空白(三栏)";
                                    // The style and InnerText are joined with "|"; for example
                                    // footer text "Page 1" gives "空白(三栏)|Page 1".
                                    ksAnswerOfStr.KsAnswerTxt = $"{Ftfm}|{footer.InnerText}";
                                    break;
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            else if (type == WordPageSetupEnum.HeaderPicPersetColor)
            {
                // Starts empty so that colour values from several headers can be appended one
                // after another.
                ksAnswerOfStr.KsAnswerTxt = "";
                // Every header part is visited; values from all of them accumulate in one string.
                foreach (var hd in mainDocumentPart.HeaderParts)
                {
                    // Only the first picture fill in each header is examined.
                    var blipFill = hd.Header.Descendants<BlipFill>().FirstOrDefault();
                    if (blipFill != null)
                    {
                        // Recolouring shows up as a Duotone element under the picture's Blip;
                        // headers without one add nothing.
                        var duotone = blipFill.Blip.Descendants<Duotone>().FirstOrDefault();
                        if (duotone != null)
                        {
                            // Define1 selects which colour kinds are reported; it may request
                            // both, in which case the preset value comes before the scheme value.
                            if (Define1.Contains("重新着色"))
                            {
                                // ReSharper disable once InvertIf
                                if (duotone.Descendants<PresetColor>().FirstOrDefault() != null)
                                {
                                    // Each value is followed by "|", so the answer always ends
                                    // with a separator when any colour was found.
                                    ksAnswerOfStr.KsAnswerTxt = ksAnswerOfStr.KsAnswerTxt + duotone.Descendants<PresetColor>().FirstOrDefault().Val.ToString() + "|";
                                }
                            }
                            if (Define1.Contains("主题颜色"))
                            {
                                // ReSharper disable once InvertIf
                                if (duotone.Descendants<SchemeColor>().FirstOrDefault() != null)
                                {
                                    // Scheme colours are appended in the same way, so one header
                                    // requesting both kinds adds two "|"-terminated fields.
                                    ksAnswerOfStr.KsAnswerTxt = ksAnswerOfStr.KsAnswerTxt + duotone.Descendants<SchemeColor>().FirstOrDefault().Val.ToString() + "|";
                                }
                            }
                        }
                    }
                }
            }
            // Branches that set neither field, such as a footer with no matching pattern, return
            // the answer object as it was created.
            return ksAnswerOfStr;
        }
    }
}
