/*
 * Reads picture-related properties from one slide of a PowerPoint presentation opened through COM
 * interop and returns them as a string answer. GetKsAnswer checks the input type, parses the
 * property key and checks the slide and shape counts. It then does one of two things: it finds the
 * PicFrame-th picture and passes it to GetRetResult, or it computes a slide-wide value itself,
 * such as whether a picture exists, how many share a top edge, equal-gap counts or left/right
 * margin symmetry. GetPictureMargin walks groups recursively and fills parallel position and width
 * lists, while ShapeAttr and the animation and artistic-effect branches build "|"-joined answers
 * from keywords found in the Define1 text. Most problems are reported through ErrInfo or
 * KsAnswerDescription on the returned answer; only a wrong input type throws.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com
{
    /// <summary>
    /// Scoring parameter for picture checks; SlideNum, PicFrame, OpvbKey and Define1 come from the
    /// base class and drive every branch below.
    /// </summary>
    public class PptParseParamOfShapePicExistCom : PptParseParam.AbstractPptParseParamOfShapePicExist
    {
        #region logger
        /// <summary>
        /// Logger created under this class name; used for the debug trace of the parsed parameters
        /// and for type and key failures.
        /// </summary>
        private Log.ILogger log = Log.LoggerClient.GetLogger("PptParseParamOfShapePicExistCom");
        #endregion
        /// <summary>
        /// Entry point: obj must be a PowerPoint _Presentation. The answer text is set per property
        /// key, and early returns leave ErrInfo set instead of KsAnswerTxt.
        /// </summary>
        public override DorsaLinRule.KsAnswer.IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            // An "as" cast, so a wrong type yields null rather than an InvalidCastException; the
            // check below turns that into the module's own exception.
            Microsoft.Office.Interop.PowerPoint._Presentation objDocOrginal = obj as Microsoft.Office.Interop.PowerPoint._Presentation;

            // Both a null obj and a non-presentation object land here, are logged as fatal and
            // abort scoring by throwing IllegalMarkParamException.
            if (objDocOrginal == null)
            {
                log.Fatal("不是要求的MSPowerPoint._Presentation类型");
                throw new SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData.IllegalMarkParamException("PptParseParamOfShapePicExistCom", "不是要求的MSPowerPoint._Presentation类型！");
            }

            log.Debug("解析参数：'PropKey" + OpvbKey.PropKey + "';" +
                "SlideNum=" + SlideNum + "';" + "'PicFrame=" + PicFrame + "'");

            // Defaults to NotSupport so that a key which fails to parse falls into the same
            // early-return path as an explicitly unsupported key.
            QuestPropKey.PptShapePicExistEnum propKeyEnum = QuestPropKey.PptShapePicExistEnum.NotSupport;
            try
            {
                // Parsing ignores case, so "picwidth" and "PicWidth" select the same branch; any
                // parse exception is swallowed and logged as a warning.
                propKeyEnum = (QuestPropKey.PptShapePicExistEnum)Enum.Parse(typeof(QuestPropKey.PptShapePicExistEnum), OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                log.Warning(OpvbKey.PropKey + "未成功转换成PptShapePicExistEnum枚举！");
                propKeyEnum = QuestPropKey.PptShapePicExistEnum.NotSupport;
            }
            //最终结果
            DorsaLinRule.KsAnswer.KsAnswerOfString ksResult = new DorsaLinRule.KsAnswer.KsAnswerOfString();

            // Unsupported keys return with ErrInfo set and no answer text, before the
            // presentation's slides are touched.
            if (propKeyEnum == QuestPropKey.PptShapePicExistEnum.NotSupport)
            {
                ksResult.ErrInfo = "不支持的属性类型！";
                return ksResult;
            }
            //PPT
            int slidecnt = objDocOrginal.Slides.Count;
            log.Debug("考生作答指定的第" + SlideNum.ToString() + "个幻灯片,考生作答的幻灯片数量为：'" + slidecnt.ToString() + "'");
            // Slides are addressed by 1-based COM index, so SlideNum equal to the count is the
            // last slide; any larger value is reported as too few slides.
            if (slidecnt < SlideNum)
            {
                ksResult.ErrInfo = "考生幻灯片个数小于指定的参数！";
                return ksResult;
            }
            // Indexes the PowerPoint Slides collection directly with SlideNum, which is 1-based in
            // the interop model.
            Slide slide = objDocOrginal.Slides[SlideNum];

            // Top-level shape count, used only for the debug log; the bound check below counts
            // group members instead.
            int shapecnt = slide.Shapes.Count;
            log.Debug("考生作答指定的第" + SlideNum.ToString() + "个幻灯片的图形数量为：'" + shapecnt.ToString() + "'");
            // This compares against all shapes, with group members counted one by one, not
            // pictures, so passing here does not ensure the
            // picture search below finds the PicFrame-th picture.
            if (PicFrame > CountShapesWithGroupItems(slide))
            {
                ksResult.ErrInfo = "未在指定的位置找到图形！";
                log.Debug(ksResult.ErrInfo);
                return ksResult;
            }

            #region 属性设置
            // Every key listed up to PicEffects_Custom reads a single picture; the later cases
            // scan the whole slide and ignore PicFrame.
            switch (propKeyEnum)
            {
                // Shared path for single-picture properties: the matching picture is passed to
                // GetRetResult, which fills the answer according to propKeyEnum.
                case QuestPropKey.PptShapePicExistEnum.PicSize:
                case QuestPropKey.PptShapePicExistEnum.IsLockAspectRatio:
                case QuestPropKey.PptShapePicExistEnum.PicFmtContrast:
                case QuestPropKey.PptShapePicExistEnum.PicWidth:
                case QuestPropKey.PptShapePicExistEnum.PicHeight:
                case QuestPropKey.PptShapePicExistEnum.PicFmtBrightness:
                case QuestPropKey.PptShapePicExistEnum.PicAnimationEffect:
                case QuestPropKey.PptShapePicExistEnum.PicStyle:
                case QuestPropKey.PptShapePicExistEnum.PicAnimateProps:
                case QuestPropKey.PptShapePicExistEnum.PicAnimateStart:
                case QuestPropKey.PptShapePicExistEnum.PicAnimationEffectType:
                case QuestPropKey.PptShapePicExistEnum.PicZOrderPosition:
                case QuestPropKey.PptShapePicExistEnum.PicAngleOfRotation:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_Reflection:
                case QuestPropKey.PptShapePicExistEnum.PicTop:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_Bevel_BevelBottomType:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_Bevel_BevelTopType:
                case QuestPropKey.PptShapePicExistEnum.PicBorderColor:
                case QuestPropKey.PptShapePicExistEnum.PicBorderWeight:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_3D_ExtRgb:
                case QuestPropKey.PptShapePicExistEnum.PicLeft:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_PresetThreeDFormat:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_Glow_ThemeColor:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_3DRotation_PresetCamera:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_3D_PresetMaterial:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_Shadow_Style:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_Shadow_Type:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_Shadow_ForeColor:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_ShapeStyle:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_Shadow_Blur:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_Shadow_Transparency:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_SoftEdge_Type:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_SoftEdge_Radius:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_ArtisticEffect:
                case QuestPropKey.PptShapePicExistEnum.PicEffects_Custom:
                    {
                        // Running picture ordinal on this slide, counting top-level pictures and
                        // pictures inside groups in the order the Shapes collection enumerates
                        // them.
                        int outPicCnt = 0;
                        foreach (Shape shapeInst in slide.Shapes)
                        {
                            // A shape counts as a picture if it is an embedded or linked picture,
                            // or a placeholder whose contained content is one of those two types.
                            if (shapeInst.Type == MsoShapeType.msoPicture || shapeInst.Type == MsoShapeType.msoLinkedPicture
                                || shapeInst.Type == MsoShapeType.msoPlaceholder && (shapeInst.PlaceholderFormat.ContainedType == MsoShapeType.msoPicture || shapeInst.PlaceholderFormat.ContainedType == MsoShapeType.msoLinkedPicture))
                            {
                                outPicCnt++;
                                // PicFrame of zero or below selects the first picture found;
                                // otherwise the ordinal must match exactly, e.g. PicFrame 2 on a
                                // slide with picture, group(picture), picture picks the one inside
                                // the group.
                                if (outPicCnt == PicFrame || PicFrame <= 0)
                                {
                                    GetRetResult(propKeyEnum, ksResult, slide, shapeInst);
                                    return ksResult;
                                }
                            }
                            else if (shapeInst.Type == MsoShapeType.msoGroup)//消除组合
                            {
                                // Only the direct GroupItems of a group are tested here, with the
                                // same picture rule; unlike GetPictureMargin this loop does not
                                // recurse.
                                foreach (Shape sp in shapeInst.GroupItems)
                                {
                                    if (sp.Type == MsoShapeType.msoPicture || sp.Type == MsoShapeType.msoLinkedPicture
                                        || sp.Type == MsoShapeType.msoPlaceholder && (sp.PlaceholderFormat.ContainedType == MsoShapeType.msoPicture || sp.PlaceholderFormat.ContainedType == MsoShapeType.msoLinkedPicture))
                                    {
                                        outPicCnt++;
                                        if (outPicCnt == PicFrame || PicFrame <= 0)
                                        {
                                            GetRetResult(propKeyEnum, ksResult, slide, sp);
                                            return ksResult;
                                        }
                                    }

                                }
                            }

                        }
                        // Reached when fewer pictures exist than PicFrame asks for; KsAnswerTxt
                        // stays unset and only the description says no matching answer was found.
                        ksResult.KsAnswerDescription = "根据题目要求未找到正确的作答";
                    }
                    return ksResult;
                // Answers "true" as soon as any top-level picture or picture placeholder exists,
                // otherwise "false"; grouped pictures are not examined in this branch.
                case QuestPropKey.PptShapePicExistEnum.PicIsExist:
                    {
                        foreach (Shape shapeInst in slide.Shapes)
                        {
                            if (shapeInst.Type == MsoShapeType.msoPicture || shapeInst.Type == MsoShapeType.msoLinkedPicture
                                || shapeInst.Type == MsoShapeType.msoPlaceholder && (shapeInst.PlaceholderFormat.ContainedType == MsoShapeType.msoPicture || shapeInst.PlaceholderFormat.ContainedType == MsoShapeType.msoLinkedPicture))
                            {
                                ksResult.KsAnswerTxt = "true";
                                return ksResult;
                            }
                        }
                    }
                    ksResult.KsAnswerTxt = "false";
                    return ksResult;
                // Answers with the size of the largest set of pictures sharing exactly the same
                // Top value, compared as floats without tolerance.
                case QuestPropKey.PptShapePicExistEnum.PicAlignment_Top:
                    {
                        List<float> lstTops = new List<float>();
                        // Filled by GetPictureMargin for grouped pictures only; the Top comparison
                        // below does not read it.
                        List<float> lstWidths = new List<float>();
                        foreach (Shape shapeInst in slide.Shapes)
                        {
                            if (shapeInst.Type == MsoShapeType.msoPicture || shapeInst.Type == MsoShapeType.msoLinkedPicture)
                            { lstTops.Add(shapeInst.Top); }
                            else if (shapeInst.Type == MsoShapeType.msoPlaceholder)
                            {
                                if (shapeInst.PlaceholderFormat.ContainedType == MsoShapeType.msoPicture || shapeInst.PlaceholderFormat.ContainedType == MsoShapeType.msoLinkedPicture)
                                    lstTops.Add(shapeInst.Top);
                            }
                            else if (shapeInst.Type == MsoShapeType.msoGroup)
                            {
                                foreach (Shape sp in shapeInst.GroupItems)
                                {
                                    // Mode 1 makes GetPictureMargin return Top values, recursing
                                    // into nested groups.
                                    lstTops.AddRange(GetPictureMargin(sp, 1, ref lstWidths));
                                }
                            }
                        }

                        // Builds a count of pictures per distinct Top: tops 10, 10, 50 give {10:2,
                        // 50:1}, so the answer is "2".
                        Dictionary<float, int> dicAlign = new Dictionary<float, int>();
                        foreach (float f in lstTops)
                        {
                            if (!dicAlign.Keys.Contains(f))
                                dicAlign.Add(f, 0);
                        }
                        foreach (float f in lstTops)
                        {
                            if (dicAlign.Keys.Contains(f))
                                dicAlign[f] = dicAlign[f] + 1;
                        }

                        // Starts at zero, so a slide without pictures answers "0".
                        int maxCnt = 0;
                        foreach (int cnt in dicAlign.Values)
                        {
                            if (cnt > maxCnt)
                                maxCnt = cnt;
                        }

                        ksResult.KsAnswerTxt = maxCnt.ToString();

                    }
                    return ksResult;
                // Counts pictures that appear evenly spaced horizontally, using the gaps between
                // every pair of pictures and a tolerance of 0.5 points.
                case QuestPropKey.PptShapePicExistEnum.MaxEqualDistancePicCount:
                    {
                        // Left edges and widths are kept as parallel lists; each picture adds
                        // exactly one entry to both, including those added through
                        // GetPictureMargin, so index i refers to the same picture in both.
                        List<float> lstMargins = new List<float>();
                        List<float> lstWidths = new List<float>();
                        foreach (Shape shapeInst in slide.Shapes)
                        {
                            if (shapeInst.Type == MsoShapeType.msoPicture || shapeInst.Type == MsoShapeType.msoLinkedPicture)
                            { lstMargins.Add(shapeInst.Left); lstWidths.Add(shapeInst.Width); }
                            else if (shapeInst.Type == MsoShapeType.msoPlaceholder)
                            {
                                if (shapeInst.PlaceholderFormat.ContainedType == MsoShapeType.msoPicture || shapeInst.PlaceholderFormat.ContainedType == MsoShapeType.msoLinkedPicture)
                                { lstMargins.Add(shapeInst.Left); lstWidths.Add(shapeInst.Width); }
                            }
                            else if (shapeInst.Type == MsoShapeType.msoGroup)
                            {
                                foreach (Shape sp in shapeInst.GroupItems)
                                {
                                    // Mode 3 makes GetPictureMargin return Left values while it
                                    // appends the matching widths to lstWidths.
                                    lstMargins.AddRange(GetPictureMargin(sp, 3, ref lstWidths));
                                }
                            }
                        }
                        // One gap per unordered pair: the right picture's Left minus the left
                        // picture's Left and width. Lefts 0, 100 and 200 with width 50 give gaps
                        // 50, 150 and 50.
                        List<float> lstDists = new List<float>();
                        for (int i = 0; i < lstMargins.Count; i++)
                        {
                            for (int j = i + 1; j < lstMargins.Count; j++)
                            {
                                // When both Lefts are equal the else branch is taken, giving minus
                                // the width of picture j.
                                if (lstMargins[j] - lstMargins[i] > 0)
                                {
                                    lstDists.Add(lstMargins[j] - lstMargins[i] - lstWidths[i]);
                                }
                                else
                                    lstDists.Add(lstMargins[i] - lstMargins[j] - lstWidths[j]);
                            }
                        }

                        // Sorting puts close gaps next to each other in order; the count below
                        // still compares every pair.
                        lstDists.Sort();
                        // Starts from 2 and adds one for each pair of gaps within 0.5. The gaps
                        // 50, 50 and 150 above contain one such pair, so the answer is "3"; with
                        // no pictures the answer stays "2".
                        int outCnt = 2;
                        for (int i = 0; i < lstDists.Count; i++)
                        {
                            for (int j = i + 1; j < lstDists.Count; j++)
                            {
                                if (lstDists[j] - lstDists[i] < 0.5)
                                {
                                    outCnt++;
                                }
                            }
                        }
                        ksResult.KsAnswerTxt = outCnt.ToString();

                    }
                    return ksResult;
                // Answers "true" if some picture's left margin equals another picture's right
                // margin within 0.5 points, i.e. two pictures sit mirrored from the left and right
                // slide edges.
                case QuestPropKey.PptShapePicExistEnum.IsExistTwoPicHaveThaSameDidFromLeftRigth:
                    {
                        List<float> lstMargins = new List<float>();
                        List<float> lstWidths = new List<float>();
                        List<float> lstRightMargin = new List<float>();

                        foreach (Shape shapeInst in slide.Shapes)
                        {
                            if (shapeInst.Type == MsoShapeType.msoPicture || shapeInst.Type == MsoShapeType.msoLinkedPicture)
                            { lstMargins.Add(shapeInst.Left); lstWidths.Add(shapeInst.Width); }
                            else if (shapeInst.Type == MsoShapeType.msoPlaceholder)
                            {
                                if (shapeInst.PlaceholderFormat.ContainedType == MsoShapeType.msoPicture || shapeInst.PlaceholderFormat.ContainedType == MsoShapeType.msoLinkedPicture)
                                { lstMargins.Add(shapeInst.Left); lstWidths.Add(shapeInst.Width); }
                            }
                            else if (shapeInst.Type == MsoShapeType.msoGroup)
                            {
                                foreach (Shape sp in shapeInst.GroupItems)
                                {
                                    lstMargins.AddRange(GetPictureMargin(sp, 3, ref lstWidths));
                                }
                            }
                        }
                        // Slide width in points from the page setup; each right margin is the
                        // distance from a picture's right edge to the slide's right edge.
                        float slideWidth = objDocOrginal.PageSetup.SlideWidth;
                        for (int i = 0; i < lstMargins.Count; i++)
                        {
                            // Example: a slide 720 wide with a picture at Left 100 and width 200
                            // gives right margin 420, and a picture at Left 420 and width 200
                            // gives right margin 100.
                            lstRightMargin.Add(slideWidth - lstMargins[i] - lstWidths[i]);
                        }

                        // Defaults to "false" and is only ever switched to "true". The break
                        // leaves only the inner loop, which does not change the outcome once a
                        // match has been found.
                        ksResult.KsAnswerTxt = "false";
                        for (int i = 0; i < lstMargins.Count; i++)
                        {
                            for (int j = 0; j < lstRightMargin.Count; j++)
                            {
                                // Skipping i == j stops a picture that is centred on its own from
                                // matching itself.
                                if (i == j) continue;
                                // In the example above, the first picture's left margin of 100
                                // matches the second picture's right margin of 100, so the answer
                                // becomes "true".
                                if (Math.Abs(lstMargins[i] - lstRightMargin[j]) < 0.5)
                                {
                                    ksResult.KsAnswerTxt = "true";
                                    break;
                                }
                            }
                        }

                    }
                    return ksResult;
            }
            #endregion
            // Reached only for enum values that no case handles; the answer is returned without
            // text.
            return ksResult;

        }

        /// <summary>
        /// Returns the chosen edge position of every picture inside shape, descending into nested
        /// groups, and appends each picture's Width to lstWidth in the same order so the two lists
        /// stay parallel.
        /// </summary>
        public List<float> GetPictureMargin(Shape shape, int marginType, ref List<float> lstWidth)
        {
            // Holds the Top or Left value selected by marginType; for modes 2, 4 and any other
            // value it stays 0.
            float left = 0;
            switch (marginType)
            {
                case 1: //top
                    left = shape.Top;
                    break;
                case 2: //Bottom
                    break;
                case 3: //Left
                    left = shape.Left;
                    break;
                case 4: //Right
                    break;
                default:
                    break;
            }
            // A fresh list per call; a recursive call's result is merged into the caller's list
            // with AddRange.
            List<float> pictureMargin = new List<float>();
            // Uses the same picture rule as GetKsAnswer: embedded or linked picture, or a
            // placeholder holding one.
            if (shape.Type == MsoShapeType.msoPicture || shape.Type == MsoShapeType.msoLinkedPicture)
            { pictureMargin.Add(left); lstWidth.Add(shape.Width); }
            else if (shape.Type == MsoShapeType.msoPlaceholder)
            {
                if (shape.PlaceholderFormat.ContainedType == MsoShapeType.msoPicture || shape.PlaceholderFormat.ContainedType == MsoShapeType.msoLinkedPicture)
                { pictureMargin.Add(left); lstWidth.Add(shape.Width); }
            }
            else if (shape.Type == MsoShapeType.msoGroup)
            {
                // Nested groups recurse with the same mode and the same width list, so widths from
                // every depth keep the order of the returned positions.
                foreach (Shape sp in shape.GroupItems)
                {
                    pictureMargin.AddRange(GetPictureMargin(sp, marginType, ref lstWidth));
                }
            }
            return pictureMargin;
        }


        /// <summary>
        /// Fills ksResult for a single chosen shape through an if-else chain on pptEnum; a value
        /// with no branch leaves ksResult unchanged.
        /// </summary>
        private void GetRetResult(QuestPropKey.PptShapePicExistEnum pptEnum, DorsaLinRule.KsAnswer.KsAnswerOfString ksResult,
          Slide slide, Shape shape)
        {
            #region 赋值

            // LockAspectRatio is an MsoTriState, so only msoTrue maps to "true"; every other
            // state, including mixed, gives "false".
            if (pptEnum == QuestPropKey.PptShapePicExistEnum.IsLockAspectRatio)
            {
                ksResult.KsAnswerTxt = (shape.LockAspectRatio == MsoTriState.msoTrue) ? "true" : "false";
                ksResult.KsAnswerDescription = "图片纵横比";
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicWidth)
            {
                // Width, height, top and left are converted from points using the "厘米" unit
                // argument before being turned into text.
                ksResult.KsAnswerTxt = CommonUtils.ScoringConst.PointsToCm_Mm_Inch(shape.Width, "厘米").ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicHeight)
            {
                ksResult.KsAnswerTxt = CommonUtils.ScoringConst.PointsToCm_Mm_Inch(shape.Height, "厘米").ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicTop)
            {
                ksResult.KsAnswerTxt = CommonUtils.ScoringConst.PointsToCm_Mm_Inch(shape.Top, "厘米").ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicLeft)
            {
                ksResult.KsAnswerTxt = CommonUtils.ScoringConst.PointsToCm_Mm_Inch(shape.Left, "厘米").ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicSize)
            {
                // Size is reported as width and height joined by "*", both converted with the same
                // unit.
                ksResult.KsAnswerTxt = CommonUtils.ScoringConst.PointsToCm_Mm_Inch(shape.Width, "厘米").ToString() + "*" + CommonUtils.ScoringConst.PointsToCm_Mm_Inch(shape.Height, "厘米").ToString();
                ksResult.KsAnswerDescription = "图片尺寸 宽*高";
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicFmtBrightness)
            {
                ksResult.KsAnswerTxt = shape.PictureFormat.Brightness.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicFmtContrast)
            {
                ksResult.KsAnswerTxt = shape.PictureFormat.Contrast.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicAnimationEffect)
            {
                // Reports ErrInfo and returns without answer text if the shape's legacy animation
                // settings say it is not animated or has no text level effect.
                if (shape.AnimationSettings.Animate == MsoTriState.msoFalse || shape.AnimationSettings.TextLevelEffect == PpTextLevelEffect.ppAnimateLevelNone)
                {
                    ksResult.ErrInfo = "未设置动画效果.";
                    return;
                }
                else
                {
                    ksResult.KsAnswerTxt = shape.AnimationSettings.EntryEffect.ToString();
                    ksResult.KsAnswerDescription = "动画效果名称";
                }
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicAnimateStart
                            || pptEnum == QuestPropKey.PptShapePicExistEnum.PicAnimationEffectType)
            {
                // Takes the first effect for this shape in the slide's main timeline sequence; a
                // null result leaves KsAnswerTxt unset and only adds a description.
                Effect efft = slide.TimeLine.MainSequence.FindFirstAnimationFor(shape);
                if (efft != null)
                {
                    if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicAnimateStart)
                    {
                        ksResult.KsAnswerTxt = efft.Timing.TriggerType.ToString();
                    }
                    else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicAnimationEffectType)
                    {
                        ksResult.KsAnswerTxt = efft.EffectType.ToString();
                    }
                }
                else
                {
                    ksResult.KsAnswerDescription = "用户未设置'动画开始设置'";
                }

            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicAnimateProps)
            {
                // Each requested animation property is appended with a trailing "|" in the fixed
                // order below, whatever the order of the keywords in Define1.
                Effect animate = slide.TimeLine.MainSequence.FindFirstAnimationFor(shape);
                string propResults = "";
                if (animate != null)
                {
                    // Matches any Define1 text that contains "效果" and appends the effect type.
                    if (Define1.Contains("效果"))
                    {
                        propResults += animate.EffectType + "|";
                    }
                    // The asterisk form does not contain "效果" as a substring, so this option key
                    // does not also trigger the check above; the description later shows it with
                    // the asterisk removed.
                    if (Define1.Contains("效*果选项"))
                    {
                        propResults += shape.AnimationSettings.EntryEffect + "|";
                    }
                    if (Define1.Contains("触发类型"))
                    {
                        propResults += animate.Timing.TriggerType + "|";
                    }
                    if (Define1.Contains("重复次数"))
                    {
                        propResults += animate.Timing.RepeatCount + "|";
                    }
                    if (Define1.Contains("持续时间"))
                    {
                        propResults += animate.Timing.Duration + "|";
                    }
                    if (Define1.Contains("延迟"))
                    {
                        propResults += animate.Timing.TriggerDelayTime + "|";
                    }
                    if (Define1.Contains("路径"))
                    {
                        // Behaviors is a 1-based COM collection, so index 1 is the first behavior
                        // and the Count check keeps the index in range.
                        if (animate.Behaviors.Count > 0)
                        {
                            propResults += animate.Behaviors[1].MotionEffect.Path + "|";
                        }
                    }
                }
                // Removes the trailing separator; with no effect found, or with no keyword
                // matched, the answer is an empty string.
                ksResult.KsAnswerTxt = propResults.Trim('|');
                ksResult.KsAnswerDescription = string.Format("第{0}张幻灯片 图片{1}动画 - {2}", SlideNum, PicFrame, Define1.Replace("效*果", "效果"));
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicStyle)
            {
                // Picture style is read as the shape's AutoShapeType and written as the enum name.
                ksResult.KsAnswerTxt = shape.AutoShapeType.ToString();
                ksResult.KsAnswerDescription = "图片样式";
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicZOrderPosition)
            {
                ksResult.KsAnswerTxt = shape.ZOrderPosition.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicAngleOfRotation)
            {
                ksResult.KsAnswerTxt = shape.Rotation.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_Reflection)
            {
                ksResult.KsAnswerTxt = shape.Reflection.Type.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_Bevel_BevelBottomType)
            {
                ksResult.KsAnswerTxt = shape.ThreeD.BevelBottomType.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_Bevel_BevelTopType)
            {
                ksResult.KsAnswerTxt = shape.ThreeD.BevelTopType.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_3D_ExtRgb)
            {
                ksResult.KsAnswerTxt = shape.ThreeD.ExtrusionColor.RGB.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_3D_PresetMaterial)
            {
                ksResult.KsAnswerTxt = shape.ThreeD.PresetMaterial.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicBorderColor)
            {
                ksResult.KsAnswerTxt = shape.Line.ForeColor.RGB.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicBorderWeight)
            {
                ksResult.KsAnswerTxt = shape.Line.Weight.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_PresetThreeDFormat)
            {
                ksResult.KsAnswerTxt = shape.ThreeD.PresetThreeDFormat.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_Glow_ThemeColor)
            {
                ksResult.KsAnswerTxt = shape.Glow.Color.ObjectThemeColor.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_3DRotation_PresetCamera)
            {
                ksResult.KsAnswerTxt = shape.ThreeD.PresetCamera.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_Shadow_Style)
            {
                ksResult.KsAnswerTxt = shape.Shadow.Style.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_Shadow_Type)
            {
                ksResult.KsAnswerTxt = shape.Shadow.Type.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_Shadow_ForeColor)
            {
                ksResult.KsAnswerTxt = shape.Shadow.ForeColor.RGB.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_ShapeStyle)
            {
                ksResult.KsAnswerTxt = shape.ShapeStyle.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_Shadow_Blur)
            {
                ksResult.KsAnswerTxt = shape.Shadow.Blur.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_Shadow_Transparency)
            {
                ksResult.KsAnswerTxt = shape.Shadow.Transparency.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_SoftEdge_Type)
            {
                ksResult.KsAnswerTxt = shape.SoftEdge.Type.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_SoftEdge_Radius)
            {
                ksResult.KsAnswerTxt = shape.SoftEdge.Radius.ToString();
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_ArtisticEffect)
            {
                // Lists the artistic effects applied to the picture fill, in one of two formats
                // chosen by Define1.
                string strEffect = "";
                foreach (PictureEffect pic in shape.Fill.PictureEffects)
                {
                    // When Define1 asks for "艺术效果", each effect's parameters are written as
                    // name:value pairs joined by "|". The pairs of different effects are
                    // concatenated with no separator between them.
                    if (Define1.Contains("艺术效果"))
                    {
                        string strParams = "";
                        foreach (EffectParameter param in pic.EffectParameters)
                        {
                            strParams += string.Format("{0}:{1}|", param.Name, param.Value);
                        }
                        // Only the trailing "|" of this effect's own parameters is trimmed before
                        // they are appended.
                        strEffect += strParams.Trim('|');
                    }
                    else
                        strEffect += pic.Type.ToString() + ",";

                }
                // In the other format effect types are joined by commas and the trailing comma is
                // kept, e.g. two effects give "A,B,".
                ksResult.KsAnswerTxt = (strEffect);
            }
            else if (pptEnum == QuestPropKey.PptShapePicExistEnum.PicEffects_Custom)
            {
                // Free-form lookup: ShapeAttr picks properties by keywords found in Define1.
                ksResult.KsAnswerTxt = ShapeAttr(shape, Define1);
            }
            #endregion
        }

        /// <summary>
        /// Counts top-level shapes, with each group counted as the number of its direct members:
        /// two plain shapes plus a group of three give 5.
        /// </summary>
        private int CountShapesWithGroupItems(Slide slide)
        {
            int cnt = 0;
            foreach (Shape s in slide.Shapes)
            {
                cnt += (s.Type == MsoShapeType.msoGroup) ? s.GroupItems.Count : 1;
            }
            return cnt;
        }

        /// <summary>
        /// 属性返回
        /// </summary>
        private string ShapeAttr(Shape s, string attr)
        {
            // Each matched property adds a "|"-terminated piece; the sections are checked in a
            // fixed order and more than one can match for the same text.
            string a = "";
            // The reflection properties are read only when the text contains "映像". "大小" is shared
            // with the soft-edge section, so a text naming both effects gets both sizes.
            if (attr.Contains("映像"))
            {
                if (attr.Contains("预设"))
                {
                    a += string.Format("{0}|", s.Reflection.Type.ToString());//预设
                }
                if (attr.Contains("透明度"))
                {
                    a += string.Format("{0}|", s.Reflection.Transparency.ToString("0.00"));//透明度
                }
                if (attr.Contains("大小"))
                {
                    a += string.Format("{0}|", s.Reflection.Size.ToString("0.00"));//大小
                }
                if (attr.Contains("模糊"))
                {
                    a += string.Format("{0}|", s.Reflection.Blur.ToString("0.00"));//模糊
                }
                if (attr.Contains("距离"))
                {
                    a += string.Format("{0}|", s.Reflection.Offset.ToString("0.00"));//距离
                }
            }
            #region "柔化边缘 - 大小"
            // Soft edge supports only the radius, emitted when "大小" also appears.
            if (attr.Contains("柔化边缘"))
            {
                if (attr.Contains("大小"))
                {
                    a += string.Format("{0}|", s.SoftEdge.Radius.ToString("0.00"));//大小
                }
            }
            #endregion
            // Every bevel, depth, contour and material piece requires "棱台" somewhere in the text.
            // Calling ToUpper does not affect the Chinese characters, so these checks behave as
            // case-sensitive substring tests.
            if (attr.ToUpper().Contains("棱台"))
            {
                #region "顶部棱台"
                if (attr.ToUpper().Contains("顶部棱台"))
                {
                    if (attr.ToUpper().Contains("类型"))
                    {
                        MsoBevelType obj = s.ThreeD.BevelTopType;
                        a += string.Format("顶部棱台类型:{0}|", obj.ToString());//类型
                    }
                    if (attr.ToUpper().Contains("宽度"))
                    {
                        a += string.Format("顶部棱台宽度:{0}|", s.ThreeD.BevelTopInset.ToString());//宽度
                    }
                    if (attr.ToUpper().Contains("高度"))
                    {
                        a += string.Format("顶部棱台高度:{0}|", s.ThreeD.BevelTopDepth.ToString());//高度
                    }
                }
                #endregion
                #region "底部棱台"
                if (attr.ToUpper().Contains("底部棱台"))
                {
                    if (attr.ToUpper().Contains("类型"))
                    {
                        MsoBevelType obj = s.ThreeD.BevelBottomType;
                        a += string.Format("底部棱台类型:{0}|", obj.ToString());//类型
                    }
                    if (attr.ToUpper().Contains("宽度"))
                    {
                        a += string.Format("底部棱台宽度:{0}|", s.ThreeD.BevelBottomInset.ToString());//宽度
                    }
                    if (attr.ToUpper().Contains("高度"))
                    {
                        a += string.Format("底部棱台高度:{0}|", s.ThreeD.BevelBottomDepth.ToString());//高度
                    }
                }
                #endregion
                #region "深度"
                // Depth is emitted only for the longer "棱台深度"; a bare "深度" alone adds nothing.
                if (attr.ToUpper().Contains("深度"))
                {
                    if (attr.ToUpper().Contains("棱台深度"))
                    {
                        a += string.Format("深度:{0}|", s.ThreeD.Depth.ToString());
                    }
                }
                #endregion
                #region "曲面图"
                if (attr.ToUpper().Contains("曲面图"))
                {
                    if (attr.ToUpper().Contains("曲面图大小"))
                    {
                        a += string.Format("曲面图大小:{0}|", s.ThreeD.ContourWidth);//曲面图大小
                    }
                    if (attr.ToUpper().Contains("曲面图颜色"))
                    {
                        a += string.Format("曲面图颜色:{0}|", s.ThreeD.ContourColor.RGB);//曲面图颜色
                    }
                }
                #endregion
                #region "材料"
                // Material sits inside the "棱台" block, so "材料" on its own produces no output.
                if (attr.ToUpper().Contains("材料"))
                {
                    MsoPresetMaterial obj = s.ThreeD.PresetMaterial;
                    a += string.Format("材料:{0}|", obj.ToString());//材料
                }
                #endregion
            }
            // Both sides are upper-cased, so this keyword matches in any letter case, such as
            // "autoshapetype".
            if (attr.ToUpper().Contains("AutoShapeType".ToUpper()))
            {
                MsoAutoShapeType obj = s.AutoShapeType;
                a += string.Format("{0}|", obj.ToString());//AutoShapeType
            }
            #region "阴影"
            // The shadow pieces are collected in sdsz first; plain assignment for the style is
            // harmless because it is the first piece added.
            if (attr.Contains("阴影"))
            {
                string sdsz = "";
                if (attr.Contains("阴影样式"))
                {
                    sdsz = "阴影-预设样式：" + s.Shadow.Style.ToString() + "|";
                }
                // Upper-casing lets "阴影-x" and "阴影-y" in lower case match as well.
                if (attr.ToUpper().Contains("阴影-X"))
                {
                    sdsz += "阴影-X：" + s.Shadow.OffsetX + "|";
                }
                if (attr.ToUpper().Contains("阴影-Y"))
                {
                    sdsz += "阴影-Y：" + s.Shadow.OffsetY + "|";
                }
                if (attr.Contains("阴影-模糊"))
                {
                    sdsz += "阴影-模糊：" + s.Shadow.Blur + "|";
                }
                if (attr.Contains("阴影-透明度"))
                {
                    sdsz += "阴影-透明度：" + s.Shadow.Transparency + "|";
                }
                a += sdsz;
            }
            #endregion
            #region "图片格式"
            // Dumps every parameter of every picture effect as name:value pairs, with no filtering
            // by name.
            if (attr.Contains("图片格式"))
            {
                foreach (PictureEffect pic in s.Fill.PictureEffects)
                {
                    foreach (EffectParameter param in pic.EffectParameters)
                    {
                        a += string.Format("{0}:{1}|", param.Name, param.Value);
                    }
                }
            }
            #endregion
            // Strips the final separator; text that matches no keyword returns an empty string.
            return a.Trim('|');
        }
    }
}
