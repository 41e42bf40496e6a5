/*
 * Reads a presentation file read-only and builds a text answer describing formatting on the slide
 * master used by the first slide, and on that master's layouts. OpvbKey.PropKey selects the
 * property. The two colour properties walk the placeholder shapes of every layout, filter
 * paragraphs by Define1, Define2 and Define3, and append one "|"-terminated colour entry per
 * match. When a text body sets no fill, the colour comes from the master's text styles through
 * ReadMasterDefaultSolidFill. The text and rotation properties instead pick the ShapeNum-th
 * user-drawn shape on the master. GetSolidFill turns a fill into a string, using the label tables
 * in TestPPTContentChange_xml.
 */
using DocumentFormat.OpenXml.Packaging;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using System;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using TALVEVEX.DorsaLin.Log;
using DocumentFormat.OpenXml.Presentation;
using Shape = DocumentFormat.OpenXml.Presentation.Shape;
using TextBody = DocumentFormat.OpenXml.Presentation.TextBody;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.OpenXml
{
    /// <summary>
    /// Answer extractor for slide-master formatting. The property comes from OpvbKey.PropKey.
    /// Define1 filters layout placeholders by type, Define2 and Define3 filter paragraphs by level
    /// and text, and ShapeNum picks a user-drawn master shape.
    /// </summary>
    public class PptParseParamOfSlideMasterEffectXml : AbstractPptParseParamOfSlideMasterEffect
    {
        /// <summary>
        /// Logger named after the class; in this class it only records the empty-path case just
        /// before the exception.
        /// </summary>
        private ILogger log = LoggerClient.GetLogger("PptParseParamOfSlideMasterEffectXml");

        /// <summary>
        /// The path arrives as obj. A non-string obj becomes null through the as cast and is
        /// rejected the same way as an empty path. Returns either the error answer (unsupported key
        /// or missing presentation part) or the result answer, whose text is left as initialised
        /// when nothing matches.
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            string docPath = obj as string;

            if (string.IsNullOrEmpty(docPath))
            {
                log.Debug("考生目标文件为空");
                // The exception carries the class name as its source, and no answer object is
                // returned in this case.
                throw new IllegalMarkParamException("PptParseParamOfSlideMasterEffectXml", "目标文件为空！");
            }

            PptSlideMasterEffectEnum ppPropEnum = PptSlideMasterEffectEnum.NotSupport;

            try
            {
                // Parsing ignores case, so "outlinesolidcolor" selects OutLineSolidColor. Any
                // failure, such as a null or unknown key, lands in the catch and keeps NotSupport.
                // A numeric string parses to that number even when no member has it; such a value
                // reaches none of the branches below and yields the result answer unchanged.
                ppPropEnum = (PptSlideMasterEffectEnum)Enum.Parse(typeof(PptSlideMasterEffectEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception ex)
            {
                ppPropEnum = PptSlideMasterEffectEnum.NotSupport;
            }

            // Separate object used only for early returns, so error text never mixes with
            // collected results.
            KsAnswerOfString ksAnswer0 = new KsAnswerOfString();

            if (ppPropEnum == PptSlideMasterEffectEnum.NotSupport)
            {
                // Returned before the file is opened.
                ksAnswer0.ErrInfo = "不支持的属性类型！";
                return ksAnswer0;
            }

            KsAnswerOfString ksAnswer = new KsAnswerOfString();

            // Opened read-only. The using block disposes the package even when a later step
            // throws, and every branch below reads the part tree only while it is open.
            using (var pptxdoc = PresentationDocument.Open(docPath, false))
            {
                var presPart = pptxdoc.PresentationPart;
                if (presPart == null)
                {
                    // Unlike the unsupported-key case, this error answer carries an empty message.
                    ksAnswer0.ErrInfo = "";
                    return ksAnswer0;
                }

                var pres = presPart.Presentation;
                // Only the first slide is followed: its relationship id leads to its slide part,
                // then to that part's layout, and from there to the master. Layouts and shapes of
                // any other master in the file are never read.
                var slideIds = pres.SlideIdList.ChildElements;
                var slideRelID = (slideIds[0] as SlideId).RelationshipId;
                var slidePart = (SlidePart)presPart.GetPartById(slideRelID);
                var slideMasterPart = slidePart.SlideLayoutPart.SlideMasterPart;
                var slideMaster = slideMasterPart.SlideMaster;
                // Shapes anywhere under the master's own tree; only the text and rotation branches
                // use them.
                var allMasterShapes = slideMaster.Descendants<Shape>();

                int shapeIndex = allMasterShapes.Count();

                bool IsSlideMasterEffect = false; //是否引用幻灯片的母版样式特效
                int SlideMasterNum = 0; //当前图形母版标志

                //样式1-轮廓颜色
                if (ppPropEnum == PptSlideMasterEffectEnum.OutLineSolidColor)
                {
                    // Upper-cased once, so the comparisons against upper-cased placeholder types
                    // and levels ignore case.
                    var formatDefine1 = this.Define1.ToUpper();
                    var formatDefine2 = this.Define2.ToUpper();

                    //处理除母版自带幻灯片以外的方法
                    foreach (var slideLayout in slideMasterPart.SlideLayoutParts)
                    {
                        //取SlideLayout 中的 Shape，该Align为母版图形
                        var allLayoutShapes = slideLayout.SlideLayout.Descendants<Shape>();

                        // Every layout of the master is visited. Matches from all layouts build
                        // one answer string, in the order the layouts and shapes are enumerated.
                        foreach (var shape in allLayoutShapes)
                        {
                            string Type = "";
                            try
                            {
                                // A shape with no placeholder makes FirstOrDefault return null, so
                                // reading Type throws and the empty catch below skips that shape.
                                // The same happens when the placeholder has no type attribute. Any
                                // exception later in the body also abandons the rest of that
                                // shape, but entries already appended stay in the answer.
                                Type = shape.Descendants<PlaceholderShape>().FirstOrDefault().Type.ToString().ToUpper();

                                // 若配置无“比对快照-文件快照映射-格式-样式1-轮廓颜色-版式图形名称”的值，则不进行版式图形名称比对(为了兼容老版本的Define1为必须配置，否则会影响老用户的迁移)
                                if (String.IsNullOrWhiteSpace(formatDefine1) || GetIsEquals(Type, formatDefine1))
                                {
                                    // A shape may hold several text bodies. Each is scanned on its
                                    // own, and the break below ends only the paragraph loop of the
                                    // current body.
                                    foreach (var textBody in shape.Descendants<TextBody>())
                                    {
                                        if (textBody.Descendants<Paragraph>() != null)
                                        {
                                            //获取考生题库快照预编特征信息文件里的各个Paragraph的Level，如1,2,3...的根节点Text Body内容进行段落遍历
                                            foreach (var paragraph in textBody.Descendants<Paragraph>())
                                            {
                                                // Upper-cased so the Define3 test ignores case;
                                                // InnerText joins all runs of the paragraph.
                                                var paragraphText = paragraph.InnerText.ToUpper();
                                                // Level is read as its integer text, such as "2". A
                                                // missing level attribute counts the same as missing
                                                // paragraph properties.
                                                var level = (paragraph.ParagraphProperties == null || paragraph.ParagraphProperties.Level == null ? "-1" : paragraph.ParagraphProperties.Level.ToString()); //默认为-1
                                                // Both tests are substring matches on upper-cased
                                                // text. An empty Define2 or Define3 therefore
                                                // matches every paragraph. A paragraph without
                                                // properties or level uses level "-1", which a Define2 of "1"
                                                // also matches.
                                                if (level.Contains(formatDefine2) && paragraphText.Contains(Define3.ToUpper()))
                                                {
                                                    string myFormat1Str = "false"; // 分类为：solidFill, noFill, MasterDefault
                                                    // First outline element anywhere in the text body,
                                                    // not only in this paragraph's runs, so all
                                                    // paragraphs of one body see the same outline.
                                                    var outline = textBody.Descendants<Outline>().FirstOrDefault();

                                                    //获取段落样式
                                                    SolidFill myFormat1 = null;
                                                    NoFill myFormat2 = null;
                                                    if (outline != null)
                                                    {
                                                        myFormat1 = outline.Descendants<SolidFill>().FirstOrDefault();
                                                        myFormat2 = outline.Descendants<NoFill>().FirstOrDefault();
                                                    }
                                                    // The master text style supplies the colour only
                                                    // when the body has no outline, or an outline with
                                                    // neither fill; fillType 1 asks for a fill inside an
                                                    // outline. An outline holding NoFill keeps myFormat1
                                                    // null with no fallback, so its entry reads "false".
                                                    if ((myFormat1 == null) && (myFormat2 == null))
                                                    {
                                                        myFormat1 = ReadMasterDefaultSolidFill(slideMaster, level, Type, 1);
                                                    }

                                                    // Each matching paragraph adds one entry with a
                                                    // trailing separator, so two matches give, for
                                                    // example, "FF0000|false|".
                                                    myFormat1Str = GetSolidFill(myFormat1, presPart);
                                                    ksAnswer.KsAnswerTxt += myFormat1Str + "|";
                                                }

                                                //层次和文本包含均为空时只取第一段
                                                if (String.IsNullOrWhiteSpace(formatDefine2) && String.IsNullOrWhiteSpace(Define3))
                                                {
                                                    // This check runs after the match test, so with both
                                                    // filters blank the first paragraph is still
                                                    // processed before the loop stops. With either
                                                    // filter set, every paragraph of the body is tested.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                }
                //样式1-轮廓颜色 - end
                //样式2-轮廓填充颜色-开始
                else if (ppPropEnum == PptSlideMasterEffectEnum.OutLineFillSolidColor)
                {
                    // Same shape and paragraph filtering as the outline branch; only the way the
                    // fill is found differs.
                    var formatDefine1 = this.Define1.ToUpper();
                    var formatDefine2 = this.Define2.ToUpper();

                    foreach (var slideLayout in slideMasterPart.SlideLayoutParts)
                    {
                        //取SlideLayout 中的 Shape，该Align为母版图形
                        var allLayoutShapes = slideLayout.SlideLayout.Descendants<Shape>();

                        foreach (var shape in allLayoutShapes)
                        {
                            string Type = "";
                            try
                            {
                                Type = shape.Descendants<PlaceholderShape>().FirstOrDefault().Type.ToString().ToUpper();  //解决上面占位符不存在导致异常抛出问题

                                // 若配置无“比对快照-文件快照映射-格式-样式2-轮廓填充颜色-版式图形名称”的值，则不进行版式图形名称比对(为了兼容老版本的Define1为必须配置，否则会影响老用户的迁移)
                                if (String.IsNullOrWhiteSpace(formatDefine1) || GetIsEquals(Type, formatDefine1))
                                {
                                    foreach (var textBody in shape.Descendants<TextBody>())
                                    {
                                        if (textBody.Descendants<Paragraph>() != null)
                                        {
                                            //获取考生题库快照预编特征信息文件里的各个Paragraph的Level，如1,2,3...的根节点Text Body内容进行段落遍历
                                            foreach (var paragraph in textBody.Descendants<Paragraph>())
                                            {
                                                var paragraphText = paragraph.InnerText.ToUpper();
                                                var level = (paragraph.ParagraphProperties == null || paragraph.ParagraphProperties.Level == null ? "-1" : paragraph.ParagraphProperties.Level.ToString()); //默认为-1
                                                if (level.Contains(formatDefine2) && paragraphText.Contains(Define3.ToUpper()))
                                                {
                                                    string myFormat1Str = "false"; // 分类为：solidFill, noFill, MasterDefault
                                                    //获取格式样式类的特效（不含轮廓ln下的填充）
                                                    SolidFill myFormat = null;
                                                    // Scans the whole text body, not only this
                                                    // paragraph, and keeps the last solid fill whose
                                                    // parent is not an outline (ln). Earlier fills are
                                                    // overwritten, so every matching paragraph of one
                                                    // body reports the same colour.
                                                    foreach (var solidFill in textBody.Descendants<SolidFill>())
                                                    {
                                                        if (solidFill != null && solidFill.Parent.LocalName != "ln")
                                                        {
                                                            myFormat = solidFill;
                                                        }
                                                    }
                                                    // Fallback order: a body solid fill outside
                                                    // outlines, then a body NoFill outside outlines,
                                                    // then the master text style. A NoFill found here
                                                    // leaves myFormat null with no fallback, and
                                                    // GetSolidFill turns null into "false".
                                                    if (myFormat == null)
                                                    {
                                                        NoFill myFormat2 = null;
                                                        foreach (var noFill in textBody.Descendants<NoFill>())
                                                        {
                                                            if (noFill != null && noFill.Parent.LocalName != "ln")
                                                            {
                                                                myFormat2 = noFill;
                                                            }
                                                        }
                                                        if (myFormat2 == null)
                                                        {
                                                            // fillType 0 asks for the first master-style fill
                                                            // that is not inside an outline.
                                                            myFormat = ReadMasterDefaultSolidFill(slideMaster, level, Type, 0);
                                                        }
                                                    }

                                                    myFormat1Str = GetSolidFill(myFormat, presPart);
                                                    // Entries use the same "|"-terminated format as the
                                                    // outline branch.
                                                    ksAnswer.KsAnswerTxt += myFormat1Str + "|";
                                                }

                                                //层次和文本包含均为空时只取第一段
                                                if (String.IsNullOrWhiteSpace(formatDefine2) && String.IsNullOrWhiteSpace(Define3))
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                }
                //样式2-轮廓填充颜色-结束
                else if (ppPropEnum == PptSlideMasterEffectEnum.EffectTextCharactor ||
                    ppPropEnum == PptSlideMasterEffectEnum.EffectRotation)
                {
                    // Walks the shapes of the master itself, not its layouts, in document order.
                    foreach (var shape in allMasterShapes)
                    {
                        if (shape.Descendants<ApplicationNonVisualDrawingProperties>().FirstOrDefault() != null)
                        {
                            if (shape.Descendants<ApplicationNonVisualDrawingProperties>().FirstOrDefault().UserDrawn != null)
                            {
                                // UserDrawn is an optional attribute. Only shapes where it is
                                // present and true are counted, so shapes without it never advance
                                // the count.
                                IsSlideMasterEffect = shape.Descendants<ApplicationNonVisualDrawingProperties>().FirstOrDefault().UserDrawn;
                                if (IsSlideMasterEffect)  //引用幻灯片的母版样式
                                {
                                    // Counting starts at 1: ShapeNum 1 picks the first user-drawn
                                    // shape and 2 picks the second.
                                    SlideMasterNum++;

                                    // ShapeNum -1 matches the first user-drawn shape met, because
                                    // the test succeeds right after the first increment.
                                    if (SlideMasterNum == ShapeNum || ShapeNum == -1)
                                    {
                                        //样式3-文本内容
                                        if (ppPropEnum == PptSlideMasterEffectEnum.EffectTextCharactor)
                                        {
                                            // InnerText joins the text of every run in the shape
                                            // without separators.
                                            ksAnswer.KsAnswerTxt = shape.InnerText;
                                        }
                                        //样式4-旋转度数（角度）
                                        else if (ppPropEnum == PptSlideMasterEffectEnum.EffectRotation)
                                        {
                                            // A matched shape without Transform2D is still
                                            // returned, with its answer text left as it was.
                                            if (shape.Descendants<Transform2D>().FirstOrDefault() != null)
                                            {
                                                // Rotation is stored in 60000ths of a degree, and
                                                // an unrotated shape may leave it out, which reads
                                                // as 0. The division is done on integers before the
                                                // result becomes a Double, so the answer is always
                                                // whole degrees. For example, 5400000 / 60000 gives "90",
                                                // and 2730000 gives "45" rather than 45.5.
                                                Double rot = (shape.Descendants<Transform2D>().FirstOrDefault().Rotation?.Value ?? 0) / 60000;
                                                ksAnswer.KsAnswerTxt = rot.ToString();
                                            }
                                        }
                                        // Returns on the first match. If no shape qualifies, the
                                        // loop ends and the method falls through to the final
                                        // return.
                                        return ksAnswer;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            // Reached after the two colour branches, or when the text and rotation branches find
            // no matching shape.
            return ksAnswer;
        }


        // 还原ppt文档一些预设格式类的名称（考虑ppt2007版本有些类目名称和ppt2010或以上的版本不一致，目的统一两者的名称），主要方法有GetisEquals/GetSolidFill/TestPPTContentChange_xml
        public string TestPPTContentChange_xml(string tTestSource, PresentationPart presPart, string tTestContent)
        {
            // 当前操作系统版本
            string tOSVersion = Environment.OSVersion.ToString();
            
            // Empty result by default, so any source or content value that the tables do not list
            // returns an empty label.
            string tTestContentName = "";

            // tTestSource selects one of three tables. presPart is read only by the
            // SchemeColorName2 table.
            switch (tTestSource)
            {
                // Maps the preset effect numbers "-2" and "0" to "29" to labels. Entries 0, 4 and
                // 27 choose between two labels by comparing the OS version string with "Win7".
                case "PresetTextEffect":   //获取考生演示企业是预设(以10个为一组)，以下是预设枚举值
                    switch (tTestContent) 
                    {                            
                        case "-2":
                            tTestContentName = "未使用 或 设置过了其它，其样式就测不准了";
                            break;
                        case "0":
                            if (tOSVersion == "Win7") tTestContentName = "填充 - 淡紫，文本 2，轮廓 - 背景 2"; else tTestContentName = "填充 - 茶色，文本 2，轮廓 - 背景 2";
                            break;
                        case "1":
                            tTestContentName = "填充 - 无，轮廓 - 强调文字颜色 2";
                            break;
                        case "2":
                            tTestContentName = "填充 - 白色，投影";
                            break;
                        case "3":
                            tTestContentName = "填充 - 白色，轮廓 - 强调文字颜色 1";
                            break;
                        case "4":
                            if (tOSVersion == "Win7") tTestContentName = "填充 - 橙色，强调文字颜色 3，轮廓 - 文本 2"; else tTestContentName = "填充 - 橄榄色，强调文字颜色 3，轮廓 - 文本 2";
                            break;
                        case "5":
                            tTestContentName = "填充 - 蓝色，透明强调文字颜色 1，轮廓 - 强调文字颜色 1";
                            break;
                        case "6":
                            tTestContentName = "填充 - 橙色，强调文字颜色 6，轮廓 - 强调文字颜色 6，发光 - 强调文字颜色 6";
                            break;
                        case "7":
                            tTestContentName = "填充 - 蓝色，文本，内部阴影";
                            break;
                        case "8":
                            tTestContentName = "填充 - 蓝色，强调文字颜色 1，内部阴影 - 强调文字颜色 1";
                            break;
                        case "9":
                            tTestContentName = "填充 - 橄榄色，强调文字颜色 3，轮廓 - 强调文字颜色 3，内部阴影";
                            break;
                        case "10":
                            tTestContentName = "填充 - 白色，渐变轮廓 - 强调文字颜色 1";
                            break;
                        case "11":
                            tTestContentName = "填充 - 橙色，强调文字颜色 6，渐变轮廓 - 强调文字颜色 6";
                            break;
                        case "12":
                            tTestContentName = "渐变填充 - 灰色，轮廓 - 灰色";
                            break;
                        case "13":
                            tTestContentName = "渐变填充 - 蓝色，强调文字颜色 1";
                            break;
                        case "14":
                            tTestContentName = "填充 - 红色，强调文字颜色 2，双轮廓 - 强调文字颜色 2";
                            break;
                        case "15":
                            tTestContentName = "渐变填充 - 蓝色，强调文字颜色 1，轮廓 - 白色，发光 - 强调文字颜色 2";
                            break;
                        case "16":
                            tTestContentName = "渐变填充 - 橙色，强调文字颜色 6，内部阴影";
                            break;
                        case "17":
                            tTestContentName = "渐变填充 - 黑色，轮廓 - 白色，外部阴影";
                            break;
                        case "18":
                            tTestContentName = "渐变填充 - 蓝色，强调文字颜色 1，轮廓 - 白色";
                            break;
                        case "19":
                            tTestContentName = "渐变填充 - 紫色，强调文字颜色 4，映像";
                            break;
                        case "20":
                            tTestContentName = "填充 - 白色，暖色粗糙棱台";
                            break;
                        case "21":
                            tTestContentName = "填充 - 白色，背景 1，金属棱台";
                            break;
                        case "22":
                            tTestContentName = "填充 - 红色，强调文字颜色 2，暖色粗糙棱台";
                            break;
                        case "23":
                            tTestContentName = "填充 - 橄榄色，强调文字颜色 3，粉状棱台";
                            break;
                        case "24":
                            tTestContentName = "填充 - 蓝色，强调文字颜色 1，塑料棱台，映像";
                            break;
                        case "25":
                            tTestContentName = "填充 - 水绿色，透明强调文字颜色 5，浅色棱台";
                            break;
                        case "26":
                            tTestContentName = "填充 - 橙色，强调文字颜色 6，暖色粗糙棱台";
                            break;
                        case "27":
                            if (tOSVersion == "Win7") tTestContentName = "填充 - 褐色，强调文字颜色 2，粗糙棱台"; else tTestContentName = "填充 - 红色，强调文字颜色 2，粗糙棱台";
                            break;
                        case "28":
                            tTestContentName = "填充 - 紫色，强调文字颜色 4，外部阴影 - 强调文字颜色 4，软边缘棱台";
                            break;
                        case "29":
                            tTestContentName = "填充 - 蓝色，强调文字颜色 1，金属棱台，映像";
                            break;
                    }
                    break;
                case "ThemeColorName1":  //获取考生演示企业是主题颜色获取考生演示的字体颜色，进行主题字体颜色匹配
                    // Expects the lower-cased scheme colour name that GetSolidFill produces. Long
                    // and short names, such as "background1" and "bg1", give the same label.
                    switch (tTestContent) 
                    {
                        case "none":
                            tTestContentName = "无";
                            break;
                        case "accent1":
                            tTestContentName = "强调文字颜色 1";
                            break;
                        case "accent2":
                            tTestContentName = "强调文字颜色 2";
                            break;
                        case "accent3":
                            tTestContentName = "强调文字颜色 3";
                            break;
                        case "accent4":
                            tTestContentName = "强调文字颜色 4";
                            break;
                        case "accent5":
                            tTestContentName = "强调文字颜色 5";
                            break;
                        case "accent6":
                            tTestContentName = "强调文字颜色 6";
                            break;
                        case "background1":
                        case "bg1":
                            tTestContentName = "背景 1";
                            break;
                        case "background2":
                        case "bg2":
                            tTestContentName = "背景 2";
                            break;
                        case "hyperlink":
                            tTestContentName = "超链接颜色";
                            break;
                        case "followedHyperlink":
                            tTestContentName = "已访问的超链接颜色";
                            break;
                        case "dark1":
                        case "dk1":
                            tTestContentName = "深色主色 1";
                            break;
                        case "dark2":
                        case "dk2":
                            tTestContentName = "深色主色 2";
                            break;
                        case "light1":
                        case "lt1":
                            tTestContentName = "浅色主色 1";
                            break;
                        case "light2":
                        case "lt2":
                            tTestContentName = "浅色主色 2";
                            break;
                        case "text1":
                        case "tx1":
                            tTestContentName = "文字 1";
                            break;
                        case "text2":
                        case "tx2":
                            tTestContentName = "文字 2";
                            break;
                    }
                    break;
                // 获取考生演示企业是方案配色获取考生演示的字体颜色，进行方案配色的相应Orginal配色的配色方案匹配                
                case "SchemeColorName2":
                    // Keyed on the theme name of the first slide master part in the package.
                    switch (presPart.SlideMasterParts.FirstOrDefault().ThemePart.Theme.Name.ToString())
                    {
                        // Two theme names have their own digit tables. Every other name falls to
                        // the default table, which labels the digits by column position.
                        case "Office 主题":  //formatDefine2方案为0-9，其对应的tTestContentName在配置方案为空默认，如 formatDefine2 = 0，即 tTestContentName = 白色
                            switch (tTestContent) //判断检索出来的字体枚举對應值
                            {
                                case "0":
                                    tTestContentName = "白色";
                                    break;
                                case "1":
                                    tTestContentName = "黑色";
                                    break;
                                case "2":
                                    tTestContentName = "灰色-25%";
                                    break;
                                case "3":
                                    tTestContentName = "蓝-灰";
                                    break;
                                case "4":
                                    tTestContentName = "蓝色";
                                    break;
                                case "5":
                                    tTestContentName = "橙色";
                                    break;
                                case "6":
                                    tTestContentName = "灰色-50%";
                                    break;
                                case "7":
                                    tTestContentName = "金色";
                                    break;
                                case "8":
                                    tTestContentName = "蓝色";
                                    break;
                                case "9":
                                    tTestContentName = "绿色";
                                    break;
                            }
                            break;
                        case "历史主题": //formatDefine2方案为0-9，其对应的tTestContentName在配置方案为空默认，如 formatDefine2 = 0，即 tTestContentName = 白色
                            switch (tTestContent) //判断检索出来的字体枚举對應值
                            {
                                case "0":
                                    tTestContentName = "白色";
                                    break;
                                case "1":
                                    tTestContentName = "黑色";
                                    break;
                                case "2":
                                    tTestContentName = "灰色-50%";
                                    break;
                                case "3":
                                    tTestContentName = "黑色";
                                    break;
                                case "4":
                                    tTestContentName = "水绿色";
                                    break;
                                case "5":
                                    tTestContentName = "靛蓝";
                                    break;
                                case "6":
                                    tTestContentName = "白色";
                                    break;
                                case "7":
                                    tTestContentName = "黑色";
                                    break;
                                case "8":
                                    tTestContentName = "水绿色";
                                    break;
                                case "9":
                                    tTestContentName = "靛蓝";
                                    break;
                            }
                            break;
                        default:  //formatDefine2方案为0-9，其对应的tTestContentName在配置方案为空默认，如 formatDefine2 = 0，即 tTestContentName = 白色
                            // For example, an index of "4" under an unlisted theme name gives the
                            // fifth-column label.
                            switch (tTestContent) //判断检索出来的字体枚举對應值
                            {
                                case "0":
                                    tTestContentName = "第一列";
                                    break;
                                case "1":
                                    tTestContentName = "第二列";
                                    break;
                                case "2":
                                    tTestContentName = "第三列";
                                    break;
                                case "3":
                                    tTestContentName = "第四列";
                                    break;
                                case "4":
                                    tTestContentName = "第五列";
                                    break;
                                case "5":
                                    tTestContentName = "第六列";
                                    break;
                                case "6":
                                    tTestContentName = "第七列";
                                    break;
                                case "7":
                                    tTestContentName = "第八列";
                                    break;
                                case "8":
                                    tTestContentName = "第九列";
                                    break;
                                case "9":
                                    tTestContentName = "第十列";
                                    break;
                            }
                            break;
                    }
                    break;
                default:
                    break;
            }

            // Values that the selected table does not list fall through to the empty result.
            return tTestContentName;
        }


        //字符串按“|”分隔后逐项相等匹配，不区分大小写
        private bool GetIsEquals(string str1, string str2)
        {
            bool flag = false;
            // Both sides are upper-cased here, so callers may pass either case.
            str1 = str1.ToUpper();
            str2 = str2.ToUpper();
            // Empty pieces are dropped, so "TITLE||BODY" gives two candidates, and a string made
            // only of separators gives none, which makes the result false. Example: "BODY" against
            // "title|body" matches on the second piece.
            string[] strAry = str2.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var ss in strAry)
            {
                // Whole-string equality, not a substring test: "BODY" does not match "BODYX".
                if (str1.Equals(ss))
                {
                    flag = true;
                    break;
                }
            }

            return flag;
        }

        //返回solidFill统一字符串，如FFFFFF或者橙色，强调文字颜色 6，淡色 40%
        private string GetSolidFill(SolidFill solidFill, PresentationPart prePart)
        {
            // "false" is returned for a null fill and for a fill that holds neither an RGB nor a
            // scheme colour, such as a system or preset colour.
            string strColor = "false";
            string colorIndex = "";
            string colorIndexIntString = "";
            string deep = "";
            string shallow = "";
            if (solidFill != null)
            {
                if (solidFill.RgbColorModelHex != null)
                {
                    // The hex value as stored, for example "FF0000". Colour transforms under it
                    // are not reported.
                    strColor = solidFill.RgbColorModelHex.Val.ToString();
                }
                else if (solidFill.SchemeColor != null)
                {
                    // One scheme value gives two keys: its lower-cased name for the theme colour
                    // table and its enum number for the scheme table.
                    colorIndex = solidFill.SchemeColor.Val.Value.ToString().ToLower();
                    colorIndexIntString = Convert.ToInt32(solidFill.SchemeColor.Val.Value).ToString();
                    //获取格式样式类的深浅颜色
                    Int32 number = 0;
                    // LuminanceOffset就是淡色
                    if (solidFill.SchemeColor.Descendants<LuminanceOffset>().FirstOrDefault() != null)
                    {
                        // LuminanceOffset wins when both it and LuminanceModulation are present,
                        // so a colour with lumMod 60000 and lumOff 40000 reads as "淡色 40%".
                        number = (Int32)solidFill.SchemeColor.Descendants<LuminanceOffset>().FirstOrDefault().Val;
                        number = number / 1000;  // 40000 --> 40% 
                        shallow = "淡色 " + number.ToString() + "%";
                    }
                    // LuminanceModulation就是深色
                    else if (solidFill.SchemeColor.Descendants<LuminanceModulation>().FirstOrDefault() != null)
                    {
                        number = (Int32)solidFill.SchemeColor.Descendants<LuminanceModulation>().FirstOrDefault().Val;
                        // Modulation is reported as darkening: 75000 becomes 100 - 75 = 25, giving
                        // "深色 25%". Integer division truncates, so 33333 becomes 33 before the
                        // subtraction and gives 67.
                        number = 100 - number / 1000;
                        deep = "深色 " + number.ToString() + "%";
                    }

                    //获取格式样式类的对应色号     
                    colorIndex = TestPPTContentChange_xml("ThemeColorName1", prePart, colorIndex);  //考虑换不同的PPT版本（如2007和2010+）可能主题色不同，目的统一版本的命名
                    colorIndexIntString = TestPPTContentChange_xml("SchemeColorName2", prePart, colorIndexIntString); 

                    // Result format: "<scheme label> <theme label>", plus ",<modifier>" when a
                    // luminance value was found. Either label is empty when its table has no
                    // entry, which leaves a bare space.
                    strColor = colorIndexIntString + " " + colorIndex + ((string.IsNullOrWhiteSpace(deep + shallow)) ? "" : ("," + deep + shallow));
                }
            }
            return strColor;
        }
        

        // 针对图形的样式：分类为：MasterDefault
        private SolidFill ReadMasterDefaultSolidFill(SlideMaster slideMaster, string level, string type, int fillType /*0：公共; 1：轮廓*/)  // level为Text Body的Paragraph大纲层次
        {
            SolidFill sf = null;

            //当前层级的样式【MasterDefault样式】
            var textStyles = slideMaster.Descendants<TextStyles>().FirstOrDefault();
            // Uses the first TextStyles element of the master. Count() and ElementAt walk its
            // child style elements. If the master has none, textStyles is null and this call
            // throws; both callers run inside a catch that then skips the shape.
            for (int i = 0; i < textStyles.Count(); i++)
            {
                // Strips the minus sign, so the default level "-1" looks up lvl1pPr. A level of
                // "0" gives "lvl0", which no lvlNpPr name contains, so nothing is returned.
                string innerText = level.Replace("-","");
                // Placeholder types containing TITLE use the title style, those containing BODY
                // use the body style, and all others use the other style. The value is the same on
                // every iteration.
                string thdefine1 = (type.Contains("TITLE")? "TitleStyle" : (type.Contains("BODY")? "BodyStyle" : "OtherStyle")).ToUpper();
                if (textStyles.ElementAt(i).LocalName.ToUpper().Contains(thdefine1))  // LocalName值可以为：TitleStyle、BodyStyle、OtherStyle
                {
                    for (int j = 0; j < textStyles.ElementAt(i).Count(); j++)  // Count()的值一般可以为9,代表有lvl1pPr ~ lvl9pPr的层次
                    {
                        // Substring test on the element name; for example, level "2" matches
                        // lvl2pPr.
                        if (textStyles.ElementAt(i).ElementAt(j).LocalName.Contains(string.Format("lvl{0}", innerText)))  // LocalName值可以为：lvl1pPr
                        {
                            // Once a level element matches, the search covers every SolidFill
                            // under the whole style element, in document order, and returns the
                            // first that fits fillType.
                            foreach (var myFormat in textStyles.ElementAt(i).Descendants<SolidFill>())
                            {
                                if (myFormat != null)
                                {
                                    // && binds tighter than ||. Type 0 takes fills whose parent is
                                    // not ln, and type 1 takes only fills whose parent is ln; any
                                    // other fillType matches nothing.
                                    if (fillType == 0 && myFormat.Parent.LocalName != "ln" || (fillType == 1 && myFormat.Parent.LocalName == "ln"))
                                    {
                                        sf = myFormat;
                                        return sf;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Null when no style, level or fill qualifies; GetSolidFill then yields "false".
            return sf;
        }

    }
}
