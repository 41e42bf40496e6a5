/*
 * Reads animation settings from one slide of a PowerPoint presentation opened through COM interop
 * and reports them as a string answer for marking. GetKsAnswer checks the object type, turns
 * OpvbKey.PropKey into a PptAnimationSettingEnum value, checks that the slide exists, then
 * branches on that value to read from the slide's TimeLine.MainSequence. Effects are picked by the
 * 1-based MainSequenceIndex, by matching a shape's ZOrderPosition to TextFrame, or by matching
 * display name or shape text against Define1. GetParseResult and CheckAnimOrderByDisplayName do
 * the reads for two of the branch groups. Results other than the wrong-type exception go into one
 * KsAnswerOfString: KsAnswerTxt for the value, KsAnswerDescription for a readable note, ErrInfo
 * for a failure.
 */
using System;
using System.Linq;
using System.Text;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using MSPowerPoint = Microsoft.Office.Interop.PowerPoint;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using Microsoft.Office.Core;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com
{
    /// <summary>
    /// COM-based implementation of the abstract animation-setting parser. SlideNum, TextFrame,
    /// MainSequenceIndex, OpvbKey and the Define fields are inherited, not declared here, and must
    /// be set before GetKsAnswer runs.
    /// </summary>
    public class PptParseParamOfAnimationSettingCom:AbstractPptParseParamOfAnimationSetting
    {
        /// <summary>
        /// Used for debug tracing of the parameters, the branch taken and some results, and for the
        /// warning when the property key cannot be parsed.
        /// </summary>
        Log.ILogger log = Log.LoggerClient.GetLogger("PptParseParamOfAnimationSettingCom");

        /// <summary>
        /// Takes the presentation as an untyped object plus a scoring resource path, which this
        /// method does not read, and returns the answer for the property named by OpvbKey.PropKey.
        /// Branches that find no matching effect fall through to the final return, so the caller
        /// can get an answer with neither KsAnswerTxt nor ErrInfo set.
        /// </summary>
        public override DorsaLinRule.KsAnswer.IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            MSPowerPoint._Presentation _ppt = obj as MSPowerPoint._Presentation;

            // Anything other than a PowerPoint presentation, null included, is thrown to the
            // caller as a parameter error rather than reported in the answer.
            if(null == _ppt)
            {
                throw new IllegalMarkParamException("PptParseParamOfAnimationSettingCom", "不是要求的MSPowerPoint._Presentation类型！");
            }
            log.Debug(string.Format("解析参数：'PropKey{0}';SlideNum={1}';'TextFrame={2}'", this.OpvbKey.PropKey, SlideNum, TextFrame));

            PptAnimationSettingEnum propEnum = PptAnimationSettingEnum.NotSupport;

            try
            {
                // Parsing ignores case, so a PropKey of 'animeffectnum' selects AnimEffectNum; an
                // unknown name or a null key throws and is caught below.
                propEnum = (PptAnimationSettingEnum)Enum.Parse(typeof(PptAnimationSettingEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception ex)
            {
                log.Warning(this.OpvbKey.PropKey + "未成功转换成PptAnimationSettingEnum枚举！");
                // Any parse failure is folded into NotSupport so that a single check below handles
                // it.
                propEnum = PptAnimationSettingEnum.NotSupport;
            }
            // One answer object is filled by whichever branch runs and then returned; fields a
            // branch does not set are left as constructed.
            KsAnswerOfString ksResult = new KsAnswerOfString();
            // Unsupported keys return early with only ErrInfo set, before any slide is touched.
            if (propEnum == PptAnimationSettingEnum.NotSupport)
            {
                ksResult.ErrInfo = "不支持的属性类型！";
                return ksResult;
            }

            //检查一下幻灯片数量
            if(_ppt.Slides.Count<SlideNum)
            {
                ksResult.ErrInfo = "考生幻灯片个数小于指定的参数！";
                return ksResult;
            }


            // Every branch below reads from this one slide; its TimeLine.MainSequence holds the
            // effects in play order, indexed from 1.
            MSPowerPoint.Slide _slide = _ppt.Slides[SlideNum];


            log.Debug("开始查找属性:'" + propEnum.ToString() + "'......");

            //开始进行解析
            if (propEnum == PptAnimationSettingEnum.HasAnimEffect)
            {
                // Only the main sequence is counted, so triggered effects kept in the timeline's
                // interactive sequences do not make this true.
                int numOfAnimEffect = _slide.TimeLine.MainSequence.Count;
                if (numOfAnimEffect > 0)
                {
                    ksResult.KsAnswerTxt = "true";
                    ksResult.KsAnswerDescription = "动画效果数量大于零,数量为:" + numOfAnimEffect.ToString();
                }
                else
                {
                    ksResult.KsAnswerTxt = "false";
                    ksResult.KsAnswerDescription = "动画效果数量为:" + numOfAnimEffect.ToString() + "。";
                }

            }
            else if (propEnum == PptAnimationSettingEnum.AnimEffectNum)
            {
                int numberOfAnimEffect = _slide.TimeLine.MainSequence.Count;

                ksResult.KsAnswerTxt = numberOfAnimEffect.ToString();
                // Returns at once with just the count, for example '3' for three effects, and no
                // description.
                return ksResult;
            }
            else if (propEnum == PptAnimationSettingEnum.MainSequence_Direction)
            {
                int numberOfAnimEffect = _slide.TimeLine.MainSequence.Count;
                // MainSequenceIndex is 1-based; an index past the last effect is reported through
                // ErrInfo before the indexer is used.
                if (numberOfAnimEffect < MainSequenceIndex)
                {
                    ksResult.ErrInfo = "动画个数小于指定的参数！";
                    return ksResult;
                }
                MSPowerPoint.Effect _An = _slide.TimeLine.MainSequence[MainSequenceIndex];

                // The direction enum is written with ToString, so the expected answer must use the
                // enum member name.
                string direction = _An.EffectParameters.Direction.ToString();

                ksResult.KsAnswerTxt = direction;
            }
            else if (propEnum == PptAnimationSettingEnum.MainSequence_DisplayName)
            {
                int numberOfAnimEffect = _slide.TimeLine.MainSequence.Count;
                if (numberOfAnimEffect < MainSequenceIndex)
                {
                    ksResult.ErrInfo = "动画个数小于指定的参数！";
                    return ksResult;
                }
                MSPowerPoint.Effect _An = _slide.TimeLine.MainSequence[MainSequenceIndex];

                // DisplayName is returned as it is, with no trimming or space removal, unlike the
                // Define1 match further down.
                string displayName = _An.DisplayName;

                ksResult.KsAnswerTxt = displayName;
            }
            else if (propEnum == PptAnimationSettingEnum.MainSequence_EffectType || propEnum == PptAnimationSettingEnum.MainSequence_RepeatCount)
            {
                int numberOfAnimEffect = _slide.TimeLine.MainSequence.Count;
                if (numberOfAnimEffect < MainSequenceIndex)
                {
                    ksResult.ErrInfo = "动画个数小于指定的参数！";
                    return ksResult;
                }
                MSPowerPoint.Effect _An = _slide.TimeLine.MainSequence[MainSequenceIndex];
                // Both keys share the bounds check and the effect lookup; only the property read
                // differs.
                if (propEnum == PptAnimationSettingEnum.MainSequence_EffectType)
                {
                    string effectType = _An.EffectType.ToString();
                    ksResult.KsAnswerTxt = effectType;
                }
                else if(propEnum == PptAnimationSettingEnum.MainSequence_RepeatCount)
                {
                    ksResult.KsAnswerTxt = _An.Timing.RepeatCount.ToString();
                }
            }
            else if (propEnum == PptAnimationSettingEnum.AnimEffect || propEnum == PptAnimationSettingEnum.AnimDuration || propEnum == PptAnimationSettingEnum.AnimTriggerDelayTime)
            {

                // TextFrame is compared with the shape's ZOrderPosition, not used as a shape
                // index, and the first matching effect wins even when that shape carries several
                // effects.
                for (int i = 1, jj = _slide.TimeLine.MainSequence.Count; i <= jj; i++)
                {
                    if (_slide.TimeLine.MainSequence[i].Shape.ZOrderPosition == TextFrame)
                    {
                        if (propEnum == PptAnimationSettingEnum.AnimEffect)
                        {
                            ksResult.KsAnswerTxt = _slide.TimeLine.MainSequence[i].EffectType.ToString();
                        }
                        else if (propEnum == PptAnimationSettingEnum.AnimDuration)
                        {
                            ksResult.KsAnswerTxt = _slide.TimeLine.MainSequence[i].Timing.Duration.ToString();
                        }
                        else if (propEnum == PptAnimationSettingEnum.AnimTriggerDelayTime)
                        {
                            ksResult.KsAnswerTxt = _slide.TimeLine.MainSequence[i].Timing.TriggerDelayTime.ToString();
                        }
                        // If no effect's shape has that z-order position, the loop ends without
                        // setting anything and the method returns an empty answer at the bottom.
                        return ksResult;
                    }
                }
            }
            else if(propEnum == PptAnimationSettingEnum.AnimEffect2||propEnum == PptAnimationSettingEnum.AnimDuration2
                ||propEnum == PptAnimationSettingEnum.AnimTriggerDelayTime2||propEnum == PptAnimationSettingEnum.AnimTriggerType2||propEnum == PptAnimationSettingEnum.AnimDirection2
                ||propEnum == PptAnimationSettingEnum.AnimEffectOptions2_BehaviorType
                ||propEnum == PptAnimationSettingEnum.AnimEffectOptions2_RotationEffect_By||propEnum == PptAnimationSettingEnum.AnimEffectOptions2_RotationEffect_From
                ||propEnum == PptAnimationSettingEnum.AnimEffectOptions2_RotationEffect_To||propEnum == PptAnimationSettingEnum.AnimEffectOptions2_RotationEffect_All
                ||propEnum == PptAnimationSettingEnum.AnimEffectOptions2_ScaleEffect_ByX||propEnum == PptAnimationSettingEnum.AnimEffectOptions2_ScaleEffect_ByY
                ||propEnum == PptAnimationSettingEnum.AnimEffectOptions2_ScaleEffect_FromX||propEnum == PptAnimationSettingEnum.AnimEffectOptions2_ScaleEffect_FromY
                ||propEnum == PptAnimationSettingEnum.AnimEffectOptions2_ScaleEffect_ToX||propEnum == PptAnimationSettingEnum.AnimEffectOptions2_ScaleEffect_ToY
                ||propEnum == PptAnimationSettingEnum.AnimEffectOptions2_ScaleEffect_All
                ||propEnum == PptAnimationSettingEnum.AnimEffectProps
                ||propEnum == PptAnimationSettingEnum.AnimEffectBehaviorsProps)
            {
                // Effects are checked in play order. With Define1 set, the first effect whose
                // display name contains it is read, with spaces removed on both sides so 'Title 1'
                // matches 'Title1'; otherwise the effect at MainSequenceIndex is read.
                for(int i=1,jj = _slide.TimeLine.MainSequence.Count;i<=jj;i++)
                {
                    if(!string.IsNullOrEmpty(Define1))
                    {
                        if(_slide.TimeLine.MainSequence[i].DisplayName.Replace(" ", "").Contains(Define1.Replace(" ","")))
                        {
                            GetParseResult(propEnum, _slide.TimeLine.MainSequence[i], ksResult);
                            return ksResult;
                        }
                    }
                    else if(i==MainSequenceIndex)
                    {
                        GetParseResult(propEnum, _slide.TimeLine.MainSequence[i], ksResult);
                        return ksResult;
                    }
                }
                // Unlike the z-order branches, failing to find a match here is reported through
                // ErrInfo.
                ksResult.ErrInfo = "未找到指定的动画";
                return ksResult;
            }
            else if(propEnum == PptAnimationSettingEnum.AnimDirection ||propEnum == PptAnimationSettingEnum.AnimRotation
                ||propEnum == PptAnimationSettingEnum.AnimTriggerType||propEnum == PptAnimationSettingEnum.AnimSpeed)
            {
                // Same first-match-by-z-order search as above, but this group also rejects exit
                // effects when direction or rotation is asked for.
                for (int i = 1, jj = _slide.TimeLine.MainSequence.Count; i <= jj; i++)
                {
                    if (_slide.TimeLine.MainSequence[i].Shape.ZOrderPosition == TextFrame)
                    {
                        ksResult.KsAnswerTxt = _slide.TimeLine.MainSequence[i].EffectType.ToString();

                        // KsAnswerTxt already holds the effect type at this point. For an exit
                        // effect asked for direction or rotation, both KsAnswerTxt and ErrInfo are
                        // returned set.
                        if (_slide.TimeLine.MainSequence[i].Exit == MsoTriState.msoTrue
                            && propEnum != PptAnimationSettingEnum.AnimTriggerType && propEnum != PptAnimationSettingEnum.AnimSpeed)
                        {
                            ksResult.ErrInfo = "动画效果设置错误,未得到方向属性";
                            return ksResult;
                        }
                        if (propEnum == PptAnimationSettingEnum.AnimDirection)
                        {
                            string direct = "";
                            try
                            {
                                // Reading Direction can throw for effects that have no direction
                                // parameter, so the read is guarded.
                                direct = _slide.TimeLine.MainSequence[i].EffectParameters.Direction.ToString();
                            }
                            catch
                            {
                                // Only a wheel effect gets a fallback: the integer value of the
                                // shape's AnimationSettings.EntryEffect minus 3812, with the shape
                                // looked up by TextFrame as an index into Slide.Shapes. Any other
                                // effect leaves direct empty.
                                if (_slide.TimeLine.MainSequence[i].EffectType == Microsoft.Office.Interop.PowerPoint.MsoAnimEffect.msoAnimEffectWheel)
                                {
                                    direct = ((int)_slide.Shapes[TextFrame].AnimationSettings.EntryEffect - 3812).ToString();
                                }
                            }
                            // An empty string here means the direction could not be read.
                            ksResult.KsAnswerTxt = direct;
                        }
                        else if (propEnum == PptAnimationSettingEnum.AnimRotation)
                        {
                            // Rotation comes from the first behavior of the effect only; the COM
                            // Behaviors collection is 1-based.
                            ksResult.KsAnswerTxt = _slide.TimeLine.MainSequence[i].Behaviors[1].RotationEffect.By.ToString();
                        }
                        else if (propEnum == PptAnimationSettingEnum.AnimTriggerType)
                        {
                            ksResult.KsAnswerTxt = _slide.TimeLine.MainSequence[i].Timing.TriggerType.ToString();
                        }
                        else if (propEnum == PptAnimationSettingEnum.AnimSpeed)
                        {
                            ksResult.KsAnswerTxt = _slide.TimeLine.MainSequence[i].Timing.Speed.ToString();
                        }
                        // Returns on the first matching effect; no match falls through to the
                        // empty answer at the end.
                        return ksResult;
                    }
                }
            }
            else if (propEnum == PptAnimationSettingEnum.MainSequence_TriggerType)
            {
                int numberOfAnimEffect = _slide.TimeLine.MainSequence.Count;
                if (numberOfAnimEffect < MainSequenceIndex)
                {
                    ksResult.ErrInfo = "动画个数小于指定的参数！";
                    return ksResult;
                }
                MSPowerPoint.Effect _An = _slide.TimeLine.MainSequence[MainSequenceIndex];

                string triggerType = _An.Timing.TriggerType.ToString();
                ksResult.KsAnswerTxt = triggerType;
            }
            else if(propEnum == PptAnimationSettingEnum.MainSequence_ShapeText)
            {
                int numberOfAnimEffect = _slide.TimeLine.MainSequence.Count;
                if (numberOfAnimEffect < MainSequenceIndex)
                {
                    ksResult.ErrInfo = "动画个数小于指定的参数！";
                    return ksResult;
                }
                MSPowerPoint.Effect _An = _slide.TimeLine.MainSequence[MainSequenceIndex];

                // '#' marks a shape with no readable text. It stays when the text is empty or
                // whitespace, or when reading the text frame throws, which the empty catch
                // absorbs.
                string shapeText = "#";
                try
                {
                    if (!string.IsNullOrWhiteSpace(_An.Shape.TextFrame.TextRange.Text))
                    {
                        shapeText = _An.Shape.TextFrame.TextRange.Text;
                    }
                }
                catch
                {
                }

                ksResult.KsAnswerTxt = shapeText;
            }
            else if(propEnum == PptAnimationSettingEnum.MainSequence_SoundEffect ||propEnum == PptAnimationSettingEnum.MainSequence_BuildByLevelEffect
                ||propEnum == PptAnimationSettingEnum.MainSequence_TextUnitEffect||propEnum == PptAnimationSettingEnum.MainSequence_AnimateTextInReverse
                ||propEnum == PptAnimationSettingEnum.MainSequence_Amount
                ||propEnum == PptAnimationSettingEnum.MainSequence_AfterEffect)
            {
                int numberOfAnimEffect = _slide.TimeLine.MainSequence.Count;
                if(numberOfAnimEffect<MainSequenceIndex)
                {
                    ksResult.ErrInfo = "动画个数小于指定的参数！";
                    return ksResult;
                }
                MSPowerPoint.Effect _An = _slide.TimeLine.MainSequence[MainSequenceIndex];

                if(propEnum == PptAnimationSettingEnum.MainSequence_SoundEffect)
                {
                    // When the effect has no sound object, KsAnswerTxt stays unset and no error is
                    // given.
                    MSPowerPoint.SoundEffect soundEff = _An.EffectInformation.SoundEffect;

                    if(null != soundEff)
                    {
                        ksResult.KsAnswerTxt = soundEff.Name;
                    }
                }
                else if(propEnum == PptAnimationSettingEnum.MainSequence_BuildByLevelEffect)
                {
                    ksResult.KsAnswerTxt = _An.EffectInformation.BuildByLevelEffect.ToString();
                }
                else if(propEnum== PptAnimationSettingEnum.MainSequence_AfterEffect)
                {
                    // A dim after-effect answers with the dim colour's RGB as a decimal integer
                    // string, and any other after-effect answers with the enum name, so the
                    // expected value differs in form between the two cases.
                    if (_An.EffectInformation.AfterEffect.Equals( Microsoft.Office.Interop.PowerPoint.MsoAnimAfterEffect.msoAnimAfterEffectDim))
                    {
                        ksResult.KsAnswerTxt = _An.EffectInformation.Dim.RGB.ToString();
                    }
                    else
                    {
                        ksResult.KsAnswerTxt = _An.EffectInformation.AfterEffect.ToString();
                    }
                }
                else if(propEnum == PptAnimationSettingEnum.MainSequence_TextUnitEffect)
                {
                    ksResult.KsAnswerTxt = _An.EffectInformation.TextUnitEffect.ToString();
                }
                else if(propEnum == PptAnimationSettingEnum.MainSequence_AnimateTextInReverse)
                {
                    // The tri-state becomes 'true' only for msoTrue; every other state, mixed
                    // included, gives 'false'.
                    ksResult.KsAnswerTxt = _An.EffectInformation.AnimateTextInReverse == Microsoft.Office.Core.MsoTriState.msoTrue ? "true" : "false";
                }
                else if(propEnum == PptAnimationSettingEnum.MainSequence_Amount)
                {
                    ksResult.KsAnswerTxt = _An.EffectParameters.Amount.ToString();
                }
            }
            else if(propEnum == PptAnimationSettingEnum.IsExistAnimOfTextFrame)
            {
                int count_Anim = _slide.TimeLine.MainSequence.Count;
                log.Debug("考生共设置动画数量为：" + count_Anim.ToString());
                // With no effects the answer carries only ErrInfo and no true or false.
                if(count_Anim == 0)
                {
                    ksResult.ErrInfo = "考生未设置动画！";
                }
                else
                {
                    log.Debug("开始判断考生设置的动画是否是在指定的文本框中...");


                    //循环比较
                    bool isExist = false;
                    // The loop stops at the first effect whose shape has z-order position
                    // TextFrame, since only presence matters here.
                    for(int i = 1;i<=count_Anim;i++)
                    {
                        if(_slide.TimeLine.MainSequence[i].Shape.ZOrderPosition == TextFrame)
                        {
                            isExist = true;
                            break;
                        }
                    }

                    if(isExist)
                    {
                        ksResult.KsAnswerDescription = "在指定的文本框'" + TextFrame.ToString() + "'中考生设置了动画。";
                    }
                    else
                    {
                        ksResult.KsAnswerDescription = "考生在指定的文本框'" + TextFrame.ToString() + "'中未设置动画。";
                    }
                    log.Debug(ksResult.KsAnswerDescription);
                    ksResult.KsAnswerTxt = isExist?"true":"false";
                }
            }
            else if(propEnum == PptAnimationSettingEnum.AnimationOrder)
            {
                int count_Anim = _slide.TimeLine.MainSequence.Count;
                log.Debug("考生共设置动画数量为：" + count_Anim.ToString());
                if (count_Anim == 0)
                {
                    ksResult.ErrInfo = "考生未设置动画！";
                }
                else
                {
                    log.Debug("开始判断考生设置的动画是否是在指定的文本框中...");
                    int isExist = -1;
                    // There is no break: when one shape has several effects, the last one's
                    // 1-based position is kept, so matches at 2 and 5 give '5'. A value of -1
                    // means no effect on that shape and is still returned as the answer text.
                    for (int i = 1; i <= count_Anim; i++)
                    {
                        if (_slide.TimeLine.MainSequence[i].Shape.ZOrderPosition == TextFrame)
                        {
                            isExist = i;
                        }
                    }

                    if(isExist != -1)
                    {
                        ksResult.KsAnswerDescription = "在指定的文本框'" + TextFrame.ToString() + "'中考生设置了动画次序为" + isExist.ToString() + "。";
                    }
                    else
                    {
                        ksResult.KsAnswerDescription = "考生在指定的文本框'" + TextFrame.ToString() + "'中未设置动画次序。";
                    }
                    log.Debug(ksResult.KsAnswerDescription);
                    ksResult.KsAnswerTxt = isExist.ToString();
                }
            }
            else if(propEnum == PptAnimationSettingEnum.AnimationDisplayNameOrder)
            {
                // Order by display name is handled separately and reads Define1 rather than
                // TextFrame.
                CheckAnimOrderByDisplayName(ksResult, _slide);

            }
            else if(propEnum == PptAnimationSettingEnum.HasAnimEffectOfFind || propEnum == PptAnimationSettingEnum.IsQuitAnimEffectOfFind)
            {
                int count_Anim = _slide.TimeLine.MainSequence.Count;
                log.Debug("考生共设置动画数量为：" + count_Anim.ToString());
                if (count_Anim == 0)
                {
                    ksResult.ErrInfo = "考生未设置动画！";
                }
                else
                {
                    // Define2, when set, picks which matching effect counts, with 1 meaning the
                    // first; it must be a decimal integer, because Convert.ToInt32 throws on other
                    // text.
                    int idx__ = 1;
                    if (!string.IsNullOrEmpty(Define2))
                        idx__ = Convert.ToInt32(Define2);//控制为第几个

                    int idx_ = 1;
                    bool bln = false;//查找到符合条件的动画
                    MSPowerPoint.Effect _Ef = null;
                    for (int i = 1; i <= count_Anim; i++)
                    {
                        // Effects on shapes without text are skipped and do not count toward the
                        // Define2 occurrence.
                        if (_slide.TimeLine.MainSequence[i].Shape.HasTextFrame == MsoTriState.msoTrue && _slide.TimeLine.MainSequence[i].Shape.TextFrame.HasText == MsoTriState.msoTrue)
                        {//不考虑那些没有文本的图形
                            string txt = _slide.TimeLine.MainSequence[i].Shape.TextFrame.TextRange.Text;
                            // idx_ advances only when the text contains Define1, since && stops
                            // before the increment otherwise. With Define2 '2' and matching texts
                            // at effects 2, 4 and 7, effect 2 compares 2 with 1 and moves idx_ to
                            // 2, so effect 4 is chosen.
                            if (txt.Contains(Define1) && idx__ == idx_++)
                            {
                                _Ef = _slide.TimeLine.MainSequence[i];
                                bln = true;
                                break;
                            }
                        }
                    }

                    if (propEnum == PptAnimationSettingEnum.HasAnimEffectOfFind)
                    {
                        ksResult.KsAnswerTxt = bln ? "true" : "false";
                    }
                    else if (propEnum == PptAnimationSettingEnum.IsQuitAnimEffectOfFind)
                    {
                        // Exit is checked only when a match was found, since _Ef stays null
                        // otherwise; not found and found-but-not-exit both answer 'false'.
                        if (bln && _Ef.Exit == MsoTriState.msoTrue)
                        {
                            ksResult.KsAnswerTxt = "true";
                        }
                        else
                        {
                            ksResult.KsAnswerTxt = "false";
                        }
                    }
                }
            }

            // Reached by branches that do not return on their own, including the z-order searches
            // that found nothing.
            return ksResult;
        }


        /// <summary>
        /// Fills KsAnswerTxt from one effect for the key chosen by GetKsAnswer; a key not listed
        /// leaves the answer unchanged. Each behavior-based option reads Behaviors[1], the effect's
        /// first behavior, so properties of later behaviors cannot be reached here.
        /// </summary>
        private void GetParseResult(PptAnimationSettingEnum pptEnum, MSPowerPoint.Effect eff, KsAnswerOfString ksResult)
        {
            if (pptEnum == PptAnimationSettingEnum.AnimEffect2)
            {
                ksResult.KsAnswerTxt = eff.EffectType.ToString();
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimDuration2)
            {
                ksResult.KsAnswerTxt = eff.Timing.Duration.ToString();
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimTriggerDelayTime2)
            {
                ksResult.KsAnswerTxt = eff.Timing.TriggerDelayTime.ToString();
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimTriggerType2)
            {
                ksResult.KsAnswerTxt = eff.Timing.TriggerType.ToString();
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimDirection2)
            {
                ksResult.KsAnswerTxt = eff.EffectParameters.Direction.ToString();
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimEffectOptions2_BehaviorType)
            {
                ksResult.KsAnswerTxt = eff.Behaviors[1].Type.ToString();
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimEffectOptions2_RotationEffect_By)
            {
                ksResult.KsAnswerTxt = eff.Behaviors[1].RotationEffect.By.ToString();
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimEffectOptions2_RotationEffect_From)
            {
                ksResult.KsAnswerTxt = eff.Behaviors[1].RotationEffect.From.ToString();
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimEffectOptions2_RotationEffect_To)
            {
                ksResult.KsAnswerTxt = eff.Behaviors[1].RotationEffect.To.ToString();
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimEffectOptions2_RotationEffect_All)
            {
                // The combined form is 'By;From;To' in that order, each value written with
                // ToString.
                ksResult.KsAnswerTxt = string.Format("{0};{1};{2}", eff.Behaviors[1].RotationEffect.By.ToString(), eff.Behaviors[1].RotationEffect.From.ToString(), eff.Behaviors[1].RotationEffect.To.ToString());
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimEffectOptions2_ScaleEffect_ByX)
            {
                ksResult.KsAnswerTxt = eff.Behaviors[1].ScaleEffect.ByX.ToString();
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimEffectOptions2_ScaleEffect_ByY)
            {
                ksResult.KsAnswerTxt = eff.Behaviors[1].ScaleEffect.ByY.ToString();
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimEffectOptions2_ScaleEffect_FromX)
            {
                ksResult.KsAnswerTxt = eff.Behaviors[1].ScaleEffect.FromX.ToString();
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimEffectOptions2_ScaleEffect_FromY)
            {
                ksResult.KsAnswerTxt = eff.Behaviors[1].ScaleEffect.FromY.ToString();
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimEffectOptions2_ScaleEffect_ToX)
            {
                ksResult.KsAnswerTxt = eff.Behaviors[1].ScaleEffect.ToX.ToString();
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimEffectOptions2_ScaleEffect_ToY)
            {
                ksResult.KsAnswerTxt = eff.Behaviors[1].ScaleEffect.ToY.ToString();
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimEffectOptions2_ScaleEffect_All)
            {
                // Six values joined by ';' in the order ByX, ByY, FromX, FromY, ToX, ToY.
                ksResult.KsAnswerTxt = string.Format("{0};{1};{2};{3};{4};{5}", eff.Behaviors[1].ScaleEffect.ByX.ToString(), eff.Behaviors[1].ScaleEffect.ByY.ToString(), eff.Behaviors[1].ScaleEffect.FromX.ToString(), eff.Behaviors[1].ScaleEffect.FromY.ToString(), eff.Behaviors[1].ScaleEffect.ToX.ToString(), eff.Behaviors[1].ScaleEffect.ToY.ToString());
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimEffectProps)
            {
                // Generic read: Define8 is passed with the effect to
                // ComReflectionUtils.GetPropertyByProps, and whatever that returns is turned into
                // text.
                ksResult.KsAnswerTxt = SYNETOR.QB.FileOperationItem.Mark.CommonUtils.ComReflectionUtils.GetPropertyByProps(eff,this.Define8).ToString();
            }
            else if (pptEnum == PptAnimationSettingEnum.AnimEffectBehaviorsProps)
            {
                // Same generic read, applied to the first behavior instead of the effect itself.
                ksResult.KsAnswerTxt = SYNETOR.QB.FileOperationItem.Mark.CommonUtils.ComReflectionUtils.GetPropertyByProps(eff.Behaviors[1], this.Define8).ToString();
            }
        }

        private void CheckAnimOrderByDisplayName(KsAnswerOfString ksResult, MSPowerPoint.Slide slide)
        {
            // RemoveEmptyEntries drops empty parts, so 'A@@@@B' gives two names and a Define1 made
            // only of separators gives none.
            string[] info = Define1.Split(new string[] { "@@" }, StringSplitOptions.RemoveEmptyEntries);
            if(info.Length == 0)
            {
                // With no names to compare, the answer is 'true' without looking at the slide,
                // which is a different form from the ';'-joined result below.
                ksResult.KsAnswerTxt = "true";
                return;
            }

            //开始比较
            int numberOfAnimEffect = slide.TimeLine.MainSequence.Count;
            if(numberOfAnimEffect == 0)
            {
                ksResult.ErrInfo = "考生未设置动画！";
            }
            else
            {
                StringBuilder objBuilder = new StringBuilder();
                for(int i = 1;i<=numberOfAnimEffect;i++)
                {
                    MSPowerPoint.Effect anim = slide.TimeLine.MainSequence[i];
                    string dispNameOfAnim = anim.DisplayName;
                    // Effects beyond the number of names still add a bare ';', so the result
                    // always has one slot per effect.
                    if (i - 1 < info.Length && dispNameOfAnim.Contains(info[i - 1]))
                    {
                        objBuilder.Append(info[i - 1]);
                    }
                    objBuilder.Append(";");
                }
                ksResult.KsAnswerTxt = objBuilder.ToString();
            }
        }
    }
}
