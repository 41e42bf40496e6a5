/*
 * Reads SmartArt properties from a Word document through COM interop and returns them as a string
 * answer for marking. GetKsAnswer checks that the input is a Word Document and turns
 * OpvbKey.PropKey into a WordSmartArtEnum. It hands the listed members to GetSmartArtPropVal,
 * which finds the SmartArtNum-th SmartArt and either reads one property or calls a helper. The
 * helpers SmartArtAttr, NodeAttr, NodeTextAttr and ShapeCustomAttr build their text from keywords
 * in Define1, a child index in Define2 and a filter in Find, and this code only reads those
 * inherited settings. Failures travel back through err or msg strings into ErrInfo, while values
 * go into KsAnswerTxt.
 */
using System;
using System.Linq;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using Microsoft.Office.Interop.Word;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using Microsoft.Office.Core;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    /// <summary>
    /// word形状Com组件方式
    /// </summary>
    public class WordParseParamOfSmartArtCom : AbstractWordParseParamOfSmartArt
    {
        /// <summary>
        /// Returns a KsAnswerOfString in one of three states: ErrInfo set for an unknown key or a
        /// lookup error, KsAnswerTxt set for a found value, or neither set when the parsed key is
        /// not in the dispatch list. It throws only when the input is not a Document.
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            Document doc = obj as Document;
            if (doc == null)
            {
                throw new IllegalMarkParamException("WordParseParamOfSmartArtCom", "不是要求的MSWord.Document类型");
            }
            WordSmartArtEnum sme = WordSmartArtEnum.NotSupport;
            // Enum.Parse ignores case here, so "smartartlayout" selects SmartArtLayout. Any
            // exception from a missing, empty or unknown key falls back to NotSupport instead of
            // escaping.
            try
            {
                sme = (WordSmartArtEnum)Enum.Parse(typeof(WordSmartArtEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                sme = WordSmartArtEnum.NotSupport;
            }
            KsAnswerOfString ks = new KsAnswerOfString();
            // NotSupport returns at once with only ErrInfo set, so an unknown key never touches
            // the document.
            if (sme == WordSmartArtEnum.NotSupport)
            {
                ks.ErrInfo = "不支持的属性类型！";
                return ks;
            }
            string err = string.Empty;

            // Every member named in this test goes through GetSmartArtPropVal. An error string
            // from it takes priority and leaves KsAnswerTxt unset.
            if (sme == WordSmartArtEnum.IsExistsSmartArt || sme == WordSmartArtEnum.SmartArtLayout || sme == WordSmartArtEnum.SmartArtNodeText ||
                sme == WordSmartArtEnum.SmartArtQuickStyle || sme == WordSmartArtEnum.SmartArtColor || sme == WordSmartArtEnum.SmartArtNodeCount ||
                sme == WordSmartArtEnum.SmartArtSubNodeCount || sme == WordSmartArtEnum.SmartArtNodeFontSize || sme == WordSmartArtEnum.SmartArtNodeFontBold ||
                sme == WordSmartArtEnum.SmartArtSubNodeFontSize || sme == WordSmartArtEnum.SmartArtNodeFindSubTextColor || sme == WordSmartArtEnum.SmartArtSubNodeFontName ||
                sme == WordSmartArtEnum.SmartArtNodeFontName || sme == WordSmartArtEnum.SmartArtCustomAttr || sme == WordSmartArtEnum.SmartArtNodeCustomAttr ||
                sme == WordSmartArtEnum.SmartArtNodeTextCustomAttr || sme == WordSmartArtEnum.SmartArtShapeCustomAttr || sme == WordSmartArtEnum.WrapFormat)
            {
                // err is written only on failure paths, so an empty return with an empty err still
                // counts as a value.
                string r = GetSmartArtPropVal(doc, sme, out err);
                if (!string.IsNullOrEmpty(err))
                {
                    ks.ErrInfo = err;
                }
                else
                {
                    ks.KsAnswerTxt = r;
                }
                return ks;
            }
            // Reached only for a parsed member that is not in the list above, and the answer then
            // carries neither text nor an error.
            return ks;
        }

        /// <summary>
        /// 读取第SmartArtNum个SmartArt（先数内嵌图形，再数浮动图形）的属性；节点为第SmartArtNodeNum个顶层节点
        /// </summary>
        private string GetSmartArtPropVal(Document doc, WordSmartArtEnum sme, out string err)
        {
            err = string.Empty;
            dynamic shape = null;
            // n counts SmartArts as they are seen, starting at 1, going through inline shapes
            // first and then floating shapes. Because shape == null is tested first, n stops
            // rising once the target is found. For example, SmartArtNum = 3 with two inline
            // SmartArts and one floating one selects the floating one, with n reaching 3 in the
            // second loop.
            int n = 0;
            foreach (dynamic s in doc.InlineShapes)
            {
                if (shape == null && s.HasSmartArt == (int)MsoTriState.msoTrue && ++n == SmartArtNum) shape = s;
            }
            foreach (dynamic s in doc.Shapes)
            {
                if (shape == null && s.HasSmartArt == (int)MsoTriState.msoTrue && ++n == SmartArtNum) shape = s;
            }
            // IsExistsSmartArt is answered before the null check, so a missing SmartArt gives
            // "false" rather than an error. bool.ToString gives "True" or "False", which is
            // lowered here to "true" or "false".
            if (sme == WordSmartArtEnum.IsExistsSmartArt) return (shape != null).ToString().ToLower();
            if (shape == null)
            {
                err = string.Format("第{0}个SmartArt不存在！", SmartArtNum);
                return string.Empty;
            }
            // The properties of the whole diagram or its outer shape are answered below without
            // looking at SmartArtNodeNum. Everything after the node check needs a valid top-level
            // node.
            dynamic sa = shape.SmartArt;
            if (sme == WordSmartArtEnum.SmartArtLayout) return sa.Layout.Name;
            if (sme == WordSmartArtEnum.SmartArtQuickStyle) return sa.QuickStyle.Name;
            if (sme == WordSmartArtEnum.SmartArtColor) return sa.Color.Name;
            if (sme == WordSmartArtEnum.SmartArtNodeCount) return sa.Nodes.Count.ToString();
            if (sme == WordSmartArtEnum.SmartArtCustomAttr) return SmartArtAttr(shape);
            if (sme == WordSmartArtEnum.SmartArtNodeCustomAttr) return NodeAttr(sa, ref err);
            if (sme == WordSmartArtEnum.SmartArtNodeTextCustomAttr) return NodeTextAttr(sa, ref err);
            if (sme == WordSmartArtEnum.SmartArtShapeCustomAttr) return ShapeCustomAttr(shape);
            // The wrap type comes back from COM as a number and is cast to WdWrapType, so the
            // answer is the enum member name.
            if (sme == WordSmartArtEnum.WrapFormat) return ((WdWrapType)shape.WrapFormat.Type).ToString();
            // Nodes is a 1-based COM collection, so SmartArtNodeNum may go up to Nodes.Count. A
            // larger value gives an error and empty text.
            if (sa.Nodes.Count < SmartArtNodeNum)
            {
                err = "要找的节点不存在！";
                return string.Empty;
            }
            // Sub-node properties below look only at the direct children of this top-level node.
            dynamic node = sa.Nodes[SmartArtNodeNum];
            if (sme == WordSmartArtEnum.SmartArtSubNodeCount) return node.Nodes.Count.ToString();
            // The font is read before the text case is tested, so SmartArtNodeText also touches
            // the node's font object.
            dynamic font = node.TextFrame2.TextRange.Font;
            if (sme == WordSmartArtEnum.SmartArtNodeText) return node.TextFrame2.TextRange.Text;
            if (sme == WordSmartArtEnum.SmartArtNodeFontSize) return font.Size.ToString();
            // Unlike IsExistsSmartArt, this result is not lowered and reads "True" or "False".
            if (sme == WordSmartArtEnum.SmartArtNodeFontBold) return (font.Bold == (int)MsoTriState.msoTrue).ToString();
            if (sme == WordSmartArtEnum.SmartArtNodeFontName) return font.NameFarEast;
            // 子节点：含有Find文字的第一个子节点，Find为空时为第一个子节点
            foreach (dynamic sub in node.Nodes)
            {
                dynamic range = sub.TextFrame2.TextRange;
                if (string.IsNullOrEmpty(Find) || range.Text.Contains(Find))
                {
                    if (sme == WordSmartArtEnum.SmartArtSubNodeFontSize) return range.Font.Size.ToString();
                    if (sme == WordSmartArtEnum.SmartArtSubNodeFontName) return range.Font.NameFarEast;
                    return range.Font.Fill.ForeColor.RGB.ToString();
                }
            }
            // Also reached when the node has no children at all, and the message then shows Find
            // as it is, possibly empty.
            err = string.Format("第{0}个节点下没有子节点'{1}'", SmartArtNodeNum, Find);
            return string.Empty;
        }

        /// <summary>
        /// smartArt属性
        /// </summary>
        private string SmartArtAttr(dynamic shape)
        {
            // Each of 宽 and 高 found in Define1 adds the shape size times 0.03527, formatted with
            // geShi and followed by '#'. For example, Width 100 and Height 50 with the default
            // "0.00" give 3.527 → "3.53" and 1.7635 → "1.76", so the result is "3.53#1.76", or
            // just "1.76" when only 高 is asked for.
            string result = "";
            string geShi = "0.00";
            if (Define1.Contains("尺寸格式："))
            {
                // The format is the text after the marker up to the first "####", so
                // "宽高尺寸格式：0.0####" gives geShi "0.0". If only "####" or nothing follows the
                // marker, Split returns no entries and indexing the first one throws.
                string temp = Define1.Substring(Define1.IndexOf("尺寸格式：") + "尺寸格式：".Length);
                geShi = temp.Split(new string[] { "####" }, StringSplitOptions.RemoveEmptyEntries)[0];
            }
            if (Define1.Contains("宽"))
            {
                result += ((string)((dynamic)shape.Width * 0.03527).ToString(geShi)) + "#";
            }
            if (Define1.Contains("高"))
            {
                result += ((string)((dynamic)shape.Height * 0.03527).ToString(geShi)) + "#";
            }
            // Trimming '#' removes the separator left after the last value. With neither 宽 nor 高
            // in Define1, the result is empty.
            return result.Trim(new char[] { '#' });
        }

        /// <summary>
        /// Builds a '|'-joined description of one node's shape, with each section switched on by a
        /// keyword in Define1. The sections run in a fixed order (size, shape type, text,
        /// alignment, shadow, fill, outline, effects), which sets the order of the parts in the
        /// result.
        /// </summary>
        private string NodeAttr(SmartArt sa, ref string msg)
        {
            if (sa.Nodes.Count < SmartArtNodeNum)
            {
                msg = "要找的节点不存在！";
                return string.Empty;
            }
            string msg1 = "";
            SmartArtNode node = null;
            // An empty Define2 selects top-level node SmartArtNodeNum. Otherwise Define2 is a
            // 1-based child index under that node, so SmartArtNodeNum 2 with Define2 "3" selects
            // the third child of the second top-level node. A non-numeric Define2 makes
            // Convert.ToInt32 throw out of this method.
            if (string.IsNullOrWhiteSpace(Define2))
            {
                node = sa.Nodes[SmartArtNodeNum];
            }
            else
            {
                int index = Convert.ToInt32(Define2);
                if (sa.Nodes[SmartArtNodeNum].Nodes.Count >= index)
                {
                    node = sa.Nodes[SmartArtNodeNum].Nodes[index];
                }
                else
                {
                    msg = string.Format("要找的节点{0}-{1}不存在！", SmartArtNodeNum.ToString(), Define2);
                    return string.Empty;
                }
            }
            // node.Shapes is the node's ShapeRange, and every shape-based section below reads from
            // it.
            var shape = node.Shapes;
            //节点形状大小
            if (Define1.Contains("形状大小"))
            {
                string geShi = "0.00";
                if (Define1.Contains("尺寸格式："))
                {
                    string temp = Define1.Substring(Define1.IndexOf("尺寸格式：") + "尺寸格式：".Length);
                    geShi = temp.Substring(0, temp.IndexOf(')'));
                }
                // Any exception in the size section is swallowed. Parts already appended to msg1
                // stay, the rest of the size output is dropped, and the later sections still run.
                try
                {
                    System.Threading.Thread.Sleep(500);
                    if (Define1.Contains("Width"))
                    {
                        // The width value comes from MsOfficeConvert.PToCm. Without Width介于 it is
                        // written as it is after 宽:.
                        double width = MsOfficeConvert.PToCm(shape.Width);
                        if (Define1.Contains("Width介于"))
                        {
                            // The range is the text after "Width介于" up to the next '|', split on
                            // '-'. For example, "Width介于1.5-3.2|" with a width value of 2.0
                            // appends "宽介于1.5-3.2：True|", and both bounds are inclusive. Because
                            // '-' is the separator, a negative bound cannot be written.
                            string tmp = Define1.Substring(Define1.IndexOf("Width介于") + "Width介于".Length);
                            int yu = tmp.IndexOf('|');
                            if (yu != -1)
                            {
                                tmp = tmp.Substring(0, yu);
                            }
                            double min = Convert.ToDouble(tmp.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries)[0]);
                            double max = Convert.ToDouble(tmp.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries)[1]);
                            msg1 += string.Format("宽介于{0}-{1}：{2}|", min, max, width >= min && width <= max);
                        }
                        else
                        {
                            msg1 += string.Format("宽:{0}|", MsOfficeConvert.PToCm(shape.Width).ToString());
                        }

                    }
                    if (Define1.Contains("Height"))
                    {
                        double height = MsOfficeConvert.PToCm(shape.Height);
                        if (Define1.Contains("Height介于"))
                        {
                            // Height uses the same parsing as width, keyed by "Height介于", and
                            // appends 高 entries.
                            string tmp = Define1.Substring(Define1.IndexOf("Height介于") + "Height介于".Length);
                            int yu = tmp.IndexOf('|');
                            if (yu != -1)
                            {
                                tmp = tmp.Substring(0, yu);
                            }
                            double min = Convert.ToDouble(tmp.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries)[0]);
                            double max = Convert.ToDouble(tmp.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries)[1]);
                            msg1 += string.Format("高介于{0}-{1}：{2}|", min, max, height >= min && height <= max);
                        }
                        else
                        {
                            msg1 += string.Format("高:{0}|", MsOfficeConvert.PToCm(shape.Height).ToString());
                        }
                    }
                }
                catch
                {
                }
            }
            //节点形状
            if (Define1.Contains("节点形状"))
            {
                // The shape type is written as the enum name returned by ToString.
                msg1 += string.Format("形状:{0}|", node.Shapes.AutoShapeType.ToString());
            }
            //节点文本
            if (Define1.Contains("节点文本"))
            {
                msg1 += string.Format("文本:{0}|", node.TextFrame2.TextRange.Text);
            }
            //节点文本对齐方式
            if (Define1.Contains("段落对齐方式"))
            {
                msg1 += string.Format("段落对齐方式:{0}|", node.TextFrame2.TextRange.ParagraphFormat.Alignment.ToString());
            }
            //形状阴影
            if (Define1.Contains("阴影"))
            {
                string yy = "";
                if (Define1.Contains("阴影样式"))
                {
                    // 阴影样式 writes the shadow style and shadow type separated by a space.
                    yy += "阴影-预设样式：" + shape.Shadow.Style + " " + shape.Shadow.Type.ToString() + "|";
                }
                // ToUpper changes only Latin letters, so "阴影-x" also matches "阴影-X", while the
                // Chinese keywords must match as written.
                if (Define1.ToUpper().Contains("阴影-X"))
                {
                    yy += "阴影-X：" + shape.Shadow.OffsetX + "|";
                }
                if (Define1.ToUpper().Contains("阴影-Y"))
                {
                    yy += "阴影-Y：" + shape.Shadow.OffsetY + "|";
                }
                if (Define1.Contains("阴影-模糊"))
                {
                    yy += "阴影-模糊：" + shape.Shadow.Blur + "|";
                }
                if (Define1.Contains("阴影-透明度"))
                {
                    yy += "阴影-透明度：" + shape.Shadow.Transparency + "|";
                }
                msg1 += yy;
            }
            //形状填充
            if (Define1.Contains("形状填充"))
            {
                string xx = "";
                // A mixed fill is reported as 无. Any fill type other than mixed, gradient or solid
                // leaves xx empty and adds nothing.
                if (shape.Fill.Type == MsoFillType.msoFillMixed)
                {
                    xx = "形状填充 - 无";
                }
                else if (shape.Fill.Type == MsoFillType.msoFillGradient)
                {
                    xx = "形状填充 - 渐变|";
                    // Each gradient detail needs its own keyword, except that a Define1 equal to
                    // exactly "形状填充" turns them all on. Any extra text next to it disables that
                    // shortcut.
                    if (Define1.Contains("渐变填充-预设颜色") || Define1.Equals("形状填充"))
                    {
                        xx += string.Format("渐变填充-预设颜色(ForeColor:{0}|BackColor:{1})|", shape.Fill.ForeColor.RGB.ToString(), shape.Fill.BackColor.RGB.ToString());
                    }
                    if (Define1.ToUpper().Contains("渐变填充-类型") || Define1.Equals("形状填充"))
                    {
                        xx += "类型：" + shape.Fill.Type + "|";
                    }
                    if (Define1.ToUpper().Contains("渐变填充-样式") || Define1.Equals("形状填充"))
                    {
                        xx += "Style：" + shape.Fill.GradientStyle.ToString() + "|";
                    }
                    if (Define1.ToUpper().Contains("渐变填充-方向") || Define1.Equals("形状填充"))
                    {
                        xx += "方向：" + shape.Fill.GradientAngle + "|";
                    }
                }
                else if (shape.Fill.Type == MsoFillType.msoFillSolid)
                {
                    xx = string.Format("形状填充 - 纯色:{0}|", shape.Fill.ForeColor.RGB.ToString());
                    if (Define1.Contains("形状填充-透明度") || Define1.Equals("形状填充"))
                    {
                        xx += string.Format("透明度:{0}|", shape.Fill.Transparency.ToString());
                    }
                }
                msg1 += xx;
            }
            //形状轮廓
            if (Define1.Contains("形状轮廓"))
            {
                string line = "";
                // A hidden outline gives "无线条|" and skips the detail keywords. The 形状边框： label is
                // appended even when no detail keyword matched.
                if (shape.Line.Visible == MsoTriState.msoFalse)
                {
                    line += "无线条|";
                }
                else
                {
                    if (Define1.ToUpper().Contains("形状边框类型"))
                    {
                        line += string.Format("类型:{0}|", shape.Line.Style.ToString());
                    }
                    if (Define1.ToUpper().Contains("形状边框短划线类型"))
                    {
                        line += string.Format("短划线类型:{0}|", shape.Line.DashStyle.ToString());
                    }
                    if (Define1.ToUpper().Contains("形状边框宽度"))
                    {
                        line += string.Format("宽度:{0}|", shape.Line.Weight.ToString());
                    }
                    if (Define1.ToUpper().Contains("形状边框透明度"))
                    {
                        line += string.Format("透明度:{0}|", shape.Line.Transparency.ToString());
                    }
                    if (Define1.ToUpper().Contains("形状边框颜色"))
                    {
                        line += string.Format("颜色:{0}|", shape.Line.ForeColor.RGB.ToString());
                    }
                }
                msg1 += string.Format("形状边框：{0}", line);
            }
            //形状效果
            if (Define1.Contains("形状效果"))
            {
                // Every effect entry needs 棱台 somewhere in Define1, including depth, contour and
                // material, because all of them are nested under this test.
                if (Define1.ToUpper().Contains("棱台"))
                {
                    if (Define1.ToUpper().Contains("顶部棱台"))
                    {
                        // 类型, 宽度 and 高度 are matched anywhere in Define1. When both 顶部棱台 and 底部棱台
                        // are named, one 类型 therefore asks for both bevel types.
                        if (Define1.ToUpper().Contains("类型"))
                        {
                            msg1 += string.Format("顶部棱台类型:{0}|", shape.ThreeD.BevelTopType.ToString());
                        }
                        if (Define1.ToUpper().Contains("宽度"))
                        {
                            msg1 += string.Format("顶部棱台宽度:{0}|", shape.ThreeD.BevelTopInset.ToString());
                        }
                        if (Define1.ToUpper().Contains("高度"))
                        {
                            msg1 += string.Format("顶部棱台高度:{0}|", shape.ThreeD.BevelTopDepth.ToString());
                        }
                    }
                    if (Define1.ToUpper().Contains("底部棱台"))
                    {
                        if (Define1.ToUpper().Contains("类型"))
                        {
                            msg1 += string.Format("底部棱台类型:{0}|", shape.ThreeD.BevelBottomType.ToString());
                        }
                        if (Define1.ToUpper().Contains("宽度"))
                        {
                            msg1 += string.Format("底部棱台宽度:{0}|", shape.ThreeD.BevelBottomInset.ToString());
                        }
                        if (Define1.ToUpper().Contains("高度"))
                        {
                            msg1 += string.Format("底部棱台高度:{0}|", shape.ThreeD.BevelBottomDepth.ToString());
                        }
                    }
                    if (Define1.ToUpper().Contains("深度"))
                    {
                        if (Define1.ToUpper().Contains("棱台深度"))
                        {
                            msg1 += string.Format("深度:{0}|", shape.ThreeD.Depth.ToString());
                        }
                    }
                    if (Define1.ToUpper().Contains("曲面图"))
                    {
                        if (Define1.ToUpper().Contains("曲面图大小"))
                        {
                            msg1 += string.Format("曲面图大小:{0}|", shape.ThreeD.ContourWidth.ToString());
                        }
                        if (Define1.ToUpper().Contains("曲面图颜色"))
                        {
                            msg1 += string.Format("曲面图颜色:{0}|", shape.ThreeD.ContourColor.RGB.ToString());
                        }
                    }
                    if (Define1.ToUpper().Contains("材料"))
                    {
                        msg1 += string.Format("材料:{0}|", shape.ThreeD.PresetMaterial.ToString());
                    }

                }
            }
            // Trim drops only the leading and trailing '|'. Inner separators remain, including the
            // one inside the gradient colour entry.
            return msg1.Trim(new char[] { '|' });
        }

        /// <summary>
        /// Walks the SmartArt's group items. With Find blank every item is described, otherwise
        /// only items whose MsoShapeType name appears in Find. For example, Find "msoAutoShape类型"
        /// keeps auto shapes and, because 类型 is present, prefixes each one with "msoAutoShape|".
        /// Each non-blank item description is followed by ';', and the final ';' is kept.
        /// </summary>
        private string ShapeCustomAttr(dynamic shape)
        {
            string r = "";
            foreach (var gsp in shape.GroupItems)
            {
                Microsoft.Office.Core.MsoShapeType tp = (Microsoft.Office.Core.MsoShapeType)gsp.Type;
                //Find查找的类型
                if (string.IsNullOrWhiteSpace(Find) || Find.Contains(tp.ToString()))
                {
                    if (!string.IsNullOrEmpty(Find) && Find.Contains("类型"))
                    {
                        r += tp.ToString() + "|";
                    }
                    string tpr = ShapeAttr(gsp);
                    if (!string.IsNullOrWhiteSpace(tpr))
                    {
                        r += tpr + ";";
                    }
                }
            }
            return r;
        }

        /// <summary>
        /// Only the 形状轮廓 section exists here. msg is assigned once, after the whole outline text is
        /// built, so an exception anywhere inside the try returns an empty string.
        /// </summary>
        private string ShapeAttr(dynamic shape)
        {
            //防止属性获取时异常影响后续操作
            string msg = "";
            try
            {
                //形状轮廓
                if (Define1.Contains("形状轮廓"))
                {
                    string line = "";
                    // Line.Visible is dynamic here, so it is compared with the int value of
                    // msoFalse. The style values are cast to their enums so the output shows
                    // member names.
                    if (shape.Line.Visible == (int)MsoTriState.msoFalse)
                    {
                        line += "无线条|";
                    }
                    else
                    {
                        if (Define1.ToUpper().Contains("形状边框类型"))
                        {
                            MsoLineStyle lineStyle = (MsoLineStyle)shape.Line.Style;
                            line += string.Format("类型:{0}|", lineStyle.ToString());
                        }
                        if (Define1.ToUpper().Contains("形状边框短划线类型"))
                        {
                            MsoLineDashStyle lineStyle = (MsoLineDashStyle)shape.Line.DashStyle;
                            line += string.Format("短划线类型:{0}|", lineStyle.ToString());
                        }
                        if (Define1.ToUpper().Contains("形状边框宽度"))
                        {
                            line += string.Format("宽度:{0}|", shape.Line.Weight.ToString());
                        }
                        if (Define1.ToUpper().Contains("形状边框透明度"))
                        {
                            line += string.Format("透明度:{0}|", shape.Line.Transparency.ToString());
                        }
                        if (Define1.ToUpper().Contains("形状边框颜色"))
                        {
                            line += string.Format("颜色:{0}|", shape.Line.ForeColor.RGB.ToString());
                        }
                        //箭头
                        if (Define1.Contains("箭头"))
                        {
                            if (Define1.Contains("箭头前端类型"))
                            {
                                MsoArrowheadStyle style = (MsoArrowheadStyle)shape.Line.BeginArrowheadStyle;
                                line += string.Format("箭头前端类型:{0}|", style.ToString());
                            }
                            if (Define1.Contains("箭头前端大小"))
                            {
                                line += string.Format("箭头前端（长*宽）:{0}*{1}|", shape.Line.BeginArrowheadLength.ToString(), shape.Line.BeginArrowheadWidth.ToString());
                            }
                            if (Define1.Contains("箭头末端类型"))
                            {
                                MsoArrowheadStyle style = (MsoArrowheadStyle)shape.Line.EndArrowheadStyle;
                                line += string.Format("箭头末端类型:{0}|", style.ToString());
                            }
                            if (Define1.Contains("箭头末端大小"))
                            {
                                line += string.Format("箭头末端（长*宽）:{0}*{1}|", shape.Line.EndArrowheadLength.ToString(), shape.Line.EndArrowheadWidth.ToString());
                            }

                        }
                    }
                    msg += string.Format("形状边框：{0}", line);
                }
            }
            catch
            {
            }
            return msg.Trim(new char[] { '|' });
        }

        /// <summary>
        /// Describes the text of one node, chosen the same way as in NodeAttr. Shadow, fill,
        /// outline, reflection and glow are read from TextRange.Font, while bevel, depth, contour
        /// and material are read from TextFrame2.ThreeD.
        /// </summary>
        private string NodeTextAttr(SmartArt sa, ref string msg)
        {
            if (sa.Nodes.Count < SmartArtNodeNum)
            {
                msg = "要找的节点不存在！";
                return string.Empty;
            }
            string msg1 = "";
            SmartArtNode node = null;
            if (string.IsNullOrWhiteSpace(Define2))
            {
                node = sa.Nodes[SmartArtNodeNum];
            }
            else
            {
                int index = Convert.ToInt32(Define2);
                if (sa.Nodes[SmartArtNodeNum].Nodes.Count >= index)
                {
                    node = sa.Nodes[SmartArtNodeNum].Nodes[index];
                }
                else
                {
                    msg = string.Format("要找的节点{0}-{1}不存在！", SmartArtNodeNum.ToString(), Define2);
                    return string.Empty;
                }
            }

            //节点文本
            if (Define1.Contains("节点文本"))
            {
                msg1 += string.Format("文本:{0}|", node.TextFrame2.TextRange.Text);
            }
            //文本
            var shape = node.TextFrame2.TextRange;
            //文本阴影
            if (Define1.Contains("阴影"))
            {
                string yy = "";
                if (Define1.Contains("阴影样式"))
                {
                    yy += "阴影-预设样式：" + shape.Font.Shadow.Style + " " + shape.Font.Shadow.Type.ToString() + "|";
                }
                if (Define1.ToUpper().Contains("阴影-X"))
                {
                    yy += "阴影-X：" + shape.Font.Shadow.OffsetX + "|";
                }
                if (Define1.ToUpper().Contains("阴影-Y"))
                {
                    yy += "阴影-Y：" + shape.Font.Shadow.OffsetY + "|";
                }
                if (Define1.Contains("阴影-模糊"))
                {
                    yy += "阴影-模糊：" + shape.Font.Shadow.Blur + "|";
                }
                if (Define1.Contains("阴影-透明度"))
                {
                    yy += "阴影-透明度：" + shape.Font.Shadow.Transparency + "|";
                }
                msg1 += yy;
            }
            //文本填充
            if (Define1.Contains("文本填充"))
            {
                string xx = "";
                if (shape.Font.Fill.Type == MsoFillType.msoFillMixed)
                {
                    xx = "文本填充 - 无";
                }
                else if (shape.Font.Fill.Type == MsoFillType.msoFillGradient)
                {
                    xx = "文本填充 - 渐变|";
                    if (Define1.Contains("渐变填充-预设颜色") || Define1.Equals("文本填充"))
                    {
                        xx += string.Format("渐变填充-预设颜色(ForeColor:{0}|BackColor:{1})|", shape.Font.Fill.ForeColor.RGB.ToString(), shape.Font.Fill.BackColor.RGB.ToString());
                    }
                    if (Define1.ToUpper().Contains("渐变填充-类型") || Define1.Equals("文本填充"))
                    {
                        xx += "类型：" + shape.Font.Fill.Type + "|";
                    }
                    if (Define1.ToUpper().Contains("渐变填充-样式") || Define1.Equals("文本填充"))
                    {
                        xx += "Style：" + shape.Font.Fill.GradientStyle.ToString() + "|";
                    }
                    if (Define1.ToUpper().Contains("渐变填充-方向") || Define1.Equals("文本填充"))
                    {
                        xx += "方向：" + shape.Font.Fill.GradientAngle + "|";
                    }
                }
                else if (shape.Font.Fill.Type == MsoFillType.msoFillSolid)
                {
                    xx = string.Format("文本填充 - 纯色:{0}|", shape.Font.Fill.ForeColor.RGB.ToString());
                    // As with the shape fill, a Define1 equal to exactly "文本填充" turns on the
                    // transparency and all gradient details.
                    if (Define1.Contains("文本填充-透明度") || Define1.Equals("文本填充"))
                    {
                        xx += string.Format("透明度:{0}|", shape.Font.Fill.Transparency.ToString());
                    }
                }
                msg1 += xx;
            }
            //文本轮廓
            if (Define1.Contains("文本轮廓"))
            {
                string line = "";
                // A hidden text outline writes only "无线条|". The 文本边框： label is always added once
                // this section is asked for.
                if (shape.Font.Line.Visible == MsoTriState.msoFalse)
                {
                    line += "无线条|";
                }
                else
                {

                    if (Define1.ToUpper().Contains("文本边框类型"))
                    {
                        line += string.Format("类型:{0}|", shape.Font.Line.Style.ToString());
                    }
                    if (Define1.ToUpper().Contains("文本边框短划线类型"))
                    {
                        line += string.Format("短划线类型:{0}|", shape.Font.Line.DashStyle.ToString());
                    }
                    if (Define1.ToUpper().Contains("文本边框宽度"))
                    {
                        line += string.Format("宽度:{0}|", shape.Font.Line.Weight.ToString());
                    }
                    if (Define1.ToUpper().Contains("文本边框透明度"))
                    {
                        line += string.Format("透明度:{0}|", shape.Font.Line.Transparency.ToString());
                    }
                    if (Define1.ToUpper().Contains("文本边框颜色"))
                    {
                        line += string.Format("颜色:{0}|", shape.Font.Line.ForeColor.RGB.ToString());
                    }
                }
                msg1 += string.Format("文本边框：{0}", line);
            }
            //文本效果
            if (Define1.Contains("文本效果"))
            {
                var text = node.TextFrame2;
                // The gating is the same as for the shape effects, so depth, contour and material
                // need 棱台 in Define1 as well as their own keyword.
                if (Define1.ToUpper().Contains("棱台"))
                {
                    if (Define1.ToUpper().Contains("顶部棱台"))
                    {
                        if (Define1.ToUpper().Contains("类型"))
                        {
                            msg1 += string.Format("顶部棱台类型:{0}|", text.ThreeD.BevelTopType.ToString());
                        }
                        if (Define1.ToUpper().Contains("宽度"))
                        {
                            msg1 += string.Format("顶部棱台宽度:{0}|", text.ThreeD.BevelTopInset.ToString());
                        }
                        if (Define1.ToUpper().Contains("高度"))
                        {
                            msg1 += string.Format("顶部棱台高度:{0}|", text.ThreeD.BevelTopDepth.ToString());
                        }
                    }
                    if (Define1.ToUpper().Contains("底部棱台"))
                    {
                        if (Define1.ToUpper().Contains("类型"))
                        {
                            msg1 += string.Format("底部棱台类型:{0}|", text.ThreeD.BevelBottomType.ToString());
                        }
                        if (Define1.ToUpper().Contains("宽度"))
                        {
                            msg1 += string.Format("底部棱台宽度:{0}|", text.ThreeD.BevelBottomInset.ToString());
                        }
                        if (Define1.ToUpper().Contains("高度"))
                        {
                            msg1 += string.Format("底部棱台高度:{0}|", text.ThreeD.BevelBottomDepth.ToString());
                        }
                    }
                    if (Define1.ToUpper().Contains("深度"))
                    {
                        if (Define1.ToUpper().Contains("棱台深度"))
                        {
                            msg1 += string.Format("深度:{0}|", text.ThreeD.Depth.ToString());
                        }
                    }
                    if (Define1.ToUpper().Contains("曲面图"))
                    {
                        if (Define1.ToUpper().Contains("曲面图大小"))
                        {
                            msg1 += string.Format("曲面图大小:{0}|", text.ThreeD.ContourWidth.ToString());
                        }
                        if (Define1.ToUpper().Contains("曲面图颜色"))
                        {
                            msg1 += string.Format("曲面图颜色:{0}|", text.ThreeD.ContourColor.RGB.ToString());
                        }
                    }
                    if (Define1.ToUpper().Contains("材料"))
                    {
                        msg1 += string.Format("材料:{0}|", text.ThreeD.PresetMaterial.ToString());
                    }

                }
                //映像
                if (Define1.Contains("映像"))
                {
                    msg1 += "映像";
                    if (Define1.Contains("预设"))
                    {
                        msg1 += string.Format("预设:{0}|", shape.Font.Reflection.Type.ToString());
                    }
                    msg1 += string.Format("透明度:{0}|", shape.Font.Reflection.Transparency.ToString("0.00"));
                    msg1 += string.Format("大小:{0}|", shape.Font.Reflection.Size.ToString("0.00"));
                    msg1 += string.Format("模糊:{0}|", shape.Font.Reflection.Blur.ToString("0.00"));
                    msg1 += string.Format("距离:{0}|", shape.Font.Reflection.Offset.ToString("0.00"));
                }
                //发光
                if (Define1.Contains("发光"))
                {
                    // Glow always writes colour, radius and transparency together.
                    msg1 += "发光:";
                    msg1 += string.Format("颜色:{0}|", shape.Font.Glow.Color.RGB.ToString("0.00"));
                    msg1 += string.Format("大小:{0}|", shape.Font.Glow.Radius.ToString("0.00"));
                    msg1 += string.Format("透明度:{0}|", shape.Font.Glow.Transparency.ToString("0.00"));
                }
            }
            // Only the outer '|' characters are trimmed, and the parts keep the order of the
            // sections above.
            return msg1.Trim(new char[] { '|' });
        }
    }
}
