/*
 * Reads properties of a presentation's slide masters, designs, custom layouts, their shapes and
 * header/footer settings through PowerPoint COM interop, and returns them as answer objects.
 * GetKsAnswer turns OpvbKey.PropKey into a PptSlideMasterEffectEnum value and walks one long
 * if/else chain. Each branch reads Define1 to Define4, ShapeNum, Count or WatermarkText to pick a
 * design, layout or shape, then writes the value into a KsAnswerOfString, or a
 * KsAnswerOfStringList for the layout-name listing. When a target is not found, most branches
 * report it through ErrInfo or a "false" answer instead of throwing. The private helpers do the
 * lookups for watermark text, rotation, shape-type queries, master text attributes and
 * keyword-driven layout attributes, and GetEffect is shared for animation details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.PowerPoint;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com
{
    /// <summary>
    /// Every parameter this class reads (OpvbKey, Define1 to Define4, ShapeNum, Count,
    /// WatermarkText) comes from members not declared in this class, so their values are set before
    /// GetKsAnswer is called.
    /// </summary>
    public class PptParseParamOfSlideMasterEffectCom : AbstractPptParseParamOfSlideMasterEffect
    {
        /// <summary>
        /// obj must be the presentation, and the concrete answer type depends on the property key.
        /// Branches that do not return by themselves fall through to the single return at the end,
        /// so any field they left unset stays at the KsAnswerOfString defaults.
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            // The as-cast yields null for any other object, and the next check turns that into an
            // IllegalMarkParamException rather than an ErrInfo answer.
            _Presentation objPres = obj as _Presentation;

            if (objPres == null)
            {
                throw new IllegalMarkParamException("PptParseParamOfSlideMasterEffectCom", "不是要求的MSPowerPoint._Presentation类型！");
            }

            // The key is parsed case-insensitively, so "masterpictureexist" selects
            // MasterPictureExist. A numeric string is also accepted by Enum.Parse and selects the
            // member with that value. An unknown name or a null key makes Enum.Parse throw, and
            // the catch maps that to NotSupport, which returns an answer carrying only the
            // unsupported-property error.
            PptSlideMasterEffectEnum pptEnum = PptSlideMasterEffectEnum.NotSupport;
            try
            {
                pptEnum = (PptSlideMasterEffectEnum)Enum.Parse(typeof(PptSlideMasterEffectEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                pptEnum = PptSlideMasterEffectEnum.NotSupport;
            }
            KsAnswerOfString ksResult = new KsAnswerOfString();
            if (pptEnum == PptSlideMasterEffectEnum.NotSupport)
            {
                ksResult.ErrInfo = "不支持的属性类型！";
                return ksResult;
            }
            string findText = string.Empty;
            // The answer is the string "true" or "false" from GetWatermarkText, which searches the
            // custom layouts of the presentation's own SlideMaster for WatermarkText. This branch
            // and the rotation branch below do not return here; they reach the final return.
            if (pptEnum == PptSlideMasterEffectEnum.EffectTextCharactor)
            {
                ksResult.KsAnswerTxt = this.GetWatermarkText(objPres, this.WatermarkText);
            }
            else if(pptEnum == PptSlideMasterEffectEnum.EffectRotation)
            {
                // The answer is the Rotation of the first layout shape whose text contains
                // WatermarkText. It is "0" if nothing matches with ShapeNum -1, and an empty
                // string when ShapeNum is past the layout count.
                ksResult.KsAnswerTxt = this.GetWatermarkTextEffectRotation(objPres, this.WatermarkText);
            }
            else if (pptEnum == PptSlideMasterEffectEnum.MasterTextShapeAttri)
            {
                // GetMasterShapeTextAttri fills ksResult itself: Define1 is the exact design name,
                // Define2 the text to look for and Define3 the attribute.
                this.GetMasterShapeTextAttri(objPres, ksResult);
                return ksResult;
            }
            else if (pptEnum == PptSlideMasterEffectEnum.MasterPictureExist)
            {
                // picIndex counts picture shapes on the main slide master in collection order, so
                // ShapeNum picks the n-th picture (1-based) and -1 means any picture. With three
                // pictures and ShapeNum 2, the second match returns "true". ShapeNum 4 or 0 never
                // equals a counter value and ends in "false".
                int picIndex =0;
                foreach (Shape shape in objPres.SlideMaster.Shapes)
                {                                        
                    // A shape counts as a picture when it is an embedded or linked picture, or a
                    // placeholder whose ContainedType is one of those two. The ColorType branch
                    // and the layout picture branch further down use the same test.
                    if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoPicture
                        || shape.Type == Microsoft.Office.Core.MsoShapeType.msoLinkedPicture
                        || (shape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder
                        && (shape.PlaceholderFormat.ContainedType == Microsoft.Office.Core.MsoShapeType.msoPicture
                        || shape.PlaceholderFormat.ContainedType == Microsoft.Office.Core.MsoShapeType.msoLinkedPicture)))
                    {                        
                        picIndex++;
                        if (ShapeNum == -1)
                        {
                            ksResult.KsAnswerTxt = "true";
                            return ksResult;
                        }
                        else if (picIndex == ShapeNum)
                        {
                            ksResult.KsAnswerTxt = "true";
                            return ksResult;
                        }
                    }
                }
                ksResult.KsAnswerTxt = "false";
                ksResult.KsAnswerDescription = "未发现指定图片";
                return ksResult;
            }
            else if(pptEnum == PptSlideMasterEffectEnum.FirstIsShowOfHeaderFooter)
            {
                // These header/footer branches read the presentation's own SlideMaster only; the
                // ByMstName branches further down read a design chosen by name. Any MsoTriState
                // other than msoTrue, including mixed, becomes "false".
                HeadersFooters hf = objPres.SlideMaster.HeadersFooters;
                ksResult.KsAnswerTxt = hf.DisplayOnTitleSlide == Microsoft.Office.Core.MsoTriState.msoTrue ? "true" : "false";
                return ksResult;
            }
            else if (pptEnum == PptSlideMasterEffectEnum.SlideNumberIsShowOfHeaderFooter)
            {
                HeadersFooters hf = objPres.SlideMaster.HeadersFooters;
                ksResult.KsAnswerTxt = hf.SlideNumber.Visible == Microsoft.Office.Core.MsoTriState.msoTrue ? "true" : "false";
                return ksResult;
            }
            else if (pptEnum == PptSlideMasterEffectEnum.DateAndTimeIsShowOfHeaderFooter)
            {
                HeadersFooters hf = objPres.SlideMaster.HeadersFooters;
                ksResult.KsAnswerTxt = hf.DateAndTime.Visible == Microsoft.Office.Core.MsoTriState.msoTrue ? "true" : "false";
                return ksResult;
            }
            else if (pptEnum == PptSlideMasterEffectEnum.DateAndTimeUseFormatOfHeaderFooter)
            {
                HeadersFooters hf = objPres.SlideMaster.HeadersFooters;
                ksResult.KsAnswerTxt = hf.DateAndTime.UseFormat == Microsoft.Office.Core.MsoTriState.msoTrue ? "true" : "false";
                return ksResult;
            }
            else if (pptEnum == PptSlideMasterEffectEnum.DateAndTimeFormatOfHeaderFooter)
            {
                HeadersFooters hf = objPres.SlideMaster.HeadersFooters;
                // Format is a PpDateTimeFormat value, so ToString gives its member name rather
                // than a formatted date.
                ksResult.KsAnswerTxt = hf.DateAndTime.Format.ToString();
                return ksResult;
            }
            else if (pptEnum == PptSlideMasterEffectEnum.DateAndTimeTextOfHeaderFooter)
            {
                HeadersFooters hf = objPres.SlideMaster.HeadersFooters;
                ksResult.KsAnswerTxt = hf.DateAndTime.Text.ToString();
                return ksResult;
            }
            else if (pptEnum == PptSlideMasterEffectEnum.HeaderFooter_FooterText)
            {
                HeadersFooters hf = objPres.SlideMaster.HeadersFooters;
                ksResult.KsAnswerTxt = hf.Footer.Text;
                return ksResult;
            }

            else if (pptEnum == PptSlideMasterEffectEnum.MasterLayoutName)
            {
                // Reads the design name of one slide: ShapeNum is the 1-based slide index, and -1
                // selects slide 1. The loop works as a bounds check, returning when i reaches
                // slideIndex. With 5 slides and ShapeNum 7, or with ShapeNum 0, nothing matches
                // and the not-found error is set.
                int slidesCount = 0;
                if (objPres != null)
                {
                    slidesCount = objPres.Slides.Count;
                }
                int slideIndex = 1;
                if (ShapeNum > -1)
                {
                    slideIndex = ShapeNum;
                }
                for (int i = 1; i <= slidesCount; i++)
                {
                    if (i == slideIndex)
                    {
                        Slide curSlide = objPres.Slides[i];
                        ksResult.KsAnswerTxt = curSlide.Design.Name;
                        return ksResult;

                    }
                }
                ksResult.ErrInfo = "未查找的幻灯片的母版信息！";
                return ksResult;
            }
            else if (pptEnum == PptSlideMasterEffectEnum.PictureFormat_ColorType)
            {
                // Returns PictureFormat.ColorType, an MsoPictureColorType name, of the ShapeNum-th
                // picture on the main slide master, or of the first picture when ShapeNum is -1.
                // When no picture matches, the branch sets nothing and the empty result reaches
                // the final return, with neither an answer nor an error.
                int picIndex = 0;
                bool isFindTheShape = false;
                foreach (Shape shape in objPres.SlideMaster.Shapes)
                {                    
                    if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoPicture 
                        || shape.Type == Microsoft.Office.Core.MsoShapeType.msoLinkedPicture
                        || (shape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder 
                        && (shape.PlaceholderFormat.ContainedType == Microsoft.Office.Core.MsoShapeType.msoPicture 
                        || shape.PlaceholderFormat.ContainedType == Microsoft.Office.Core.MsoShapeType.msoLinkedPicture)))
                    {                        
                        picIndex++;
                        if (ShapeNum == -1)
                        {
                            isFindTheShape = true;
                        }
                        else
                        {
                            if (picIndex == ShapeNum)
                            {
                                isFindTheShape = true;
                            }
                        }
                        if (isFindTheShape)
                        {
                            ksResult.KsAnswerTxt = shape.PictureFormat.ColorType.ToString();
                            return ksResult;
                        }
                    }
                }
            }
            else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutCountByDesignName
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustmoLayoutIndexNameByDesignName
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutAllByDesignName
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutIsExistsByDesignName
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustmoLayoutIndexPlaceHolderTypeByDesignName
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutBackPictureExistsByDesignName
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutIsHideBgGraphicsByDesignName
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterPictureExists
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutPictureExists
                || pptEnum == PptSlideMasterEffectEnum.PicIsBackInMasterCustomLayout
                || pptEnum == PptSlideMasterEffectEnum.MasterPicTransparent
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutPicTransparent
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutAnimEffectByDesignName
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutAnimDirectionByDesignName
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutAnimDurationByDesignName
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutAnimTriggerTypeByDesignName
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutPicTransparency
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeFillType
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutAttr
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeAttri)
            {
                // These design branches are keyed by name. Spaces are removed from both Define1
                // and each design name, then Define1 is matched as a substring, so "Office Theme"
                // and "OfficeTheme" both match a design named "Office Theme". Designs are scanned
                // from index 1, and the return at the end of the matching block means only the
                // first matching design is examined.
                for (int i = 1, designCount = objPres.Designs.Count; i <= designCount; i++)
                {
                    string curDesignName = objPres.Designs[i].Name.Replace(" ", "");
                    if (curDesignName.Contains(this.Define1.Replace(" ", "")))
                    {
                        if (pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutCountByDesignName)
                        {
                            // Number of custom layouts under the matched design's slide master, as
                            // a decimal string.
                            ksResult.KsAnswerTxt = objPres.Designs[i].SlideMaster.CustomLayouts.Count.ToString();
                        }
                        else if (pptEnum == PptSlideMasterEffectEnum
                            .SlideMasterCustmoLayoutIndexNameByDesignName)
                        {
                            int curDesignCount = objPres.Designs[i].SlideMaster.CustomLayouts.Count;
                            // Define2 is the 1-based layout index, and Convert.ToInt32 throws on
                            // non-numeric text. The value is compared with the layout count before
                            // indexing. With 11 layouts, Define2 "12" gives the not-found error,
                            // while "3" returns the third layout's name.
                            int layoutIndex = Convert.ToInt32(this.Define2);
                            if (layoutIndex > curDesignCount)
                            {
                                ksResult.ErrInfo = "未找到指定的(" + this.Define2 + ")版式";
                            }
                            else
                            {
                                ksResult.KsAnswerTxt = objPres.Designs[i]
                                .SlideMaster.CustomLayouts[layoutIndex].Name;
                            }
                        }
                        else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterCustmoLayoutIndexPlaceHolderTypeByDesignName)
                        {
                            int curDesignCount = objPres.Designs[i].SlideMaster.CustomLayouts.Count;
                            int layoutIndex = Convert.ToInt32(this.Define2);
                            if (layoutIndex > curDesignCount)
                            {
                                ksResult.ErrInfo = "未找到指定的(" + this.Define2 + ")版式";
                            }
                            else
                            {
                                // Lists the placeholder type of each shape on the chosen layout,
                                // one per line. Reading PlaceholderFormat throws for shapes that
                                // are not placeholders, and the empty catch skips those. The list
                                // therefore holds only placeholder types, in shape order, each
                                // followed by a line break.
                                StringBuilder sb = new StringBuilder();
                                foreach (Shape oShape in objPres.Designs[i].SlideMaster.CustomLayouts[layoutIndex].Shapes)
                                {
                                    try
                                    {
                                        sb.AppendLine(oShape.PlaceholderFormat.Type.ToString());
                                    }
                                    catch {
                                         
                                    }
                                }                                
                                ksResult.KsAnswerTxt = sb.ToString();
                            }
                        }
                        else if (pptEnum == PptSlideMasterEffectEnum
                            .SlideMasterCustomLayoutAllByDesignName)
                        {
                            // Joins all layout names with a semicolon after each, for example
                            // "Title Slide;Title and Content;". An empty layout collection gives
                            // an empty string.
                            StringBuilder sb = new StringBuilder();
                            foreach (CustomLayout oCustomLayout in objPres.Designs[i].SlideMaster.CustomLayouts)
                            {
                                sb.Append(oCustomLayout.Name + ";");
                            }
                            ksResult.KsAnswerTxt = sb.ToString();
                        }
                        //母版设计中是否存在图片
                        else if (pptEnum == PptSlideMasterEffectEnum
                            .SlideMasterPictureExists)
                        {
                            // Starts at "false" and flips to "true" on the first embedded or
                            // linked picture on the master itself. Unlike the ShapeNum-based
                            // picture branch, picture placeholders are not counted here.
                            ksResult.KsAnswerTxt = "false";
                            foreach (Shape oShape in objPres.Designs[i].SlideMaster.Shapes)
                            {
                                if (oShape.Type == Microsoft.Office.Core.MsoShapeType.msoPicture
                                    || oShape.Type == Microsoft.Office.Core.MsoShapeType.msoLinkedPicture)
                                {
                                    ksResult.KsAnswerTxt = "true";
                                    break;
                                }
                            }
                        }
                        //母版中的图片是否存在透明色
                        else if (pptEnum == PptSlideMasterEffectEnum.MasterPicTransparent)
                        {
                            // Collects one segment per picture on the design's master, separated
                            // by '|'. Define3 chooses what a segment holds. With neither keyword
                            // it is the TransparencyColor value alone. The background keyword adds
                            // "BackgroundMarks:n|" entries, and the transparent-colour keyword
                            // adds a labelled TransparencyColor entry. mstPicCount records whether
                            // any picture was seen.
                            int mstPicCount = 0;
                            string mstPicTransparentColor = "";
                            foreach (Shape oShape in objPres.Designs[i].SlideMaster.Shapes)
                            {
                                if (oShape.Type == Microsoft.Office.Core.MsoShapeType.msoPicture
                                    || oShape.Type == Microsoft.Office.Core.MsoShapeType.msoLinkedPicture)
                                {
                                    string curPicAttrStr = "";
                                    //如果设置参数包含删除背景，说明检测图片是否去除背景色
                                    if (this.Define3.Contains("删除背景"))
                                    {
                                        foreach (Microsoft.Office.Core.PictureEffect eff in oShape.Fill.PictureEffects)
                                        {
                                            foreach(Microsoft.Office.Core.EffectParameter effParam in eff.EffectParameters)
                                            {
                                                if(effParam.Name=="BackgroundMarks")
                                                {
                                                    // The BackgroundMarks value is cast to a
                                                    // two-dimensional double array, and Length is its
                                                    // total element count. A 4-by-2 array therefore
                                                    // writes "BackgroundMarks:8": the answer holds the
                                                    // count, not the coordinates.
                                                    curPicAttrStr += string.Format("{0}:{1}|",effParam.Name,(effParam.Value as double[,]).Length);
                                                }
                                            }
                                        }
                                    }
                                    //如果设置参数包含设置透明色，说明检测图片的透明色
                                    if (this.Define3.Contains("设置透明色"))
                                    {
                                        curPicAttrStr += string.Format("设置透明色:{0}|",
                                            oShape.PictureFormat.TransparencyColor.ToString());
                                    }
                                    
                                    // When Define3 asked for neither attribute, the raw
                                    // TransparencyColor is recorded so that each picture still
                                    // contributes a segment.
                                    if (string.IsNullOrEmpty(curPicAttrStr))
                                    {
                                        mstPicTransparentColor += oShape.PictureFormat.TransparencyColor.ToString() + "|";
                                    }
                                    else
                                    {
                                        mstPicTransparentColor += curPicAttrStr;
                                    }

                                    mstPicCount++;
                                }
                            }
                            // The trailing '|' after the last segment is trimmed, so
                            // "255|16777215|" becomes "255|16777215". This appends to the existing
                            // answer text rather than replacing it. With no pictures the text is
                            // empty and the error names Define1.
                            ksResult.KsAnswerTxt += mstPicTransparentColor.Trim(new[] { '|' }); 
                            if(mstPicCount==0)
                            {
                                ksResult.ErrInfo = string.Format("母版'{0}'中无图片。", Define1);
                            }
                        }
                        //模板母版中的指定版式是否存在
                        else if (pptEnum == PptSlideMasterEffectEnum
                            .SlideMasterCustomLayoutIsExistsByDesignName
                            || pptEnum == PptSlideMasterEffectEnum
                            .SlideMasterCustomLayoutBackPictureExistsByDesignName
                            || pptEnum == PptSlideMasterEffectEnum
                            .SlideMasterCustomLayoutIsHideBgGraphicsByDesignName
                            || pptEnum == PptSlideMasterEffectEnum
                            .SlideMasterCustomLayoutPictureExists
                            || pptEnum == PptSlideMasterEffectEnum
                            .PicIsBackInMasterCustomLayout
                            || pptEnum == PptSlideMasterEffectEnum
                            .SlideMasterCustomLayoutPicTransparent
                            || pptEnum == PptSlideMasterEffectEnum
                            .SlideMasterCustomLayoutAnimEffectByDesignName
                            || pptEnum == PptSlideMasterEffectEnum
                            .SlideMasterCustomLayoutAnimDirectionByDesignName
                            || pptEnum == PptSlideMasterEffectEnum
                            .SlideMasterCustomLayoutAnimDurationByDesignName
                            || pptEnum == PptSlideMasterEffectEnum
                            .SlideMasterCustomLayoutAnimTriggerTypeByDesignName
                            || pptEnum == PptSlideMasterEffectEnum
                            .SlideMasterCustomLayoutPicTransparency
                            || pptEnum == PptSlideMasterEffectEnum
                            .SlideMasterCustomLayoutShapeFillType
                            || pptEnum == PptSlideMasterEffectEnum
                            .SlideMasterCustomLayoutShapeAttri)
                        {
                            // These layout branches need Define2 to equal the whole layout name,
                            // ignoring case, so "title slide" matches "Title Slide" but "Title"
                            // does not. Only the first matching layout is handled, because its
                            // block ends with a return. If none matches, the answer becomes
                            // "false" with a not-found description.
                            foreach (CustomLayout oCustomLayout in objPres.Designs[i].SlideMaster.CustomLayouts)
                            {
                                if (this.Define2.Equals(oCustomLayout.Name, StringComparison.OrdinalIgnoreCase))
                                {
                                    if (pptEnum == PptSlideMasterEffectEnum
                                            .SlideMasterCustomLayoutIsExistsByDesignName)
                                    {
                                        ksResult.KsAnswerTxt = "true";
                                    }
                                    else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutPictureExists)
                                    {
                                        // As in the master-level check, only embedded or linked
                                        // pictures placed directly on the layout count; picture
                                        // placeholders do not.
                                        ksResult.KsAnswerTxt = "false";
                                        foreach (Shape oShape in oCustomLayout.Shapes)
                                        {
                                            if (oShape.Type == Microsoft.Office.Core.MsoShapeType.msoPicture
                                    || oShape.Type == Microsoft.Office.Core.MsoShapeType.msoLinkedPicture)
                                            {
                                                ksResult.KsAnswerTxt = "true";
                                                break;
                                            }
                                        }
                                    }
                                    else if (pptEnum == PptSlideMasterEffectEnum
                                        .SlideMasterCustomLayoutShapeFillType)
                                    {
                                        // Without Define3, the answer lists every shape's
                                        // Fill.Type name, each followed by ';'. With Define3, the
                                        // first shape whose text contains Define3 returns its fill
                                        // type alone. If no shape matches, the still-empty builder
                                        // gives an empty answer with no error.
                                        StringBuilder fillTypeSB = new StringBuilder();
                                        foreach (Shape oShape in oCustomLayout.Shapes)
                                        {
                                            if (string.IsNullOrEmpty(this.Define3))
                                            {
                                                fillTypeSB.Append(oShape.Fill.Type.ToString() + ";");
                                            }
                                            else if (oShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue && oShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                            {
                                                if (oShape.TextFrame.TextRange.Text.Contains(this.Define3))
                                                {
                                                    ksResult.KsAnswerTxt = oShape.Fill.Type.ToString();
                                                    return ksResult;
                                                }
                                            }
                                        }
                                        ksResult.KsAnswerTxt = fillTypeSB.ToString();
                                        return ksResult;
                                    }
                                    else if (pptEnum == PptSlideMasterEffectEnum
                                            .SlideMasterCustomLayoutShapeAttri)
                                    {
                                        // Returns the Rotation, in degrees as a float string, of
                                        // the first text shape whose text contains Define3. An
                                        // empty Define3 or no matching text leads to the not-found
                                        // error.
                                        foreach (Shape oShape in oCustomLayout.Shapes)
                                        {
                                            if (!string.IsNullOrEmpty(this.Define3))
                                            {
                                                if (oShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue && oShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                {
                                                    if (oShape.TextFrame.TextRange.Text.Contains(this.Define3))
                                                    {
                                                        ksResult.KsAnswerTxt = oShape.Rotation.ToString();
                                                        return ksResult;
                                                    }
                                                }
                                            }
                                        }
                                        ksResult.ErrInfo = "为根据条件未找到模板中相关属性!";
                                        return ksResult;
                                    }
                                    else if (pptEnum == PptSlideMasterEffectEnum.PicIsBackInMasterCustomLayout)
                                    {
                                        // ZOrderPosition 1 is the bottom of the layout's stacking
                                        // order, so this answers whether a picture sits behind
                                        // every other shape on the layout. Only embedded or linked
                                        // pictures are checked.
                                        ksResult.KsAnswerTxt = "false";
                                        foreach (Shape oShape in oCustomLayout.Shapes)
                                        {
                                            if (oShape.Type == Microsoft.Office.Core.MsoShapeType.msoPicture
                                    || oShape.Type == Microsoft.Office.Core.MsoShapeType.msoLinkedPicture)
                                            {
                                                if (oShape.ZOrderPosition == 1)
                                                {
                                                    ksResult.KsAnswerTxt = "true";
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else if (pptEnum == PptSlideMasterEffectEnum.
                                            SlideMasterCustomLayoutPicTransparent)
                                    {
                                        // Builds segments the same way as the master-level
                                        // transparency branch, but from the layout's shapes. Here
                                        // the result replaces the answer text. When the layout has
                                        // no pictures, the error message names both Define1 and
                                        // Define2.
                                        int mstPicCount = 0;
                                        string mstPicTransparentColor = "";
                                        foreach (Shape oShape in oCustomLayout.Shapes)
                                        {
                                            if (oShape.Type == Microsoft.Office.Core.MsoShapeType.msoPicture
                                    || oShape.Type == Microsoft.Office.Core.MsoShapeType.msoLinkedPicture)
                                            {
                                                string curPicAttrStr = "";
                                                //如果设置参数包含删除背景，说明检测图片是否去除背景色
                                                if (this.Define3.Contains("删除背景"))
                                                {
                                                    foreach (Microsoft.Office.Core.PictureEffect oPictureEffect in oShape.Fill.PictureEffects)
                                                    {
                                                        foreach (Microsoft.Office.Core.EffectParameter oEffectParameter in oPictureEffect.EffectParameters)
                                                        {
                                                            if (oEffectParameter.Name == "BackgroundMarks")
                                                            {
                                                                curPicAttrStr += string.Format("{0}:{1}|", oEffectParameter.Name, (oEffectParameter.Value as double[,]).Length);
                                                            }
                                                        }
                                                    }
                                                }
                                                //如果设置参数包含设置透明色，说明检测图片的透明色
                                                if (this.Define3.Contains("设置透明色"))
                                                {
                                                    curPicAttrStr += string.Format("设置透明色:{0}|",
                                                        oShape.PictureFormat.TransparencyColor.ToString());
                                                }

                                                if (string.IsNullOrEmpty(curPicAttrStr))
                                                {
                                                    mstPicTransparentColor += oShape.PictureFormat.TransparencyColor.ToString() + "|";
                                                }
                                                else
                                                {
                                                    mstPicTransparentColor += curPicAttrStr;
                                                }

                                                mstPicCount++;
                                            }
                                        }
                                        ksResult.KsAnswerTxt = mstPicTransparentColor.Trim(new[] { '|' });
                                        if(mstPicCount==0)
                                        {
                                            ksResult.ErrInfo = string.Format("母版'{0}-{1}'中无图片。", Define1,Define2);
                                        }
                                    }
                                    else if (pptEnum == PptSlideMasterEffectEnum.
                                            SlideMasterCustomLayoutPicTransparency)
                                    {
                                        // Transparency of the layout's background fill as a float
                                        // string; PowerPoint uses 0 for opaque and 1 for fully
                                        // clear.
                                        ksResult.KsAnswerTxt = oCustomLayout.Background.Fill.Transparency.ToString();
                                    }
                                    else if (pptEnum == PptSlideMasterEffectEnum.
                                            SlideMasterCustomLayoutBackPictureExistsByDesignName)
                                    {
                                        // Answers whether the layout background is filled with a
                                        // picture, by comparing Fill.Type with msoFillPicture.
                                        if (oCustomLayout.Background.Fill.Type == Microsoft.Office.Core.MsoFillType.msoFillPicture)
                                        {
                                            ksResult.KsAnswerTxt = "true";
                                        }
                                        else
                                        {
                                            ksResult.KsAnswerTxt = "false";
                                        }
                                    }
                                    else if (pptEnum == PptSlideMasterEffectEnum.
                                            SlideMasterCustomLayoutIsHideBgGraphicsByDesignName)
                                    {
                                        // DisplayMasterShapes is reported only when the background
                                        // is a picture; any other background fill sets an error
                                        // and leaves the answer unset. "true" means master
                                        // graphics are shown, so a layout that hides them gives
                                        // "false".
                                        if (oCustomLayout.Background.Fill.Type ==
                                            Microsoft.Office.Core.MsoFillType.msoFillPicture)
                                        {
                                            ksResult.KsAnswerTxt = oCustomLayout.DisplayMasterShapes == Microsoft.Office.Core.MsoTriState.msoTrue ? "true" : "false";
                                        }
                                        else
                                        {
                                            ksResult.ErrInfo = "找到的模版幻灯片背景不是图片";
                                        }
                                    }
                                    else
                                    {
                                        //母版版式的动画样式和方向
                                        //母版版式的动画持续时间
                                        //母版版式的动画触发方式
                                        if (pptEnum == PptSlideMasterEffectEnum
                                            .SlideMasterCustomLayoutAnimEffectByDesignName
                                            || pptEnum == PptSlideMasterEffectEnum
                                            .SlideMasterCustomLayoutAnimDirectionByDesignName
                                            || pptEnum == PptSlideMasterEffectEnum
                                            .SlideMasterCustomLayoutAnimDurationByDesignName
                                            || pptEnum == PptSlideMasterEffectEnum
                                            .SlideMasterCustomLayoutAnimTriggerTypeByDesignName)
                                        {
                                            // Define3 is the 1-based position in the layout's main
                                            // animation sequence, and Convert.ToInt32 throws if it
                                            // is not numeric. With 3 effects, Define3 "2" reads
                                            // the second effect, while "4" returns the count error
                                            // early.
                                            int animCount = oCustomLayout.TimeLine.MainSequence.Count;
                                            int animIndex = Convert.ToInt32(this.Define3);
                                            if (animCount < animIndex)
                                            {
                                                ksResult.ErrInfo = "动画个数小于指定的参数！";
                                                return ksResult;
                                            }
                                            // The selected Effect supplies one of four readings.
                                            // EffectType and TriggerType give enum member names,
                                            // EffectParameters.Direction gives an MsoAnimDirection
                                            // name, and Timing.Duration gives seconds as a float
                                            // string.
                                            Effect curKsEffect = oCustomLayout.TimeLine.MainSequence[animIndex];
                                            if (pptEnum == PptSlideMasterEffectEnum.
                                                    SlideMasterCustomLayoutAnimEffectByDesignName)
                                            {
                                                ksResult.KsAnswerTxt = curKsEffect.EffectType.ToString();
                                            }
                                            else if (pptEnum == PptSlideMasterEffectEnum.
                                                    SlideMasterCustomLayoutAnimDirectionByDesignName)
                                            {
                                                ksResult.KsAnswerTxt = curKsEffect.EffectParameters.Direction.ToString();
                                            }
                                            else if (pptEnum == PptSlideMasterEffectEnum.
                                                    SlideMasterCustomLayoutAnimDurationByDesignName)
                                            {
                                                ksResult.KsAnswerTxt = curKsEffect.Timing.Duration.ToString();
                                            }
                                            else if (pptEnum == PptSlideMasterEffectEnum.
                                                    SlideMasterCustomLayoutAnimTriggerTypeByDesignName)
                                            {
                                                ksResult.KsAnswerTxt = curKsEffect.Timing.TriggerType.ToString();
                                            }
                                        }
                                    }
                                    // Every sub-case that has not already returned ends here once
                                    // the first matching layout has been handled, so later layouts
                                    // with the same name are never examined.
                                    return ksResult;
                                }

                            }
                            // Reached only when no layout name equals Define2. The shared return
                            // below then ends the method with this "false" answer.
                            ksResult.KsAnswerTxt = "false";
                            ksResult.KsAnswerDescription = "根据指定名称未找到模版幻灯片";
                        }
                        else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutAttr)
                        {
                            string errInfo = "";
                            // GetSlideMasterCustomLayoutAttr receives the 1-based index of the
                            // matched design and reports problems through errInfo. That text is
                            // copied to ErrInfo only when it holds something other than
                            // whitespace.
                            ksResult.KsAnswerTxt =  this.GetSlideMasterCustomLayoutAttr(objPres,i, ref errInfo);
                            if(!string.IsNullOrWhiteSpace(errInfo))
                            {
                                ksResult.ErrInfo = errInfo;
                            }
                        }
                        // Single exit for every name-matched design case: whatever the sub-case
                        // stored is returned without looking at later designs.
                        return ksResult;
                    }
                }
                ksResult.ErrInfo = "未找到指定的母版版式！";
                return ksResult;
            }
            else if (pptEnum == PptSlideMasterEffectEnum.PresMasterDesignNames)
            {
                //根据SlideMaster.name 获取 SlideMaster 名称
                StringBuilder designNames = new StringBuilder();
                // Each design name is written with a trailing ';' and Environment.NewLine. The
                // branch has no return of its own and exits through the final one.
                foreach (Design oDesgin in objPres.Designs)
                {
                    designNames.AppendLine(oDesgin.Name + ";");
                }
                ksResult.KsAnswerTxt = designNames.ToString();
            }
            //根据SlideMaster.name 获取 SlideMaster 名称
            else if (pptEnum == PptSlideMasterEffectEnum.PresMasterDesignNameByIndex)
            {
                //根据SlideMaster.name 获取 SlideMaster 名称
                int findIndex = 0;
                // ShapeNum is the 1-based design position in enumeration order. A value of -1, or
                // any value outside 1..Count, leaves the not-found error, which the final return
                // hands back.
                foreach (Design oDesgin in objPres.Designs)
                {
                    findIndex++;
                    if (findIndex == ShapeNum)
                    {
                        ksResult.KsAnswerTxt = oDesgin.Name;
                        return ksResult;
                    }
                }
                ksResult.ErrInfo = "未找到指定的母版！";
            }
            else if (pptEnum == PptSlideMasterEffectEnum.PicIsBackInMaster)
            {
                // Answers "true" when design number ShapeNum has an embedded or linked picture at
                // ZOrderPosition 1, the bottom of the stack, on its master. Every other case,
                // including a missing design, gives "false". The break stops the scan after the
                // matched design.
                int findIndex = 0;
                foreach (Design oDesgin in objPres.Designs)
                {
                    findIndex++;
                    if (findIndex == ShapeNum)
                    {
                        foreach (Shape oShape in oDesgin.SlideMaster.Shapes)
                        {
                            if (oShape.Type == Microsoft.Office.Core.MsoShapeType.msoPicture
                                    || oShape.Type == Microsoft.Office.Core.MsoShapeType.msoLinkedPicture)
                            {
                                if (oShape.ZOrderPosition == 1)
                                {
                                    ksResult.KsAnswerTxt = "true";
                                    return ksResult;
                                }
                            }
                        }
                        break;
                    }
                }
                ksResult.KsAnswerTxt = "false";
                return ksResult;
            }
            else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterThemeColorSchemeRGB_HyperLinkByIndex
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterThemeColorSchemeRGB_FollowHyperLinkByIndex)
            {
                int findIndex = 0;
                foreach (Design oDesgin in objPres.Designs)
                {
                    findIndex++;
                    if (findIndex == ShapeNum)
                    {
                        // The design is read again by index findIndex, the same count used to
                        // select oDesgin. RGB is the packed colour integer as a decimal string,
                        // with red in the low byte, so pure red gives 255.
                        Microsoft.Office.Core.ThemeColorScheme themeColorScheme = objPres.Designs[findIndex].SlideMaster.Theme.ThemeColorScheme;
                        if (pptEnum == PptSlideMasterEffectEnum.SlideMasterThemeColorSchemeRGB_HyperLinkByIndex)
                        {
                            ksResult.KsAnswerTxt = themeColorScheme
                            .Colors(Microsoft.Office.Core.MsoThemeColorSchemeIndex.
                            msoThemeHyperlink).RGB.ToString();
                        }
                        else if (pptEnum == PptSlideMasterEffectEnum.
                            SlideMasterThemeColorSchemeRGB_FollowHyperLinkByIndex)
                        {
                            ksResult.KsAnswerTxt = themeColorScheme
                            .Colors(Microsoft.Office.Core.MsoThemeColorSchemeIndex.
                            msoThemeFollowedHyperlink).RGB.ToString();
                        }
                        return ksResult;
                    }
                }
                ksResult.ErrInfo = "未找到指定的主题！";
            }
            else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterTitleArtStyle
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterTitleFontName
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterTitleFontNameFarEast
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterTitleFontBold
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterWordArtFormat
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterFontColor
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterFontLineForeColor
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterFontLineForeDashStyle
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterFontLineForeWeight)
            {
                // Reads text-shape properties on the master of design ShapeNum. Every text shape
                // whose text contains Define1 is visited and each visit overwrites the answer, so
                // the last matching shape in shape order wins. Keys with no case below, such as
                // dash style and weight, leave the answer unset, as does the outline colour key,
                // which skips via continue.
                int findIndex = 0;
                foreach (Design oDesgin in objPres.Designs)
                {
                    findIndex++;
                    if (findIndex == ShapeNum)
                    {
                        foreach (Shape curShape in oDesgin.SlideMaster.Shapes)
                        {
                            if (curShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue
                                && curShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                            {
                                // Text.Contains is an ordinal, case-sensitive substring test.
                                if (curShape.TextFrame.TextRange.Text.Contains(this.Define1))
                                {
                                    if (pptEnum == PptSlideMasterEffectEnum.SlideMasterTitleArtStyle)
                                    {
                                        //艺术字样式
                                        ksResult.KsAnswerTxt = curShape.TextEffect.PresetTextEffect.ToString();
                                    }
                                    else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterWordArtFormat)
                                    {
                                        //艺术字样式
                                        ksResult.KsAnswerTxt = curShape.TextFrame2.WordArtFormat.ToString();
                                    }
                                    else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterFontLineForeColor)
                                    {
                                        //轮廓颜色
                                        continue;
                                    }
                                    else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterTitleFontName)
                                    {
                                        //标题字体
                                        ksResult.KsAnswerTxt = curShape.TextFrame.TextRange.Font.Name;
                                    }
                                    else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterTitleFontNameFarEast)
                                    {
                                        //中文标题字体
                                        ksResult.KsAnswerTxt = curShape.TextFrame.TextRange.Font.NameFarEast;
                                    }
                                    else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterTitleFontBold)
                                    {
                                        //标题加粗
                                        ksResult.KsAnswerTxt = curShape.TextFrame.TextRange.Font.Bold == Microsoft.Office.Core.MsoTriState.msoTrue ? "true" : "false";
                                    }
                                    else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterFontColor)
                                    {
                                        //字体颜色
                                        ksResult.KsAnswerTxt = curShape.TextFrame.TextRange.Font.Color.RGB.ToString();
                                    }
                                }
                            }
                        }
                        // Returns after scanning the chosen design, whether or not a shape
                        // matched. When ShapeNum matches no design, the loop ends and the empty
                        // result falls through to the final return.
                        return ksResult;
                    }
                }
            }
            else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutIsPicBackGrd
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutIsExistByName
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutIsExistPicture
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutPictureLeft
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutTitleWidth
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeWidthByType
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeHeightByType
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeLeftByType
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeTopByType
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeAlignLeftByType
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeAlignTopByType
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeFontColor
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeBulletType
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeBulletStyle)
            {
                // These layout branches are keyed by position. ShapeNum selects the design by
                // 1-based index, and Define1 must be a case-sensitive substring of the layout
                // name. Matching layouts are tried in order until one returns. If none returns,
                // the generic not-found error below is set, replacing any error written for an
                // earlier layout.
                for (int i = 1, designCount = objPres.Designs.Count; i <= designCount; i++)
                {
                    if (i == ShapeNum)
                    {
                        int customLayoutsCount = objPres.Designs[i].SlideMaster.CustomLayouts.Count;
                        foreach (CustomLayout oCustomLayout in objPres.Designs[i].SlideMaster.CustomLayouts)
                        {
                            if (oCustomLayout.Name.Contains(this.Define1))
                            {
                                if (pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutIsPicBackGrd)
                                {
                                    // A matching layout without a picture background does not end
                                    // the search; the next layout whose name contains Define1 is
                                    // tried.
                                    if (oCustomLayout.Background.Fill.Type ==
                                        Microsoft.Office.Core.MsoFillType.msoFillPicture)
                                    {
                                        ksResult.KsAnswerTxt = "true";
                                        return ksResult;
                                    }
                                }
                                else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutIsExistByName)
                                {
                                    ksResult.KsAnswerTxt = "true";
                                    return ksResult;
                                }
                                else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutTitleWidth)
                                {
                                    // The width of the layout's title placeholder is passed
                                    // through MsOfficeConvert.PToCm before formatting, and a
                                    // layout without a title gives an error. Either way, the first
                                    // name match ends the search.
                                    if (oCustomLayout.Shapes.HasTitle == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(oCustomLayout.Shapes.Title.Width).ToString();
                                    }
                                    else
                                    {
                                        ksResult.ErrInfo = "没有设置标题";
                                    }
                                    return ksResult;
                                }
                                else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeWidthByType
                                     || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeHeightByType
                                    || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeLeftByType
                                    || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeTopByType
                                    || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeFontColor
                                    || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeBulletType
                                    || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeBulletStyle)
                                {
                                    int shapesCount = oCustomLayout.Shapes.Count;
                                    // Define2 names a PpPlaceholderType member and is parsed
                                    // ignoring case, so "ppplaceholderbody" works. An unknown name
                                    // makes Enum.Parse throw. When Define2 is empty, the type
                                    // stays ppPlaceholderMixed.
                                    PpPlaceholderType layoutPptShapeType = PpPlaceholderType.ppPlaceholderMixed;
                                    if (!string.IsNullOrEmpty(this.Define2))
                                    {
                                        layoutPptShapeType = (PpPlaceholderType)
                                            Enum.Parse(typeof(PpPlaceholderType),
                                            this.Define2, true);
                                    }
                                    // Count picks the n-th placeholder of that type in shape
                                    // order: with Define2 "ppPlaceholderBody" and Count 2, the
                                    // second body placeholder is read. Sizes and positions go
                                    // through MsOfficeConvert.PToCm, font colour is the packed RGB
                                    // integer, and bullet values are enum names.
                                    int shapeTypeCount = 0;
                                    foreach (Shape oShape in oCustomLayout.Shapes)
                                    {
                                        if (oShape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder
                                            && oShape.PlaceholderFormat.Type == layoutPptShapeType)
                                        {
                                            shapeTypeCount++;
                                            if (shapeTypeCount == this.Count)
                                            {
                                                if (pptEnum ==
                                                    PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeWidthByType)
                                                {
                                                    ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(oShape.Width).ToString();
                                                }
                                                else if (pptEnum ==
                                                    PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeHeightByType)
                                                {
                                                    ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(oShape.Height).ToString();
                                                }
                                                else if (pptEnum ==
                                                    PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeLeftByType)
                                                {
                                                    ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(oShape.Left).ToString();
                                                }
                                                else if (pptEnum ==
                                                    PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeTopByType)
                                                {
                                                    ksResult.KsAnswerTxt =  MsOfficeConvert.PToCm(oShape.Top).ToString();
                                                }
                                                else if (pptEnum ==
                                                    PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeFontColor)
                                                {
                                                    ksResult.KsAnswerTxt = oShape.TextFrame.TextRange.Font.Color.RGB.ToString();
                                                }
                                                else if (pptEnum ==
                                                    PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeBulletType)
                                                {
                                                    ksResult.KsAnswerTxt = oShape.TextFrame.TextRange.ParagraphFormat.Bullet.Type.ToString();
                                                }
                                                else if (pptEnum ==
                                                    PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeBulletStyle)
                                                {
                                                    ksResult.KsAnswerTxt = oShape.TextFrame.TextRange.ParagraphFormat.Bullet.Style.ToString();
                                                }
                                                return ksResult;
                                            }

                                        }
                                    }
                                    // When fewer than Count placeholders of the type exist, this
                                    // returns the untouched result, with neither an answer nor an
                                    // error.
                                    return ksResult;
                                }
                                else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeAlignLeftByType
                                    || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeAlignTopByType)
                                {
                                    // Alignment check between two placeholders: the Count-th shape
                                    // of type Define2 and the Define4-th shape of type Define3.
                                    // Their Left or Top values, chosen by GetShapePropValue, are
                                    // compared as numbers, and "true" means they line up. For
                                    // example, Define2 ppPlaceholderTitle, Count 1, Define3
                                    // ppPlaceholderBody and Define4 1 compare the title's Left
                                    // with the first body placeholder's Left.
                                    PpPlaceholderType layoutPptShapeType = PpPlaceholderType.ppPlaceholderMixed;
                                    if (!string.IsNullOrEmpty(this.Define2))
                                    {
                                        layoutPptShapeType = (PpPlaceholderType)
                                            Enum.Parse(typeof(PpPlaceholderType),
                                            this.Define2, true);
                                    }
                                    PpPlaceholderType layoutPptShapeType2 = PpPlaceholderType.ppPlaceholderMixed;
                                    if (!string.IsNullOrEmpty(this.Define3))
                                    {
                                        layoutPptShapeType2 = (PpPlaceholderType)
                                            Enum.Parse(typeof(PpPlaceholderType),
                                            this.Define3, true);
                                    }
                                    // Each counter passes its target only once, so findCount
                                    // reaches 2 only when both shapes exist. If both types are the
                                    // same, one shape can fill both positions.
                                    int shapeTypeCount = 0, shapeTypeCount2 = 0;
                                    double val = 0, val2 = 0;
                                    int findCount = 0;
                                    foreach (Shape oShape in oCustomLayout.Shapes)
                                    {
                                        if (oShape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder
                                            && oShape.PlaceholderFormat.Type == layoutPptShapeType)
                                        {
                                            shapeTypeCount++;
                                            if (shapeTypeCount == this.Count)
                                            {
                                                findCount++;
                                                val = GetShapePropValue(oShape, pptEnum);
                                            }
                                        }
                                        if (oShape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder
                                            && oShape.PlaceholderFormat.Type == layoutPptShapeType2)
                                        {
                                            shapeTypeCount2++;
                                            // Define4 is converted again on every matching shape,
                                            // so a non-numeric Define4 throws at the first
                                            // placeholder of type Define3.
                                            if (shapeTypeCount2 == Convert.ToInt32(this.Define4))
                                            {
                                                findCount++;
                                                val2 = GetShapePropValue(oShape, pptEnum);
                                            }
                                        }
                                    }
                                    if (findCount == 2)
                                    {
                                        // Both values are turned into strings and compared with
                                        // StringUtils.IsEqualOfNumberic rather than with ==.
                                        ksResult.KsAnswerTxt = StringUtils.IsEqualOfNumberic(val.ToString(), val2.ToString()) ? "true" : "false";
                                    }
                                    else
                                    {
                                        ksResult.ErrInfo = "根据参数未找到要比较的对象shape";
                                    }
                                    return ksResult;
                                }
                                else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutIsExistPicture
                                    || pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutPictureLeft)
                                {
                                    // Pictures are found with the same broad test used at master
                                    // level, which includes picture placeholders. The first
                                    // picture in the layout answers "true", or its Left through
                                    // PToCm. A layout with no picture sets an error and the search
                                    // moves on to the next matching layout; the final error then
                                    // replaces it.
                                    foreach (Shape oShape in oCustomLayout.Shapes)
                                    {
                                        if (oShape.Type == Microsoft.Office.Core.MsoShapeType.msoPicture 
                                            || oShape.Type == Microsoft.Office.Core.MsoShapeType.msoLinkedPicture
                                            || (oShape.Type==Microsoft.Office.Core.MsoShapeType.msoPlaceholder 
                                            && (oShape.PlaceholderFormat.ContainedType==Microsoft.Office.Core.MsoShapeType.msoPicture
                                            || oShape.PlaceholderFormat.ContainedType == Microsoft.Office.Core.MsoShapeType.msoLinkedPicture)))
                                        {
                                            if (pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutIsExistPicture)
                                            {
                                                ksResult.KsAnswerTxt = "true";
                                            }
                                            else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutPictureLeft)
                                            {
                                                ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(oShape.Left).ToString();
                                            }
                                            return ksResult;
                                        }
                                    }
                                    ksResult.ErrInfo = "按照条件未找到图片！";
                                }
                            }
                        }
                    }
                }
                // Reached when ShapeNum matches no design, when no layout name contains Define1,
                // or when no matching layout produced a return.
                ksResult.ErrInfo = "未找到指定的母版自定义版式";
                return ksResult;

            }

            else if (pptEnum == PptSlideMasterEffectEnum.FindAllSlideMasterCustomLayoutName)
            {
                // Returns a KsAnswerOfStringList instead of the shared result. ShapeNum -1 gathers
                // layout names from every design in order, keeping duplicates. A design index
                // gathers that design only, and an index out of range gives an empty list.
                int designCount = objPres.Designs.Count;
                KsAnswerOfStringList ksStringList = new KsAnswerOfStringList();
                List<string> lstString = new List<string>();
                if (ShapeNum == -1)
                {
                    for (int i = 1; i <= designCount; i++)
                    {
                        foreach (CustomLayout oCustomLayout in objPres.Designs[i].SlideMaster.CustomLayouts)
                        {
                            lstString.Add(oCustomLayout.Name);
                        }
                    }
                }
                else
                {
                    for (int i = 1; i <= designCount; i++)
                    {
                        if (i == ShapeNum)
                        {
                            int customLayoutsCount = objPres.Designs[i].SlideMaster.CustomLayouts.Count;
                            foreach (CustomLayout oCustomLayout in objPres.Designs[i].SlideMaster.CustomLayouts)
                            {
                                lstString.Add(oCustomLayout.Name);
                            }
                        }
                    }
                }
                ksStringList.LstResult = lstString;
                return ksStringList;
            }
            //母版占位符水平居中
            else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterShapeHoriCenterByType
                || pptEnum == PptSlideMasterEffectEnum.SlideMasterShapeTextAlignByType)
            {
                // Define1 gives the placeholder type, parsed as in the layout branches, and
                // ShapeNum gives the 1-based design. Only the first placeholder of that type on
                // the master is examined.
                int findIndex = 0;
                PpPlaceholderType layoutPptShapeType = PpPlaceholderType.ppPlaceholderMixed;
                if (!string.IsNullOrEmpty(this.Define1))
                {
                    layoutPptShapeType = (PpPlaceholderType)
                        Enum.Parse(typeof(PpPlaceholderType),
                        this.Define1, true);
                }
                foreach (Design oDesgin in objPres.Designs)
                {
                    findIndex++;
                    if (findIndex == ShapeNum)
                    {
                        foreach (Shape curShape in oDesgin.SlideMaster.Shapes)
                        {
                            if (curShape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder
                                            && curShape.PlaceholderFormat.Type == layoutPptShapeType)
                            {
                                if (pptEnum == PptSlideMasterEffectEnum.SlideMasterShapeHoriCenterByType)
                                {
                                    float slideWidth = objPres.PageSetup.SlideWidth;
                                    float slideHeight = objPres.PageSetup.SlideHeight;

                                    // Horizontal centring means Left equals half the slide width
                                    // minus half the shape width: on a 960-point-wide slide, an
                                    // 800-point-wide shape is centred at Left 80. The description
                                    // records both the actual and the expected Left.
                                    ksResult.KsAnswerTxt = StringUtils.IsEqualOfNumberic(curShape.Left.ToString(), (slideWidth / 2d - curShape.Width / 2d).ToString()) ? "true" : "false";
                                    ksResult.KsAnswerDescription = "Shape左边距：" + curShape.Left.ToString() + "; 左边距应该：" + (slideWidth / 2d - curShape.Width / 2d).ToString();
                                }
                                else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterShapeTextAlignByType)
                                {
                                    // Alignment of the shape's paragraphs as a
                                    // PpParagraphAlignment member name.
                                    ksResult.KsAnswerTxt = curShape.TextFrame.TextRange.ParagraphFormat.Alignment.ToString();
                                }
                                return ksResult;

                            }
                        }
                        // The design was found but has no placeholder of the requested type. A
                        // ShapeNum that matches no design instead reaches the final return with no
                        // error.
                        ksResult.ErrInfo = "未找到指定的shape";
                        return ksResult;
                    }
                }
            }

            else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterShapeAttr)
            {
                int findIndex = 0;
                PpPlaceholderType layoutPptShapeType = PpPlaceholderType.ppPlaceholderMixed;
                if (!string.IsNullOrEmpty(this.Define1))
                {
                    layoutPptShapeType = (PpPlaceholderType)
                        Enum.Parse(typeof(PpPlaceholderType),
                        this.Define1, true);
                }
                foreach (Design oDesgin in objPres.Designs)
                {
                    findIndex++;
                    // A design is chosen by 1-based index, or, with ShapeNum -1, as the first
                    // design whose name contains Define2. The first placeholder of type Define1 on
                    // its master is then read.
                    if (findIndex == ShapeNum || (ShapeNum == -1 && oDesgin.Name.Contains(this.Define2)))
                    {
                        foreach (Shape curShape in oDesgin.SlideMaster.Shapes)
                        {
                            if (curShape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder
                                            && curShape.PlaceholderFormat.Type == layoutPptShapeType)
                            {
                                // Define3 is a list of keywords tested with Contains. Each keyword
                                // present appends one value plus '|', in the fixed order below
                                // rather than the order in Define3. The answer text is appended
                                // to, not reset, before the final trim of '|'. For example,
                                // Define3 "字号 字体颜色" gives something like "24|0".
                                if (this.Define3.Contains("文本框自动调整"))
                                {
                                    ksResult.KsAnswerTxt
                                        += curShape.TextFrame.AutoSize.ToString() + "|";
                                }
                                if (this.Define3.Contains("NameFarEast字体"))
                                {
                                    ksResult.KsAnswerTxt
                                        += curShape.TextFrame.TextRange.Font.NameFarEast.ToString() + "|";
                                }
                                if (this.Define3.Contains("Name字体"))
                                {
                                    ksResult.KsAnswerTxt
                                        += curShape.TextFrame.TextRange.Font.Name.ToString() + "|";
                                }

                                if (this.Define3.Contains("字号"))
                                {
                                    ksResult.KsAnswerTxt
                                        += curShape.TextFrame.TextRange.Font.Size.ToString() + "|";
                                }
                                if (this.Define3.Contains("字体颜色"))
                                {
                                    ksResult.KsAnswerTxt
                                        += curShape.TextFrame.TextRange.Font.Color.RGB.ToString() + "|";
                                }
                                if (this.Define3.Contains("对齐方式"))
                                {
                                    ksResult.KsAnswerTxt
                                        += curShape.TextEffect.Alignment.ToString() + "|";
                                }

                                // Trimming removes the separator after the last value.
                                // KsAnswerDescription echoes Define3 so the values can be matched
                                // to the requested keywords.
                                ksResult.KsAnswerTxt
                                    = ksResult.KsAnswerTxt.Trim(new[] { '|' });
                                ksResult.KsAnswerDescription = this.Define3;
                                return ksResult;
                            }
                        }
                        ksResult.ErrInfo = "未找到指定的shape";
                        return ksResult;
                    }
                }
            }
            else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterShapeByFindAttr)
            {
                int findIndex = 0;
                PpPlaceholderType layoutPptShapeType = PpPlaceholderType.ppPlaceholderMixed;
                if (!string.IsNullOrEmpty(this.Define1))
                {
                    layoutPptShapeType = (PpPlaceholderType)
                        Enum.Parse(typeof(PpPlaceholderType),
                        this.Define1, true);
                }
                foreach (Design oDesgin in objPres.Designs)
                {
                    findIndex++;
                    if (findIndex == ShapeNum || (ShapeNum == -1 && oDesgin.Name.Contains(this.Define2)))
                    {
                        foreach (Shape curShape in oDesgin.SlideMaster.Shapes)
                        {
                            if (curShape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder
                                            && curShape.PlaceholderFormat.Type == layoutPptShapeType)
                            {
                                // Works like the branch above, but each value is read from the
                                // first occurrence of Define3 found through TextRange.Find inside
                                // the placeholder, and Define4 holds the property keywords. The
                                // answer keeps its trailing '|'.
                                StringBuilder retString = new StringBuilder();
                                // Contains is a substring test, so Define4 "FontNameFarEast" also
                                // passes the "FontName" test below, and both font names are
                                // appended.
                                if (this.Define4.Contains("FontNameFarEast"))
                                {
                                    retString.Append(curShape.TextFrame.TextRange.Find(this.Define3).Font.NameFarEast.ToString() + "|");
                                }
                                if (this.Define4.Contains("FontName"))
                                {
                                    retString.Append(curShape.TextFrame.TextRange.Find(this.Define3).Font.Name.ToString() + "|");
                                }
                                if (this.Define4.Contains("FontSize"))
                                {
                                    retString.Append(curShape.TextFrame.TextRange.Find(this.Define3).Font.Size.ToString() + "|");
                                }
                                if (this.Define4.Contains("FontColorRGB"))
                                {
                                    retString.Append(curShape.TextFrame.TextRange.Find(this.Define3).Font.Color.RGB.ToString() + "|");
                                }
                                if (this.Define4.Contains("BulletType"))
                                {
                                    // The bullet-type lookup passes After 0 and turns off
                                    // MatchCase and WholeWords explicitly; the other lookups use
                                    // Find's defaults.
                                    retString.Append(curShape.TextFrame.TextRange.Find(this.Define3,0,Microsoft.Office.Core.MsoTriState.msoFalse,
                                        Microsoft.Office.Core.MsoTriState.msoFalse).ParagraphFormat.Bullet.Type.ToString() + "|");
                                }
                                if (this.Define4.Contains("BulletStyle"))
                                {
                                    retString.Append(curShape.TextFrame.TextRange.Find(this.Define3).ParagraphFormat.Bullet.Style.ToString() + "|");
                                }

                                ksResult.KsAnswerTxt = retString.ToString();
                                return ksResult;
                            }
                        }
                        ksResult.ErrInfo = "未找到指定的shape";
                        return ksResult;
                    }
                }
            }
            else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterShapeByTypeAttr)
            {
                // Fully delegated; GetSildeMstByShapeType reads Define1 to Define3 and ShapeNum
                // itself.
                return this.GetSildeMstByShapeType(objPres);
            }
            else if (pptEnum == PptSlideMasterEffectEnum.MstChkDontShowOnTitleSlideByMstName
                || pptEnum == PptSlideMasterEffectEnum.MstChkSlideNumberByMstName
                
                || pptEnum == PptSlideMasterEffectEnum.MstChkFooterByMstName
                || pptEnum == PptSlideMasterEffectEnum.MstChkDateAndTimeVisibleByMstName
                || pptEnum == PptSlideMasterEffectEnum.MstDateAndTimeFormatByMstName
                || pptEnum == PptSlideMasterEffectEnum.MstChkDateAndTimeUseFormatByMstName
                || pptEnum == PptSlideMasterEffectEnum.MstFooterTextByMstName
                || pptEnum == PptSlideMasterEffectEnum.MstDateAndTimeTextByMstName)
            {
                // Uses the same space-insensitive substring match on Define1 as the design
                // branches above. The first matching design's master HeadersFooters answers the
                // query and returns at once. Boolean settings become "true" or "false",
                // DateAndTime.Format gives its enum name, and the footer and date text are
                // returned as raw strings.
                for (int i = 1, designCount = objPres.Designs.Count; i <= designCount; i++)
                {
                    string curDesignName = objPres.Designs[i].Name.Replace(" ", "");
                    if (curDesignName.Contains(this.Define1.Replace(" ", "")))
                    {
                        Master hfObj = objPres.Designs[i].SlideMaster;
                        if (pptEnum == PptSlideMasterEffectEnum.MstChkDontShowOnTitleSlideByMstName)
                        {
                            ksResult.KsAnswerTxt = hfObj.HeadersFooters.DisplayOnTitleSlide == Microsoft.Office.Core.MsoTriState.msoTrue ? "true" : "false";
                        }
                        else if (pptEnum == PptSlideMasterEffectEnum.MstChkSlideNumberByMstName)
                        {
                            ksResult.KsAnswerTxt = hfObj.HeadersFooters.SlideNumber.Visible == Microsoft.Office.Core.MsoTriState.msoTrue ? "true" : "false";
                        }
                        else if (pptEnum == PptSlideMasterEffectEnum.MstChkFooterByMstName)
                        {
                            ksResult.KsAnswerTxt =hfObj.HeadersFooters.Footer.Visible == Microsoft.Office.Core.MsoTriState.msoTrue ? "true" : "false";
                        }
                        else if (pptEnum == PptSlideMasterEffectEnum.MstFooterTextByMstName)
                        {
                            ksResult.KsAnswerTxt = hfObj.HeadersFooters.Footer.Text;
                        }
                        else if (pptEnum == PptSlideMasterEffectEnum.MstChkDateAndTimeVisibleByMstName)
                        {
                            ksResult.KsAnswerTxt=hfObj.HeadersFooters.DateAndTime.Visible == Microsoft.Office.Core.MsoTriState.msoTrue ? "true" : "false";
                        }
                        else if (pptEnum == PptSlideMasterEffectEnum.MstDateAndTimeFormatByMstName)
                        {
                            ksResult.KsAnswerTxt=hfObj.HeadersFooters.DateAndTime.Format.ToString();
                        }
                        else if (pptEnum == PptSlideMasterEffectEnum.MstChkDateAndTimeUseFormatByMstName)
                        {
                            ksResult.KsAnswerTxt=hfObj.HeadersFooters.DateAndTime.UseFormat == Microsoft.Office.Core.MsoTriState.msoTrue ? "true" : "false";
                        }
                        else if (pptEnum == PptSlideMasterEffectEnum.MstDateAndTimeTextByMstName)
                        {
                            ksResult.KsAnswerTxt=hfObj.HeadersFooters.DateAndTime.Text;
                        }
                        return ksResult;
                    }
                }
                ksResult.ErrInfo = "未找到指定名称的母版名";
                return ksResult;
            }
            else if (pptEnum == PptSlideMasterEffectEnum.DeleteUnUsedMaster)
            {
                // 统计幻灯片中设计使用的自定义版式
                Dictionary<Design, List<PpSlideLayout>> customLayoutDic = new Dictionary<Design, List<PpSlideLayout>>();
                // Maps each design used by a slide to the distinct PpSlideLayout values of its
                // slides. The Dictionary has no custom comparer, so keys use the default equality
                // of the interop objects returned by Slides[i].Design.
                int presSlideCount = objPres.Slides.Count;
                List<string> lstDeleteDesignName = new List<string>();

                for (int i = 1; i <= presSlideCount;i++ )
                {
                    if (!customLayoutDic.ContainsKey(objPres.Slides[i].Design))
                    {
                        customLayoutDic.Add(objPres.Slides[i].Design, new List<PpSlideLayout>());
                    }
                    if (!customLayoutDic[objPres.Slides[i].Design].Contains(objPres.Slides[i].Layout))
                    {
                        customLayoutDic[objPres.Slides[i].Design].Add(objPres.Slides[i].Layout);
                    }
                }
                //此时customLayoutDic中是设计列表和自定义版式列表

                int designCount = objPres.Designs.Count;
                // The value written here, the count of an empty list, is replaced by the final
                // verdict further down.
                ksResult.KsAnswerTxt = lstDeleteDesignName.Count.ToString();
                // The verdict is true only if every design is used by some slide and the number of
                // distinct layout values its slides use equals its custom-layout count. For
                // example, a design with 11 custom layouts whose slides use 2 layout kinds gives
                // false. The loop stops at the first failing design; with no designs the verdict
                // stays true.
                bool isAistrue = true;
                for (int i = 1; i <= designCount;i++ )
                {
                    if (customLayoutDic.Keys.Contains(objPres.Designs[i]))
                    {
                        isAistrue = customLayoutDic[objPres.Designs[i]].Count == objPres.Designs[i].SlideMaster.CustomLayouts.Count;
                    }
                    else
                    {
                        isAistrue = false;                        
                    }
                    if (!isAistrue)
                    {
                        break;
                    }
                }
                // bool.ToString gives "True" or "False" with a capital letter, unlike the
                // lowercase strings of other branches.
                ksResult.KsAnswerTxt = isAistrue.ToString();
                ksResult.KsAnswerDescription = "删除未被使用的母版版式";
            }
            // Shared exit for every branch that does not return by itself.
            return ksResult;
        }

        /// <summary>
        /// 根据shape类型设置得到母版的相关string类型的属性，目前仅支持文字属性
        /// Define1幻灯片的shape类型
        /// Define2 母版名
        /// Define3 Left,Top
        /// </summary>
        /// <param name="objPres"></param>
        /// <returns></returns>
        private KsAnswerOfString GetSildeMstByShapeType(_Presentation objPres)
        {
            // Define1 is parsed case-insensitively as an MsoShapeType member, and Enum.Parse
            // throws on an unknown name. With an empty Define1, the default only marks the picture
            // mode used below.
            KsAnswerOfString ksResult = new KsAnswerOfString();
            int findIndex = 0;
            Microsoft.Office.Core.MsoShapeType shapeType = Microsoft.Office.Core.MsoShapeType.msoPlaceholder;
            if (!string.IsNullOrEmpty(this.Define1))
            {
                shapeType = (Microsoft.Office.Core.MsoShapeType)
                    Enum.Parse(typeof(Microsoft.Office.Core.MsoShapeType),
                    this.Define1, true);
            }
            foreach (Design oDesgin in objPres.Designs)
            {
                findIndex++;
                // Unlike the other design loops, a matching design with no qualifying shape does
                // not end the search: with ShapeNum -1, the next design whose name contains
                // Define2 is tried.
                if (findIndex == ShapeNum || (ShapeNum == -1 && oDesgin.Name.Contains(this.Define2)))
                {
                    foreach (Shape curShape in oDesgin.SlideMaster.Shapes)
                    {
                        // An empty Define1, or msoPicture, matches embedded pictures and picture
                        // placeholders. Any other type is matched by Type equality, so linked
                        // pictures are reached only when msoLinkedPicture is named explicitly.
                        if ((string.IsNullOrEmpty(this.Define1) || shapeType == Microsoft.Office.Core.MsoShapeType.msoPicture)
                            ? (curShape.Type == Microsoft.Office.Core.MsoShapeType.msoPicture|| (curShape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder
                                      && curShape.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderPicture))
                            : curShape.Type == shapeType)
                        {                            
                            // Define3 chooses the reported property, ignoring case. Any other
                            // value returns on the first matching shape with nothing set. Left and
                            // Top are raw points as float strings, without conversion.
                            if("Name".Equals(this.Define3,StringComparison.OrdinalIgnoreCase))
                            {
                                ksResult.KsAnswerTxt = curShape.Name;
                            }
                            else if ("Left".Equals(this.Define3, StringComparison.OrdinalIgnoreCase))
                            {
                                ksResult.KsAnswerTxt = curShape.Left.ToString();
                            }
                            else if ("Top".Equals(this.Define3, StringComparison.OrdinalIgnoreCase))
                            {
                                ksResult.KsAnswerTxt = curShape.Top.ToString();
                            }
                            return ksResult;
                        }
                    }
                }
            }
            ksResult.ErrInfo = "未找到指定的shape";
            return ksResult;
        }

        /// <summary>
        /// 是否存在水印文本框
        /// </summary>
        /// <param name="objPres"></param>
        /// <param name="findText"></param>
        /// <returns></returns>
        private string GetWatermarkText(_Presentation objPres, string findText)
        {
            // ret starts as "false", which is also the answer when there are no layouts or when
            // ShapeNum is larger than the layout count.
            string ret = "false";
            StringBuilder sb = new StringBuilder();

            // ShapeNum -1 checks every custom layout of the presentation's primary SlideMaster and
            // stops at the first hit. Any other value checks only the layout at that 1-based
            // index.
            if (ShapeNum == -1)
            {
                foreach (CustomLayout oCL in objPres.SlideMaster.CustomLayouts)
                {
                    ret = IsExistClShapeText(oCL, findText);
                    if ("true".Equals(ret))
                    {
                        return "true";
                    }
                }
            }
            else
            {
                int slideMasterCount = objPres.SlideMaster.CustomLayouts.Count;

                if (slideMasterCount < ShapeNum)
                {
                    return ret;
                }
                else
                {
                    CustomLayout oCL = objPres.SlideMaster.CustomLayouts[ShapeNum];
                    ret = IsExistClShapeText(oCL, findText);
                }
            }
            return ret;

        }

        /// <summary>
        /// Maps an alignment key to the shape coordinate it compares, in points. Other keys give
        /// -99, which the caller compares like any other number.
        /// </summary>
        private double GetShapePropValue(Shape shape, PptSlideMasterEffectEnum pptEnum)
        {
            if (pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeAlignLeftByType)
            {
                return shape.Left;
            }
            else if (pptEnum == PptSlideMasterEffectEnum.SlideMasterCustomLayoutShapeAlignTopByType)
            {
                return shape.Top;
            }
            return -99;
        }

        /// <summary>
        /// Returns the strings "true" or "false" rather than a bool, matching the answer format.
        /// Shapes without a text frame or without text are skipped, and the text test is ordinal
        /// and case-sensitive.
        /// </summary>
        private string IsExistClShapeText(CustomLayout cl, string findText)
        {
            foreach (Shape oShape in cl.Shapes)
            {
                #region 有文本框
                if (oShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                {
                    if (oShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                    {
                        string textRange = oShape.TextFrame.TextRange.Text;
                        if (textRange.Contains(findText))
                        {
                            return "true";

                        }
                    }
                }
                #endregion
            }
            return "false";
        }

        /// <summary>
        /// 获取母版里指定形状的指定属性
        /// </summary>
        /// <param name="objPres"></param>
        /// <param name="ksResult"></param>
        private void GetMasterShapeTextAttri(_Presentation objPres, KsAnswerOfString ksResult)
        {
            // Design names are compared exactly and case-sensitively, unlike the space-insensitive
            // Contains match used for Define1 in GetKsAnswer.
            foreach (Design oDesign in objPres.Designs)
            {
                if (oDesign.Name.Equals(this.Define1))
                {
                    foreach (Shape oShape in oDesign.SlideMaster.Shapes)
                    {
                        if (oShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue
                              && oShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                        {
                            string textRange = oShape.TextFrame.TextRange.Text;
                            // The first text shape on the master whose text contains Define2
                            // decides the result and ends the search. Define3 "Rotation" gives its
                            // rotation and "IsExists" gives "true"; any other value returns with
                            // the answer untouched.
                            if (textRange.Contains(this.Define2))
                            {
                                //是否旋转
                                if ("Rotation".Equals(this.Define3))
                                {
                                    ksResult.KsAnswerTxt = oShape.Rotation.ToString();
                                }
                                else if ("IsExists".Equals(this.Define3))
                                {
                                    ksResult.KsAnswerTxt = "true";
                                }
                                return;
                            }
                        }
                    }
                }
            }            
            // No design and shape matched, so "false" is paired with a description naming the
            // requested attribute.
            ksResult.KsAnswerTxt = "false";
            ksResult.KsAnswerDescription = "为找到指定参数的属性值(" + this.Define3 + ")!";
        }

        /// <summary>
        /// 获取是否存在旋转水印文本框
        /// </summary>
        /// <param name="objPres"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        private string GetWatermarkTextEffectRotation(_Presentation objPres, string text)
        {
            // There are three possible results: the rotation of the first matching text shape; "0"
            // when ShapeNum is -1 and nothing matched; or an empty string when ShapeNum exceeds
            // the layout count. Only the primary SlideMaster's layouts are searched.
            string ret = "0";
            if (ShapeNum == -1)
            {
                foreach (CustomLayout cl in objPres.SlideMaster.CustomLayouts)
                {
                    foreach (Shape oShape in cl.Shapes)
                    {
                        #region 有文本框
                        if (oShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                        {
                            if (oShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                            {
                                string textRange = oShape.TextFrame.TextRange.Text;
                                if (textRange.Contains(text))
                                {
                                    // Rotation is a float in degrees, so an unrotated match
                                    // returns "0", the same text as the not-found default.
                                    float rota = oShape.Rotation;
                                    return rota.ToString();

                                }
                            }
                        }
                        #endregion
                        //有表格框
                        else if (oShape.HasTable == Microsoft.Office.Core.MsoTriState.msoTrue
                            || oShape.HasTable == Microsoft.Office.Core.MsoTriState.msoTrue)
                        {

                        }
                        //SmartArt框
                        else if (oShape.HasSmartArt == Microsoft.Office.Core.MsoTriState.msoTrue)
                        {

                        }
                    }
                }
            }
            else
            {
                // With a concrete ShapeNum, only the layout at that 1-based index is searched,
                // after it is compared with the layout count.
                int slideMasterCount = objPres.SlideMaster.CustomLayouts.Count;
                if (slideMasterCount < ShapeNum)
                {
                    return string.Empty;
                }
                CustomLayout cl = objPres.SlideMaster.CustomLayouts[ShapeNum];
                foreach (Shape oShape in cl.Shapes)
                {
                    #region 有文本框
                    if (oShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                    {
                        if (oShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                        {
                            string textRange = oShape.TextFrame.TextRange.Text;
                            if (textRange.Contains(text))
                            {
                                float rota = oShape.Rotation;
                                return rota.ToString();

                            }
                        }
                    }
                    #endregion
                }
            }

            return ret;

        }

        /// <summary>
        /// 获取指定实体的动画设置属性
        /// </summary>
        /// <param name="effectObj"></param>
        /// <returns></returns>
        private string GetEffect(dynamic effectObj)
        {
            // Reads animation details through dynamic binding from any object that exposes
            // TimeLine; in this file that is a slide or a custom layout. Count is the 1-based
            // position in the main sequence, and Define4 lists the keywords of the wanted details.
            // Problems are returned as the result text itself rather than through ErrInfo.
            Effect curKsEffect=null;
            
            int animCount = effectObj.TimeLine.MainSequence.Count;
            int animIndex = Count;
            string attr =Define4;
            string attrKsResultStr = "";
            // For example, 2 animations with Count 3 return the count message at once.
            if (animCount < animIndex)
            {
                attrKsResultStr = "动画个数小于指定的参数！";
                return attrKsResultStr;
            }
            curKsEffect = effectObj.TimeLine.MainSequence[animIndex];
            if (string.IsNullOrEmpty(attr))
            {
                attrKsResultStr = "请设置Define4动画参数：延迟时间";
            }
            else
            {
                // The output starts with a fixed prefix, then adds one labelled segment per
                // keyword in fixed order, each ending with '|'. A Define4 that names none of the
                // keywords leaves just the prefix. Delay and duration are seconds as float
                // strings.
                attrKsResultStr += "动画";

                if (attr.Contains("效果"))
                {
                    attrKsResultStr += string.Format("效果：{0}|",
                        curKsEffect.EffectType.ToString());
                }

                if (attr.Contains("开始方式"))
                {
                    attrKsResultStr += string.Format("开始方式：{0}|",
                        curKsEffect.Timing.TriggerType.ToString());
                }

                if (attr.Contains("延时时间"))
                {
                    attrKsResultStr += string.Format("延时时间：{0}秒|",
                        curKsEffect.Timing.TriggerDelayTime.ToString());
                }

                if (attr.Contains("持续时间"))
                {
                    attrKsResultStr += string.Format("持续时间：{0}秒|",
                        curKsEffect.Timing.Duration.ToString());
                }


            }
            return attrKsResultStr;
        }

        /// <summary>
        /// 获取母版里指定的属性
        /// </summary>
        /// <param name="objPres"></param>
        /// <param name="slideMasterIndex"></param>
        /// <param name="errInfo"></param>
        /// <returns></returns>
        private string GetSlideMasterCustomLayoutAttr(_Presentation objPres, int slideMasterIndex, ref string errInfo)
        {
            // Define3 selects one of three modes: a slide animation query, a full theme-colour
            // dump, or layout attributes under the master of design slideMasterIndex. The caller
            // passes that index as the 1-based design position.
            string ret = "";
            //获取某个幻灯片中的动画
            if (this.Define3.Contains("幻灯片") && this.Define3.Contains("动画"))
            {
                // The slide number is whatever remains after removing the two keywords, so
                // "幻灯片3动画" becomes 3. Any other leftover text makes Convert.ToInt32 throw.
                int slideIndex = Convert.ToInt32(this.Define3.Replace("幻灯片", "").Replace("动画", ""));
                if (objPres.Slides.Count < slideIndex)
                {
                    errInfo = string.Format("不存在第{0}张幻灯片不存在，共{1}张！", slideIndex, objPres.Slides.Count);
                }
                else
                {
                    // Inside GetEffect, Count and Define4 then pick the animation and the details
                    // to report.
                    ret = GetEffect(objPres.Slides[slideIndex]).Trim(new[] { '|' });
                }
            }
            //PT_MASTER_THEMECOLOR母版主题
            else if (this.Define3.Contains("母版主题"))
            {
                Microsoft.Office.Core.ThemeColorScheme themeColorScheme = objPres
                        .Designs[slideMasterIndex].SlideMaster.Theme.ThemeColorScheme;
                // Every member of MsoThemeColorSchemeIndex is listed as "name:rgb|" in enum order,
                // and the final trim removes the trailing '|'.
                foreach (int colorScheme in Enum.GetValues(typeof(Microsoft.Office.Core.MsoThemeColorSchemeIndex)))
                {
                    string colorName = Enum.GetName(typeof(Microsoft.Office.Core.MsoThemeColorSchemeIndex), colorScheme);

                    ret += string.Format("{0}:{1}|", colorName.ToString(), themeColorScheme
                        .Colors((Microsoft.Office.Core.MsoThemeColorSchemeIndex)colorScheme).RGB.ToString());
                }
            }
            else
            {

                // Define2 decides whether the master's own shapes or matching custom layouts are
                // read.
                Master objMst = objPres.Designs[slideMasterIndex].SlideMaster;
                //获取根据指定属性获取对应的母版版式
                if (this.Define2.Contains("母版默认版式"))
                {
                    //按类型
                    if (this.Define3.Contains("按类型"))
                    {
                        foreach (Shape oShape in objMst.Shapes)
                        {
                            // Because && binds tighter than ||, a shape qualifies when Define3
                            // contains its MsoShapeType name. It also qualifies when it is a
                            // placeholder and Define3 contains both "ppPlaceholder" and the
                            // placeholder type between '#' marks, as in "#ppPlaceholderTitle#".
                            // Short-circuiting keeps PlaceholderFormat from being read on
                            // non-placeholders in the second form.
                            if (this.Define3.Contains(oShape.Type.ToString())
                                || (oShape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder
                                 && this.Define3.Contains("ppPlaceholder"))
                                && this.Define3.Contains(string.Format("#{0}#", oShape.PlaceholderFormat.Type.ToString())))
                            {
                                // Each keyword appends a labelled value; height and width go
                                // through PToCm and are formatted with one decimal. Height ends
                                // with '|' while width and colour end with ';', so separators
                                // differ within one result.
                                if (this.Define3.Contains("高"))
                                {
                                    ret += string.Format("高：{0}|", (MsOfficeConvert.PToCm(oShape.Height).ToString("0.0")));
                                }
                                if (this.Define3.Contains("宽"))
                                {
                                    ret += string.Format("宽：{0};", (MsOfficeConvert.PToCm(oShape.Width).ToString("0.0")));
                                }
                                if (this.Define3.Contains("文本颜色"))
                                {
                                    ret += string.Format("文本颜色：{0};", (oShape.TextFrame.TextRange.Font.Color.RGB.ToString()));
                                }
                            }
                        }
                    }
                    else if (this.Define3.Equals("背景"))
                    {
                        //母版默认版式-背景
                        ret += string.Format("母版默认版式-背景：{0};", objMst.Background.Fill.Type.ToString());
                    }

                }
                else
                {
                    // The result starts with the master label and Define1. It then adds one group
                    // per custom layout whose upper-cased name occurs inside upper-cased Define2,
                    // so Define2 can name several layouts at once.
                    ret = string.Format("母版：{0};", this.Define1);
                    foreach (CustomLayout oCustomLayout in objMst.CustomLayouts)
                    {
                        if (this.Define2.ToUpper().Contains(oCustomLayout.Name.ToUpper()))
                        {
                            // Each group is the layout name followed by "：(" and its values; the
                            // end of the loop body closes it with ")|".
                            ret += string.Format("{0}：(", oCustomLayout.Name);
                            //整体文本格式
                            if (this.Define3.Contains("标题"))
                            {
                                // Title values are read only when the title placeholder has text.
                                // Font.Bold is an MsoTriState, so it prints as msoTrue or
                                // msoFalse.
                                if (oCustomLayout.Shapes.Title.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                {
                                    //标题字体
                                    if (this.Define3.Contains("标题字体"))
                                    {
                                        ret += string.Format("标题字体：{0},", oCustomLayout.Shapes.Title.TextFrame.TextRange.Font.Name);
                                    }
                                    //标题加粗
                                    if (this.Define3.Contains("标题加粗"))
                                    {
                                        ret += string.Format("标题加粗：{0},", oCustomLayout.Shapes.Title.TextFrame.TextRange.Font.Bold);
                                    }
                                }
                            }
                            if (this.Define3.Contains("正文"))
                            {
                                // Body font output also depends on the title placeholder having
                                // text, the same check used by the title block above.
                                if (oCustomLayout.Shapes.Title.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                {
                                    //正文字体
                                    if (this.Define3.Contains("正文字体"))
                                    {
                                        foreach (Shape curShape in oCustomLayout.Shapes)
                                        {
                                            // With an empty Define4, every shape's name and font
                                            // are listed; otherwise only shapes whose name
                                            // contains Define4 are reported.
                                            if (this.Define4 == "")
                                            {
                                                ret += string.Format("Define4：{0} 正文字体：{1},", curShape.Name.ToString(), curShape.TextFrame.TextRange.Font.Name);
                                            }
                                            if (curShape.Name.ToString().Contains(this.Define4))
                                            {
                                                ret += string.Format("正文字体：{0},", curShape.TextFrame.TextRange.Font.Name);
                                            }
                                        }

                                    }
                                }
                            }

                            else if (this.Define3.Contains("黑白模式"))
                            {
                                // BlackWhiteMode is reported for shapes whose MsoShapeType name
                                // occurs in Define4, compared in upper case, or for all shapes
                                // when Define4 is empty.
                                foreach (Shape curShape in oCustomLayout.Shapes)
                                {
                                    if (string.IsNullOrEmpty(this.Define4) || this.Define4.ToUpper().Contains(curShape.Type.ToString().ToUpper()))
                                    {
                                        ret += string.Format("Type：{0}|", curShape.Type.ToString());
                                        ret += string.Format("黑白模式：{0}", curShape.BlackWhiteMode.ToString());
                                    }
                                }
                            }
                            else if (this.Define3.Contains("背景填充"))
                            {
                                // Define4 filters on the placeholder type name in upper case. A
                                // '#' anywhere in Define4 also adds the placeholder type to the
                                // output, and "填充类型" in Define3 adds the shape's fill type.
                                foreach (Shape curShape in oCustomLayout.Shapes)
                                {
                                    if (string.IsNullOrEmpty(this.Define4) || this.Define4.ToUpper().Contains(curShape.PlaceholderFormat.Type.ToString().ToUpper()))
                                    {
                                        if (this.Define4.Contains("#"))
                                        {
                                            ret += string.Format("PlaceholderFormat：{0}|", curShape.PlaceholderFormat.Type.ToString());
                                        }
                                        if (this.Define3.Contains("填充类型"))
                                        {
                                            ret += string.Format("背景填充类型：{0}|", curShape.Fill.Type.ToString());
                                        }
                                    }
                                }
                            }
                            else if (this.Define3.Contains("动画"))
                            {
                                // Animation details for this layout come from GetEffect, using
                                // Count and Define4.
                                ret += GetEffect(oCustomLayout);
                            }
                            else if (this.Define3.Contains("文本内容格式"))
                            {
                                foreach (Shape curShape in oCustomLayout.Shapes)
                                {
                                    // Any failure while reading a shape, such as a shape without a
                                    // usable text frame, is swallowed so the remaining shapes are
                                    // still processed.
                                    try
                                    {
                                        string findText = this.Define4;
                                        // The shape text is upper-cased before the Contains test
                                        // but Define4 is not, so letters in Define4 must be upper
                                        // case to match.
                                        if (string.IsNullOrEmpty(findText)
                                            || (curShape.TextFrame2.HasText == Microsoft.Office.Core.MsoTriState.msoTrue
                                            && curShape.TextFrame2.TextRange.Text.ToString().ToUpper().Contains(findText)))
                                        {
                                            if (this.Define3.Contains("分栏"))
                                            {
                                                ret += string.Format("分栏：{0}栏|", curShape.TextFrame2.Column.Number.ToString());
                                            }
                                            if (this.Define3.Contains("文本框垂直对齐方式"))
                                            {
                                                ret += string.Format("文本框垂直对齐方式：{0}|", curShape.TextFrame2.VerticalAnchor);
                                            }

                                            if (this.Define3.Contains("段落格式"))
                                            {
                                                ParagraphFormat paraFormat = curShape.TextFrame.TextRange.ParagraphFormat;
                                                if (!string.IsNullOrEmpty(findText))
                                                {
                                                    // With Define4 set, paragraph settings come from the
                                                    // first range found for it rather than from the
                                                    // whole text.
                                                    paraFormat = curShape.TextFrame.TextRange.Find(findText).ParagraphFormat;
                                                }
                                                if (this.Define3.Contains("行距"))
                                                {
                                                    ret += string.Format("行距：{0}|",
                                                        paraFormat.SpaceWithin.ToString());
                                                }
                                                if (this.Define3.Contains("项目符号"))
                                                {
                                                    ret += string.Format("项目符号：{0}|",
                                                        paraFormat.Bullet.Type.ToString());
                                                }
                                            }
                                        }
                                    }
                                    catch { }
                                }
                            }
                            else if (this.Define3.Contains("隐藏背景图形"))
                            {
                                // DisplayMasterShapes is an MsoTriState and prints as its member
                                // name.
                                ret += string.Format("是否显示背景图形：{0}|", oCustomLayout.DisplayMasterShapes);
                            }
                            // Trailing ',' and '|' are removed from the whole string built so far
                            // before the group is closed, so "Title Slide：(标题字体：Arial," becomes
                            // "Title Slide：(标题字体：Arial)|".
                            ret = ret.Trim(new[] { ',' }).Trim(new[] { '|' }) + ")|";
                        }
                    }
                }
            }
            // The final trim drops the '|' that closes the last group or follows the last value.
            return ret.Trim(new[] { '|' });
        }
    }
}
