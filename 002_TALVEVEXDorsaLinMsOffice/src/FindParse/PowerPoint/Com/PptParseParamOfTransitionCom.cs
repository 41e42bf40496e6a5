/*
 * Reads one slide or presentation property from a PowerPoint COM presentation and returns it as a
 * string answer. GetKsAnswer casts the incoming object, parses the inherited property key into
 * PptTransitionEnum, and for slide-level keys checks SlideNum against the slide count, fetches
 * that slide and formats the requested value. TemplateName is read from the presentation itself.
 * Unsupported keys, too few slides and non-gradient fills come back in ErrInfo. A wrong object
 * type and the PresetTexture key throw instead.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;


namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com
{
    using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
    using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;

    /// <summary>
    /// 使用COM实现的解析PPT切换属性答案的解析器
    /// </summary>
    public class PptParseParamOfTransitionCom : AbstractPptParseParamOfTransition
    {
        /// <summary>
        /// 使用COM实现的解析PPT切换属性答案的解析器
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            // A null argument and any object that is not a _Presentation both give null here, so
            // both reach the exception below.
            _Presentation pres = obj as _Presentation;
            if (pres == null)
            {
                throw new IllegalMarkParamException("PptParseParamOfTransitionCom", "不是要求的MSPowerPoint._Presentation类型！");
            }

            PptTransitionEnum prop = PptTransitionEnum.NotSupport;
            try
            {
                // The parse ignores case, so "layout" and "Layout" give the same member; a null or
                // unknown key throws, and the catch turns that into NotSupport.
                prop = (PptTransitionEnum)System.Enum.Parse(typeof(PptTransitionEnum), OpvbKey.PropKey, true);
            }
            catch (System.Exception)
            {
                prop = PptTransitionEnum.NotSupport;
            }
            // One answer object serves every path; a parsed key that matches none of the branches
            // below is returned with no text and no error set.
            KsAnswerOfString kokey = new KsAnswerOfString();
            if (prop == PptTransitionEnum.NotSupport)
            {
                kokey.ErrInfo = "不支持的属性类型！";
                return kokey;
            }

            if (prop == PptTransitionEnum.Layout || prop == PptTransitionEnum.CustomLayout || prop == PptTransitionEnum.FillType
                || prop == PptTransitionEnum.BgFillAttr || prop == PptTransitionEnum.FillTransparency || prop == PptTransitionEnum.GradientColorType
                    || prop == PptTransitionEnum.Show_EntryEffect || prop == PptTransitionEnum.PresetTexture || prop == PptTransitionEnum.PresetGradientType
                    || prop == PptTransitionEnum.BackgroundStyle || prop == PptTransitionEnum.SlideBackColor
                    || prop == PptTransitionEnum.SlideForeColor || prop == PptTransitionEnum.SlideDisplayMasterShapes)
            {
                // The COM Slides collection is indexed from 1, so SlideNum may equal Count; with 3
                // slides, SlideNum 4 returns the error answer.
                if (pres.Slides.Count < SlideNum)
                {
                    kokey.ErrInfo = "考生幻灯片个数小于指定的参数！";
                    return kokey;
                }
                Slide sd = pres.Slides[SlideNum];
                if (prop == PptTransitionEnum.Layout)
                {
                    // The answer text holds the layout's numeric enum value, and the description
                    // holds its enum name.
                    kokey.KsAnswerTxt = ((int)(sd.Layout)).ToString();
                    kokey.KsAnswerDescription = sd.Layout.ToString();
                }
                else if (prop == PptTransitionEnum.CustomLayout)
                {
                    // A custom layout is identified by its name, any other layout by its numeric
                    // enum value, so expected answers must use the matching form.
                    if (sd.Layout == PpSlideLayout.ppLayoutCustom)
                    {
                        kokey.KsAnswerTxt = sd.CustomLayout.Name;
                    }
                    else
                    {
                        kokey.KsAnswerTxt = ((int)(sd.Layout)).ToString();
                    }
                    return kokey;
                }
                else if (prop == PptTransitionEnum.FillType)
                {
                    kokey.KsAnswerTxt = sd.Background.Fill.Type.ToString();
                }
                else if (prop == PptTransitionEnum.BgFillAttr)
                {
                    // Alignment is appended only for a textured fill when Define1 contains 对齐方式;
                    // otherwise the answer text stays unset.
                    if (sd.Background.Fill.Type.Equals(Microsoft.Office.Core.MsoFillType.msoFillTextured))
                    {
                        if (Define1.Contains("对齐方式"))
                        {
                            kokey.KsAnswerTxt += sd.Background.Fill.TextureAlignment.ToString();
                        }
                    }
                }
                else if (prop == PptTransitionEnum.SlideDisplayMasterShapes)
                {
                    kokey.KsAnswerTxt = sd.DisplayMasterShapes == MsoTriState.msoTrue ? "true" : "false";
                }
                else if (prop == PptTransitionEnum.FillTransparency)
                {
                    // Transparency runs from 0 to 1 and is scaled to a percentage, so 0.25 becomes
                    // "25".
                    kokey.KsAnswerTxt = (sd.Background.Fill.Transparency * 100).ToString();
                }
                else if (prop == PptTransitionEnum.GradientColorType)
                {
                    kokey.KsAnswerTxt = sd.Background.Fill.GradientColorType.ToString();
                }
                else if (prop == PptTransitionEnum.PresetGradientType)
                {
                    // The preset gradient is read only for gradient fills; any other fill type is
                    // reported through ErrInfo.
                    if (sd.Background.Fill.Type != MsoFillType.msoFillGradient)
                    {
                        kokey.ErrInfo = "没有设置渐变填充预设颜色";
                        return kokey;
                    }
                    kokey.KsAnswerTxt = sd.Background.Fill.PresetGradientType.ToString();
                }
                else if (prop == PptTransitionEnum.PresetTexture)
                {
                    // This key always throws rather than returning an answer, so callers see an
                    // exception.
                    throw new System.Exception("PresetTexture用COM解析有问题，可以改用XML解析");
                }
                else if (prop == PptTransitionEnum.Show_EntryEffect)
                {
                    kokey.KsAnswerTxt = sd.SlideShowTransition.EntryEffect.ToString();
                }
                else if (prop == PptTransitionEnum.BackgroundStyle)
                {
                    kokey.KsAnswerTxt = sd.BackgroundStyle.ToString();
                }
                else if (prop == PptTransitionEnum.SlideForeColor)
                {
                    // RGB is the packed COM colour integer written in decimal, with red in the low
                    // byte, so pure red gives "255".
                    kokey.KsAnswerTxt = sd.Background.Fill.ForeColor.RGB.ToString();
                }
                else if (prop == PptTransitionEnum.SlideBackColor)
                {
                    kokey.KsAnswerTxt = sd.Background.Fill.BackColor.RGB.ToString();
                }
            }
            else if (prop == PptTransitionEnum.TemplateName)
            {
                // TemplateName needs no slide, so it skips the slide count check.
                kokey.KsAnswerTxt = pres.TemplateName;
            }
            return kokey;
        }
    }
}
