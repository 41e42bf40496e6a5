/*
 * Reads one property of a shape in a candidate's PowerPoint presentation and returns it as a
 * string answer for a keyword test point. GetKsAnswer checks the COM object and parses
 * OpvbKey.PropKey into a PptShapeEnum. It checks SlideNum and ShapeNum against the slide and shape
 * counts, then dispatches on the enum to one of several ways of locating the shape: by position
 * among type-filtered shapes, by text inside a chosen shape's group items, by text, type or
 * position through FillKsAnswerOfShape, by hyperlink sound effect, or through the two private
 * helpers. Success and failure both come back in a KsAnswerOfString, with KsAnswerTxt holding the
 * value and ErrInfo holding the reason.
 */
using System;
using System.Linq;
using System.Text;
using TALVEVEX.DorsaLin.Log;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using SYNETOR.QB.FileOperationItem.Mark.CommonUtils;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com
{
    public class PptParseParamOfShapeCom : TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam.AbstractPptParseParamOfShape
    {
        /// <summary>
        /// Logger named after the class, used only for Debug traces of slide and shape counts while
        /// locating.
        /// </summary>
        ILogger log = LoggerClient.GetLogger("PptParseParamOfShapeCom");

        /// <summary>
        /// 取得考生作答的关键字测试点答案
        /// </summary>
        /// <param name="obj">指具体类型的解析器工程对象，即不同搬个Office应用系统的Interop类型</param>
        /// <param name="scoringResourcePath">考生答案写入的路径目录</param>
        /// <returns></returns>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            // The cast uses 'as', so a wrong object type becomes null and raises the
            // illegal-parameter exception below instead of an InvalidCastException.
            _Presentation doc = obj as _Presentation;
            if (doc == null)
                throw new SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData.IllegalMarkParamException("PptParseParamOfShapeCom", "不是要求的MSPowerPoint._Presentation类型！");

            PptShapeEnum pptEnum = PptShapeEnum.NotSupport;//不推荐使用的默认值            
            try
            {
                // Parsing ignores case, so "shapeleft" gives ShapeLeft; a null or unknown key
                // throws and is turned into NotSupport by the catch.
                pptEnum = (PptShapeEnum)Enum.Parse(typeof(PptShapeEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                pptEnum = PptShapeEnum.NotSupport;
            }
            // One result object serves every branch below except the two helper calls, which build
            // their own.
            KsAnswerOfString ksResult = new KsAnswerOfString();
            if (pptEnum == PptShapeEnum.NotSupport)
            {
                ksResult.ErrInfo = "不支持的属性类型！";
                return ksResult;
            }
            
            // PowerPoint's Slides collection is indexed from 1, so SlideNum can be compared with
            // the count directly: with 3 slides, SlideNum 4 is rejected and SlideNum 3 is the last
            // slide.
            int slides_count = doc.Slides.Count;
            log.Debug("考生作答指定的第" + SlideNum.ToString() + "个幻灯片,考生作答的幻灯片数量为：'" + slides_count.ToString() + "'");
            //考生作答的幻灯片页数少于指定要找的幻灯片页码数
            if (slides_count < SlideNum)
            {
                ksResult.ErrInfo = "考生幻灯片个数小于指定的参数！";
                return ksResult;
            }

            // SlideNum is used as the 1-based COM index without any offset.
            Slide slide = doc.Slides[SlideNum];
            int shapes_count = slide.Shapes.Count;
            log.Debug("考生作答指定的第" + SlideNum.ToString() + "个幻灯片的图形数量为：'" + shapes_count.ToString() + "'");
            // This check runs for every property group, including those that later locate the
            // shape by text rather than by ShapeNum.
            if (ShapeNum > shapes_count)
            {
                ksResult.ErrInfo = "未在指定的位置找到Shape！";
                log.Debug(ksResult.ErrInfo);
                return ksResult;
            }

            string str = string.Empty;
            // m counts shapes that passed the Define1 type filter so far; n is the ordinal of the
            // wanted match.
            int m = 0;
            int n = 0;
            // First group: the shape is the n-th one among those whose type matches Define1, or
            // among all shapes when Define1 is empty.
            if (pptEnum == PptShapeEnum.ShapeLeft || pptEnum == PptShapeEnum.ShapeTop || pptEnum == PptShapeEnum.ShapeHeight || pptEnum == PptShapeEnum.ShapeWidth 
                || pptEnum==PptShapeEnum.ShapeStyle || pptEnum == PptShapeEnum.AutoShapeType || pptEnum == PptShapeEnum.GrpItemShapeType
                || pptEnum == PptShapeEnum.Line_Weight || pptEnum == PptShapeEnum.Shape_Fill_TextureType || pptEnum == PptShapeEnum.Shape_Fill_PresetTextured
                || pptEnum == PptShapeEnum.Shape_Text || pptEnum == PptShapeEnum.Shape_Text_All)
            {
                // Shapes are walked by 1-based COM index in slide order.
                for (int i = 1; i <= shapes_count; i++)
                {
                    Shape shape = slide.Shapes[i];
                    if (!string.IsNullOrEmpty(Define1))
                    {
                        // Define1 is compared with the enum name of the shape type, ignoring case;
                        // a placeholder also matches when the type it contains has that name.
                        if (Define1.Equals(shape.Type.ToString(), StringComparison.OrdinalIgnoreCase)
                            || (shape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder && Define1.Equals(shape.PlaceholderFormat.ContainedType.ToString(), StringComparison.OrdinalIgnoreCase)))
                        {
                            m++;
                        }
                    }
                    else
                    {
                        m++;//类型不重要
                    }

                    // ShapeNum of -1 or below selects the first match. For example, Define1 empty
                    // and ShapeNum 3 gives the third shape on the slide, while Define1 naming a
                    // picture type with ShapeNum 2 gives the second picture and skips every other
                    // kind of shape.
                    n = ShapeNum;
                    if (ShapeNum <= -1)
                    {
                        n = 1;
                    }
                    // Once the wanted match is reached, every path inside this block returns, so
                    // no later shape is examined.
                    if (m == n)
                    {
                        if (pptEnum == PptShapeEnum.ShapeLeft)
                        {
                            // Position and size in this branch are passed through
                            // MsOfficeConvert.PToCm before formatting, unlike the raw values
                            // returned by GetShapePropValsByShpType.
                            ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(shape.Left).ToString();
                        }
                        else if (pptEnum == PptShapeEnum.ShapeTop)
                        {
                            ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(shape.Top).ToString();
                        }
                        else if (pptEnum == PptShapeEnum.ShapeHeight)
                        {
                            ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(shape.Height).ToString();
                        }
                        else if (pptEnum == PptShapeEnum.ShapeWidth)
                        {
                            ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(shape.Width).ToString();
                        }
                        else if (pptEnum == PptShapeEnum.ShapeStyle)
                        {
                            // The answer is the enum name of the shape's style, not a number.
                            ksResult.KsAnswerTxt = shape.ShapeStyle.ToString();
                        }
                        else if (pptEnum == PptShapeEnum.Shape_Text_All)
                        {
                            StringBuilder sb = new StringBuilder();
                            // For a group, the shape's group items are read, one line per item that
                            // has text. Each line ends with a newline from AppendLine. An ungrouped
                            // shape contributes its own text as a single line.
                            if (shape.Type != MsoShapeType.msoGroup)
                            {
                                if (shape.HasTextFrame == MsoTriState.msoTrue && shape.TextFrame.HasText == MsoTriState.msoTrue)
                                {
                                    sb.AppendLine(shape.TextFrame.TextRange.Text);
                                }
                            }
                            else
                            foreach (Shape item in shape.GroupItems)
                            {
                                if (item.HasTextFrame == MsoTriState.msoTrue && item.TextFrame.HasText == MsoTriState.msoTrue)
                                {
                                    sb.AppendLine(item.TextFrame.TextRange.Text);
                                }
                            }
                            // The text keeps the trailing newline from AppendLine and is an empty
                            // string when nothing had text.
                            ksResult.KsAnswerTxt = sb.ToString();

                        }
                        else if(pptEnum == PptShapeEnum.AutoShapeType || pptEnum== PptShapeEnum.GrpItemShapeType
                            || pptEnum == PptShapeEnum.Line_Weight || pptEnum == PptShapeEnum.Shape_Text 
                            || pptEnum == PptShapeEnum.Shape_Fill_TextureType || pptEnum == PptShapeEnum.Shape_Fill_PresetTextured)
                        {
                            // k counts group items from 1, and Define2 parsed as an integer picks
                            // the item: Define2 "2" selects the second member of the group.
                            int k = 0;
                            foreach (Shape item in shape.GroupItems)
                            {
                                k++;
                                if (k == Convert.ToInt32(Define2))
                                {
                                    if (pptEnum == PptShapeEnum.AutoShapeType)
                                    {
                                        // Properties in this chain are read from the chosen group
                                        // item, not from the outer shape.
                                        ksResult.KsAnswerTxt = item.AutoShapeType.ToString();
                                    }
                                    else if (pptEnum == PptShapeEnum.GrpItemShapeType)
                                    {
                                        ksResult.KsAnswerTxt = item.Type.ToString();
                                    }
                                    else if (pptEnum == PptShapeEnum.Line_Weight)
                                    {
                                        ksResult.KsAnswerTxt = item.Line.Weight.ToString();
                                    }
                                    else if (pptEnum == PptShapeEnum.Shape_Fill_TextureType)
                                    {
                                        ksResult.KsAnswerTxt = item.Fill.TextureType.ToString();
                                    }
                                    else if (pptEnum == PptShapeEnum.Shape_Fill_PresetTextured)
                                    {
                                        ksResult.KsAnswerTxt = item.Fill.PresetTexture.ToString();
                                    }
                                    else if (pptEnum == PptShapeEnum.Shape_Text)
                                    {
                                        // For Shape_Text, an item without text leaves KsAnswerTxt
                                        // unset, but the method still returns with no ErrInfo.
                                        if (item.HasTextFrame == MsoTriState.msoTrue && item.TextFrame.HasText == MsoTriState.msoTrue)
                                        {
                                            ksResult.KsAnswerTxt = item.TextFrame.TextRange.Text;
                                        }
                                    }
                                    // The first item at the Define2 position ends the search.
                                    return ksResult;
                                }
                            }

                            // Reached when Define2 is larger than the number of group items.
                            ksResult.ErrInfo = "未找到指定的子图形";
                        }

                        // Returns whether or not the sub-item was found, so ErrInfo from the line
                        // above is what tells the two cases apart.
                        return ksResult;
                    }
                }

                // Reached when fewer than n shapes pass the type filter.
                ksResult.ErrInfo = "未找到指定的图形";
                return ksResult;

            }//shape属性定位
            else if(pptEnum == PptShapeEnum.ShapeGradientTypeByFind || pptEnum == PptShapeEnum.ShapeFill_BackColorByFind
                 || pptEnum == PptShapeEnum.AutoShapeTypeByFind || pptEnum== PptShapeEnum.Shape_Fill_PresetTexturedByFind
                 || pptEnum == PptShapeEnum.Shape_FillType)
            {
                // Second group: the shape is chosen by the same ordinal rule, then its group items
                // are searched for one whose text contains Find.
                for (int i = 1; i <= shapes_count; i++)
                {
                    Shape shape = slide.Shapes[i];
                    if (!string.IsNullOrEmpty(Define1))
                    {
                        if (Define1.Equals(shape.Type.ToString(), StringComparison.OrdinalIgnoreCase)
                            || (shape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder && Define1.Equals(shape.PlaceholderFormat.ContainedType.ToString(), StringComparison.OrdinalIgnoreCase)))
                        {
                            m++;
                        }
                    }
                    else
                    {
                        m++;//类型不重要
                    }

                    n = ShapeNum;
                    if (ShapeNum <= -1)
                    {
                        n = 1;
                    }
                    // Matching here uses the same m and n counters as the first group, with
                    // ShapeNum -1 or below again meaning the first match.
                    if (m == n)
                    {
                        foreach (Shape item in shape.GroupItems)
                        {
                            if (item.HasTextFrame == MsoTriState.msoTrue && item.TextFrame.HasText == MsoTriState.msoTrue)
                            {
                                string mytext = item.TextFrame.TextRange.Text;
                                // Contains is a case-sensitive ordinal substring test, so Find
                                // "Title" matches "Main Title" but not "main title".
                                if (!string.IsNullOrEmpty(mytext) && mytext.Contains(Find))
                                {
                                    if (pptEnum == PptShapeEnum.ShapeGradientTypeByFind)
                                    {
                                        // The property comes from the group item whose text
                                        // matched, not from the group shape itself.
                                        ksResult.KsAnswerTxt = item.Fill.PresetGradientType.ToString();
                                    }
                                    else if (pptEnum == PptShapeEnum.ShapeFill_BackColorByFind)
                                    {
                                        // RGB is returned as the decimal form of the packed colour
                                        // integer.
                                        ksResult.KsAnswerTxt = item.Fill.BackColor.RGB.ToString();
                                    }
                                    else if (pptEnum == PptShapeEnum.AutoShapeTypeByFind)
                                    {
                                        ksResult.KsAnswerTxt = item.AutoShapeType.ToString();
                                    }
                                    else if (pptEnum == PptShapeEnum.Shape_Fill_PresetTexturedByFind)
                                    {
                                        ksResult.KsAnswerTxt = item.Fill.PresetTexture.ToString();
                                    }
                                    else if (pptEnum == PptShapeEnum.Shape_FillType)
                                    {
                                        ksResult.KsAnswerTxt = item.Fill.Type.ToString();
                                    }

                                    // The first item whose text matches ends the method.
                                    return ksResult;
                                }
                            }
                        }

                        // The loop is not left here; this message stays in the result unless a
                        // later iteration finds a match and returns.
                        ksResult.ErrInfo = "未找到指定的图形";
                    }
                }
            }//shape外部居中属性及其他扩展属性定位
            else if (pptEnum == PptShapeEnum.ShapeHoriCenter || pptEnum == PptShapeEnum.ShapeVertCenter || pptEnum == PptShapeEnum.ShapeStyleByFindTxt
                || pptEnum == PptShapeEnum.ShapeLeftByFindTxt || pptEnum == PptShapeEnum.ShapeTopByFindTxt || pptEnum == PptShapeEnum.ShapeWidthByFindTxt || pptEnum == PptShapeEnum.ShapeHeightByFindTxt
                 || pptEnum == PptShapeEnum.ShapeFillBackColorByFindTxt || pptEnum == PptShapeEnum.ShapeFillType || pptEnum == PptShapeEnum.Shape_Reflection
                || pptEnum == PptShapeEnum.Shape_Rotation || pptEnum == PptShapeEnum.Shape_LineStyle 
                || pptEnum == PptShapeEnum.Shape_DashStyle || pptEnum == PptShapeEnum.Shape_LineForeColor 
                || pptEnum == PptShapeEnum.Shape_LineWeight || pptEnum== PptShapeEnum.Shape_AutoShapeType)
            {
                // Slide size in points, used only by the centring checks in FillKsAnswerOfShape.
                float fWid = doc.PageSetup.SlideWidth;
                float fHet = doc.PageSetup.SlideHeight;

                // j counts every shape, whatever filter applies, so it is the shape's 1-based
                // position on the slide.
                int j = 0;
                foreach (Shape shape in slide.Shapes)
                {
                   j++;//以1为索引
                   
                    // Order of precedence: a non-empty Find picks the first shape whose text
                    // contains it; otherwise Define1 picks the first shape of that type; otherwise
                    // ShapeNum picks the shape by position.
                    if (!string.IsNullOrEmpty(Find))
                    {
                        if (shape.HasTextFrame == MsoTriState.msoTrue && shape.TextFrame.HasText == MsoTriState.msoTrue
                            && shape.TextFrame.TextRange.Text.Contains(Find))
                        {
                            FillKsAnswerOfShape(pptEnum, ksResult, fWid, fHet, shape);
                            return ksResult;
                        }                   
                    }
                    else if (!string.IsNullOrEmpty(Define1))
                    {
                        // With a Define1 filter, ShapeNum is not consulted and the first shape of
                        // the type wins.
                        if (Define1.Equals(shape.Type.ToString(), StringComparison.OrdinalIgnoreCase)
                            || ((shape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder)
                               && Define1.Equals(shape.PlaceholderFormat.ContainedType.ToString(), StringComparison.OrdinalIgnoreCase)))
                        {
                            FillKsAnswerOfShape(pptEnum, ksResult, fWid, fHet, shape);
                            return ksResult;
                        }
                    }
                    else
                    {
                        // With neither Find nor Define1 set, ShapeNum must equal the shape's
                        // position exactly; values of 0 or below match nothing here.
                        if (j == ShapeNum)
                        {

                            FillKsAnswerOfShape(pptEnum, ksResult, fWid, fHet, shape);
                            return ksResult;
                        }
                    }//else
                }//for

                // Reached when no shape meets the active criterion.
                ksResult.ErrInfo = "未找到指定的shape";
            }
            else if(pptEnum == PptShapeEnum.ShapeHyperlinkSoundEffectName)
            {
                //超链接中的声音定位 /TpSetD3_G
                int ct = slide.Hyperlinks.Count;
                string KsEffectNm = string.Empty;//考生作答的声音名称
                // The slide's hyperlink count only gates the search; the sound itself is read from
                // each shape's action settings.
                if (ct > 0)
                {                   
                    foreach (Shape shape in slide.Shapes)
                    {                        
                        // The click action is read by default; Define1 "2" switches to the
                        // mouse-over action.
                        ActionSetting actSetting = shape.ActionSettings[PpMouseActivation.ppMouseClick];//鼠标单击时触发
                        if(!string.IsNullOrEmpty(Define1) && "2".Equals(Define1))
                        {
                            actSetting = shape.ActionSettings[PpMouseActivation.ppMouseOver];//鼠标移动触发
                        }

                        //注意超链接可能是Address属性也可能是SubAddress属性
                        string hyperLink=string.Empty;
                        // When both are set, the later SubAddress test overwrites Address: a link
                        // with an address and a slide sub-address is matched on the sub-address.
                        if(!string.IsNullOrEmpty(actSetting.Hyperlink.Address))
                        {
                            hyperLink = actSetting.Hyperlink.Address;
                        }
                        if (!string.IsNullOrEmpty(actSetting.Hyperlink.SubAddress))
                        {
                            hyperLink = actSetting.Hyperlink.SubAddress;
                        }

                        // Shapes whose action has no link are skipped.
                        if(!string.IsNullOrEmpty(hyperLink))
                        {
                            // A non-empty Define2 must appear as a substring of the link; when
                            // Define2 is empty, the first shape with any link supplies the answer.
                            if (!string.IsNullOrEmpty(Define2))
                            {
                                if (hyperLink.Contains(Define2))
                                {

                                    // break leaves the shape loop and the method ends at the final
                                    // return; if no shape matches, the result has neither text nor
                                    // ErrInfo.
                                    ksResult.KsAnswerTxt = actSetting.SoundEffect.Name;
                                    break;
                                }
                            }
                            else
                            {
                                ksResult.KsAnswerTxt = actSetting.SoundEffect.Name;
                                break;
                            }
                        }//if address is null                     
                        
                    }//for
                }
                else
                {
                    // Only this case sets ErrInfo in the sound branch.
                    ksResult.ErrInfo = "考生未设置超链接！";
                }
            }//声音定位定位
            else if(pptEnum== PptShapeEnum.GetShapePropValsByShpType)
            {
                // Both helpers return their own result objects, which replace ksResult.
                return GetShapePropValsByShpType(slide);
            }else if(pptEnum == PptShapeEnum.ShapePropValsByText)
            {
                return GetShapePropValsByText(slide);
            }

            // Final return for the branches that do not return from inside their loops, and for
            // any enum value that no branch handles.
            return ksResult;
        }

        /// <summary>
        /// 通过文字定位获取属性
        /// </summary>
        /// <param name="slide"></param>
        /// <returns></returns>
        IKsAnswer GetShapePropValsByText(Microsoft.Office.Interop.PowerPoint.Slide slide)
        {
            // Finds the Count-th shape whose text matches Find and reads the property named by
            // Define2 from it.
            KsAnswerOfString ksResult = new KsAnswerOfString();
            int index = 0;

            // 0 means substring match; Define1 "1" switches to exact match against the trimmed
            // text. For example, text " Title " matches Find "Title" in both modes, but "Title
            // page" matches only in substring mode.
            int matchIf = 0;//默认为部分匹配
            if (!string.IsNullOrEmpty(Define1))
            {
                if("1"==Define1)
                {
                    matchIf = 1;
                }
            }

            foreach (Shape shape in slide.Shapes)
            {
                // With an empty Find no shape counts, so the search falls through to the error.
                if (!string.IsNullOrEmpty(Find))
                {
                    if (shape.HasTextFrame == MsoTriState.msoTrue && shape.TextFrame.HasText == MsoTriState.msoTrue
                            && ((matchIf==0 && shape.TextFrame.TextRange.Text.Contains(Find)) || ( matchIf==1 && shape.TextFrame.TextRange.Text.Trim()==Find )))
                    {
                        // index counts only matching shapes, so Count 2 selects the second shape
                        // whose text matches, not the second shape on the slide.
                        index++;
                        if (index == Count)
                        {
                            // Define2 is handed to ComReflectionUtils.GetPropertyByProps to read a
                            // property of the COM shape, and the value is formatted with ToString.
                            ksResult.KsAnswerTxt = ComReflectionUtils.GetPropertyByProps(shape, Define2).ToString();
                            return ksResult;
                        }
                    }//if
                }//if Find

             }//foreach

            // Reached when fewer than Count shapes match.
            ksResult.ErrInfo= "未找到指定的Shape";
            return ksResult;
        }

        /// <summary>
        /// TpSetD11_J
        /// 练习：ShapeFillForeColor
        /// </summary>
        /// <param name="slide"></param>
        /// <returns></returns>
        IKsAnswer GetShapePropValsByShpType(Microsoft.Office.Interop.PowerPoint.Slide slide)
        {
            // Finds the Count-th shape of the type named by Define1 and reads one property chosen
            // by Define2.
            KsAnswerOfString ksResult = new KsAnswerOfString();
            int index = 0;
            // With Define1 empty, only shapes whose type equals msoShapeTypeMixed can match.
            MsoShapeType msoSpType= MsoShapeType.msoShapeTypeMixed;
            if (!string.IsNullOrEmpty(Define1))
            {
                // This parse has no catch, so an unknown type name in Define1 throws out of the
                // method.
                msoSpType = (MsoShapeType)Enum.Parse(typeof(MsoShapeType), Define1, true);
            }

            foreach (Shape shape in slide.Shapes)
            {
                //如果Shape类型即是指定的类型
                if (msoSpType== shape.Type || ((shape.Type == MsoShapeType.msoPlaceholder && msoSpType == shape.PlaceholderFormat.ContainedType)))
                {
                    // index counts only shapes of the wanted type, including placeholders whose
                    // contained type matches.
                    index++;
                    if (index == Count)
                    {
                        // Define2 is compared ignoring case; a value outside these seven names
                        // leaves KsAnswerTxt unset but still returns without ErrInfo.
                        if ("ForeColor".Equals(Define2, StringComparison.OrdinalIgnoreCase))
                        {
                            ksResult.KsAnswerTxt = ((shape.Fill.ForeColor.RGB).ToString());
                        }
                        else if("BackColor".Equals(Define2, StringComparison.OrdinalIgnoreCase))
                        {
                            ksResult.KsAnswerTxt = ((shape.Fill.BackColor.RGB).ToString());
                        }
                        else if ("FillType".Equals(Define2, StringComparison.OrdinalIgnoreCase))
                        {
                            ksResult.KsAnswerTxt = ((shape.Fill.Type).ToString());
                        }
                        else if ("Left".Equals(Define2, StringComparison.OrdinalIgnoreCase))
                        {
                            // Position and size here are the raw values in points, not converted
                            // with PToCm.
                            ksResult.KsAnswerTxt = ((shape.Left).ToString());
                        }
                        else if ("Top".Equals(Define2, StringComparison.OrdinalIgnoreCase))
                        {
                            ksResult.KsAnswerTxt = ((shape.Top).ToString());
                        }
                        else if ("Width".Equals(Define2, StringComparison.OrdinalIgnoreCase))
                        {
                            ksResult.KsAnswerTxt = ((shape.Width).ToString());
                        }
                        else if ("Height".Equals(Define2, StringComparison.OrdinalIgnoreCase))
                        {
                            ksResult.KsAnswerTxt = ((shape.Height).ToString());
                        }
                        // The first shape at position Count ends the search, whether or not
                        // Define2 was recognised.
                        return ksResult;
                    }
                }
            }//shape foreach

            // Reached when the slide has fewer than Count shapes of the wanted type.
            ksResult.ErrInfo = "未找到指定的Shape";
            return ksResult;
        }
        /// <summary>
        /// 根据PPT属性查找对应的属性值
        /// </summary>
        /// <param name="pptEnum"></param>
        void FillKsAnswerOfShape(PptShapeEnum pptEnum,KsAnswerOfString ksResult, float fWid,float fHet, Shape shape)
        {
            // Horizontally centred means Left equals half the slide width minus half the shape
            // width. With slide width 720 and shape width 200, the expected Left is 260; both
            // numbers are formatted and compared by StringUtils.IsEqualOfNumberic.
            if (pptEnum == PptShapeEnum.ShapeHoriCenter)
            {
                    ksResult.KsAnswerTxt = (TALVEVEX.DorsaLin.CommonUtils.StringUtils.IsEqualOfNumberic(shape.Left.ToString(),(fWid / 2d - shape.Width / 2d).ToString()) ? "true" : "false");
            }
            else if (pptEnum == PptShapeEnum.ShapeVertCenter)
            {
                    // Same test on the vertical axis: with slide height 540 and shape height 100,
                    // the expected Top is 220.
                    ksResult.KsAnswerTxt = (TALVEVEX.DorsaLin.CommonUtils.StringUtils.IsEqualOfNumberic(shape.Top.ToString(),(fHet / 2d - shape.Height / 2d).ToString()) ? "true" : "false");
            }
            else if (pptEnum == PptShapeEnum.ShapeLeftByFindTxt)
            {
                // These four text-located variants report position and size in the PToCm unit,
                // like the first group.
                ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(shape.Left).ToString();
            }
            else if (pptEnum == PptShapeEnum.ShapeTopByFindTxt)
            {
                ksResult.KsAnswerTxt =MsOfficeConvert.PToCm(shape.Top).ToString();
            }
            else if (pptEnum == PptShapeEnum.ShapeWidthByFindTxt)
            {
                ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(shape.Width).ToString();
            }
            else if (pptEnum == PptShapeEnum.ShapeHeightByFindTxt)
            {
                ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(shape.Height).ToString();
            }
            else if (pptEnum == PptShapeEnum.ShapeFillBackColorByFindTxt)
            {
                // Back colour is returned as the decimal packed RGB integer.
                ksResult.KsAnswerTxt = shape.Fill.BackColor.RGB.ToString();
            }
            else if (pptEnum == PptShapeEnum.ShapeFillType)
            {
                ksResult.KsAnswerTxt = shape.Fill.Type.ToString();
            }
            else if (pptEnum == PptShapeEnum.ShapeStyleByFindTxt)
            {
                ksResult.KsAnswerTxt=shape.ShapeStyle.ToString();
            }
            else if(pptEnum == PptShapeEnum.Shape_Reflection)
            {             
                // The reflection type enum name is returned, not a boolean.
                ksResult.KsAnswerTxt = shape.Reflection.Type.ToString();
            }
            else if(pptEnum== PptShapeEnum.Shape_Rotation)
            {
                // Rotation is PowerPoint's value in degrees, formatted with the current culture.
                ksResult.KsAnswerTxt = shape.Rotation .ToString();
            }
            else if(pptEnum == PptShapeEnum.Shape_LineStyle)
            {
                ksResult.KsAnswerTxt = shape.Line.Style.ToString();
            }
            else if (pptEnum == PptShapeEnum.Shape_DashStyle)
            {
                ksResult.KsAnswerTxt = shape.Line.DashStyle.ToString();
            }
            else if (pptEnum == PptShapeEnum.Shape_LineForeColor)
            {
                // Line colour uses the same packed RGB integer form as the fill colours.
                ksResult.KsAnswerTxt = shape.Line.ForeColor.RGB.ToString();
            }
            else if (pptEnum == PptShapeEnum.Shape_LineWeight)
            {
                ksResult.KsAnswerTxt = shape.Line.Weight.ToString();
            }
            else if(pptEnum == PptShapeEnum.Shape_AutoShapeType)
            {
                // An enum value not handled by this chain leaves KsAnswerTxt unset, and the caller
                // still returns the result.
                ksResult.KsAnswerTxt = shape.AutoShapeType.ToString();
            }

        }
    }
}
