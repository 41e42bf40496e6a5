/*
 * Reads one requested property from a slide of an open PowerPoint presentation through COM interop
 * and returns it as text in a KsAnswerOfString, so that it can be compared with an expected
 * answer. GetKsAnswer parses the inherited PropKey into a PptTextEffectEnum and checks the
 * inherited SlideNum and ShapeNum against the presentation. It then switches on the enum to choose
 * how the shape is located: by contained text, by position among text-bearing shapes, by shape
 * name, or through the slide's hyperlinks. A value that is read lands in KsAnswerTxt; a lookup
 * that fails lands in ErrInfo or KsAnswerDescription. The two animation-start enums are handed to
 * GetShapeAnimateByQry, which fills the same result object in place.
 */
using SYNETOR.QB.FileOperationItem.Mark.MsOffice.FindParse.PowerPoint.Utils;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.Log;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.Text;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com
{
    /// <summary>
    /// Reads its query from inherited members: OpvbKey.PropKey picks the property, SlideNum and
    /// ShapeNum are 1-based positions, TextCharactor is the search text or name fragment, and
    /// Define1 chooses which animation options to report.
    /// </summary>
    public class PptParseParamOfTextEffectCom : AbstractPptParseParamOfTextEffect
    {
        ILogger log = LoggerClient.GetLogger("PptParseParamOfTextEffectCom");
        /// <summary>
        /// Takes the presentation as object and casts it to _Presentation. Most failed lookups come
        /// back as a result with ErrInfo set instead of an exception. The exceptions are a wrong
        /// argument type, and an error while reading a single positioned shape in the collecting
        /// branch, which is rethrown.
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            // The `as` cast yields null for any other type, including a null argument. In that
            // case the method logs and throws IllegalMarkParamException before it touches COM.
            var ppt = obj as _Presentation;
            if (ppt == null)
            {
                log.Fatal("不是要求的MSPowerPoint._Presentation类型");
                throw new SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData.IllegalMarkParamException("PptParseParamOfTextEffectCom", "不是要求的MSPowerPoint._Presentation类型！");
            }
            log.Debug("解析参数：'PropKey" + this.OpvbKey.PropKey + "';SlideNum=" + SlideNum + "';'ShapeNum=" + ShapeNum
                + "';'TextCharactor=" + TextCharactor + "';");
            PptTextEffectEnum paramEnum = PptTextEffectEnum.NotSupport;
            try
            {
                // Enum.Parse ignores case here, so "shapewidth" matches ShapeWidth. It also
                // accepts a numeric string, and an undefined number such as "999" gives an enum
                // value that no case handles. That value reaches the default branch and returns an
                // empty result.
                paramEnum = (PptTextEffectEnum)Enum.Parse(typeof(PptTextEffectEnum), OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                log.Warning(OpvbKey.PropKey + "未成功转换成PptTextEffectEnum枚举！");
                // Any parse failure is folded into NotSupport. The check below can then return an
                // error result without the caller seeing the exception.
                paramEnum = PptTextEffectEnum.NotSupport;
            }
            // This one result object is shared by every branch and by GetShapeAnimateByQry. A
            // branch either sets KsAnswerTxt or sets ErrInfo or KsAnswerDescription; any field
            // left untouched keeps its default.
            KsAnswerOfString ksResult = new KsAnswerOfString();
            if (paramEnum == PptTextEffectEnum.NotSupport)
            {
                ksResult.ErrInfo = "不支持的属性类型！";
                return ksResult;
            }
            int numOfSlides = ppt.Slides.Count;
            log.Debug("考生作答指定的第" + this.SlideNum + "个幻灯片,考生作答的幻灯片数量为：'" + numOfSlides + "'");
            // COM Slides indexing is 1-based, so a presentation with 3 slides accepts SlideNum 1
            // to 3. SlideNum 4 stops here with an error instead of failing in the indexer.
            if (numOfSlides < this.SlideNum)
            {
                ksResult.ErrInfo = "考生幻灯片个数小于指定的参数！";
                return ksResult;
            }
            Slide slide = ppt.Slides[this.SlideNum];
            int numOfShapes = slide.Shapes.Count;
            log.Debug("考生作答指定的第" + this.SlideNum + "个幻灯片的图形数量为：'" + numOfShapes + "'");
            // This check compares ShapeNum with the count of all shapes on the slide. ShapeNum -1
            // and 0 always pass it, and the branches below treat those values as "search every
            // shape".
            if (this.ShapeNum > numOfShapes)
            {
                ksResult.ErrInfo = "未在指定的位置找到图形！";
                log.Debug(ksResult.ErrInfo);
                return ksResult;
            }
            switch (paramEnum)
            {
                case PptTextEffectEnum.IsExists:
                    // With ShapeNum -1 the method scans only auto shapes and placeholders that
                    // have a text frame, and reports "true" at the first one whose text contains
                    // TextCharactor. If nothing matches, it returns with KsAnswerTxt unset and no
                    // ErrInfo.
                    if (this.ShapeNum == -1)
                    {//表示在ppt页面中找是不是有文字
                        foreach (Shape o in slide.Shapes)
                        {
                            if (o.Type == MsoShapeType.msoAutoShape || (o.Type == MsoShapeType.msoPlaceholder && o.HasTextFrame == MsoTriState.msoTrue))
                            {
                                bool flag = StringCompareUtils.IsContainsString(o.TextEffect.Text, this.TextCharactor);
                                if (flag)
                                {
                                    ksResult.KsAnswerTxt = "true";
                                    break;
                                }
                            }
                        }
                        return ksResult;
                    }
                    // Any ShapeNum other than -1 is used directly as a 1-based index into all
                    // shapes, including 0 and other negative numbers. A shape without text effects
                    // throws when TextEffect is read, and the catch blocks below turn that into
                    // ErrInfo.
                    Shape oShape = slide.Shapes[this.ShapeNum];
                    try
                    {
                        log.Debug("指定的图形类型为:'" + oShape.Type.ToString() + "'");
                        string text = oShape.TextEffect.Text;
                        bool flag = StringCompareUtils.IsContainsString(text, this.TextCharactor);
                        // Unlike the -1 scan, this path always writes an explicit "true" or
                        // "false" for the single shape.
                        ksResult.KsAnswerTxt = flag ? "true" : "false";
                        log.Debug("考生作答为：'" + text + "'");
                        return ksResult;
                    }
                    catch (ArgumentException ae)
                    {
                        log.Warning("【正常捕获异常】读取指定图形的文本内容时出错，作答不是要求的图形。异常信息为：" + ae.Message);
                    }
                    catch (Exception ex)
                    {
                        log.Error("读取指定图形的文本内容时出错，已捕获。异常信息为：" + ex.Message);
                    }
                    // Reached only when reading the shape failed. The break then leads to the
                    // shared return at the end of the method.
                    ksResult.ErrInfo = "从考生作答中按条件未获取作答文本！";
                    break;
                case PptTextEffectEnum.ShapeName:
                case PptTextEffectEnum.ShapeTextEffectText:
                case PptTextEffectEnum.PresetShape:
                case PptTextEffectEnum.PresetTextEffect:
                case PptTextEffectEnum.ShapeWidth:
                case PptTextEffectEnum.ShapeHeight:
                case PptTextEffectEnum.ShapeLeft:
                case PptTextEffectEnum.ShapeTop:
                case PptTextEffectEnum.ShapeAnimDuration:
                case PptTextEffectEnum.ShapeAnimDelay:
                case PptTextEffectEnum.ShapeAnimEffect:
                case PptTextEffectEnum.ShapeAutoType:
                case PptTextEffectEnum.ShapeAnimTriggerType:
                case PptTextEffectEnum.ShapeAnimTimingRepeatCount:
                case PptTextEffectEnum.ShapeAnimTimingRepeatDuration:
                case PptTextEffectEnum.ShapeTextShadowStyle:
                case PptTextEffectEnum.ShapeTextShadowType:
                case PptTextEffectEnum.ShapeGlowColorObjTheme:
                case PptTextEffectEnum.ShapeGlowRadius:
                case PptTextEffectEnum.ShapeThreeD_Preset3DFmt:
                case PptTextEffectEnum.ShapeThreeD_RotationX:
                case PptTextEffectEnum.ShapeThreeD_RotationZ:
                case PptTextEffectEnum.ShapeAnimEffect_Options:
                    // These shape and animation properties use two lookup modes. When
                    // TextCharactor is set, the value comes from the first shape on the slide
                    // whose text contains it. Otherwise the values come from counted text-bearing
                    // shapes, either one of them or all of them, joined with commas in sb. cnt
                    // numbers those shapes.
                    int cnt = 0;
                    StringBuilder sb = new StringBuilder();
                    if (!string.IsNullOrEmpty(this.TextCharactor))
                    {//按文本设置参数查找
                        foreach (Shape o in slide.Shapes)
                        {
                            // The HasTextFrame test comes before TextEffect is read, and both
                            // sides are lower-cased, so the match ignores case. For example,
                            // "Title" matches a shape whose text is "MY TITLE TEXT".
                            if (o.HasTextFrame == MsoTriState.msoTrue && o.TextEffect != null && !string.IsNullOrEmpty(o.TextEffect.Text) && o.TextEffect.Text.ToLower().Contains(this.TextCharactor.ToLower()))
                            {
                                #region 名字，读取属性类型相关的值
                                if (paramEnum == PptTextEffectEnum.ShapeName)
                                {
                                    ksResult.KsAnswerTxt = o.Name;
                                }
                                else if (paramEnum == PptTextEffectEnum.ShapeAutoType)
                                {
                                    ksResult.KsAnswerTxt = o.AutoShapeType.ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.PresetShape)
                                {
                                    ksResult.KsAnswerTxt = o.TextEffect.PresetShape.ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.PresetTextEffect)
                                {
                                    ksResult.KsAnswerTxt = o.TextEffect.PresetTextEffect.ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.ShapeTextShadowStyle)
                                {
                                    ksResult.KsAnswerTxt = o.Shadow.Style.ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.ShapeTextShadowType)
                                {
                                    ksResult.KsAnswerTxt = o.Shadow.Type.ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.ShapeWidth)
                                {
                                    // Shape size and position come from Office in points and are
                                    // passed through MsOfficeConvert.PToCm before being written.
                                    // The same conversion is used for Height, Left and Top below.
                                    ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(o.Width).ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.ShapeHeight)
                                {
                                    ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(o.Height).ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.ShapeLeft)
                                {
                                    ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(o.Left).ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.ShapeTop)
                                {
                                    ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(o.Top).ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.ShapeGlowColorObjTheme)
                                {
                                    ksResult.KsAnswerTxt = o.Glow.Color.ObjectThemeColor.ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.ShapeGlowRadius)
                                {
                                    ksResult.KsAnswerTxt = o.Glow.Radius.ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.ShapeThreeD_Preset3DFmt)
                                {
                                    ksResult.KsAnswerTxt = o.ThreeD.PresetThreeDFormat.ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.ShapeThreeD_RotationX)
                                {
                                    ksResult.KsAnswerTxt = o.ThreeD.RotationX.ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.ShapeThreeD_RotationZ)
                                {
                                    ksResult.KsAnswerTxt = o.ThreeD.RotationZ.ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.ShapeAnimDuration
                                    || paramEnum == PptTextEffectEnum.ShapeAnimDelay
                                    || paramEnum == PptTextEffectEnum.ShapeAnimEffect
                                    || paramEnum == PptTextEffectEnum.ShapeAnimTriggerType
                                    || paramEnum == PptTextEffectEnum.ShapeAnimTimingRepeatCount
                                    || paramEnum == PptTextEffectEnum.ShapeAnimTimingRepeatDuration
                                    || paramEnum == PptTextEffectEnum.ShapeAnimEffect_Options)
                                {//动画计时设置和动画效果设置在这个里面
                                    // FindFirstAnimationFor looks only at the slide's main
                                    // sequence and takes the first effect attached to this shape.
                                    // Later effects on the same shape are never read.
                                    Effect shpAnim = slide.TimeLine.MainSequence.FindFirstAnimationFor(o);//获取动画实例
                                    if (shpAnim != null)
                                    {
                                        if (paramEnum == PptTextEffectEnum.ShapeAnimDuration)
                                        {
                                            ksResult.KsAnswerTxt = shpAnim.Timing.Duration.ToString();
                                        }
                                        else if (paramEnum == PptTextEffectEnum.ShapeAnimDelay)
                                        {
                                            ksResult.KsAnswerTxt = shpAnim.Timing.TriggerDelayTime.ToString();
                                        }
                                        else if (paramEnum == PptTextEffectEnum.ShapeAnimEffect)
                                        {
                                            ksResult.KsAnswerTxt = shpAnim.EffectType.ToString();
                                        }
                                        else if (paramEnum == PptTextEffectEnum.ShapeAnimEffect_Options)
                                        {
                                            // Define1 chooses which options are reported and in
                                            // what fixed order. For example, if Define1 contains
                                            // both "序列" and "方向", the answer looks like
                                            // "序列:X|方向:Y"; if it contains only "方向", it is "方向:Y".
                                            // The trailing separator is trimmed.
                                            string optStr = "";
                                            if (this.Define1.Contains("序列"))
                                            {
                                                optStr += string.Format("序列:{0}|", shpAnim.EffectInformation.TextUnitEffect.ToString());
                                            }
                                            if (this.Define1.Contains("方向"))
                                            {
                                                optStr += string.Format("方向:{0}|", shpAnim.EffectParameters.Direction.ToString());
                                            }
                                            ksResult.KsAnswerTxt = optStr.Trim('|');
                                        }
                                        else if (paramEnum == PptTextEffectEnum.ShapeAnimTriggerType)
                                        {
                                            ksResult.KsAnswerTxt = shpAnim.Timing.TriggerType.ToString();
                                        }
                                        else if (paramEnum == PptTextEffectEnum.ShapeAnimTimingRepeatCount)
                                        {
                                            ksResult.KsAnswerTxt = shpAnim.Timing.RepeatCount.ToString();
                                        }
                                        else if (paramEnum == PptTextEffectEnum.ShapeAnimTimingRepeatDuration)
                                        {
                                            ksResult.KsAnswerTxt = shpAnim.Timing.RepeatDuration.ToString();
                                        }
                                    }
                                    else
                                    {
                                        // A shape without an animation still counts as found. The
                                        // result carries only this description, and KsAnswerTxt
                                        // stays unset.
                                        ksResult.KsAnswerDescription = "用户未设置'动画开始设置'";
                                    }
                                }
                                #endregion
                                // Only the first matching shape is used, even when several shapes
                                // contain the text.
                                return ksResult;
                            }
                        }
                        // No text-bearing shape on the slide contained TextCharactor.
                        ksResult.ErrInfo = "未找到包含'" + this.TextCharactor + "'的图形";
                        return ksResult;//结束当前方式的查找
                    }
                    // A ShapeNum of 0 or less selects every counted shape; a positive ShapeNum
                    // selects just one. cnt counts only auto shapes and text placeholders, so for
                    // the shapes [picture, rectangle, title placeholder], ShapeNum 2 selects the
                    // title placeholder. This position can differ from the all-shapes count
                    // checked earlier.
                    bool isFind = (this.ShapeNum <= 0);
                    foreach (Shape o in slide.Shapes)
                    {
                        #region 获取相关属性
                        if (o.Type == MsoShapeType.msoAutoShape || (o.Type == MsoShapeType.msoPlaceholder && o.HasTextFrame == MsoTriState.msoTrue))
                        {
                            cnt++;
                            try
                            {
                                // The non-short-circuit `|` evaluates both operands, which here
                                // gives the same truth value as `||`. The loop does not break
                                // after a positional match; later shapes simply have cnt greater
                                // than ShapeNum.
                                if (cnt == this.ShapeNum | isFind)
                                {
                                    //名字相关属性
                                    if (paramEnum == PptTextEffectEnum.ShapeName)
                                    {
                                        // Each value is followed by a comma. Enum values are
                                        // appended by their names through string concatenation.
                                        sb.Append(o.Name + ",");
                                    }
                                    else if (paramEnum == PptTextEffectEnum.ShapeTextEffectText)
                                    {
                                        sb.Append(o.TextEffect.Text + ",");
                                    }
                                    else if (paramEnum == PptTextEffectEnum.PresetShape)
                                    {
                                        sb.Append(o.TextEffect.PresetShape + ",");
                                    }
                                    else if (paramEnum == PptTextEffectEnum.PresetTextEffect)
                                    {
                                        sb.Append(o.TextEffect.PresetTextEffect + ",");
                                    }
                                    else if (paramEnum == PptTextEffectEnum.ShapeWidth)
                                    {
                                        sb.Append(MsOfficeConvert.PToCm(o.Width) + ",");
                                    }
                                    else if (paramEnum == PptTextEffectEnum.ShapeHeight)
                                    {
                                        sb.Append(MsOfficeConvert.PToCm(o.Height) + ",");
                                    }
                                    else if (paramEnum == PptTextEffectEnum.ShapeLeft)
                                    {
                                        sb.Append(MsOfficeConvert.PToCm(o.Left) + ",");
                                    }
                                    else if (paramEnum == PptTextEffectEnum.ShapeTop)
                                    {
                                        sb.Append(MsOfficeConvert.PToCm(o.Top) + ",");
                                    }
                                    else if (paramEnum == PptTextEffectEnum.ShapeGlowColorObjTheme)
                                    {
                                        sb.Append(o.Glow.Color.ObjectThemeColor + ",");
                                    }
                                    else if (paramEnum == PptTextEffectEnum.ShapeGlowRadius)
                                    {
                                        sb.Append(o.Glow.Radius + ",");
                                    }
                                    else if (paramEnum == PptTextEffectEnum.ShapeThreeD_Preset3DFmt)
                                    {
                                        sb.Append(o.ThreeD.PresetThreeDFormat + ",");
                                    }
                                    else if (paramEnum == PptTextEffectEnum.ShapeAutoType)
                                    {
                                        sb.Append(o.AutoShapeType + ",");
                                    }
                                    else if (paramEnum == PptTextEffectEnum.ShapeTextShadowStyle)
                                    {
                                        sb.Append(o.Shadow.Style + ",");
                                    }
                                    else if (paramEnum == PptTextEffectEnum.ShapeTextShadowType)
                                    {
                                        sb.Append(o.Shadow.Type + ",");
                                    }
                                    else if (paramEnum == PptTextEffectEnum.ShapeThreeD_RotationX)
                                    {
                                        sb.Append(o.ThreeD.RotationX + ",");
                                    }
                                    else if (paramEnum == PptTextEffectEnum.ShapeThreeD_RotationZ)
                                    {
                                        sb.Append(o.ThreeD.RotationZ + ",");
                                    }
                                    else
                                    {//动画计时设置和动画效果设置
                                        Effect shpAnim = slide.TimeLine.MainSequence.FindFirstAnimationFor(o);
                                        if (shpAnim != null)
                                        {
                                            if (paramEnum == PptTextEffectEnum.ShapeAnimDuration)
                                            {
                                                sb.Append(shpAnim.Timing.Duration + ",");
                                            }
                                            else if (paramEnum == PptTextEffectEnum.ShapeAnimDelay)
                                            {
                                                sb.Append(shpAnim.Timing.TriggerDelayTime + ",");
                                            }
                                            else if (paramEnum == PptTextEffectEnum.ShapeAnimEffect)
                                            {
                                                sb.Append(shpAnim.EffectType + ",");
                                            }
                                            else if (paramEnum == PptTextEffectEnum.ShapeAnimTriggerType)
                                            {
                                                sb.Append(shpAnim.Timing.TriggerType + ",");
                                            }
                                            else if (paramEnum == PptTextEffectEnum.ShapeAnimTimingRepeatCount)
                                            {
                                                sb.Append(shpAnim.Timing.RepeatCount + ",");
                                            }
                                            else if (paramEnum == PptTextEffectEnum.ShapeAnimTimingRepeatDuration)
                                            {
                                                sb.Append(shpAnim.Timing.RepeatDuration + ",");
                                            }
                                            else if (paramEnum == PptTextEffectEnum.ShapeAnimEffect_Options)
                                            {
                                                string optStr = "";
                                                if (this.Define1.Contains("序列"))
                                                {
                                                    optStr += string.Format("序列:{0}|", shpAnim.EffectInformation.TextUnitEffect.ToString());
                                                }
                                                if (this.Define1.Contains("方向"))
                                                {
                                                    optStr += string.Format("方向:{0}|", shpAnim.EffectParameters.Direction.ToString());
                                                }
                                                sb.Append(optStr.Trim('|') + ",");
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // In collect-all mode a shape whose property cannot be read is
                                // skipped. In single-shape mode the exception is rethrown, and
                                // since no outer handler exists, it leaves GetKsAnswer. Append
                                // runs only after its argument is built, so a failed read adds no
                                // partial text.
                                if (isFind)
                                {
                                    continue;
                                }
                                throw;
                            }
                        }
                        #endregion
                    }
                    // TrimEnd removes every trailing comma. "Rect 1,Title 2," becomes "Rect
                    // 1,Title 2", and an empty string stays empty when no shape was counted or
                    // ShapeNum is beyond the counted shapes.
                    ksResult.KsAnswerTxt = sb.ToString().TrimEnd(",".ToCharArray());
                    break;
                // Both style queries need TextCharactor. They take the first shape whose
                // TextFrame2 text contains it, ignoring case, then locate the text itself in that
                // frame.
                case PptTextEffectEnum.FindWordArtStyle:
                case PptTextEffectEnum.FindShapeStyle:
                    Shape wordArtShape = null;
                    Microsoft.Office.Core.TextRange2 tr = null;
                    if (!string.IsNullOrEmpty(TextCharactor))
                    {
                        foreach (Shape o in slide.Shapes)
                        {
                            if (o.HasTextFrame == MsoTriState.msoTrue && o.TextFrame2.TextRange.Text.ToLower().Contains(TextCharactor.ToLower()))
                            {
                                wordArtShape = o;
                                // Find starts at position 0 with MatchCase and WholeWords both
                                // off, matching the case-insensitive shape test above. Only a
                                // non-null range lets the style reading below run.
                                tr = wordArtShape.TextFrame2.TextRange.Find(this.TextCharactor, 0, MsoTriState.msoFalse, MsoTriState.msoFalse);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // When TextCharactor is empty, tr stays null. The not-found branch below
                        // then assigns ErrInfo again, so the message that ends up in the result is
                        // the one below.
                        ksResult.ErrInfo = string.Format("未设置TextCharactor参数");
                    }
                    if (tr != null)
                    {

                        if (paramEnum == PptTextEffectEnum.FindWordArtStyle)
                        {
                            // The shape's TextFrame2, the search text and Define1 are passed on.
                            // What FindWordArtStyle and FindShapeStyle produce is decided in
                            // PptComUntils.
                            ksResult.KsAnswerTxt = PptComUntils.FindWordArtStyle(wordArtShape.TextFrame2, TextCharactor, this.Define1);
                        }
                        else if (paramEnum == PptTextEffectEnum.FindShapeStyle)
                        {
                            ksResult.KsAnswerTxt = PptComUntils.FindShapeStyle(wordArtShape, Define1);
                        }
                    }
                    else
                    {
                        ksResult.ErrInfo = string.Format("第{0}张幻灯片中未找到'{1}'", SlideNum, TextCharactor);
                    }
                    break;
                case PptTextEffectEnum.ShapeIsExistAnimateByShapeName:
                case PptTextEffectEnum.ShapeAnimateStartByShapeName:
                    // The result is filled in place by the helper, so nothing is returned here.
                    GetShapeAnimateByQry(ksResult, slide, paramEnum);
                    break;
                case PptTextEffectEnum.ShapeHyperlink:
                    foreach (Hyperlink l in slide.Hyperlinks)
                    {
                        // A Hyperlink's parent is its ActionSetting, and the ActionSetting's
                        // parent is the owning object. The `as Shape` keeps only links owned
                        // directly by a shape; links owned by something else give null and are
                        // skipped.
                        Shape shp = l.Parent.Parent as Shape;
                        if (shp != null && shp.HasTextFrame == MsoTriState.msoTrue && shp.TextEffect != null
                            && !string.IsNullOrEmpty(shp.TextEffect.Text) && shp.TextEffect.Text.ToLower().Contains(this.TextCharactor.ToLower()))
                        {
                            // SubAddress is returned, not Address, so this reports the
                            // in-presentation target of the first link whose shape text contains
                            // TextCharactor.
                            ksResult.KsAnswerTxt = l.SubAddress;
                            return ksResult;
                        }
                    }
                    ksResult.ErrInfo = "未找到指定的超链接";
                    return ksResult;
                case PptTextEffectEnum.ShapeAllHyperlinks:
                    // For each link on the slide, Address is used when it is non-empty and
                    // SubAddress otherwise. Every entry ends with ";" and the last one is kept, so
                    // two links give "A;B;", unlike the comma lists above. A slide with no links
                    // gives an empty answer with no ErrInfo.
                    string str = "";
                    foreach (Hyperlink l in slide.Hyperlinks)
                    {
                        if (!string.IsNullOrEmpty(l.Address))
                        {
                            str += l.Address + ";";
                        }
                        else
                        {
                            str += l.SubAddress + ";";
                        }
                    }
                    ksResult.KsAnswerTxt = str;
                    break;
                default:
                    // Enums that have no case label are handled here. The ByName group takes the
                    // first shape whose Name contains TextCharactor, ignoring case, so "rect"
                    // matches "Rectangle 3".
                    if (paramEnum == PptTextEffectEnum.ShapeByName_Height
                        || paramEnum == PptTextEffectEnum.ShapeByName_Width
                        || paramEnum == PptTextEffectEnum.ShapeByName_Top
                        || paramEnum == PptTextEffectEnum.ShapeByName_Left
                        || paramEnum == PptTextEffectEnum.ShapeByName_LineColor)
                    {
                        foreach (Shape shp in slide.Shapes)
                        {
                            if (shp.Name.ToLower().Contains(this.TextCharactor.ToLower()))
                            {
                                if (paramEnum == PptTextEffectEnum.ShapeByName_Height)
                                {
                                    ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(shp.Height).ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.ShapeByName_Width)
                                {
                                    ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(shp.Width).ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.ShapeByName_Top)
                                {
                                    ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(shp.Top).ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.ShapeByName_Left)
                                {
                                    ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(shp.Left).ToString();
                                }
                                else if (paramEnum == PptTextEffectEnum.ShapeByName_LineColor)
                                {
                                    // RGB is Office's packed integer, red + green×256 +
                                    // blue×65536. A pure red line therefore yields "255" and a
                                    // pure blue line "16711680".
                                    ksResult.KsAnswerTxt = shp.Line.ForeColor.RGB.ToString();
                                }
                                return ksResult;
                            }
                        }
                        ksResult.ErrInfo = "未找到指定的shape";
                        return ksResult;
                    }
                    else if (paramEnum == PptTextEffectEnum.ShapeNumbers)
                    {
                        // Counts every shape whose name contains TextCharactor, ignoring case.
                        // Zero matches is a valid answer, "0", not an error.
                        int intCount = 0;
                        foreach (Shape shp in slide.Shapes)
                        {
                            if (shp.Name.ToLower().Contains(this.TextCharactor.ToLower()))
                            {
                                intCount++;
                            }
                        }
                        ksResult.KsAnswerTxt = intCount.ToString();
                        return ksResult;
                    }
                    // Any other enum value leaves the result empty and reaches the shared return.
                    break;
            }
            return ksResult;
        }

        /// <summary>
        /// Fills ksResult for the two by-name animation enums and returns nothing. If no shape is
        /// selected, ksResult is left exactly as it was passed in.
        /// </summary>
        private void GetShapeAnimateByQry(KsAnswerOfString ksResult, Slide slide, PptTextEffectEnum pptEnum)
        {
            Shape oShape = null;
            // With ShapeNum of 0 or less, the shape is the first one whose name contains
            // TextCharactor. This Contains has no ToLower, so the match is case-sensitive, unlike
            // the name searches in GetKsAnswer.
            if (this.ShapeNum <= 0)
            {
                foreach (Shape s in slide.Shapes)
                {
                    string shpName = s.Name;
                    if (shpName.Contains(this.TextCharactor))
                    {
                        oShape = s;
                        break;
                    }
                }
            }
            else
            {
                // A positive ShapeNum is a 1-based position counted over all shapes on the slide,
                // not only text-bearing ones. A ShapeNum larger than the shape count leaves oShape
                // null.
                int cnt = 0;
                foreach (Shape shp in slide.Shapes)
                {
                    cnt += 1;
                    if (cnt == this.ShapeNum)
                    {
                        oShape = shp;
                        break;
                    }
                }
            }

            if (oShape != null)
            {
                if (pptEnum == PptTextEffectEnum.ShapeIsExistAnimateByShapeName)
                {//Shape属性控制
                    // Only an Animate value of msoTrue writes an answer, "true". Any other value
                    // leaves KsAnswerTxt unset.
                    if (oShape.AnimationSettings.Animate == MsoTriState.msoTrue)
                    {
                        ksResult.KsAnswerTxt = oShape.AnimationSettings.Animate == MsoTriState.msoTrue ? "true" : "false";
                    }
                }
                else if (pptEnum == PptTextEffectEnum.ShapeAnimateStartByShapeName)
                {//动画序列的属性控制
                    // The trigger type of the shape's first main-sequence effect is reported by
                    // its enum name. A shape without such an effect gets only the description.
                    Microsoft.Office.Interop.PowerPoint.Effect shpAnim = slide.TimeLine.MainSequence.FindFirstAnimationFor(oShape);//获取动画实例
                    if (shpAnim != null)
                    {
                        ksResult.KsAnswerTxt = shpAnim.Timing.TriggerType.ToString();
                    }
                    else
                    {
                        ksResult.KsAnswerDescription = "用户未设置'动画开始设置'";
                    }
                }
            }
        }
    }
}
