/*
 * Reads one SmartArt-related property from a student's PowerPoint presentation through the Office
 * COM interop model and returns it as a string answer for marking. GetKsAnswer checks the input
 * object and maps the property key to a PptSmartArtEnum value. It then takes the slide at SlideNum
 * and walks that slide's shapes, counting only those with HasSmartArt, until it reaches the
 * SmartArtNum-th one. From there it either reads the value inline or hands off to the private
 * helpers, which share the inherited Find, Define1 and node-number settings as search text,
 * keyword selectors and 1-based indexes. Missing slides, nodes or animations are reported through
 * ErrInfo or KsAnswerDescription on the returned KsAnswerOfString, while a wrong input object
 * raises IllegalMarkParamException.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com
{
    using Log;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.PowerPoint;
    using MsOffice.FindParse.PowerPoint.PptParseParam;
    using SYNETOR.QB.FileOperationItem.Mark.MsOffice.FindParse.PowerPoint.Utils;
    using DorsaLinRule.KsAnswer;
    using System;
    using CommonUtils;
    using QuestPropKey;
    using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;

    /// <summary>
    /// SmarArt参数解析
    /// </summary>
    public class PptParseParamOfSmartArtCom : AbstractPptParseParamOfSmartArt
    {
        /// <summary>
        /// 日志
        /// </summary>
        private ILogger log = LoggerClient.GetLogger(typeof(PptParseParamOfSmartArtCom).Name);

        /// <summary>
        /// 获取参数的值
        /// </summary>
        /// <param name="obj">考生的文件对象</param>
        /// <param name="scoringResourcePath">阅卷资源</param>
        /// <returns>参数计算结果</returns>
        public override IKsAnswer GetKsAnswer(Object obj, String scoringResourcePath)
        {
            // The caller must pass the opened presentation object; anything else, including null,
            // fails the as-cast and leads to IllegalMarkParamException before any property is
            // read.
            Microsoft.Office.Interop.PowerPoint._Presentation pptAnswe = obj as Microsoft.Office.Interop.PowerPoint._Presentation;
            if (pptAnswe == null)
            {
                throw new IllegalMarkParamException("PptParseParamOfSmartArtCom", "不是要求的MSPowerPoint._Presentation类型！");
            }

            PptSmartArtEnum pptEnum = PptSmartArtEnum.NotSupport;
            try
            {
                // The property key is parsed without regard to case. A key that matches no enum
                // member makes Enum.Parse throw, and the catch turns that into NotSupport, so an
                // unknown key yields an answer with ErrInfo instead of an exception.
                pptEnum = (PptSmartArtEnum)Enum.Parse(typeof(PptSmartArtEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                pptEnum = PptSmartArtEnum.NotSupport;
            }

            // Every branch below writes into this one result object: an answer goes in
            // KsAnswerTxt, a failure in ErrInfo and an informational note in KsAnswerDescription.
            KsAnswerOfString ksResult = new KsAnswerOfString();

            if (pptEnum == PptSmartArtEnum.NotSupport)
            {
                ksResult.ErrInfo = "不支持的属性类型！";
                return ksResult;
            }

            // 考生作答的幻灯片总数
            int slideNums = pptAnswe.Slides.Count;
            // The debug log records the requested slide position and the real slide count, so an
            // empty or error answer can be traced back to the input.
            this.log.Debug("考生作答指定的第" + this.SlideNum.ToString() + "个幻灯片,考生作答的幻灯片数量为：'" + slideNums.ToString() + "'");

            // SlideNum is used as a 1-based slide position, so with 3 slides a SlideNum of 3
            // passes and 4 returns the error; only the upper bound is checked here.
            if (slideNums < this.SlideNum)
            {
                ksResult.ErrInfo = "考生幻灯片个数小于指定的参数！";
                return ksResult;
            }

            Microsoft.Office.Interop.PowerPoint.Slide slide = pptAnswe.Slides[this.SlideNum];

            // 考生作答的该指定幻灯片的图形总数
            int shapeNums = slide.Shapes.Count;
            this.log.Debug("考生作答指定的第" + this.SlideNum.ToString() + "个幻灯片的图形数量为：'" + shapeNums.ToString() + "'");

            // 指定的SmartArt序号大于幻灯片图形总数
            if (this.SmartArtNum > shapeNums)
            {
                // This compares SmartArtNum with the count of all shapes, not of SmartArt shapes.
                // A slide with five shapes and one SmartArt passes for SmartArtNum 3, and the
                // search loop then ends without a match and returns the empty result at the end of
                // the method.
                ksResult.ErrInfo = "未在指定的位置找到SmartArt！";
                this.log.Debug(ksResult.ErrInfo);
                return ksResult;
            }

            // 获取该幻灯片 SmartArt数量
            if (pptEnum == PptSmartArtEnum.SmartArtNum)
            {
                // The count request is answered before the position search because it concerns the
                // whole slide; SmartArtNum still had to pass the shape-count check above, although
                // GetSmartArtNum does not use it.
                return this.GetSmartArtNum(slide);
            }

            // 该幻灯片SmartArt有几个不确定，循环查找指定位置的SmartArt
            int smartArtIndex = 0;
            // Shapes are 1-based in the COM collection. smartArtIndex counts only SmartArt shapes
            // seen so far, so with shapes [text, SmartArt, picture, SmartArt] and SmartArtNum 2
            // the match happens at csI 4.
            for (int csI = 1; csI <= shapeNums; csI++)
            {
                if (slide.Shapes[csI].HasSmartArt == MsoTriState.msoTrue)
                {
                    smartArtIndex++;
                    // 不是指定位置的SmartArt
                    if (this.SmartArtNum != smartArtIndex)
                    {
                        continue;
                    }

                    //节点：是否存在
                    if (pptEnum == PptSmartArtEnum.HasSmartArt)
                    {
                        // Reaching this point already proves that a SmartArt exists at the
                        // requested position, so no further property is read; when it does not
                        // exist, the loop ends and the answer stays empty.
                        ksResult.KsAnswerTxt = "true";
                        return ksResult;
                    }

                    // 版式
                    if (pptEnum == PptSmartArtEnum.SmartArtLayout)
                    {
                        // The layout name is read from the SmartArt object of the matched shape.
                        ksResult.KsAnswerTxt = slide.Shapes[csI].SmartArt.Layout.Name;
                        return ksResult;
                    }

                    // 外观：形状填充类型
                    if (pptEnum == PptSmartArtEnum.SmartArtFillType)
                    {
                        // The fill belongs to the whole SmartArt shape, and its MsoFillType value
                        // is returned by member name, for example msoFillSolid.
                        ksResult.KsAnswerTxt = slide.Shapes[csI].Fill.Type.ToString();
                        return ksResult;
                    }

                    // 节点文字内容
                    if (pptEnum == PptSmartArtEnum.SmartArtNodeText)
                    {
                        SmartArt mySmartArt = slide.Shapes[csI].SmartArt;
                        // SmartArtNodeNum is a 1-based index into the node collection. An index
                        // above the count gives ErrInfo, and a node without text gives only a
                        // KsAnswerDescription, with KsAnswerTxt left unset.
                        if (this.SmartArtNodeNum > mySmartArt.Nodes.Count)
                        {
                            ksResult.ErrInfo = "根据指定的节点数未找到节点。";
                            return ksResult;
                        }

                        if (mySmartArt.Nodes[this.SmartArtNodeNum].TextFrame2.HasText == MsoTriState.msoTrue)
                        {
                            ksResult.KsAnswerTxt = mySmartArt.Nodes[this.SmartArtNodeNum].TextFrame2.TextRange.Text;
                        }
                        else
                        {
                            ksResult.KsAnswerDescription = "指定位置没有文字。";
                        }

                        return ksResult;
                    }

                    // 子节点文字内容
                    if (pptEnum == PptSmartArtEnum.SmartArtSubNodeText)
                    {
                        SmartArt mySmartArt = slide.Shapes[csI].SmartArt;

                        // 超过了节点数量
                        if (this.SmartArtNodeNum > mySmartArt.Nodes.Count)
                        {
                            ksResult.ErrInfo = "根据指定的节点参数未找到节点。";
                            return ksResult;
                        }

                        // 超过了子节点数量
                        if (this.SmartArtSubNodeNum > mySmartArt.Nodes[this.SmartArtNodeNum].Nodes.Count)
                        {
                            ksResult.ErrInfo = "根据指定的节点和子节点参数未找到子节点。";
                            return ksResult;
                        }

                        // The sub-node is addressed as child SmartArtSubNodeNum of node
                        // SmartArtNodeNum, both 1-based; both upper bounds are checked above
                        // before this nested indexer is used.
                        if (mySmartArt.Nodes[this.SmartArtNodeNum].Nodes[this.SmartArtSubNodeNum].TextFrame2.HasText == MsoTriState.msoTrue)
                        {
                            ksResult.KsAnswerTxt = mySmartArt.Nodes[this.SmartArtNodeNum].Nodes[this.SmartArtSubNodeNum].TextFrame2.TextRange.Text;
                        }
                        else
                        {
                            ksResult.KsAnswerDescription = "指定位置没有文字。";
                        }

                        return ksResult;
                    }

                    // 判断节点是否存在
                    if (pptEnum == PptSmartArtEnum.IsExistSmartArtNodeText ||
                        pptEnum == PptSmartArtEnum.GetSaSubNodeCount ||
                        pptEnum == PptSmartArtEnum.SmartArtNodeShapeStyle ||
                        pptEnum == PptSmartArtEnum.SmartArtNodePresetTextEffect)
                    {
                        // These four requests locate a node by the Find text rather than by index,
                        // and FillResultOfSaNode then decides what to report about that node.
                        SmartArt sa = slide.Shapes[csI].SmartArt;

                        foreach (SmartArtNode node in sa.Nodes)
                        {
                            // Matching is a case-insensitive substring test, so Find 'abc' matches
                            // a node reading 'xABCy'; Find must not be null because ToLower is
                            // called on it. Each top-level node is tested before its descendants,
                            // and its descendants before the next top-level node, so the first hit
                            // in that depth-first order wins.
                            if (node.TextFrame2.HasText == MsoTriState.msoTrue && node.TextFrame2.TextRange.Text.ToLower().Contains((this.Find).ToLower()))
                            {
                                this.FillResultOfSaNode(pptEnum, ksResult, node);

                                return ksResult;
                            }

                            // FindAllNodeByText searches every level below this node, which covers
                            // text held only by child or deeper nodes.
                            SmartArtNode node1 = this.FindAllNodeByText(this.Find, node);
                            if (node1 != null)
                            {
                                this.FillResultOfSaNode(pptEnum, ksResult, node1);

                                return ksResult;
                            }
                        }

                        // Reached only when no node at any level contains the Find text.
                        ksResult.ErrInfo = "未找到指定的节点";

                        return ksResult;
                    }

                    // 判断指定节点的字体设置
                    if (pptEnum == PptSmartArtEnum.SmartArtNodeTextFontName ||
                        pptEnum == PptSmartArtEnum.HasSmartArtNodeText ||
                        pptEnum == PptSmartArtEnum.SmartArtNodeTextFontPropVals)
                    {
                        // The font helper locates its node with FindNodeByText, which searches
                        // only top-level nodes and their direct children, not deeper levels.
                        return this.GetSmartArtNodeFontPropVals(pptEnum, slide.Shapes[csI].SmartArt);
                    }

                    // 超链接：未找到
                    if (pptEnum == PptSmartArtEnum.SmartArtNodeHyperlink)
                    {
                        ksResult.ErrInfo = "未找到超链接";
                        return ksResult;
                    }

                    // 节点数量
                    if (pptEnum == PptSmartArtEnum.SmartArtNode)
                    {
                        SmartArt sa = slide.Shapes[csI].SmartArt;
                        // The answer is the total node count, not the node at SmartArtNodeNum; the
                        // index check only makes a request that names a missing node fail. With 4
                        // nodes, SmartArtNodeNum 5 returns the error and 2 returns '4'.
                        if (this.SmartArtNodeNum > sa.Nodes.Count)
                        {
                            ksResult.ErrInfo = "根据指定的节点数未找到节点。";
                            return ksResult;
                        }

                        ksResult.KsAnswerTxt = sa.Nodes.Count.ToString();

                        return ksResult;
                    }

                    // 动画效果
                    if (pptEnum == PptSmartArtEnum.SmartArtAnimationEffect)
                    {
                        // Branches from here on that do not return leave their result in ksResult
                        // and let the loop run on. Later SmartArt shapes no longer equal
                        // SmartArtNum, so the same object reaches the final return.
                        if (slide.Shapes[csI].AnimationSettings.Animate == MsoTriState.msoTrue ||
                            slide.Shapes[csI].AnimationSettings.EntryEffect != PpEntryEffect.ppEffectNone)
                        {
                            // An entry effect is reported when the shape is set to animate or has
                            // any entry effect other than ppEffectNone; its PpEntryEffect member
                            // name is the answer.
                            ksResult.KsAnswerTxt = slide.Shapes[csI].AnimationSettings.EntryEffect.ToString();
                            ksResult.KsAnswerDescription = "动画效果名称";
                        }
                        else
                        {
                            ksResult.KsAnswerDescription = "未设置动画效果.";
                        }
                    }

                    // 动画效果类型
                    else if (pptEnum == PptSmartArtEnum.SmartArtEffectType)
                    {
                        // FindFirstAnimationFor looks in the slide's main animation sequence for
                        // the first effect applied to this shape; when it yields null, only a
                        // description is set.
                        Effect effect = slide.TimeLine.MainSequence.FindFirstAnimationFor(slide.Shapes[csI]);
                        if (effect != null)
                        {
                            ksResult.KsAnswerTxt = effect.EffectType.ToString();
                        }
                        else
                        {
                            ksResult.KsAnswerDescription = "用户未设置动画";
                        }
                    }

                    // 动画开始
                    else if (pptEnum == PptSmartArtEnum.SmartArtAnimateStart)
                    {
                        Effect effect = slide.TimeLine.MainSequence.FindFirstAnimationFor(slide.Shapes[csI]);
                        if (effect != null)
                        {
                            // The trigger type of the first effect's timing is returned by its
                            // enum member name.
                            ksResult.KsAnswerTxt = effect.Timing.TriggerType.ToString();
                        }
                        else
                        {
                            ksResult.KsAnswerDescription = "用户未设置'动画开始设置'";
                        }
                    }

                    // 动画设置的属性
                    else if (pptEnum == PptSmartArtEnum.SmartArtAnimateCustom)
                    {
                        Effect effect = slide.TimeLine.MainSequence.FindFirstAnimationFor(slide.Shapes[csI]);
                        if (effect != null)
                        {
                            string ksResultText = "";
                            // Define1 chooses which labelled parts are included, by substring: the
                            // entry effect from AnimationSettings and the effect type from the
                            // main-sequence effect. With both keywords the answer reads
                            // '动画效果：X|动画方向：Y' after the trailing separator is trimmed; with
                            // neither keyword it is an empty string.
                            if (this.Define1.Contains("动画效果"))
                            {
                                ksResultText += string.Format("动画效果：{0}|", slide.Shapes[csI].AnimationSettings.EntryEffect.ToString());
                            }

                            if (this.Define1.Contains("动画类型"))
                            {
                                ksResultText += string.Format("动画方向：{0}|", effect.EffectType.ToString());
                            }

                            ksResult.KsAnswerTxt = ksResultText.Trim('|');
                        }
                        else
                        {
                            ksResult.KsAnswerDescription = "未设置动画";
                        }
                    }

                    // 快速样式
                    else if (pptEnum == PptSmartArtEnum.SmartArtQuickStyle)
                    {
                        // Quick style and color scheme are returned by their Name properties and
                        // end the search at once.
                        ksResult.KsAnswerTxt = slide.Shapes[csI].SmartArt.QuickStyle.Name;
                        return ksResult;
                    }

                    // 颜色
                    else if (pptEnum == PptSmartArtEnum.SmartArtColorName)
                    {
                        ksResult.KsAnswerTxt = slide.Shapes[csI].SmartArt.Color.Name;
                        return ksResult;
                    }

                    // 动画方向，放射状
                    else if (pptEnum == PptSmartArtEnum.SmartArtEffectOptions_VanishingPoint)
                    {
                        SmartArt sa = slide.Shapes[csI].SmartArt;

                        Effect effect = slide.TimeLine.MainSequence.FindFirstAnimationFor(slide.Shapes[csI]);
                        if (effect == null)
                        {
                            ksResult.KsAnswerDescription = "用户未设置'动画开始设置'";
                        }
                        return ksResult;
                    }

                    // 动画方向，序列
                    else if (pptEnum == PptSmartArtEnum.SmartArtEffectOptions_Sequence)
                    {
                        SmartArt sa = slide.Shapes[csI].SmartArt;

                        Effect effect = slide.TimeLine.MainSequence.FindFirstAnimationFor(slide.Shapes[csI]);
                        return ksResult;
                    }

                    // 各节点动画持续时间
                    else if (pptEnum == PptSmartArtEnum.SmartArtNodeAnimateDuration)
                    {
                        // This request scans the slide's whole main sequence, not just the effects
                        // of the matched shape, and returns the Duration of the first effect whose
                        // DisplayName contains Find, compared with case. If none matches,
                        // KsAnswerTxt stays unset and the loop goes on to the final return.
                        int nodeCount = slide.TimeLine.MainSequence.Count;
                        for (int i = 1; i <= nodeCount; i++)
                        {
                            Effect effect = slide.TimeLine.MainSequence[i];
                            if (effect.DisplayName.Contains(Find))
                            {
                                ksResult.KsAnswerTxt = effect.Timing.Duration.ToString();
                                return ksResult;
                            }
                        }
                    }

                    // 动画声音
                    else if (pptEnum == PptSmartArtEnum.SmartArtSoundEffect)
                    {
                        Effect effect = slide.TimeLine.MainSequence.FindFirstAnimationFor(slide.Shapes[csI]);
                        if (effect != null)
                        {
                            // An effect that exists can still have no sound, so SoundEffect is
                            // checked separately, and the two descriptions tell the cases apart.
                            if (effect.EffectInformation.SoundEffect != null)
                            {
                                ksResult.KsAnswerTxt = effect.EffectInformation.SoundEffect.Name.ToString();
                            }
                            else
                            {
                                ksResult.KsAnswerDescription = "用户未设置SmartArt动画声音";
                            }
                        }
                        else
                        {
                            ksResult.KsAnswerDescription = "用户未设置SmartArt动画";
                        }
                    }

                    // 父子节点形状属性
                    else if (pptEnum == PptSmartArtEnum.SmartArtNodeShapeAttr)
                    {
                        // The shape index is passed instead of the SmartArt object because the
                        // helper needs the whole shape for size, position, fill and grouped text.
                        return this.GetSmartArtNodeShpAttr(slide, csI);
                    }

                    //SmartArtShapeGroup部分
                    else if (pptEnum == PptSmartArtEnum.SmartArtShapeGroup)
                    {
                        string ksResultText = "";
                        object fillType = slide.Shapes[csI].Fill.Type;
                        //截取group对象形状节点
                        if (this.Define1.Contains("外部图形"))
                        {
                            // With 外部图形, only the first item of the shape's GroupItems is
                            // examined, and only when the group holds more than one item;
                            // otherwise the answer is empty.
                            if (slide.Shapes[csI].GroupItems.Count > 1)
                            {
                                ksResultText = this.GetShapeFill(this.Define1, slide.Shapes[csI].GroupItems[1]);
                            }
                        }
                        else if (this.Define1.Contains("所有形状"))
                        {
                            Microsoft.Office.Interop.PowerPoint.GroupShapes myGroup = slide.Shapes[csI].GroupItems;
                            for (int i = 1; i <= myGroup.Count; i++)
                            {
                                // With 所有形状, each grouped item whose AutoShapeType name contains
                                // Find is collected, but only when Define1 also contains
                                // AutoShapeType; two matching items give 'X|Y' after trimming.
                                if (myGroup[i].AutoShapeType.ToString().Contains(this.Find))
                                {
                                    if (this.Define1.Contains("AutoShapeType"))
                                    {
                                        ksResultText += string.Format("{0}|", myGroup[i].AutoShapeType.ToString());
                                    }
                                }
                            }
                        }

                        // 写入答案
                        ksResult.KsAnswerTxt = ksResultText.Trim('|');
                        return ksResult;
                    }
                }
            }

            // Reached when fewer SmartArt shapes than SmartArtNum exist, in which case the answer
            // is empty, or after a non-returning branch above has filled ksResult.
            return ksResult;
        }

        /// <summary>
        /// 节点属性细化处理
        /// </summary>
        /// <param name="pptEnum">枚举类型</param>
        /// <param name="sa">SmartArt对象</param>
        /// <returns>节点属性</returns>
        private IKsAnswer GetSmartArtNodeFontPropVals(PptSmartArtEnum pptEnum, SmartArt sa)
        {
            KsAnswerOfString ksResult = new KsAnswerOfString();
            // The node is found by a case-insensitive text match over top-level nodes and their
            // children; the first match decides which font is read.
            SmartArtNode node = this.FindNodeByText(this.Find, sa);
            if (node != null)
            {
                if (pptEnum == PptSmartArtEnum.SmartArtNodeTextFontName)
                {
                    // The font is that of the node's whole text range.
                    ksResult.KsAnswerTxt = node.TextFrame2.TextRange.Font.Name;
                }
                else if (pptEnum == PptSmartArtEnum.HasSmartArtNodeText)
                {
                    ksResult.KsAnswerTxt = "true";
                }
                else if (pptEnum == PptSmartArtEnum.SmartArtNodeTextFontPropVals)
                {
                    // Define1 must name the fill property exactly, compared without case. RGB
                    // values are returned as the integer from the RGB property, and theme colors
                    // as enum member names. A Define1 that matches none of the five names leaves
                    // KsAnswerTxt unset with no ErrInfo.
                    if ("FillType".Equals(this.Define1, StringComparison.OrdinalIgnoreCase))
                    {
                        ksResult.KsAnswerTxt = node.TextFrame2.TextRange.Font.Fill.Type.ToString();
                    }
                    else if ("ForeColor".Equals(this.Define1, StringComparison.OrdinalIgnoreCase))
                    {
                        ksResult.KsAnswerTxt = node.TextFrame2.TextRange.Font.Fill.ForeColor.RGB.ToString();
                    }
                    else if ("BackColor".Equals(this.Define1, StringComparison.OrdinalIgnoreCase))
                    {
                        ksResult.KsAnswerTxt = node.TextFrame2.TextRange.Font.Fill.BackColor.RGB.ToString();
                    }
                    else if ("ForeObjThemeColor".Equals(this.Define1, StringComparison.OrdinalIgnoreCase))
                    {
                        ksResult.KsAnswerTxt = node.TextFrame2.TextRange.Font.Fill.ForeColor.ObjectThemeColor.ToString();
                    }
                    else if ("BackObjThemeColor".Equals(this.Define1, StringComparison.OrdinalIgnoreCase))
                    {
                        ksResult.KsAnswerTxt = node.TextFrame2.TextRange.Font.Fill.BackColor.ObjectThemeColor.ToString();
                    }
                }

                return ksResult;
            }

            // ErrInfo includes the search text, so the failing lookup can be identified.
            ksResult.ErrInfo = "指定位置没有找到-" + this.Find;
            return ksResult;
        }

        /// <summary>
        /// 获取SmartArt子节点的属性内容
        /// </summary>
        /// <param name="slide">遍历的slide对象</param>
        /// <param name="i">slide对象中的第几个图形</param>
        /// <returns>节点属性内容</returns>
        private IKsAnswer GetSmartArtNodeShpAttr(Microsoft.Office.Interop.PowerPoint.Slide slide, int i)
        {
            // Builds a '|'-joined answer from the keywords contained in Define1. With SmartArt in
            // Define1, properties of the whole shape are read; otherwise one node is chosen, and
            // its own properties and those of its direct children are read. Each part is appended
            // with a trailing '|', and the Trim at the end removes the outer separators.
            KsAnswerOfString ksResult = new KsAnswerOfString();

            if (this.Define1.Contains("SmartArt"))
            {
                Microsoft.Office.Interop.PowerPoint.Shape myShape = slide.Shapes[i];

                //以下是直接使用shape处理的代码
                if (this.Define1.Contains("形状填充"))
                {
                    // ForeColor.RGB is appended as the integer value of the RGB property.
                    ksResult.KsAnswerTxt += myShape.Fill.ForeColor.RGB.ToString() + "|";
                }

                if (this.Define1.Contains("宽"))
                {
                    // Size and position are converted from points with the 厘米 unit, formatted to
                    // one decimal and stripped of '.0', so 5.0 becomes '5' while 5.4 stays '5.4'.
                    // Each of 宽, 高, Left and Top is a substring test, so a longer keyword in
                    // Define1 that contains one of them also selects that value.
                    ksResult.KsAnswerTxt += ScoringConst.PointsToCm_Mm_Inch(myShape.Width, "厘米").ToString("0.0").Replace(".0", "") + "|";
                }

                if (this.Define1.Contains("高"))
                {
                    ksResult.KsAnswerTxt += ScoringConst.PointsToCm_Mm_Inch(myShape.Height, "厘米").ToString("0.0").Replace(".0", "") + "|";
                }

                if (this.Define1.Contains("Left"))
                {
                    ksResult.KsAnswerTxt += ScoringConst.PointsToCm_Mm_Inch(myShape.Left, "厘米").ToString("0.0").Replace(".0", "") + "|";
                }

                if (this.Define1.Contains("Top"))
                {
                    ksResult.KsAnswerTxt += ScoringConst.PointsToCm_Mm_Inch(myShape.Top, "厘米").ToString("0.0").Replace(".0", "") + "|";
                }

                // Hyperlinks are read from text inside the shape's grouped items: each item with
                // text is searched for Find, and the click action of the found range supplies the
                // link.
                if (this.Define1.Contains("超链接"))
                {
                    object fillType = slide.Shapes[i].Fill.Type;
                    Microsoft.Office.Interop.PowerPoint.GroupShapes myGroup = slide.Shapes[i].GroupItems;
                    for (int j = 1; j <= myGroup.Count; j++)
                    {
                        // 包含文字输入了
                        if (myGroup[j].TextFrame.HasText == MsoTriState.msoTrue)
                        {
                            // TextRange.Find returns the first occurrence of the text or null, so
                            // only items whose text contains Find add a link.
                            TextRange myTextRange = myGroup[j].TextFrame.TextRange.Find(this.Find);
                            if (myTextRange != null)
                            {
                                // 取得文字设置的超链接
                                PpMouseActivation myAction = PpMouseActivation.ppMouseClick;

                                string ksResultText = string.Empty;

                                // 文档内部链接位置
                                if (!string.IsNullOrEmpty(myTextRange.ActionSettings[myAction].Hyperlink.SubAddress))
                                {
                                    try
                                    {
                                        object VBE = myGroup[j].TextFrame.TextRange.ActionSettings[myAction].Hyperlink;
                                    }
                                    catch
                                    {
                                    }

                                    // The in-document target in SubAddress is preferred; the
                                    // external Address is used only when SubAddress is empty.
                                    ksResultText = myTextRange.ActionSettings[myAction].Hyperlink.SubAddress;
                                }
                                else
                                {
                                    ksResultText = myTextRange.ActionSettings[myAction].Hyperlink.Address;
                                }

                                // Links from several grouped items are appended with no separator
                                // between them.
                                ksResult.KsAnswerTxt += ksResultText;
                            }
                        }
                    }
                }
            }
            else
            {
                SmartArt mySmartArt = slide.Shapes[i].SmartArt;
                SmartArtNode mySmartArtNode = null;
                // Without Find text, the node is taken by its 1-based SmartArtNodeNum; with Find
                // text, it is the first top-level or child node containing that text. Failing
                // either way sets ErrInfo and leaves the node null, so no property branch runs and
                // KsAnswerTxt stays null.
                if (string.IsNullOrWhiteSpace(this.Find))
                {
                    if (mySmartArt.Nodes.Count >= this.SmartArtNodeNum)
                    {
                        mySmartArtNode = mySmartArt.Nodes[this.SmartArtNodeNum];
                    }
                    else
                    {
                        ksResult.ErrInfo = string.Format("未找到SmartArt第{0}个节点", this.SmartArtNodeNum.ToString());
                    }
                }
                else
                {
                    mySmartArtNode = this.FindNodeByText(this.Find, mySmartArt);
                    if (mySmartArtNode == null)
                    {
                        ksResult.ErrInfo = string.Format("在SmartArt未找到内容为{0}的节点", this.Find);
                    }
                }

                if (mySmartArtNode != null)
                {
                    // 父节点 and 子节点 are tested independently, so one Define1 can ask for values of
                    // the selected node and of its children in the same answer.
                    if (this.Define1.Contains("父节点"))
                    {
                        // The first four choices are exclusive and tested in order; only when none
                        // of them applies are the additive keywords below checked, each adding its
                        // own value.
                        if (this.Define1.Contains("指定文字样式"))
                        {
                            ksResult.KsAnswerTxt += PptComUntils.FindWordArtStyle(mySmartArtNode.Shapes.TextFrame2, this.Find, this.Define1) + "|";
                        }
                        else if (this.Define1.Contains("文本框") || this.Define1.Contains("字体设置"))
                        {
                            ksResult.KsAnswerTxt += PptComUntils.FindTextFrameStyle(mySmartArtNode.Shapes.TextFrame2, this.Find, this.Define1) + "|";
                        }
                        else if (this.Define1.Contains("指定形状样式"))
                        {
                            ksResult.KsAnswerTxt += PptComUntils.FindShapeStyle(mySmartArtNode.Shapes, this.Define1) + "|";
                        }
                        else if (this.Define1.Contains("父节点类型"))
                        {
                            // The node type is appended without a trailing '|', so any value added
                            // after it runs into it.
                            ksResult.KsAnswerTxt += mySmartArtNode.Type.ToString();
                        }
                        else
                        {
                            if (this.Define1.Contains("父节点形状"))
                            {
                                ksResult.KsAnswerTxt += mySmartArtNode.Shapes.AutoShapeType.ToString() + "|";
                            }

                            if (this.Define1.Contains("父节点文字方向"))
                            {
                                ksResult.KsAnswerTxt += mySmartArtNode.Shapes.TextFrame2.Orientation.ToString() + "|";
                            }

                            if (this.Define1.Contains("父节点填充类型"))
                            {
                                ksResult.KsAnswerTxt += mySmartArtNode.Shapes.Fill.Type.ToString() + "|";
                            }

                            if (this.Define1.Contains("父节点填充颜色"))
                            {
                                ksResult.KsAnswerTxt += mySmartArtNode.Shapes.Fill.ForeColor.RGB.ToString() + "|";
                            }

                            if (this.Define1.Contains("父节点形状样式"))
                            {
                                ksResult.KsAnswerTxt += mySmartArtNode.Shapes.ShapeStyle.ToString() + "|";
                            }

                            //父节点形状三维格式
                            if (this.Define1.Contains("父节点-形状三维格式"))
                            {
                                // GetShapeThreeD already ends each of its parts with '|', so no
                                // separator is added here.
                                ksResult.KsAnswerTxt += this.GetShapeThreeD(this.Define1, mySmartArtNode.Shapes);
                            }

                            //父节点形状三维旋转
                            if (this.Define1.Contains("父节点-形状三维旋转"))
                            {
                                ksResult.KsAnswerTxt += mySmartArtNode.Shapes.ThreeD.PresetCamera.ToString() + "|";
                            }

                            //父节点文字对齐方式
                            if (this.Define1.Contains("父节点文字对齐方式"))
                            {
                                ksResult.KsAnswerTxt += mySmartArtNode.Shapes.TextFrame2.TextRange.ParagraphFormat.Alignment.ToString() + "|";
                            }
                        }
                    }

                    // Each child-level keyword adds one value per direct child of the selected
                    // node, in collection order; for a node with 3 children, 子节点形状 adds three
                    // '|'-terminated shape names.
                    if (this.Define1.Contains("子节点"))
                    {
                        // 指定文字样式 is tested in its own if, so the chain below still runs; when
                        // Define1 lacks 文本框, 字体设置 and 指定形状样式, the additive child keywords can
                        // append values as well.
                        if (this.Define1.Contains("指定文字样式"))
                        {
                            foreach (SmartArtNode china in mySmartArtNode.Nodes)
                            {
                                ksResult.KsAnswerTxt += PptComUntils.FindWordArtStyle(china.Shapes.TextFrame2, this.Find, this.Define1) + "|";
                            }
                        }

                        if (this.Define1.Contains("文本框") || this.Define1.Contains("字体设置"))
                        {
                            foreach (SmartArtNode us in mySmartArtNode.Nodes)
                            {
                                ksResult.KsAnswerTxt += PptComUntils.FindTextFrameStyle(us.Shapes.TextFrame2, this.Find, this.Define1) + "|";
                            }
                        }
                        else if (this.Define1.Contains("指定形状样式"))
                        {
                            foreach (SmartArtNode us in mySmartArtNode.Nodes)
                            {
                                ksResult.KsAnswerTxt += PptComUntils.FindShapeStyle(us.Shapes, this.Define1) + "|";
                            }
                        }
                        else
                        {
                            //节点形状
                            if (this.Define1.Contains("子节点形状"))
                            {
                                foreach (SmartArtNode us in mySmartArtNode.Nodes)
                                {
                                    ksResult.KsAnswerTxt += us.Shapes.AutoShapeType.ToString() + "|";
                                }
                            }

                            //节点文字方向
                            if (this.Define1.Contains("子节点文字方向"))
                            {
                                foreach (SmartArtNode us in mySmartArtNode.Nodes)
                                {
                                    ksResult.KsAnswerTxt += us.Shapes.TextFrame2.Orientation.ToString() + "|";
                                }
                            }

                            //节点填充类型
                            if (this.Define1.Contains("子节点填充类型"))
                            {
                                foreach (SmartArtNode us in mySmartArtNode.Nodes)
                                {
                                    ksResult.KsAnswerTxt += us.Shapes.Fill.Type.ToString() + "|";
                                }
                            }

                            //节点填充颜色
                            if (this.Define1.Contains("子节点填充颜色"))
                            {
                                foreach (SmartArtNode us in mySmartArtNode.Nodes)
                                {
                                    ksResult.KsAnswerTxt += us.Shapes.Fill.ForeColor.RGB.ToString() + "|";
                                }
                            }

                            //节点形状样式
                            if (this.Define1.Contains("子节点形状样式"))
                            {
                                foreach (SmartArtNode us in mySmartArtNode.Nodes)
                                {
                                    ksResult.KsAnswerTxt += us.Shapes.ShapeStyle.ToString() + "|";
                                }
                            }

                            //SmartArt节点形状三维格式
                            if (this.Define1.Contains("子节点-形状三维格式"))
                            {
                                foreach (SmartArtNode us in mySmartArtNode.Nodes)
                                {
                                    ksResult.KsAnswerTxt += this.GetShapeThreeD(this.Define1, us.Shapes);
                                }
                            }

                            //SmartArt节点形状三维旋转
                            if (this.Define1.Contains("子节点-形状三维旋转"))
                            {
                                foreach (SmartArtNode us in mySmartArtNode.Nodes)
                                {
                                    ksResult.KsAnswerTxt += us.Shapes.ThreeD.PresetCamera.ToString() + "|";
                                }
                            }

                            //节点文字对齐方式
                            if (this.Define1.Contains("子节点文字对齐方式"))
                            {
                                foreach (SmartArtNode us in mySmartArtNode.Nodes)
                                {
                                    ksResult.KsAnswerTxt += us.Shapes.TextFrame2.TextRange.ParagraphFormat.Alignment.ToString() + "|";
                                }
                            }
                        }
                    }
                }
            }

            // KsAnswerTxt stays null when nothing was selected, so Trim is guarded; otherwise the
            // outer separators are removed, turning 'a|b|' into 'a|b'.
            if (ksResult.KsAnswerTxt != null)
            {
                ksResult.KsAnswerTxt = ksResult.KsAnswerTxt.Trim('|');
            }
            return ksResult;
        }

        /// <summary>
        /// 获取图形填充信息
        /// </summary>
        /// <param name="str">形状对象描述信息</param>
        /// <param name="shape">形状对象</param>
        /// <returns>返回图形的填充信息</returns>
        private string GetShapeFill(string str, dynamic shape)
        {
            string ksResultText = "";
            // The shape is dynamic, so Fill.Type is resolved at run time and cast to MsoFillType;
            // the caller here passes a grouped item.
            MsoFillType fillType = (MsoFillType)shape.Fill.Type;
            // A mixed fill type gives the fixed text 填充:无. Any other type adds the 填充类型 and 填充透明度
            // parts that str asks for, each ending with '|'; a solid fill with both keywords gives
            // '填充类型:msoFillSolid|填充透明度:0|'.
            if (!fillType.Equals(MsoFillType.msoFillMixed))
            {
                if (str.Contains("填充类型"))
                {
                    ksResultText += string.Format("填充类型:{0}|", fillType.ToString());
                }

                if (str.Contains("填充透明度"))
                {
                    ksResultText += string.Format("填充透明度:{0}|", shape.Fill.Transparency.ToString());
                }
            }
            else
            {
                ksResultText = "填充:无";
            }

            return ksResultText;
        }

        /// <summary>
        /// 形状三维格式判断处理
        /// </summary>
        /// <param name="str">形状对象描述信息</param>
        /// <param name="shape">形状对象</param>
        /// <returns>返回所需的属性值</returns>
        private string GetShapeThreeD(string str, Microsoft.Office.Core.ShapeRange shape)
        {
            // Builds labelled, '|'-terminated parts from the ThreeD format of the shape range,
            // chosen by substrings of str. Top and bottom bevels are independent: each named bevel
            // adds its type, its inset as 宽度 and its depth as 高度 whenever str contains 类型, 宽度 or
            // 高度 anywhere, so those words apply to both bevels when both are named.
            string ksResultText = "";
            if (str.ToUpper().Contains("顶部棱台"))
            {
                if (str.ToUpper().Contains("类型"))
                {
                    ksResultText += string.Format("顶部棱台类型:{0}|", shape.ThreeD.BevelTopType.ToString());
                }

                if (str.ToUpper().Contains("宽度"))
                {
                    ksResultText += string.Format("顶部棱台宽度:{0}|", shape.ThreeD.BevelTopInset.ToString());
                }

                if (str.ToUpper().Contains("高度"))
                {
                    ksResultText += string.Format("顶部棱台高度:{0}|", shape.ThreeD.BevelTopDepth.ToString());
                }
            }

            if (str.ToUpper().Contains("底部棱台"))
            {
                if (str.ToUpper().Contains("类型"))
                {
                    ksResultText += string.Format("底部棱台类型:{0}|", shape.ThreeD.BevelBottomType.ToString());
                }

                if (str.ToUpper().Contains("宽度"))
                {
                    ksResultText += string.Format("底部棱台宽度:{0}|", shape.ThreeD.BevelBottomInset.ToString());
                }

                if (str.ToUpper().Contains("高度"))
                {
                    ksResultText += string.Format("底部棱台高度:{0}|", shape.ThreeD.BevelBottomDepth.ToString());
                }
            }

            // Depth is added only when str contains 棱台深度, which also satisfies the outer 深度 test.
            if (str.ToUpper().Contains("深度"))
            {
                if (str.ToUpper().Contains("棱台深度"))
                {
                    ksResultText += string.Format("深度:{0}|", shape.ThreeD.Depth.ToString());
                }
            }

            // Material is added whenever str contains 材料, apart from any bevel keyword; with
            // nothing selected the result is an empty string.
            if (str.ToUpper().Contains("材料"))
            {
                ksResultText += string.Format("材料:{0}|", shape.ThreeD.PresetMaterial.ToString());
            }

            return ksResultText;
        }

        /// <summary>
        /// 判断填充具体节点属性
        /// </summary>
        /// <param name="pptEnum">节点类型</param>
        /// <param name="ksResult">指定节点信息</param>
        /// <param name="node">节点信息</param>
        private void FillResultOfSaNode(PptSmartArtEnum pptEnum, KsAnswerOfString ksResult, SmartArtNode node)
        {
            // Writes into the caller's result object instead of returning a value; a pptEnum
            // outside these four leaves it unchanged.
            if (pptEnum == PptSmartArtEnum.IsExistSmartArtNodeText)
            {
                ksResult.KsAnswerTxt = "true";
            }

            // 子节点个数
            else if (pptEnum == PptSmartArtEnum.GetSaSubNodeCount)
            {
                // Counts only the direct children of the found node.
                ksResult.KsAnswerTxt = node.Nodes.Count.ToString();
            }

            // 外观：形状样式：
            else if (pptEnum == PptSmartArtEnum.SmartArtNodeShapeStyle)
            {
                ksResult.KsAnswerTxt = node.Shapes.ShapeStyle.ToString();
            }

            // 艺术字样式
            else if (pptEnum == PptSmartArtEnum.SmartArtNodePresetTextEffect)
            {
                // The node's shape range is used through dynamic, so TextEffect is resolved at run
                // time, and the preset text effect is returned by its enum name.
                ksResult.KsAnswerTxt = ((dynamic)node.Shapes).TextEffect.PresetTextEffect.ToString();
            }
        }

        /// <summary>
        /// 父子节点查找
        /// </summary>
        /// <param name="find">指定的需要查询的子节点文本内容</param>
        /// <param name="sa">smartart</param>
        /// <returns>找到的节点，未找到返回null</returns>
        private SmartArtNode FindNodeByText(string find, SmartArt sa)
        {
            // Searches two levels only: each top-level node is tested, then its direct children,
            // before the next top-level node. The test is a case-insensitive substring match, so
            // the first node in this order that contains find wins, and find must not be null.
            foreach (SmartArtNode node in sa.Nodes)
            {
                if (node.TextFrame2.HasText == MsoTriState.msoTrue && node.TextFrame2.TextRange.Text.ToLower().Contains(find.ToLower()))
                {
                    return node;
                }

                foreach (SmartArtNode node1 in node.Nodes)
                {
                    if (node1.TextFrame2.HasText == MsoTriState.msoTrue && node1.TextFrame2.TextRange.Text.ToLower().Contains(find.ToLower()))
                    {
                        return node1;
                    }
                }
            }

            // A null result makes each caller set its own ErrInfo.
            return null;
        }

        /// <summary>
        /// 获取SmartArt数量
        /// </summary>
        /// <param name="slide">要查找的页面</param>
        /// <returns>SmartArt数量</returns>
        private IKsAnswer GetSmartArtNum(Microsoft.Office.Interop.PowerPoint.Slide slide)
        {
            int smartArtNum = 0;
            foreach (Microsoft.Office.Interop.PowerPoint.Shape shp in slide.Shapes)
            {
                // A shape counts when it holds SmartArt itself or is a placeholder whose contained
                // type is SmartArt, whereas the position search in GetKsAnswer counts only shapes
                // with HasSmartArt.
                if (shp.HasSmartArt == MsoTriState.msoTrue || (shp.Type == MsoShapeType.msoPlaceholder && shp.PlaceholderFormat.ContainedType == MsoShapeType.msoSmartArt))
                {
                    smartArtNum++;
                }
            }

            // A slide without SmartArt returns '0' as a normal answer, not an error.
            KsAnswerOfString ksResult = new KsAnswerOfString();
            ksResult.KsAnswerTxt = smartArtNum.ToString();
            return ksResult;
        }

        /// <summary>
        /// 根据文字查找SmartArt中的指定节点
        /// </summary>
        /// <param name="find">查找内容</param>
        /// <param name="node">一级节点对象</param>
        /// <returns>找到的节点对象</returns>
        private SmartArtNode FindAllNodeByText(string find, SmartArtNode node)
        {
            // Recursive depth-first search of the descendants of node, not node itself: each child
            // is tested, then its own subtree, before its next sibling. If child A has a matching
            // child B and a later child C also matches, B is returned.
            foreach (SmartArtNode node1 in node.Nodes)
            {
                if (node1.TextFrame2.HasText == MsoTriState.msoTrue && node1.TextFrame2.TextRange.Text.ToLower().Contains(find.ToLower()))
                {
                    return node1;
                }

                SmartArtNode node2 = this.FindAllNodeByText(find, node1);
                if (node2 != null)
                {
                    return node2;
                }
            }

            // A null result means no descendant at any depth contains find.
            return null;
        }
    }
}
