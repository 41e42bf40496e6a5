/*
 * Reads one scoring property from a PowerPoint presentation reached through COM interop and
 * returns it as a text answer. GetKsAnswer casts the incoming object to a presentation and turns
 * the inherited OpvbKey.PropKey into a PptBodyEnum value. It then runs the branch for that value,
 * which reads slide, shape, animation, hyperlink, section, background or page-setup data. Several
 * branches use the inherited SlideNum, SectionNum, Find and Define1 parameters to pick a slide, a
 * section or text to match. GetEffectNums counts slide transitions, and IsContainString does the
 * case-insensitive text match used when searching slide titles.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using MsMsOfficeDrawing = Microsoft.Office.Interop.PowerPoint;
using SysDrawing = System.Drawing;

using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.Log;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com
{
    /// <summary>
    /// Presentation-body parser for the COM path. It keeps no state between calls apart from the
    /// logger, so every answer is computed fresh from the presentation passed in and from the
    /// parameters inherited from AbstractPptParseParamOfBody.
    /// </summary>
    public class PptParseParamOfBodyCom : AbstractPptParseParamOfBody
    {
        /// <summary>
        /// Logger named after this class. The HyperlinkContent, FindSlidesTitle,
        /// DisplayOnTitleSlide and section branches use it to trace what was compared and found.
        /// </summary>
        private ILogger log = LoggerClient.GetLogger("PptParseParamOfBodyCom");

        /// <summary>
        /// Returns a KsAnswerOfString filled by exactly one branch, chosen by the parsed property
        /// key. Branches report a problem by setting ErrInfo instead of throwing. The only
        /// exception thrown here on purpose is for a non-presentation argument. COM collections
        /// such as Slides, Shapes and MainSequence are indexed from 1, so every loop runs from 1 to
        /// Count inclusive. scoringResourcePath is not read in this method.
        /// </summary>
        public override IKsAnswer GetKsAnswer(Object obj, string scoringResourcePath)
        {
            // An "as" cast yields null for any other type, including a null argument. The next
            // line turns that null into an IllegalMarkParamException, so every later branch can
            // rely on objPres being set.
            MsMsOfficeDrawing._Presentation objPres = obj as MsMsOfficeDrawing._Presentation;
            if (objPres == null) throw new SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData.IllegalMarkParamException("PptParseParamOfBodyCom", "不是要求的MSPowerPoint._Presentation类型！");
            PptBodyEnum keyPptBody = PptBodyEnum.NotSupport;

            try
            {
                // Parsing ignores case, so a key such as "slidecountnums" resolves to
                // SlideCountNums. A key that does not parse, including a null or empty one, throws
                // here and is mapped to NotSupport.
                keyPptBody = (PptBodyEnum)Enum.Parse(typeof(PptBodyEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception ex)
            {
                keyPptBody = PptBodyEnum.NotSupport;
            }

            // One answer object is shared by all branches. Branches that do not return early fall
            // through to the final return with whatever they set.
            KsAnswerOfString ksAnswer = new KsAnswerOfString();
            if (keyPptBody == PptBodyEnum.NotSupport)
            {
                ksAnswer.ErrInfo = "不支持的属性类型！";
                return ksAnswer;
            }

            string ks = string.Empty;
            if (keyPptBody == PptBodyEnum.SlideCountNums)
            {
                int slideCount = 0;
                if (objPres != null)
                {
                    slideCount = objPres.Slides.Count;
                }
                else
                {
                    ksAnswer.ErrInfo = "MSPowerPoint._Presentation对象为空！";
                    return ksAnswer;
                }

                ksAnswer.KsAnswerTxt = slideCount.ToString();
            }

            else if (keyPptBody == PptBodyEnum.SectionCount)
            {
                int count = 0;
                if (objPres != null)
                {
                    count = objPres.SectionProperties.Count;
                }
                else
                {
                    ksAnswer.ErrInfo = "MSPowerPoint._Presentation对象为空！";
                    return ksAnswer;
                }
                ksAnswer.KsAnswerTxt = count.ToString();
            }
            else if (keyPptBody == PptBodyEnum.TimeLineNotRepeatNums)
            {
                // Collects the distinct animation effect types used in the main sequences of all
                // slides. Effects are compared by their enum name. For example, Fly on two slides
                // plus one Fade gives 2.
                List<String> lstDif = new List<string>();
                int sCount = objPres.Slides.Count;
                for (int i = 1; i <= sCount; i++)
                {
                    // The main-sequence count is re-read on every iteration rather than cached.
                    // Effects are read through a fresh Slides[i] lookup each time.
                    for (int j = 1; j <= objPres.Slides[i].TimeLine.MainSequence.Count; j++)
                    {
                        Microsoft.Office.Interop.PowerPoint.MsoAnimEffect msoAnim = objPres.Slides[i].TimeLine.MainSequence[j].EffectType;
                        if (!lstDif.Contains(msoAnim.ToString()))
                            lstDif.Add(msoAnim.ToString());
                    }
                }

                ksAnswer.KsAnswerTxt = lstDif.Count.ToString();
            }

            else if (keyPptBody == PptBodyEnum.EntryEffectNums)
            {
                // Passing true counts every non-None transition, including repeats. SectionNum
                // greater than 0 limits the count to slides in that section. See GetEffectNums.
                int nums = GetEffectNums(objPres, true , this.SectionNum);
                ksAnswer.KsAnswerTxt = nums.ToString();
                ksAnswer.KsAnswerDescription = "给定范围内幻灯片切换方式(包含重复)数量为:" + nums.ToString();
            }

            else if (keyPptBody == PptBodyEnum.EntryEffectNotRepeatNums)
            {
                // Same walk as the line above, but each transition name is counted once. For
                // example, slides with Fade, Fade and Cut give 2 here and 3 in the branch above.
                int notRepeat = GetEffectNums(objPres, false , this.SectionNum);
                ksAnswer.KsAnswerTxt = notRepeat.ToString();
                ksAnswer.KsAnswerDescription = "给定范围内幻灯片不重复切换方式数量为:" + notRepeat.ToString();

            }

            else if (keyPptBody == PptBodyEnum.SlidesHyperlinkNums)
            {
                // This variable holds the slide count and sets the loop bound. It does not hold a
                // hyperlink count.
                int totalHyerlinksNum = objPres.Slides.Count;
                int totalNums = 0;
                for (int i = 1; i <= totalHyerlinksNum; i++)
                {
                    Slide tmpSlide = objPres.Slides[i];
                    foreach (Hyperlink hyp in tmpSlide.Hyperlinks)
                    {
                        // A hyperlink counts when either its Address or its SubAddress is
                        // non-empty. A link with both empty is skipped. For example, a web link
                        // counts and so does a jump to another slide that has only a SubAddress.
                        if (!(string.IsNullOrEmpty(hyp.Address) && string.IsNullOrEmpty(hyp.SubAddress)))
                            totalNums++;
                    }
                }
                ksAnswer.KsAnswerTxt = totalNums.ToString();
            }
            else if (keyPptBody == PptBodyEnum.SlideByIndexHyperlinkNums)
            {
                int total_SingleSlideNums = objPres.Slides.Count;
                int slideHyperNums = 0;
                for (int slide_index = 1; slide_index <= total_SingleSlideNums; slide_index++)
                {
                    // SlideNum of 0 or below counts links on every slide. Otherwise only the slide
                    // whose 1-based position equals SlideNum is examined. A SlideNum past the last
                    // slide yields 0.
                    if (slide_index == this.SlideNum || this.SlideNum <= 0)
                    {
                        Slide tmpSlide = objPres.Slides[slide_index];
                        foreach (Hyperlink hyp in tmpSlide.Hyperlinks)
                        {
                            if (!(string.IsNullOrEmpty(hyp.Address) && string.IsNullOrEmpty(hyp.SubAddress)))
                                slideHyperNums++;
                        }
                    }
                }
                ksAnswer.KsAnswerTxt = slideHyperNums.ToString();
            }
            else if (keyPptBody == PptBodyEnum.LayoutNums)
            {
                // Counts distinct layout values over all slides. For example, three slides with
                // Title, Text and Text layouts give 2.
                int slideNums = objPres.Slides.Count;
                List<String> lstDif = new List<string>();
                for (int sIndex = 1; sIndex <= slideNums; sIndex++)
                {
                    PpSlideLayout layout = objPres.Slides[sIndex].Layout;
                    if (!lstDif.Contains(layout.ToString()))
                        lstDif.Add(layout.ToString());
                }
                ksAnswer.KsAnswerTxt = lstDif.Count.ToString();
            }
            else if (keyPptBody == PptBodyEnum.TextSchemeColorNums)
            {
                int slideCount = objPres.Slides.Count;
                int totalCounts = 0;
                for (int s = 1; s <= slideCount; s++)
                {
                    // Only shapes that report a text frame are inspected. Reading TextFrame on
                    // other shapes is avoided by this check.
                    for (int ss = 1; ss <= objPres.Slides[s].Shapes.Count; ss++)
                    {
                        if (objPres.Slides[s].Shapes[ss].HasTextFrame == MsoTriState.msoTrue)
                        {
                            // Paragraphs(-1, -1) asks for the full text range. The loop below
                            // counts each element enumerated from it whose font colour is set from
                            // the theme rather than as a direct colour.
                            TextRange tr = objPres.Slides[s].Shapes[ss].TextFrame.TextRange.Paragraphs(-1, -1);
                            foreach (TextRange eachtr in tr)
                            {
                                if (eachtr.Font.Color.ObjectThemeColor != MsoThemeColorIndex.msoNotThemeColor)
                                    totalCounts++;
                            }
                        }
                    }
                }

                ksAnswer.KsAnswerTxt = totalCounts.ToString();
            }
            else if (keyPptBody == PptBodyEnum.MediaTypeSoundAutoLoopPlayNums)
            {
                int slideCount = objPres.Slides.Count;
                int soundNums = 0;
                int autoPlayNums = 0;
                for (int i = 1; i <= slideCount; i++)
                {
                    for (int j = 1; j <= objPres.Slides[i].Shapes.Count; j++)
                    {
                        // A shape must first be a media shape before MediaType is read. The check
                        // then narrows to sound media.
                        if (objPres.Slides[i].Shapes[j].Type == MsoShapeType.msoMedia)
                        {
                            if ((objPres.Slides[i].Shapes[j].MediaType == PpMediaType.ppMediaTypeSound))
                            {
                                soundNums++;
                                // Among sound shapes, only those whose play settings loop until
                                // stopped are counted as auto-loop. The answer text is that loop
                                // count, and the description also reports the total number of
                                // sounds.
                                if (objPres.Slides[i].Shapes[j].AnimationSettings.PlaySettings.LoopUntilStopped == MsoTriState.msoTrue)
                                {
                                    autoPlayNums++;
                                }
                            }
                        }
                    }
                }

                ksAnswer.KsAnswerDescription = " 音频个数:'" + soundNums.ToString() + "' 对应的自动循环播放设置数：'" + autoPlayNums.ToString() + "'";
                ksAnswer.KsAnswerTxt = autoPlayNums.ToString();
            }
            else if (keyPptBody == PptBodyEnum.PicNums)
            {
                int nums = 0;
                int slideCount = objPres.Slides.Count;

                for (int slideIndex = 1; slideIndex <= slideCount; slideIndex++)
                {
                    Slide destSlide = objPres.Slides[slideIndex];
                    int shapNums = destSlide.Shapes.Count;
                    for (int shapIndex = 1; shapIndex <= shapNums; shapIndex++)
                    {
                        Shape shap = destSlide.Shapes[shapIndex];
                        // Direct pictures and linked pictures count, as do placeholders whose
                        // contained type is a picture. A picture dropped into a content
                        // placeholder therefore still counts.
                        if (shap.Type == MsoShapeType.msoPicture || shap.Type == MsoShapeType.msoLinkedPicture)
                        {
                            nums++;
                        }
                        else if (shap.Type == MsoShapeType.msoPlaceholder)
                        {
                            if (shap.PlaceholderFormat.ContainedType == MsoShapeType.msoPicture || shap.PlaceholderFormat.ContainedType == MsoShapeType.msoLinkedPicture)
                            {
                                nums++;
                            }
                        }
                    }
                }


                ksAnswer.KsAnswerTxt = nums.ToString();
            }
            else if (keyPptBody == PptBodyEnum.GradientNumRange)
            {
                int slideCount = objPres.Slides.Count;
                //超出非默认背景渐变数
                int transRange = 0;
                // ColorTranslator.ToOle gives white as an OLE colour integer, the same encoding as
                // the Fill.ForeColor.RGB value it is compared with.
                int nowhiteBackgroundNum = ColorTranslator.ToOle(Color.White);//得到幻灯片默认背景颜色
                for (int index = 1; index <= slideCount; index++)
                {
                    // A slide is skipped only when its background is a solid fill and that fill is
                    // white. Any other fill type, or a solid fill of another colour, adds one. For
                    // example, white, gradient and solid blue backgrounds give 2.
                    if ((objPres.Slides[index].Background.Fill.Type == MsoFillType.msoFillSolid) && (objPres.Slides[index].Background.Fill.ForeColor.RGB == nowhiteBackgroundNum))
                    { }
                    else
                        transRange++;
                }

                ksAnswer.KsAnswerTxt = transRange.ToString();
            }
            else if (keyPptBody == PptBodyEnum.HyperlinkContent)
            {
                int slideCount = objPres.Slides.Count;
                // SlideNum must lie between 1 and the slide count. SlideNum is used as the 1-based index into
                // Slides.
                if (slideCount < this.SlideNum || this.SlideNum <= 0)
                {
                    ksAnswer.ErrInfo = "考生幻灯片个数小于指定的参数！";
                    log.Debug("考生幻灯片个数为:" + slideCount.ToString());
                    return ksAnswer;
                }

                // After the range check above, SlideNum indexes the slide directly. Only that
                // slide's hyperlinks are searched.
                Slide curSlide = objPres.Slides[SlideNum];
                int hypNum = curSlide.Hyperlinks.Count;
                string findAddress = string.Empty;//找到的href
                if (hypNum > 0)
                {
                    foreach (Hyperlink hyp in curSlide.Hyperlinks)
                    {
                        string txtToDisPlay = hyp.TextToDisplay.Trim();
                        log.Debug("链接文本为'" + txtToDisPlay + "';题目参数中链接文本为'" + Find + "'");

                        // Matching trims the display text and compares it, lower-cased, with the
                        // lower-cased Find as a substring. The first hyperlink that matches ends
                        // the search. For example, Find "home" matches the display text " Home
                        // Page ".
                        if (!string.IsNullOrEmpty(txtToDisPlay) && txtToDisPlay.ToLower().Contains(Find.ToLower()))//是不是这个链接
                        {
                            log.Debug("题目参数中链接文本为'" + Find + "',包含考生作答的链接文本！");

                            // The web address is preferred. If it is empty, the in-document
                            // SubAddress is returned, so a link to another slide still yields a
                            // non-empty answer.
                            if (!string.IsNullOrEmpty(hyp.Address))
                                findAddress = hyp.Address;
                            else
                                findAddress = hyp.SubAddress;

                            log.Debug("链接地址为'" + findAddress + "'");
                            ksAnswer.KsAnswerTxt = findAddress;

                            return ksAnswer;
                        }
                    }
                    // Reached only when the slide has hyperlinks but none matched Find. The log
                    // lines above record each display text that was compared.
                    ksAnswer.ErrInfo = "考生未按要求设置超链接！具体参见日志。";
                }
                else
                {
                    ksAnswer.ErrInfo = "考生未设置超链接！";
                }
            }
            else if (keyPptBody == PptBodyEnum.FindSlidesTitle)
            {
                int slides = objPres.Slides.Count;
                string find = this.Find;

                string slideTitle = string.Empty;
                bool success = false;
                for (int i = 1; i <= slides; i++)
                {
                    int slideShapes = objPres.Slides[i].Shapes.Count;


                    // Only slides with more than one shape are examined. On those, the first shape
                    // in z-order is taken as the title candidate. A slide holding a single shape
                    // is never searched.
                    if (slideShapes > 1)
                    {
                        Shape tmpShape = objPres.Slides[i].Shapes[1];

                        if (tmpShape.HasTextFrame == MsoTriState.msoTrue && tmpShape.TextFrame.HasText == MsoTriState.msoTrue)
                        {
                            slideTitle = tmpShape.TextFrame.TextRange.Text;
                            // IsContainString ignores case and removes spaces from Find. The first
                            // slide that matches sets the answer to "true" and stops the loop. If
                            // no slide matches, the block below writes "false".
                            if (this.IsContainString(slideTitle, find))
                            {
                                ksAnswer.KsAnswerTxt = "true";

                                ksAnswer.KsAnswerDescription = "第1个图形中找到了:" + slideTitle;
                                log.Debug("在第'" + i.ToString() + "'个幻灯片的第1个图形中找到给定文字,'" + slideTitle + "'");

                                success = true;
                                break;
                            }
                        }

                    }
                }
                if (!success)
                {
                    ksAnswer.KsAnswerTxt = "false";
                    ksAnswer.KsAnswerDescription = "未找到要求的文字'" + find + "'";
                    log.Debug(ksAnswer.KsAnswerDescription);
                }
            }
            else if (keyPptBody == PptBodyEnum.DisplayOnTitleSlide)
            {
                int totalSlides = objPres.Slides.Count;
                bool success = true;
                for (int i = 1; i <= totalSlides; i++)
                {
                    Slide destSlide = objPres.Slides[i];
                    // Title-layout slides fail when neither the footer nor the slide number is
                    // hidden. A title slide with the footer shown and the slide number hidden
                    // therefore passes.
                    if (destSlide.Layout == PpSlideLayout.ppLayoutTitle)
                    {
                        if (destSlide.HeadersFooters.Footer.Visible != MsoTriState.msoFalse && destSlide.HeadersFooters.SlideNumber.Visible != MsoTriState.msoFalse)
                        {
                            success = false;
                            break;
                        }
                    }
                    else
                    {
                        // Other slides fail only when neither the footer nor the slide number is
                        // shown. So a non-title slide with just a footer passes, while one with
                        // both hidden stops the loop with "false".
                        if (destSlide.HeadersFooters.Footer.Visible != MsoTriState.msoTrue && destSlide.HeadersFooters.SlideNumber.Visible != MsoTriState.msoTrue)
                        {
                            success = false;
                            break;
                        }
                    }
                }
                ksAnswer.KsAnswerTxt = success ? "true" : "false";
                if (!success)
                {
                    ksAnswer.KsAnswerDescription = "未按题目要求【除标题页之外，为其他幻灯片添加页脚及幻灯片编号】设置";
                }
                else
                {
                    ksAnswer.KsAnswerDescription = "按题目要求【除标题页之外，为其他幻灯片添加页脚及幻灯片编号】";
                }
                log.Debug(ksAnswer.KsAnswerDescription);
            }
            else if (keyPptBody == PptBodyEnum.FindSectionName)
            {
                int sectionCount = objPres.SectionProperties.Count;
                string txt = "";
                // SectionNum -1 joins every section name, each followed by a comma. For example,
                // sections Intro and Body give "Intro,Body,".
                if (this.SectionNum == -1)
                {
                    for (int index = 1; index <= sectionCount; index++)
                    {
                        txt += objPres.SectionProperties.Name(index) + ",";
                    }
                }
                else if (sectionCount >= this.SectionNum)
                {
                    txt = objPres.SectionProperties.Name(this.SectionNum);
                }
                else
                {
                    ksAnswer.KsAnswerDescription = "未找到指定的第'" + this.SectionNum.ToString() + "'节!";
                }
                log.Debug("找到指定节'" + this.SectionNum.ToString() + "'的名称为'" + txt.ToString() + "'");
                ksAnswer.KsAnswerTxt = txt;
                return ksAnswer;
            }
            else if (keyPptBody == PptBodyEnum.SectionSlidesCount)
            {
                int txt = 0;
                int sectionCount = objPres.SectionProperties.Count;
                // SectionNum -1 stands for the whole presentation, so the total slide count is
                // returned. An out-of-range section leaves the count at 0, and the description
                // written below then reports 0.
                if (this.SectionNum == -1)
                {
                    txt = objPres.Slides.Count;
                }
                else if (sectionCount >= this.SectionNum)
                {
                    txt = objPres.SectionProperties.SlidesCount(this.SectionNum);
                }
                else
                {
                    ksAnswer.KsAnswerDescription = "未找到指定的第'" + this.SectionNum.ToString() + "'节!";
                }
                ksAnswer.KsAnswerTxt = txt.ToString();
                ksAnswer.KsAnswerDescription = "找到指定节'" + this.SectionNum.ToString() + "'下数量为" + txt.ToString();
                log.Debug(ksAnswer.KsAnswerDescription);
                return ksAnswer;
            }
            else if (keyPptBody == PptBodyEnum.SectionFirstSlideIndex)
            {
                int txt = 0;
                int sectionCount = objPres.SectionProperties.Count;
                // SectionNum -1 is answered with 1, the first slide of the presentation. An
                // out-of-range section answers 0.
                if (this.SectionNum == -1)
                {
                    txt = 1;
                }
                else if (sectionCount >= this.SectionNum)
                {
                    txt = objPres.SectionProperties.FirstSlide(this.SectionNum);
                }
                else
                {
                    ksAnswer.KsAnswerDescription = "未找到指定的第'" + this.SectionNum.ToString() + "'节!";
                }
                ksAnswer.KsAnswerTxt = txt.ToString();
                ksAnswer.KsAnswerDescription = "找到指定节'" + this.SectionNum.ToString() + "'下第一张幻灯片序号为" + txt.ToString();
                log.Debug(ksAnswer.KsAnswerDescription);
                return ksAnswer;
            }
            else if (keyPptBody == PptBodyEnum.SlideNumberVisible)
            {
                int index = 0;
                // The slides are enumerated while a 1-based position is counted. Only the slide at
                // position SlideNum is checked. SlideNum of 0 or below, or past the last slide,
                // matches nothing and ends with ErrInfo.
                foreach (Slide eachSlide in objPres.Slides)
                {
                    index++;
                    if (this.SlideNum == index)
                    {
                        if (eachSlide.HeadersFooters.SlideNumber.Visible == MsoTriState.msoTrue)
                        {
                            ksAnswer.KsAnswerTxt = "true";
                            ksAnswer.KsAnswerDescription = "页码已显示";
                        }
                        else
                        {
                            ksAnswer.KsAnswerTxt = "false";
                            ksAnswer.KsAnswerDescription = "页码未显示";
                        }
                        return ksAnswer;
                    }

                }
                ksAnswer.ErrInfo = "未找到第" + this.SlideNum.ToString() + "个幻灯片。";
                return ksAnswer;
            }
            else if (keyPptBody == PptBodyEnum.DateAndTimeVisible)
            {
                int index = 0;
                foreach (Slide eachSlide in objPres.Slides)
                {
                    index++;
                    if (this.SlideNum == index)
                    {
                        if (eachSlide.HeadersFooters.DateAndTime.Visible == MsoTriState.msoTrue)
                        {
                            ksAnswer.KsAnswerTxt = "true";
                            ksAnswer.KsAnswerDescription = "日期和时间已显示";
                        }
                        else
                        {
                            ksAnswer.KsAnswerTxt = "false";
                            ksAnswer.KsAnswerDescription = "日期和时间未显示";
                        }
                        return ksAnswer;
                    }

                }
                ksAnswer.ErrInfo = "未找到第" + this.SlideNum.ToString() + "个幻灯片。";
                return ksAnswer;
            }
            else if (keyPptBody == PptBodyEnum.AutoTransitionTime ||
                     keyPptBody == PptBodyEnum.IsAdvanceOnTime ||
                     keyPptBody == PptBodyEnum.AutoTransitionDuration ||
                     keyPptBody == PptBodyEnum.AutoTransitionSoundName)
            {
                int index = 0;
                // Unlike the two visibility branches above, a SlideNum of 0 or below falls back to
                // the first slide here.
                int findIndex = this.SlideNum <= 0 ? 1 : this.SlideNum;
                foreach (Slide eachSlide in objPres.Slides)
                {
                    index++;
                    if (findIndex == index)
                    {
                        if (keyPptBody == PptBodyEnum.AutoTransitionTime)
                        {
                            // When the slide does not advance on a timer, the answer is -1 rather
                            // than the stored AdvanceTime. This keeps a leftover time value from
                            // counting as a timed advance.
                            if (eachSlide.SlideShowTransition.AdvanceOnTime == MsoTriState.msoTrue)
                                ksAnswer.KsAnswerTxt = eachSlide.SlideShowTransition.AdvanceTime.ToString();
                            else ksAnswer.KsAnswerTxt = "-1";
                        }
                        else if (keyPptBody == PptBodyEnum.IsAdvanceOnTime)
                            ksAnswer.KsAnswerTxt = (eachSlide.SlideShowTransition.AdvanceOnTime == MsoTriState.msoTrue) ? "true" : "false";
                        else if (keyPptBody == PptBodyEnum.AutoTransitionDuration)
                            ksAnswer.KsAnswerTxt = eachSlide.SlideShowTransition.Duration.ToString();
                        else if (keyPptBody == PptBodyEnum.AutoTransitionSoundName)
                        {
                            // With no transition sound, KsAnswerTxt is left unset. Otherwise the
                            // answer is the sound effect's name.
                            if (eachSlide.SlideShowTransition.SoundEffect.Type != PpSoundEffectType.ppSoundNone)
                            {
                                ksAnswer.KsAnswerTxt = eachSlide.SlideShowTransition.SoundEffect.Name;
                            }
                        }
                        return ksAnswer;
                    }
                }
                // Reached only when SlideNum is beyond the last slide, because every matched slide
                // returns inside the loop.
                ksAnswer.ErrInfo = "根据题目要求未找到正确的作答";
                return ksAnswer;
            }
            else if (keyPptBody == PptBodyEnum.GetAllMediaFile)
            {
                int index = 0;
                int findIndex = this.SlideNum <= 0 ? 1 : this.SlideNum;
                StringBuilder sb = new StringBuilder();
                foreach (Slide eachSlide in objPres.Slides)
                {
                    index++;
                    if (findIndex == index)
                    {
                        // Only sound media on the chosen slide are listed. Each name is followed
                        // by a comma, for example "Sound 1,Sound 2,". A slide without sounds gives
                        // an empty string, not an error.
                        for (int i = 1; i <= eachSlide.Shapes.Count; i++)
                        {
                            if (eachSlide.Shapes[i].Type == MsoShapeType.msoMedia)
                            {
                                if ((eachSlide.Shapes[i].MediaType == PpMediaType.ppMediaTypeSound))
                                {
                                    sb.Append(eachSlide.Shapes[i].Name + ",");
                                }
                            }
                        }
                    }
                }
                ksAnswer.KsAnswerTxt = sb.ToString();
                return ksAnswer;
            }
            else if (keyPptBody == PptBodyEnum.GetObjectNameByType ||
                     keyPptBody == PptBodyEnum.GetObjectOleValueByType)
            {
                int index = 0;
                int findIndex = this.SlideNum <= 0 ? 1 : this.SlideNum;
                StringBuilder sb = new StringBuilder();
                foreach (Slide eachSlide in objPres.Slides)
                {
                    index++;
                    if (findIndex == index)
                    {
                        for (int i = 1; i <= eachSlide.Shapes.Count; i++)
                        {
                            // Define1 is matched as a substring of the shape type's enum name. For
                            // example, "Picture" matches both msoPicture and msoLinkedPicture, and
                            // "Media" matches msoMedia.
                            if (eachSlide.Shapes[i].Type.ToString().Contains(this.Define1))
                            {
                                if (keyPptBody == PptBodyEnum.GetObjectNameByType)
                                {
                                    sb.Append(eachSlide.Shapes[i].Name + ",");
                                }
                                else if (keyPptBody == PptBodyEnum.GetObjectOleValueByType)
                                {
                                    // Reads a Movie property from the embedded OLE object through
                                    // late binding. The value is resolved only at run time against
                                    // whatever object the shape hosts.
                                    sb.Append(eachSlide.Shapes[i].OLEFormat.Object.Movie + ",");
                                }
                            }
                        }
                    }
                }
                ksAnswer.KsAnswerTxt = sb.ToString();
                return ksAnswer;
            }
            else if (keyPptBody == PptBodyEnum.IsExistsMediaTypeSound ||
                     keyPptBody == PptBodyEnum.MediaVideoName ||
                     keyPptBody == PptBodyEnum.MediaVideoProps)
            {
                int index = 0;
                int findIndex = this.SlideNum <= 0 ? 1 : this.SlideNum;
                foreach (Slide eachSlide in objPres.Slides)
                {
                    index++;
                    if (findIndex == index)
                    {
                        for (int i = 1; i <= eachSlide.Shapes.Count; i++)
                        {
                            if (eachSlide.Shapes[i].Type == MsoShapeType.msoMedia)
                            {
                                // The first sound or movie shape on the chosen slide decides the
                                // answer, and the method returns right after handling it. If no
                                // such shape exists, the answer is "false".
                                if ((eachSlide.Shapes[i].MediaType == PpMediaType.ppMediaTypeSound ||
                                     eachSlide.Shapes[i].MediaType == PpMediaType.ppMediaTypeMovie))
                                {
                                    if (keyPptBody == PptBodyEnum.IsExistsMediaTypeSound)
                                    {
                                        ksAnswer.KsAnswerTxt = "true";
                                    }
                                    else if (keyPptBody == PptBodyEnum.MediaVideoName)
                                    {
                                        ksAnswer.KsAnswerTxt = eachSlide.Shapes[i].Name;
                                    }
                                    else if (keyPptBody == PptBodyEnum.MediaVideoProps)
                                    {
                                        string txt = "";
                                        // Define1 chooses one property by keyword. The first
                                        // keyword reads the animation's AdvanceMode and the second
                                        // reads HideWhileNotPlaying. If neither keyword is
                                        // present, the answer is an empty string.
                                        if (this.Define1.Contains("触发类型"))
                                        {
                                            txt += eachSlide.Shapes[i].AnimationSettings.AdvanceMode.ToString() + "|";
                                        }
                                        else if (this.Define1.Contains("未播放时隐藏"))
                                        {
                                            txt += eachSlide.Shapes[i].AnimationSettings.PlaySettings.HideWhileNotPlaying.ToString() + "|";
                                        }
                                        // Removes the '|' separator appended above, leaving just
                                        // the property value.
                                        ksAnswer.KsAnswerTxt = txt.Trim(new char[] { '|' });
                                    }
                                    return ksAnswer;
                                }
                            }
                        }
                    }
                }
                ksAnswer.KsAnswerTxt = "false";
                return ksAnswer;
            }
            else if (keyPptBody == PptBodyEnum.PicTxtTimeLinesOrder)
            {
                int index = 0;
                int findIndex = this.SlideNum <= 0 ? 1 : this.SlideNum;
                // Define1 lists the expected animation targets in order, separated by "@@". Empty
                // pieces are dropped, so an empty Define1 gives no targets and the answer is
                // "true" right away.
                string[] mps = this.Define1.Split(new string[] { "@@" }, StringSplitOptions.RemoveEmptyEntries);
                if (mps.Length == 0)
                {
                    ksAnswer.KsAnswerTxt = "true";
                    return ksAnswer;
                }
                int totalCount = mps.Length;
                foreach (Slide eachSlide in objPres.Slides)
                {
                    index++;
                    if (findIndex == index)
                    {
                        int timeLinesnum = eachSlide.TimeLine.MainSequence.Count;
                        if (timeLinesnum == 0)
                        {
                            ksAnswer.ErrInfo = "考生未设置动画！";
                            return ksAnswer;
                        }

                        string tmpTxt = "";
                        string Mark = "";
                        int hasCount = 0;

                        for (int i = 1; i <= timeLinesnum; i++)
                        {
                            tmpTxt = "";
                            // Each animated shape is reduced to a label. A shape with text gives
                            // its text, a picture or picture placeholder gives "Pic", and SmartArt
                            // gives "SmartArt". Any other shape gives an empty label.
                            if (eachSlide.TimeLine.MainSequence[i].Shape.HasTextFrame == MsoTriState.msoTrue && eachSlide.TimeLine.MainSequence[i].Shape.TextFrame.HasText == MsoTriState.msoTrue)
                                tmpTxt = eachSlide.TimeLine.MainSequence[i].Shape.TextFrame.TextRange.Text;

                            else if (eachSlide.TimeLine.MainSequence[i].Shape.Type == MsoShapeType.msoPicture ||
                                eachSlide.TimeLine.MainSequence[i].Shape.Type == MsoShapeType.msoLinkedPicture ||
                                (eachSlide.TimeLine.MainSequence[i].Shape.Type == MsoShapeType.msoPlaceholder &&
                                (eachSlide.TimeLine.MainSequence[i].Shape.PlaceholderFormat.ContainedType == MsoShapeType.msoPicture || eachSlide.TimeLine.MainSequence[i].Shape.PlaceholderFormat.ContainedType == MsoShapeType.msoLinkedPicture)))
                                tmpTxt = "Pic";

                            else if (eachSlide.TimeLine.MainSequence[i].Shape.Type == MsoShapeType.msoSmartArt || (eachSlide.TimeLine.MainSequence[i].Shape.Type == MsoShapeType.msoPlaceholder && eachSlide.TimeLine.MainSequence[i].Shape.PlaceholderFormat.ContainedType == MsoShapeType.msoSmartArt))
                                tmpTxt = "SmartArt";

                            // Targets are matched in order as a case-insensitive substring, and
                            // unrelated effects may sit between them. For example, Define1
                            // "Title@@Pic" against effects on [picture, "Title text", picture]
                            // skips the first picture, matches "Title", then matches the second
                            // picture.
                            if (hasCount < totalCount && tmpTxt.ToLower().Contains(mps[hasCount].ToLower()))
                            {
                                Mark += tmpTxt + " ===== ";
                                hasCount++;
                            }

                            // Scanning stops once every target has been matched. Mark holds the
                            // matched labels and is returned as the description.
                            if (hasCount == totalCount) break;

                        }
                        if (hasCount >= totalCount)
                            ksAnswer.KsAnswerTxt = "true";
                        else ksAnswer.KsAnswerTxt = "false";

                        ksAnswer.KsAnswerDescription = Mark;
                        return ksAnswer;
                    }
                }
                ksAnswer.KsAnswerTxt = "false";
                return ksAnswer;
            }
            else if (keyPptBody == PptBodyEnum.PicTimeLinesOrderShapeLeft)
            {
                int index = 0;
                int findIndex = this.SlideNum <= 0 ? 1 : this.SlideNum;
                List<double> lstShapeLeft = new List<double>();

                foreach (Slide eachSlide in objPres.Slides)
                {
                    index++;
                    if (findIndex == index)
                    {
                        int timeLinesnum = eachSlide.TimeLine.MainSequence.Count;
                        if (timeLinesnum == 0)
                        {
                            ksAnswer.ErrInfo = "考生未设置动画！";
                            return ksAnswer;
                        }
                        for (int i = 1; i <= timeLinesnum; i++)
                        {
                            // Picture shapes, including linked pictures and picture placeholders,
                            // record their Left position in animation order. Other animated shapes
                            // are ignored.
                            if (eachSlide.TimeLine.MainSequence[i].Shape.Type == MsoShapeType.msoPicture ||
                                eachSlide.TimeLine.MainSequence[i].Shape.Type == MsoShapeType.msoLinkedPicture ||
                                (eachSlide.TimeLine.MainSequence[i].Shape.Type ==
                                 MsoShapeType.msoPlaceholder &&
                                 (eachSlide.TimeLine.MainSequence[i].Shape.PlaceholderFormat.
                                      ContainedType == MsoShapeType.msoPicture ||
                                  eachSlide.TimeLine.MainSequence[i].Shape.PlaceholderFormat.ContainedType ==
                                  MsoShapeType.msoLinkedPicture)))
                            //ShapeLeft
                            {
                                lstShapeLeft.Add(eachSlide.TimeLine.MainSequence[i].Shape.Left);
                            }
                        }
                        bool isIncrese = true;
                        bool isDecrease = true;
                        double preShape = 0;

                        // A single pass clears isDecrease on any rise and isIncrese on any fall.
                        // Equal neighbours clear neither flag.
                        for (int i = 0; i < lstShapeLeft.Count; i++)
                        {
                            if (i == 0)
                            {
                                preShape = lstShapeLeft[i];
                            }
                            else
                            {
                                if (lstShapeLeft[i] > preShape)
                                    isDecrease = false;
                                if (lstShapeLeft[i] < preShape)
                                    isIncrese = false;
                                preShape = lstShapeLeft[i];
                            }
                        }

                        // The answer is "0" for non-decreasing positions and "1" for
                        // non-increasing ones, otherwise "2". For example, Left values 10, 50, 50
                        // and 120 give "0", and 120, 50, 80 give "2". With zero or one picture
                        // both flags stay true, giving "0".
                        if (isIncrese) ksAnswer.KsAnswerTxt = "0";
                        else if (isDecrease) ksAnswer.KsAnswerTxt = "1";
                        else ksAnswer.KsAnswerTxt = "2";

                        return ksAnswer;
                    }
                }
                ksAnswer.KsAnswerTxt = "false";
                return ksAnswer;
            }
            else if (keyPptBody == PptBodyEnum.HasSlideAnimEffect_In ||
                     keyPptBody == PptBodyEnum.HasSlideAnimEffect_Out ||
                     keyPptBody == PptBodyEnum.SlideAnimEffect_Out_In_Order)
            {
                int index = 0;
                int findIndex = this.SlideNum <= 0 ? 1 : this.SlideNum;
                foreach (Slide eachSlide in objPres.Slides)
                {
                    index++;
                    if (findIndex == index)
                    {
                        int timeLinesnum = eachSlide.TimeLine.MainSequence.Count;
                        if (timeLinesnum == 0)
                        {
                            ksAnswer.ErrInfo = "考生未设置动画！";
                            return ksAnswer;
                        }
                        string outInOrder = "";
                        for (int i = 1; i <= timeLinesnum; i++)
                        {
                            Effect effect = eachSlide.TimeLine.MainSequence[i];
                            // For the In and Out keys, the first effect of the requested direction
                            // returns "true". If none is found, the loop finishes and the method
                            // falls through to "false".
                            if (keyPptBody == PptBodyEnum.HasSlideAnimEffect_In && effect.Exit == MsoTriState.msoFalse)
                            {
                                ksAnswer.KsAnswerTxt = "true";
                                return ksAnswer;
                            }
                            if (keyPptBody == PptBodyEnum.HasSlideAnimEffect_Out && effect.Exit == MsoTriState.msoTrue)
                            {
                                ksAnswer.KsAnswerTxt = "true";
                                return ksAnswer;
                            }

                            // Builds the order string one character per effect, "2" for an exit
                            // effect and "1" for any other. For example, entrance, exit, entrance
                            // gives "121".
                            outInOrder += (effect.Exit == MsoTriState.msoTrue) ? "2" : "1";
                        }
                        if (keyPptBody == PptBodyEnum.SlideAnimEffect_Out_In_Order)
                        {
                            ksAnswer.KsAnswerTxt = outInOrder;
                            return ksAnswer;
                        }
                    }
                }
                ksAnswer.KsAnswerTxt = "false";
                return ksAnswer;
            }
            else if (keyPptBody == PptBodyEnum.IsEqualBackground)
            {
                int slideCnt = objPres.Slides.Count;
                Slide srcSlide = null;
                bool isOKFindStandardSlide = false;
                // Define1 holds the 1-based position of the reference slide. Convert.ToInt32
                // throws on non-numeric text, and a null Define1 converts to 0, which matches no
                // slide.
                int destSlideIndex = Convert.ToInt32(this.Define1);
                for (int index = 1; index <= slideCnt; index++)
                {
                    if (index == destSlideIndex)
                    {
                        srcSlide = objPres.Slides[index];
                        isOKFindStandardSlide = true;
                    }
                    else { continue; }
                }
                if (isOKFindStandardSlide)
                {
                    for (int index = 1; index <= slideCnt; index++)
                    {
                        if (index != this.SlideNum) { }
                        else
                        {
                            // The slide at SlideNum must have the same fill type as the reference
                            // slide. Solid fills then compare RGB, patterned fills compare
                            // Pattern, gradient fills compare PresetGradientType and textured
                            // fills compare PresetTexture. Any other fill type answers "false"
                            // even when the types agree.
                            if (srcSlide.Background.Fill.Type == objPres.Slides[index].Background.Fill.Type)
                            {
                                if (
                              (srcSlide.Background.Fill.Type == MsoFillType.msoFillSolid) &&
                              (srcSlide.Background.Fill.ForeColor.RGB == objPres.Slides[index].Background.Fill.ForeColor.RGB)
                                )
                                {
                                    ksAnswer.KsAnswerTxt = "true";
                                }
                                else if
                                (
                             (srcSlide.Background.Fill.Type == MsoFillType.msoFillPatterned) &&
                             (srcSlide.Background.Fill.Pattern == objPres.Slides[index].Background.Fill.Pattern)
                               )
                                {
                                    ksAnswer.KsAnswerTxt = "true";
                                }
                                else if
                                (
                            (srcSlide.Background.Fill.Type == MsoFillType.msoFillGradient) &&
                             (srcSlide.Background.Fill.PresetGradientType == objPres.Slides[index].Background.Fill.PresetGradientType)
                              )
                                {
                                    ksAnswer.KsAnswerTxt = "true";
                                }
                                else if
                                (
                              (srcSlide.Background.Fill.Type == MsoFillType.msoFillTextured) &&
                              (srcSlide.Background.Fill.PresetTexture == objPres.Slides[index].Background.Fill.PresetTexture)
                                )
                                {
                                    ksAnswer.KsAnswerTxt = "true";
                                }
                                else
                                {
                                    ksAnswer.KsAnswerTxt = "false";
                                }

                            }
                            else
                            {
                                ksAnswer.KsAnswerTxt = "false";
                            }
                        }
                    }

                }
                else
                {
                    ksAnswer.ErrInfo = "未找到比对标准幻灯片";
                }

                // When SlideNum matches no slide, nothing above writes an answer. This default
                // then makes the result "false" instead of empty.
                if (string.IsNullOrEmpty(ksAnswer.KsAnswerTxt))
                    ksAnswer.KsAnswerTxt = "false";
                return ksAnswer;
            }
            else if (keyPptBody == PptBodyEnum.FirstSlideNumber)
            {
                ksAnswer.KsAnswerTxt = objPres.PageSetup.FirstSlideNumber.ToString();
            }
            else if (keyPptBody == PptBodyEnum.SlideSize)
            {
                // Only a custom size is checked against the widescreen measurements. The PToCm
                // results are compared with 33.86 by 19.05 within 0.1 and with the orientation.
                // For example, a horizontal 33.87 × 19.04 custom size is reported as the 16:9
                // label. Other sizes report the enum name.
                if (objPres.PageSetup.SlideSize == PpSlideSizeType.ppSlideSizeCustom)
                {
                    double width = MsOfficeConvert.PToCm(objPres.PageSetup.SlideWidth);
                    double height = MsOfficeConvert.PToCm(objPres.PageSetup.SlideHeight);

                    if ((objPres.PageSetup.SlideOrientation == MsoOrientation.msoOrientationHorizontal && Math.Abs(width - 33.86) < 0.1 && Math.Abs(height - 19.05) < 0.1) ||
                     (objPres.PageSetup.SlideOrientation == MsoOrientation.msoOrientationVertical && Math.Abs(width - 19.05) < 0.1 && Math.Abs(height - 33.86) < 0.1))
                        ksAnswer.KsAnswerTxt = "宽屏（16:9）";
                    else
                        ksAnswer.KsAnswerTxt = objPres.PageSetup.SlideSize.ToString();
                }
                else
                {
                    ksAnswer.KsAnswerTxt = objPres.PageSetup.SlideSize.ToString();
                }
            }
            else if (keyPptBody == PptBodyEnum.SlideWidth)
            {

                // Width and height are returned as the raw text of the double returned by
                // MsOfficeConvert.PToCm, without rounding.
                double width = MsOfficeConvert.PToCm(objPres.PageSetup.SlideWidth);
                ksAnswer.KsAnswerTxt = width.ToString();
            }
            else if (keyPptBody == PptBodyEnum.SlideHeight)
            {
                double height = MsOfficeConvert.PToCm(objPres.PageSetup.SlideHeight);
                ksAnswer.KsAnswerTxt = height.ToString();
            }
            else if (keyPptBody == PptBodyEnum.SlideOrientation)
            {
                ksAnswer.KsAnswerTxt = objPres.PageSetup.SlideOrientation.ToString();
            }
            else if (keyPptBody == PptBodyEnum.NotesOrientation)
            {
                ksAnswer.KsAnswerTxt = objPres.PageSetup.NotesOrientation.ToString();
            }
            // Shared exit for branches that do not return on their own. A key that parses but
            // matches no branch returns the answer with nothing set.
            return ksAnswer;
        }

        /// <summary>
        /// 获取幻灯片的切换方式个数
        /// </summary>
        /// <param name="isContainRepeated">true 表示包含重复的，false表示不重复的</param>
        /// <param name="objPres">Presentation 对象</param>
        /// <returns></returns>
        private int GetEffectNums(MsMsOfficeDrawing._Presentation objPres, bool isContainRepeated, int sectionIndex)
        {
            // Collects transition names. With isContainRepeated true every non-None transition is
            // added, and otherwise only new names are added. The list size is the result.
            List<String> lstDif = new List<string>();
            int slideNums = objPres.Slides.Count;
            for (int sIndex = 1; sIndex <= slideNums; sIndex++)
            {
                Slide destSlide = objPres.Slides[sIndex];
                // A sectionIndex of 0 or below counts slides from every section. A positive value
                // keeps only slides whose own 1-based sectionIndex equals it.
                if (sectionIndex > 0)
                {
                    if (destSlide.sectionIndex != sectionIndex)
                        continue;
                }
                PpEntryEffect pp = destSlide.SlideShowTransition.EntryEffect;
                // Slides without a transition are skipped in both modes, so a presentation with no
                // transitions returns 0.
                if (pp == (PpEntryEffect.ppEffectNone))
                    continue;

                if (isContainRepeated)
                    lstDif.Add(pp.ToString());
                else
                {
                    if (!lstDif.Contains(pp.ToString()))
                        lstDif.Add(pp.ToString());
                }
            }
            return lstDif.Count;
        }

        #region 私有方法
        /// <summary>
        /// 判断是不是包含指定的文字
        /// </summary>
        /// <param name="src"></param>
        /// <param name="containedTxt"></param>
        /// <returns></returns>
        private bool IsContainString(string src, string containedTxt)
        {
            // Empty or null input on either side returns false, so an empty Find never matches.
            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(containedTxt)) return false;
            // Spaces are removed only from the search text, and both sides are lower-cased. For
            // example, "Re port" becomes "report" and is found in "Annual Report".
            return src.ToLower().Contains(containedTxt.Replace(" ", "").ToLower());
        }
        #endregion


    }
}
