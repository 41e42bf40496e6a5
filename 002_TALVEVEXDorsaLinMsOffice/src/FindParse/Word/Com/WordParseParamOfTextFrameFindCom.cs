/*
 * Reads one formatting or layout property of a text box (a floating shape with a text frame) from
 * a Word document opened through COM, for a scoring answer. GetKsAnswer checks the document and
 * the requested property, then WordParaFind picks either the numbered shape or the first shape
 * that yields a value. ShapeFind limits the search to one paragraph or to all paragraphs of that
 * shape's text and counts how often Find occurs. It then reads shape-level or style properties
 * directly, or uses Word's backward Find to reach the Count-th occurrence and read character or
 * paragraph properties there. The doc field set by GetKsAnswer is read again inside ShapeFind, so
 * GetKsAnswer must run first.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;

using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.Log;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using ShapeRange = Microsoft.Office.Interop.Word.ShapeRange;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    /// <summary>
    /// 文本框查找参数
    /// </summary>
    public partial class WordParseParamOfTextFrameFindCom : AbstractWordParseParamOfTextFrameFind
    {
        /// <summary>
        /// Logger for this class; ShapeFind uses it to record the paragraph-count error.
        /// </summary>
        ILogger log = LoggerClient.GetLogger("WordParseParamOfTextFrameFindCom");

        /// <summary>
        /// Set by each GetKsAnswer call and read by ShapeFind's TextPositionRelativeToPage branch
        /// for page width and margins, which ShapeFind does not receive as a parameter.
        /// </summary>
        Microsoft.Office.Interop.Word._Document doc = null;
        /// <summary>
        /// 获取解析的结果
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            // The `as` cast gives null for any object that is not a Word document, including a
            // null argument, and that case is turned into an exception instead of an error answer.
            doc = obj as Microsoft.Office.Interop.Word._Document;
            if (doc == null)
            {
                throw new IllegalMarkParamException("WordParseParamOfTextFrameFindCom", "不是要求的MSWord._Document类型");
            }

            // The enum starts as NotSupport, so a PropKey that fails to parse ends in the same
            // "unsupported" answer as an explicit NotSupport value.
            WordTextFrameFindEnum wpf = WordTextFrameFindEnum.NotSupport;
            try
            {
                // The parse ignores case, so a PropKey of "content" or "CONTENT" both select
                // WordTextFrameFindEnum.Content.
                wpf = (WordTextFrameFindEnum)Enum.Parse(typeof(WordTextFrameFindEnum), base.OpvbKey.PropKey, true);
            }
            catch (Exception e)
            {
                wpf = WordTextFrameFindEnum.NotSupport;
            }

            // Every early exit returns this answer with only ErrInfo set; KsAnswerTxt is filled
            // only when the search reports no error.
            KsAnswerOfString ksOut = new KsAnswerOfString();
            if (wpf == WordTextFrameFindEnum.NotSupport)
            {
                ksOut.ErrInfo = "不支持的属性类型！";
                return ksOut;
            }

            // Shapes here holds the floating shapes of the main document, and shapes are addressed
            // 1-based later, so a count of 0 leaves nothing to search.
            int wordShapeCount = doc.Shapes.Count;

            if (wordShapeCount == 0)
            {
                ksOut.ErrInfo = "Shapes数为0！";
                return ksOut;
            }

            // The range check runs only when a shape number is given. For example,
            // Find_TextFrameNum 3 with 2 shapes fails here, while 0 or a negative value means
            // "search every shape" and skips it.
            if (this.Find_TextFrameNum > 0 && Find_TextFrameNum > wordShapeCount)
            {
                ksOut.ErrInfo = "考生文档Frame数量小于指定TextFrameIndex！";
                return ksOut;
            }


            string errMsg = string.Empty;
            // WordParaFind returns the property text and reports failure through errMsg, so an
            // empty string with no errMsg means no shape gave a value.
            string s = WordParaFind(doc,
                                        this.Find_TextFrameNum,
                                        this.Find,
                                        this.Para,
                                        wpf,
                                        out errMsg);


            // An error message takes priority over the result text, so an answer never carries
            // both.
            if (!string.IsNullOrEmpty(errMsg))
            {
                ksOut.ErrInfo = errMsg;
            }
            else
            {
                ksOut.KsAnswerTxt = s;
            }

            return ksOut;

        }

        /// <summary>
        /// Treats two floats as equal when they differ by less than 0.000001. The LineUnitBefore
        /// and LineUnitAfter branches use it to detect a zero line-unit spacing.
        /// </summary>
        private bool IsEqualFloat(float f1, float f2)
        {
            float Floatdeviation = 0.000001f;
            if (Math.Abs(f1 - f2) < Floatdeviation)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 在第frameNum个图形的文本框中查找并读取属性；frameNum小于1时依次查找各图形，取第一个有结果的
        /// </summary>
        private string WordParaFind(_Document doc, int frameNum, string find, int para, WordTextFrameFindEnum wpf, out string errMsg)
        {
            // With a positive shape number the result and error of that one shape are returned as
            // they are, with no fallback to other shapes.
            if (frameNum > 0)
            {
                return ShapeFind(doc.Shapes.Range(frameNum), find, para, wpf, out errMsg);
            }
            string s = string.Empty;
            errMsg = string.Empty;
            // The scan stops at the first shape that gives a non-empty value or at the first
            // error. For example, if shape 1 has no text frame text and shape 2 gives "12", shapes
            // 3 and later are never read.
            for (int i = 1; i <= doc.Shapes.Count && string.IsNullOrEmpty(s) && string.IsNullOrEmpty(errMsg); i++)
            {
                s = ShapeFind(doc.Shapes.Range(i), find, para, wpf, out errMsg);
            }
            return s;
        }

        /// <summary>
        /// Returns the requested property of one shape as text, or an empty string when the shape
        /// has no readable text, the text is too short, or the property branch gives nothing. It
        /// sets errMsg only for a missing paragraph, a failed Find, or the numbering and style
        /// cases.
        /// </summary>
        private string ShapeFind(ShapeRange shape, string find, int para, WordTextFrameFindEnum wpf, out string errMsg)
        {
            errMsg = string.Empty;
            // For a canvas shape this branch walks its 1-based canvas items and writes each name
            // to the console. It produces no answer text, so control continues into the text frame
            // checks below.
            if (wpf == WordTextFrameFindEnum.GetCanvasText)
            {
                if (shape.Type == MsoShapeType.msoCanvas)
                {
                    int n = shape.CanvasItems.Count;
                    for (int j = 1; j <= n; j++)
                    {
                        ShapeRange shape2 = shape.CanvasItems.Range(j);
                        String id = shape2.Name;
                        System.Console.WriteLine(id);
                    }
                }
            }

            if (shape.TextFrame != null)
            {
                Range range = null;
                // Reading TextRange can throw for a shape whose frame holds no text. That shape
                // then yields an empty string with no errMsg, so WordParaFind moves on to the next
                // shape.
                try
                {
                    range = shape.TextFrame.TextRange;
                }
                catch (Exception e)
                {
                    return string.Empty;
                }

                // Paragraphs are counted inside the text frame only, not in the whole document.
                int paraCount = range.Paragraphs.Count; //段落总数

                // A para value larger than the paragraph count is an error. For example, para 4 in
                // a frame with 3 paragraphs sets errMsg, and this error also stops WordParaFind's
                // scan over later shapes.
                if (para > paraCount)  //指定的段落序号大于了实际段落数
                {
                    errMsg = "考生作答文档段落小于指定的段落参数。";
                    log.Debug(errMsg);
                    return string.Empty;
                }

                int startIndex, endIndex; //查找界限
                // A positive para limits the search to that one paragraph. Zero or a negative
                // value spans from the start of paragraph 1 to the end of the last paragraph,
                // which is the whole frame text.
                if (para > 0)//指定了段落可以少于1为所有文档
                {
                    startIndex = range.Paragraphs[para].Range.Start;
                    endIndex = range.Paragraphs[para].Range.End;
                }
                else
                {
                    startIndex = range.Paragraphs[1].Range.Start;
                    endIndex = range.Paragraphs[paraCount].Range.End;
                }

                // From here on, range covers only the chosen paragraph or paragraphs. The style
                // branches below read range.Font from this narrowed range, while their text check
                // uses the full frame text.
                range.SetRange(startIndex, endIndex);  //设定查找范围

                range.Find.Text = find;  //要查找的文字
                range.Find.ClearFormatting();
                // The search runs backward, so each Execute finds the last remaining occurrence
                // within range, and the loop below counts hits from the end of the text.
                range.Find.Forward = false; //向上查找

                // Missing.Value fills the optional COM arguments of Find.Execute so that Word uses
                // its own defaults for them.
                object Nothing = System.Reflection.Missing.Value;
                bool IsExists = false;

                // find is escaped before it is used as a regular expression pattern, so it is
                // matched as plain text, as Word's Find below searches for it.
                Regex reg = new Regex(Regex.Escape(find));
                // Counts non-overlapping occurrences of find in the limited range. For example,
                // "ab" in "ababab" gives 3, and this number sets how far the backward Find loop
                // must go.
                int realCount = reg.Matches(range.Text).Count;

                // IsExists answers "true" when find occurs at least Count times. For example, 2
                // occurrences with Count 2 gives "true", and with Count 3 gives an empty string,
                // which lets the shape scan continue.
                if (wpf == WordTextFrameFindEnum.IsExists)
                {
                    if (realCount >= this.Count)
                    {
                        return "true";
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    // Every other property also needs at least Count occurrences. With fewer, the
                    // shape yields an empty string with no error, so WordParaFind tries the next
                    // shape.
                    if (realCount < this.Count)
                    {
                        return string.Empty;
                    }
                }



                // Content returns the whole frame text, not just the paragraph range set above.
                if (wpf == WordTextFrameFindEnum.Content)
                {
                    return shape.TextFrame.TextRange.Text.ToString();
                }
                // The factor 0.03527 turns points into centimeters; for example, a height of 72
                // points gives 2.53944, which is formatted as "2.54".
                if (wpf == WordTextFrameFindEnum.Height)
                {
                    //磅转为厘米
                    return (shape.Height * 0.03527).ToString("0.00");
                }
                if (wpf == WordTextFrameFindEnum.Left)
                {
                    //磅转为厘米
                    return (shape.Left * 0.03527).ToString("0.00");
                }
                // The four margins come back in top, bottom, left, right order with one decimal
                // each, for example "0.1,0.1,0.3,0.3".
                if (wpf == WordTextFrameFindEnum.MarginAll)
                {
                    double top = MsOfficeConvert.PToCm(shape.TextFrame.MarginTop);
                    double bottom = MsOfficeConvert.PToCm(shape.TextFrame.MarginBottom);
                    double left = MsOfficeConvert.PToCm(shape.TextFrame.MarginLeft);
                    double right = MsOfficeConvert.PToCm(shape.TextFrame.MarginRight);
                    return string.Format("{0},{1},{2},{3}",
                                            top.ToString("0.0"),
                                            bottom.ToString("0.0"),
                                            left.ToString("0.0"),
                                            right.ToString("0.0"));
                }

                // The result is built only when the frame text, with spaces removed and
                // upper-cased, contains Find. Each keyword found in Define1 appends one value
                // followed by '#', and the trailing or leading '#' is trimmed at the end.
                if (wpf == WordTextFrameFindEnum.ShapeCustomAttr)
                {
                    String retStr = "";

                    if (shape.TextFrame.TextRange.Text.Replace(" ", "").ToUpper().Contains(this.Find))
                    {
                        if (Define1.Contains("宽") || Define1.Contains("高"))
                        {
                            string strFormat = "0.00";
                            // The size format is the text after "尺寸格式：" up to the next "####". For
                            // example, Define1 "宽高尺寸格式：0.0####" gives format "0.0", and a 72-point
                            // width and height then produce "2.5#2.5".
                            if (Define1.Contains("尺寸格式："))
                            {
                                string strTemp = Define1.Substring(Define1.IndexOf("尺寸格式：") + "尺寸格式：".Length);
                                strFormat = strTemp.Split(new string[] { "####" }, StringSplitOptions.RemoveEmptyEntries)[0];
                            }
                            if (Define1.Contains("宽"))
                            {
                                retStr += (shape.Width * 0.03527).ToString(strFormat) + "#";
                            }

                            if (Define1.Contains("高"))
                            {
                                retStr += (shape.Height * 0.03527).ToString(strFormat) + "#";
                            }
                        }
                        // "相对于" appends the vertical reference first and then the horizontal one,
                        // so a Define1 that also names "水平位置" or "垂直位置" repeats those values.
                        if (Define1.Contains("相对于"))
                        {
                            retStr += shape.RelativeVerticalPosition.ToString() + "#";
                            retStr += shape.RelativeHorizontalPosition.ToString() + "#";
                        }
                        if (Define1.Contains("水平位置")) retStr += shape.RelativeHorizontalPosition.ToString() + "#";
                        if (Define1.Contains("垂直位置"))
                        {
                            retStr += shape.RelativeVerticalPosition.ToString() + "#";
                        }
                        // The horizontal and vertical alignment values are the difference between
                        // the absolute position and the relative position, both in points, with no
                        // unit conversion.
                        if (Define1.Contains("水平对齐"))
                        {
                            retStr += (shape.Left - shape.LeftRelative).ToString() + "#";
                        }
                        if (Define1.Contains("垂直对齐"))
                        {
                            retStr += (shape.Top - shape.TopRelative).ToString() + "#";
                        }
                        // The vertical anchor is appended without a '#', so it joins directly to
                        // any value before it once the trailing separator is gone.
                        if (Define1.Contains("Shape对齐文本"))
                        {
                            retStr += shape.TextFrame.VerticalAnchor.ToString();
                        }
                        // Trim removes '#' only at the ends, so values inside the string keep
                        // their separators.
                        retStr = retStr.Trim('#');
                    }
                    return retStr;
                }
                // Reads text-effect properties from range.Font, which covers the paragraph range
                // chosen above, once the frame text contains Find. Each block selected by a
                // Define1 keyword adds '|'-separated parts, and the outer '|' are trimmed on
                // return.
                if (wpf == WordTextFrameFindEnum.FindTextStyle)
                {
                    string result = "";

                    if (shape.TextFrame.TextRange.Text.Replace(" ", "").ToUpper().Contains(this.Find))
                    {
                        // Each shadow field is added only when its own keyword is in Define1. The
                        // preset style line is assigned rather than appended, which is safe
                        // because it is the first field built here.
                        if (Define1.Contains("阴影"))
                        {
                            string temp = "";
                            if (Define1.Contains("阴影样式"))
                            {
                                temp = "阴影-预设样式：" + range.Font.TextShadow.Style + " " + range.Font.TextShadow.Type.ToString() + "|";
                            }
                            if (Define1.ToUpper().Contains("阴影-X"))
                            {
                                temp += "阴影-X：" + range.Font.TextShadow.OffsetX + "|";
                            }
                            if (Define1.ToUpper().Contains("阴影-Y"))
                            {
                                temp += "阴影-Y：" + range.Font.TextShadow.OffsetY + "|";
                            }
                            if (Define1.Contains("阴影-模糊"))
                            {
                                temp += "阴影-模糊：" + range.Font.TextShadow.Blur + "|";
                            }
                            if (Define1.Contains("阴影-透明度"))
                            {
                                temp += "阴影-透明度：" + range.Font.TextShadow.Transparency + "|";
                            }
                            if (Define1.Contains("阴影-大小"))
                            {
                                temp += "阴影-大小：" + range.Font.TextShadow.Size + "|";
                            }
                            if (Define1.Contains("阴影-颜色"))
                            {
                                temp += "阴影-颜色：" + range.Font.TextShadow.ForeColor.RGB + "|";
                            }

                            result += temp;
                        }
                        if (Define1.Contains("文本填充"))
                        {
                            string temp = "";


                            // A mixed fill type is reported as "无". Any fill type other than
                            // mixed, gradient or solid adds nothing, because temp stays empty.
                            if (range.Font.Fill.Type == MsoFillType.msoFillMixed)
                            {
                                temp = "文本填充 - 无";
                            }
                            else if (range.Font.Fill.Type == MsoFillType.msoFillGradient)
                            {
                                temp = "文本填充 - 渐变|";
                                // When Define1 is exactly "文本填充", every gradient part is added.
                                // Otherwise only the parts whose "渐变填充-…" keyword is present are
                                // added.
                                if (Define1.Contains("渐变填充-预设颜色") || Define1.Equals("文本填充"))
                                {
                                    temp += string.Format("渐变填充-预设颜色(ForeColor:{0}|BackColor:{1})|",
                                        range.Font.Fill.ForeColor.RGB.ToString(),
                                        range.Font.Fill.BackColor.RGB.ToString());

                                }
                                if (Define1.ToUpper().Contains("渐变填充-类型") || Define1.Equals("文本填充"))
                                {
                                    temp += "类型：" + range.Font.Fill.Type + "|";
                                }
                                if (Define1.ToUpper().Contains("渐变填充-样式") || Define1.Equals("文本填充"))
                                {
                                    temp += "Style：" + range.Font.Fill.GradientStyle.ToString() + "|";
                                }
                                if (Define1.ToUpper().Contains("渐变填充-方向") || Define1.Equals("文本填充"))
                                {
                                    temp += "方向：" + range.Font.Fill.GradientAngle + "|";
                                }

                            }
                            else if (range.Font.Fill.Type == MsoFillType.msoFillSolid)
                            {
                                temp = string.Format("文本填充 - 纯色:{0}|", range.Font.Fill.ForeColor.RGB.ToString());
                                // The solid branch always reports the fore color, and the
                                // transparency only when it is asked for or when Define1 is
                                // exactly "文本填充".
                                if (Define1.Contains("文本填充-透明度") || Define1.Equals("文本填充"))
                                {
                                    temp += string.Format("透明度:{0}|", range.Font.Fill.Transparency.ToString());
                                }
                            }
                            result += temp;
                        }
                        if (Define1.Contains("文本轮廓"))
                        {
                            string temp = "";
                            // A hidden outline gives "无线条|" and skips the detail keys. Otherwise
                            // each "文本边框…" keyword adds one field, and the block is always
                            // prefixed with "文本边框：" even when no field is selected.
                            if (range.Font.Line.Visible == MsoTriState.msoFalse)
                            {
                                temp += "无线条|";
                            }
                            else
                            {
                                if (Define1.ToUpper().Contains("文本边框类型"))
                                {
                                    temp += string.Format("类型:{0}|", range.Font.Line.Style.ToString());
                                }
                                if (Define1.ToUpper().Contains("文本边框短划线类型"))
                                {
                                    temp += string.Format("短划线类型:{0}|", range.Font.Line.DashStyle.ToString());
                                }
                                if (Define1.ToUpper().Contains("文本边框宽度"))
                                {
                                    temp += string.Format("宽度:{0}|", range.Font.Line.Weight.ToString());
                                }
                                if (Define1.ToUpper().Contains("文本边框透明度"))
                                {
                                    temp += string.Format("透明度:{0}|", range.Font.Line.Transparency.ToString());
                                }
                                if (Define1.ToUpper().Contains("文本边框颜色"))
                                {
                                    temp += string.Format("颜色:{0}|", range.Font.Line.ForeColor.RGB.ToString());
                                }
                            }
                            result += string.Format("文本边框：{0}", temp);
                        }
                        // Inside the bevel block, the words "类型", "宽度" and "高度" are checked
                        // against the whole Define1. So a Define1 naming both top and bottom bevel
                        // returns the same sub-fields for both.
                        if (Define1.Contains("文本效果"))
                        {
                            if (Define1.Contains("棱台"))
                            {
                                if (Define1.Contains("顶部棱台"))
                                {
                                    if (Define1.Contains("类型"))
                                    {
                                        result += string.Format("顶部棱台类型:{0}|", range.Font.ThreeD.BevelTopType.ToString());
                                    }
                                    if (Define1.Contains("宽度"))
                                    {
                                        result += string.Format("顶部棱台宽度:{0}|", range.Font.ThreeD.BevelTopInset.ToString());
                                    }
                                    if (Define1.Contains("高度"))
                                    {
                                        result += string.Format("顶部棱台高度:{0}|", range.Font.ThreeD.BevelTopDepth.ToString());
                                    }
                                }
                                if (Define1.Contains("底部棱台"))
                                {
                                    if (Define1.Contains("类型"))
                                    {
                                        result += string.Format("底部棱台类型:{0}|", range.Font.ThreeD.BevelBottomType.ToString());
                                    }
                                    if (Define1.Contains("宽度"))
                                    {
                                        result += string.Format("底部棱台宽度:{0}|", range.Font.ThreeD.BevelBottomInset.ToString());
                                    }
                                    if (Define1.Contains("高度"))
                                    {
                                        result += string.Format("底部棱台高度:{0}|", range.Font.ThreeD.BevelBottomDepth.ToString());
                                    }
                                }
                                // Depth is reported only when Define1 contains "棱台深度"; the outer
                                // "深度" test is always true in that case.
                                if (Define1.Contains("深度"))
                                {
                                    if (Define1.Contains("棱台深度"))
                                    {
                                        result += string.Format("深度:{0}|", range.Font.ThreeD.Depth.ToString());
                                    }
                                }
                                if (Define1.Contains("曲面图"))
                                {
                                    if (Define1.Contains("曲面图大小"))
                                    {
                                        result += string.Format("曲面图大小:{0}|", range.Font.ThreeD.ContourWidth.ToString());
                                    }
                                    if (Define1.Contains("曲面图颜色"))
                                    {
                                        result += string.Format("曲面图颜色:{0}|", range.Font.ThreeD.ContourColor.RGB.ToString());
                                    }
                                }
                                if (Define1.Contains("材料"))
                                {
                                    result += string.Format("材料:{0}|", range.Font.ThreeD.PresetMaterial.ToString());
                                }
                            }
                            // "转换" reports the text frame's path and warp formats, taken from the
                            // shape rather than from the paragraph range.
                            if (Define1.Contains("转换"))
                            {
                                result += string.Format("跟随路径:{0}|", shape.TextFrame.PathFormat.ToString());
                                result += string.Format("弯曲:{0}|", shape.TextFrame.WarpFormat.ToString());
                            }
                            //映像
                            if (Define1.Contains("映像"))
                            {
                                // Once "映像" is present, transparency, size, blur and offset are
                                // always appended, and "预设" adds only the reflection type before
                                // them.
                                result += "映像";
                                if (Define1.Contains("预设"))
                                {
                                    result += string.Format("预设:{0}|", range.Font.Reflection.Type.ToString());
                                }
                                result += string.Format("透明度:{0}|", range.Font.Reflection.Transparency.ToString("0.00"));
                                result += string.Format("大小:{0}|", range.Font.Reflection.Size.ToString("0.00"));
                                result += string.Format("模糊:{0}|", range.Font.Reflection.Blur.ToString("0.00"));
                                result += string.Format("距离:{0}|", range.Font.Reflection.Offset.ToString("0.00"));
                            }
                            //发光
                            if (Define1.Contains("发光"))
                            {
                                // The glow label ends in a colon instead of '|', so the color
                                // field joins directly to it.
                                result += "发光:";
                                result += string.Format("颜色:{0}|", range.Font.Glow.Color.RGB.ToString("0.00"));
                                result += string.Format("大小:{0}|", range.Font.Glow.Radius.ToString("0.00"));
                                result += string.Format("透明度:{0}|", range.Font.Glow.Transparency.ToString("0.00"));
                            }

                        }
                    }
                    // The result is empty when the frame text lacks Find or no keyword matched,
                    // and an empty result lets WordParaFind try the next shape.
                    return result.Trim('|');
                }
                // Mirrors the text style branch, but reads the shape's own shadow, fill, line,
                // 3-D, reflection and soft-edge properties instead of range.Font. Its fields are
                // '|'-separated, and the outer '|' are trimmed on return.
                if (wpf == WordTextFrameFindEnum.FindShapeStyle)
                {
                    String retStr = "";


                    // The same condition as the other style branches: the space-stripped,
                    // upper-cased frame text must contain Find, or the answer is empty.
                    if (shape.TextFrame.TextRange.Text.Replace(" ", "").ToUpper().Contains(this.Find))
                    {
                        if (Define1.Contains("阴影"))
                        {
                            string temp = "";
                            if (Define1.Contains("阴影样式"))
                            {
                                temp = "阴影-预设样式：" + shape.Shadow.Style + " " + shape.Shadow.Type.ToString() + "|";
                            }
                            if (Define1.ToUpper().Contains("阴影-X"))
                            {
                                temp += "阴影-X：" + shape.Shadow.OffsetX + "|";
                            }
                            if (Define1.ToUpper().Contains("阴影-Y"))
                            {
                                temp += "阴影-Y：" + shape.Shadow.OffsetY + "|";
                            }
                            if (Define1.Contains("阴影-模糊"))
                            {
                                temp += "阴影-模糊：" + shape.Shadow.Blur + "|";
                            }
                            if (Define1.Contains("阴影-透明度"))
                            {
                                temp += "阴影-透明度：" + shape.Shadow.Transparency + "|";
                            }
                            if (Define1.Contains("阴影-大小"))
                            {
                                temp += "阴影-大小：" + shape.Shadow.Size + "|";
                            }
                            if (Define1.Contains("阴影-颜色"))
                            {
                                temp += "阴影-颜色：" + shape.Shadow.ForeColor.RGB + "|";
                            }

                            retStr += temp;
                        }
                        if (Define1.Contains("形状填充"))
                        {
                            string temp = "";

                            // The fill rules match the text-fill block. Mixed reports "无"; when
                            // Define1 is exactly "形状填充", all gradient parts or the solid
                            // transparency are included.
                            if (shape.Fill.Type == MsoFillType.msoFillMixed)
                            {
                                temp = "形状填充 - 无";
                            }
                            else if (shape.Fill.Type == MsoFillType.msoFillGradient)
                            {
                                temp = "形状填充 - 渐变|";
                                if (Define1.Contains("渐变填充-预设颜色") || Define1.Equals("形状填充"))
                                {
                                    temp += string.Format("渐变填充-预设颜色(ForeColor:{0}|BackColor:{1})|",
                                                            shape.Fill.ForeColor.RGB.ToString(),
                                                            shape.Fill.BackColor.RGB.ToString());

                                }
                                if (Define1.ToUpper().Contains("渐变填充-类型") || Define1.Equals("形状填充"))
                                {
                                    temp += "类型：" + shape.Fill.Type + "|";
                                }
                                if (Define1.ToUpper().Contains("渐变填充-样式") || Define1.Equals("形状填充"))
                                {
                                    temp += "Style：" + shape.Fill.GradientStyle.ToString() + "|";
                                }
                                if (Define1.ToUpper().Contains("渐变填充-方向") || Define1.Equals("形状填充"))
                                {
                                    temp += "方向：" + shape.Fill.GradientAngle + "|";
                                }

                            }
                            else if (shape.Fill.Type == MsoFillType.msoFillSolid)
                            {
                                temp = string.Format("形状填充 - 纯色:{0}|", shape.Fill.ForeColor.RGB.ToString());
                                if (Define1.Contains("形状填充-透明度") || Define1.Equals("形状填充"))
                                {
                                    temp += string.Format("透明度:{0}|", shape.Fill.Transparency.ToString());
                                }
                            }
                            retStr += temp;
                        }
                        // A hidden line gives "无线条|". Otherwise each "形状边框…" keyword adds one
                        // field under the "形状边框：" prefix.
                        if (Define1.Contains("形状轮廓"))
                        {
                            string temp = "";
                            if (shape.Line.Visible == MsoTriState.msoFalse)
                            {
                                temp += "无线条|";
                            }
                            else
                            {
                                if (Define1.ToUpper().Contains("形状边框类型"))
                                {
                                    temp += string.Format("类型:{0}|", shape.Line.Style.ToString());
                                }
                                if (Define1.ToUpper().Contains("形状边框短划线类型"))
                                {
                                    temp += string.Format("短划线类型:{0}|", shape.Line.DashStyle.ToString());
                                }
                                if (Define1.ToUpper().Contains("形状边框宽度"))
                                {
                                    temp += string.Format("宽度:{0}|", shape.Line.Weight.ToString());
                                }
                                if (Define1.ToUpper().Contains("形状边框透明度"))
                                {
                                    temp += string.Format("透明度:{0}|", shape.Line.Transparency.ToString());
                                }
                                if (Define1.ToUpper().Contains("形状边框颜色"))
                                {
                                    temp += string.Format("颜色:{0}|", shape.Line.ForeColor.RGB.ToString());
                                }
                            }
                            retStr += string.Format("形状边框：{0}", temp);
                        }
                        if (Define1.Contains("形状效果"))
                        {
                            if (Define1.Contains("棱台"))
                            {
                                if (Define1.Contains("顶部棱台"))
                                {
                                    if (Define1.Contains("类型"))
                                    {
                                        retStr += string.Format("顶部棱台类型:{0}|", shape.ThreeD.BevelTopType.ToString());
                                    }
                                    if (Define1.Contains("宽度"))
                                    {
                                        retStr += string.Format("顶部棱台宽度:{0}|", shape.ThreeD.BevelTopInset.ToString());
                                    }
                                    if (Define1.Contains("高度"))
                                    {
                                        retStr += string.Format("顶部棱台高度:{0}|", shape.ThreeD.BevelTopDepth.ToString());
                                    }
                                }
                                // The bevel sub-fields depend on "类型", "宽度" and "高度" anywhere in
                                // Define1, as in the text-effect block, so top and bottom bevels
                                // share the same selection.
                                if (Define1.ToUpper().Contains("底部棱台"))
                                {
                                    if (Define1.Contains("类型"))
                                    {
                                        retStr += string.Format("底部棱台类型:{0}|", shape.ThreeD.BevelBottomType.ToString());
                                    }
                                    if (Define1.Contains("宽度"))
                                    {
                                        retStr += string.Format("底部棱台宽度:{0}|", shape.ThreeD.BevelBottomInset.ToString());
                                    }
                                    if (Define1.Contains("高度"))
                                    {
                                        retStr += string.Format("底部棱台高度:{0}|", shape.ThreeD.BevelBottomDepth.ToString());
                                    }
                                }
                                if (Define1.Contains("深度"))
                                {
                                    if (Define1.Contains("棱台深度"))
                                    {
                                        retStr += string.Format("深度:{0}|", shape.ThreeD.Depth.ToString());
                                    }
                                }
                                if (Define1.Contains("曲面图"))
                                {
                                    if (Define1.Contains("曲面图大小"))
                                    {
                                        retStr += string.Format("曲面图大小:{0}|", shape.ThreeD.ContourWidth.ToString());
                                    }
                                    if (Define1.Contains("曲面图颜色"))
                                    {
                                        retStr += string.Format("曲面图颜色:{0}|", shape.ThreeD.ContourColor.RGB.ToString());
                                    }
                                }
                                if (Define1.Contains("材料"))
                                {
                                    retStr += string.Format("材料:{0}|", shape.ThreeD.PresetMaterial.ToString());
                                }
                            }
                            //映像
                            if (Define1.Contains("映像"))
                            {
                                // The reflection fields are all appended once "映像" is present, and
                                // "预设" adds the type first.
                                if (Define1.Contains("预设"))
                                {
                                    retStr += string.Format("预设:{0}|", shape.Reflection.Type.ToString());
                                }
                                retStr += string.Format("透明度:{0}|", shape.Reflection.Transparency.ToString("0.00"));
                                retStr += string.Format("大小:{0}|", shape.Reflection.Size.ToString("0.00"));
                                retStr += string.Format("模糊:{0}|", shape.Reflection.Blur.ToString("0.00"));
                                retStr += string.Format("距离:{0}|", shape.Reflection.Offset.ToString("0.00"));
                            }
                            if (Define1.ToUpper().Contains("形状柔化边缘"))
                            {
                                retStr += string.Format("柔化边缘:{0}|", shape.SoftEdge.Radius.ToString("0.00"));
                            }
                        }
                    }

                    // Only the outer '|' are removed; empty when nothing was selected.
                    return retStr.Trim('|');
                }


                #region 查找指定段落的特性

                // fc counts backward Find hits, and fs is the hit number that lands on the
                // Count-th occurrence from the start.
                int fc = 0;
                // Counting from the end, the Count-th occurrence from the start is hit number
                // realCount - Count + 1. For example, 5 occurrences with Count 2 give fs 4:
                // backward hits land on occurrences 5, 4, 3 and then 2.
                int fs = realCount - Count + 1;

                // The loop runs until hit fs is reached or a Find fails. A hit whose branch sets
                // only errMsg also ends the loop, because fc then equals fs.
                do
                {
                    fc++;

                    // A successful Execute moves range onto the matched text, so the property
                    // reads below apply to just that occurrence.
                    IsExists = range.Find.Execute(find, ref Nothing, ref Nothing, ref Nothing, ref Nothing,
                        ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing, ref Nothing,
                        ref Nothing, ref Nothing, ref Nothing, ref Nothing);

                    if (IsExists)  //查找到文字
                    {
                        // Only the target hit reads a property. For earlier hits the else branch
                        // shrinks the range so the next backward search looks before the current
                        // match.
                        if (fc == fs)
                        {
                            if (wpf == WordTextFrameFindEnum.Points)
                            {
                                return range.Font.Size.ToString();
                            }
                            if (wpf == WordTextFrameFindEnum.Font)
                            {
                                return range.Font.Name;
                            }

                            if (wpf == WordTextFrameFindEnum.ColorIndex)
                            {
                                return range.Font.ColorIndex.ToString();
                            }
                            // Word reports a bold or italic value of True as -1, so multiplying by
                            // -1 gives 1 for set and 0 for not set.
                            if (wpf == WordTextFrameFindEnum.Bold)
                            {
                                return ((int)range.Font.Bold * -1).ToString();
                            }
                            if (wpf == WordTextFrameFindEnum.Italic)
                            {
                                return ((int)range.Font.Italic * -1).ToString();
                            }
                            if (wpf == WordTextFrameFindEnum.Underline)
                            {
                                return range.Font.Underline.ToString();
                            }
                            if (wpf == WordTextFrameFindEnum.TextOrientation)
                            {
                                return range.Orientation.ToString();
                            }
                            if (wpf == WordTextFrameFindEnum.ShapeFillForeColor)
                            {
                                return shape.Fill.ForeColor.RGB.ToString();
                            }
                            if (wpf == WordTextFrameFindEnum.AutoShapeType)
                            {
                                return shape.AutoShapeType.ToString();
                            }

                            if (wpf == WordTextFrameFindEnum.SectionNumber)
                            {
                                return range.get_Information(WdInformation.wdActiveEndSectionNumber).ToString();
                            }
                            // Without a list template, errMsg is set and no value is returned. The
                            // remaining checks do not match, the loop ends, and the empty result
                            // plus error stops the shape scan.
                            if (wpf == WordTextFrameFindEnum.ParaNumberStyle)
                            {
                                if (range.ListFormat.ListTemplate != null)
                                {
                                    return range.ListFormat.ListTemplate.ListLevels[1].NumberStyle.ToString();
                                }
                                else
                                {
                                    errMsg = "没有设置自动编号";
                                }
                            }
                            if (wpf == WordTextFrameFindEnum.FontColor)
                            {
                                return range.Font.TextColor.RGB.ToString();
                            }
                            // When the spacing is not given in line units (the value is 0), the
                            // point spacing is converted by taking 12 points as one line. For
                            // example, a SpaceBefore of 18 gives 1.5.
                            if (wpf == WordTextFrameFindEnum.LineUnitBefore)
                            {
                                float f = range.Paragraphs.LineUnitBefore;
                                string s = f.ToString();
                                if (IsEqualFloat(f, 0))
                                {
                                    s = Math.Round(range.Paragraphs.SpaceBefore / 12, 1).ToString();
                                }
                                return s;
                            }
                            if (wpf == WordTextFrameFindEnum.LineUnitAfter)
                            {
                                float f = range.Paragraphs.LineUnitAfter;
                                string s = f.ToString();
                                if (IsEqualFloat(f, 0))
                                {
                                    s = Math.Round(range.Paragraphs.SpaceAfter / 12, 1).ToString();
                                }
                                return s;
                            }
                            // A null style sets errMsg and falls through in the same way as a
                            // missing list template, giving an empty result.
                            if (wpf == WordTextFrameFindEnum.ParaStyle)
                            {
                                Style s = range.Paragraphs.get_Style();
                                if (s != null)
                                {
                                    return s.NameLocal;
                                }
                                else
                                {
                                    errMsg = "在指定的段落中没有找到样式。";
                                }
                            }
                            if (wpf == WordTextFrameFindEnum.CharacterFirstIndent)
                            {
                                return range.Paragraphs.CharacterUnitFirstLineIndent.ToString();
                            }

                            if (wpf == WordTextFrameFindEnum.Alignment)
                            {
                                return range.Paragraphs.Alignment.ToString();
                            }

                            // This returns the page-relative horizontal position of the found
                            // text, converted from points to centimeters, without formatting the
                            // number.
                            if (wpf == WordTextFrameFindEnum.HorizontalPositionRelativeToPage)
                            {
                                //级别为页时：形状的左上角相当于页之左边的距离
                                //级别为margin时：形状的左上角相当于页边缘左边界的距离
                                return (range.get_Information(WdInformation.wdHorizontalPositionRelativeToPage) * 0.03527).ToString();
                            }
                            // Checks whether the found text sits centered between the page
                            // margins. If RelativeObj names "页面" or "页边距" and the shape's
                            // horizontal reference differs, an explanatory message is returned as
                            // the answer text instead of an error.
                            if (wpf == WordTextFrameFindEnum.TextPositionRelativeToPage)
                            {
                                switch (RelativeObj)
                                {
                                    case "页面":
                                        if (!shape.RelativeHorizontalPosition.Equals(WdRelativeHorizontalPosition.wdRelativeHorizontalPositionPage))
                                            return "文本框的相对对齐对象未设置为页面";
                                        break;
                                    case "页边距":
                                        if (!shape.RelativeHorizontalPosition.Equals(WdRelativeHorizontalPosition.wdRelativeHorizontalPositionMargin))
                                            return "文本框的相对对齐对象未设置为页边距";
                                        break;
                                    default:
                                        break;
                                }
                                
                                
                                // All values are in centimeters, and page width and margins come
                                // from the doc field set in GetKsAnswer.
                                double pwidth = doc.PageSetup.PageWidth * 0.03527;
                                double lmargin = doc.PageSetup.LeftMargin * 0.03527;
                                double rmargin = doc.PageSetup.RightMargin * 0.03527;
                                double shapeW = shape.Width * 0.03527;
                                double shapeL = shape.Left * 0.03527;
                                double dis = (double)Convert.ToDouble(range.get_Information(WdInformation.wdHorizontalPositionRelativeToPage)) * 0.03527;
                                // delta compares the centered offset from the left margin with the
                                // text's actual offset. For example, page 21, margins 3.17 each
                                // and shape width 10 give a centered offset of 2.33; a position of
                                // 5.5 gives an actual offset of 2.33, so delta is 0.
                                double delta = (pwidth - (lmargin + rmargin + shapeW)) / 2 - (dis - lmargin);
                                // Within one centimeter of the centered position counts as
                                // centered.
                                if (Math.Abs(delta) < 1) { return "true"; } else { return "false"; }
                                
                                
                            }
                            if (wpf == WordTextFrameFindEnum.WrapFormat)
                            {
                                return shape.WrapFormat.Type.ToString();
                            }
                            if (wpf == WordTextFrameFindEnum.LockAnchor)
                            {
                                return shape.LockAnchor.ToString();
                            }

                        }
                        else
                        {
                            // The range is reset from the original start up to the current match
                            // start. The next backward Find then sees only text before this
                            // occurrence, so each occurrence is counted once.
                            range.SetRange(startIndex, range.Start);
                        }
                    }
                    else //没有查找到
                    {
                        // A failed Find before hit fs means Word found fewer matches than the
                        // regex count, which ends the loop with this error.
                        errMsg = "未找到要查找的文字'" + find + "'";
                        break;
                    }

                } while (fc < fs);
                #endregion

            }
            // Reached when the shape has no text frame, or the loop ended without a matching
            // branch returning a value; any errMsg set along the way is still passed back.
            return string.Empty;

        }
    }

}
