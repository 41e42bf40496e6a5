/*
 * Reads a Word document through COM interop and turns one picture or shape property into a text
 * answer for rule checking. GetKsAnswer parses the key from OpvbKey.PropKey into
 * WordFormatPictureEnum and branches on it. Each branch walks doc.Shapes (some expand group
 * items), doc.InlineShapes or both, and builds either a string joined by '|' or '#', or a count.
 * The fields Define1 to Define4 and Pic_Name supply the parameters for each key, such as type-name
 * lists, alignment modes, picture numbers and mode phrases; the PicStyle and MultipleShapeAlign
 * branches rewrite Define2 or Define1 in place. Per-shape values come from ShapeAttr, PicAttr,
 * IsGroupPic and IsRuleShapeBySize, and an unknown key is reported through ErrInfo rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    public partial class WordParseParamOfFormatPictureCom : AbstractWordParseParamOfFormatPicture
    {
        /// <summary>
        /// obj must be a Word _Document. The result is always a KsAnswerOfString, with the value in
        /// KsAnswerTxt or a message in ErrInfo.
        /// </summary>
        public override TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer.IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            //<<<<<<<<<<<<控制参数确定 
            //**功能：**获取规则检测控制参数，分析出规则检测KEY值，简化后续方法实现难度
            Microsoft.Office.Interop.Word._Document doc = obj as Microsoft.Office.Interop.Word._Document;
            // The as-cast gives null for both a null input and any other type, so both are
            // rejected here before any COM call.
            if (doc == null)
            {
                //抛出异常
                throw new IllegalMarkParamException("WordParseParamOfFormatPictureCom", "不是要求的MSWord._Document类型");
            }
            WordFormatPictureEnum formatPicKey = WordFormatPictureEnum.NotSupport;
            try
            {
                // The parse ignores case, so 'picstyle' and 'PicStyle' give the same key. A null
                // or unknown PropKey throws and is mapped to NotSupport below.
                formatPicKey = (WordFormatPictureEnum)Enum.Parse(typeof(WordFormatPictureEnum), OpvbKey.PropKey, true);
            }
            catch
            {
                formatPicKey = WordFormatPictureEnum.NotSupport;
            }
            ////>>>>>>>>>>

            //<<<<<<<<<<<<检索文件内容
            //**功能：**遍历文件内容，完成规则检测动作

            //定义响应标准答案对象
            KsAnswerOfString ksAnswerObj = new KsAnswerOfString();

            if (formatPicKey == WordFormatPictureEnum.NotSupport)
            {
                // For an unsupported key the answer carries only ErrInfo, and KsAnswerTxt is never
                // assigned.
                ksAnswerObj.ErrInfo = "不支持的属性类型！";
                return ksAnswerObj;
            }
            else if (formatPicKey == WordFormatPictureEnum.GroupItemType)
            {
	            ksAnswerObj.KsAnswerTxt = "";
	            // Only group shapes contribute, and inline shapes are not read. Each group becomes
	            // its items' type names joined by '|', and groups are joined by '#'. For example,
	            // a group of a picture and a text box followed by a group of one picture gives
	            // msoPicture|msoTextBox#msoPicture.
	            foreach (Microsoft.Office.Interop.Word.Shape oneShape in doc.Shapes)
	            {
	                if (oneShape.Type == Microsoft.Office.Core.MsoShapeType.msoGroup)
	                {
	                    foreach (Microsoft.Office.Interop.Word.Shape oneGroupItem in oneShape.GroupItems)
	                    {
	                        Microsoft.Office.Core.MsoShapeType sharpType = (Microsoft.Office.Core.MsoShapeType)oneGroupItem.Type;
	                        ksAnswerObj.KsAnswerTxt += string.Format("{0}|", sharpType.ToString());
	                    }
	                    // Trim acts on the whole accumulated string, but earlier groups end in
	                    // '#', so only this group's trailing '|' is removed.
	                    ksAnswerObj.KsAnswerTxt = ksAnswerObj.KsAnswerTxt.Trim(new char[] { '|' });
	                    ksAnswerObj.KsAnswerTxt += "#";
	                }
	            }
	            // Drops the final '#'. With no groups in the document the answer stays empty.
	            ksAnswerObj.KsAnswerTxt = ksAnswerObj.KsAnswerTxt.Trim(new char[] { '#' });
	
	            return ksAnswerObj;
            }
            else if (formatPicKey == WordFormatPictureEnum.PicStyle)
            {
	            ksAnswerObj.KsAnswerTxt = "";
	            // Makes every list entry, including the last, end in '|'. For example,
	            // '|msoPicture|msoTextBox' becomes 'msoPicture|msoTextBox|'. The field itself is
	            // rewritten, so the change persists on this object.
	            this.Define2 = this.Define2.Trim(new char[] { '|' }) + "|";
	
	            foreach (Microsoft.Office.Interop.Word.Shape oneShape in doc.Shapes)
	            {
	                if (oneShape.Type == Microsoft.Office.Core.MsoShapeType.msoGroup)
	                {
	                    foreach (Microsoft.Office.Interop.Word.Shape oneGroupItem in oneShape.GroupItems)
	                    {
	                        Microsoft.Office.Core.MsoShapeType sharpType = (Microsoft.Office.Core.MsoShapeType)oneGroupItem.Type;
	                        // This is a case-insensitive substring test for the type name plus
	                        // '|'. Group items are tested one by one, and the group itself is
	                        // never tested.
	                        if (this.Define2.ToUpper().Contains(sharpType.ToString().ToUpper() + "|"))
	                        {
	                            ksAnswerObj.KsAnswerTxt += ShapeAttr(oneGroupItem, this.Define1) + "#";
	                        }
	                    }
	                }
	                else
	                {
	                    if (this.Define2.ToUpper().Contains(oneShape.Type.ToString().ToUpper() + "|"))
	                    {
	                        ksAnswerObj.KsAnswerTxt += ShapeAttr(oneShape, this.Define1) + "#";
	                    }
	                }
	            }
	            // Inline shapes report WdInlineShapeType names such as wdInlineShapePicture, so
	            // they match only if Define2 lists those names. Their entries come after all
	            // floating-shape entries.
	            foreach (Microsoft.Office.Interop.Word.InlineShape oneShape in doc.InlineShapes)
	            {
	                if (this.Define2.ToUpper().Contains(oneShape.Type.ToString().ToUpper() + "|"))
	                {
	                    ksAnswerObj.KsAnswerTxt += ShapeAttr(oneShape, this.Define1) + "#";
	                }
	            }
	
	            ksAnswerObj.KsAnswerTxt = ksAnswerObj.KsAnswerTxt.Trim(new char[] { '#' });
	            return ksAnswerObj;
            }
            else if (formatPicKey == WordFormatPictureEnum.MultipleShapeAlign)
            {
	            // The answer stays '0' when fewer than two positions are collected.
	            ksAnswerObj.KsAnswerTxt = "0";
	            // Applies the same normalisation used for PicStyle, here to Define1, which is the
	            // type list. Define2 holds the alignment mode.
	            this.Define1 = this.Define1.Trim(new char[] { '|' }) + "|";
	            //获得左上角位置
	            List<float> alignPos = new List<float>();
	            foreach (Microsoft.Office.Interop.Word.Shape oneShape in doc.Shapes)
	            {
	                if (oneShape.Type == Microsoft.Office.Core.MsoShapeType.msoGroup)
	                {
	                    foreach (Microsoft.Office.Interop.Word.Shape oneGroupItem in oneShape.GroupItems)
	                    {
	                        Microsoft.Office.Core.MsoShapeType sharpType = (Microsoft.Office.Core.MsoShapeType)oneGroupItem.Type;
	                        if (this.Define1.ToUpper().Contains(sharpType.ToString().ToUpper() + "|"))
	                        {
	                            // At most 20 positions are gathered. This break only leaves the
	                            // group's item loop; the check after the shape handling stops the
	                            // outer loop as well.
	                            if (alignPos.Count >= 20) // 数量超出
	                            {
	                                break;
	                            }
	                            // Define2 must equal one of the three mode strings exactly. Any
	                            // other value collects nothing, so the answer stays '0'.
	                            if (this.Define2.Equals("顶端对齐"))
	                            {
	                                alignPos.Add(oneGroupItem.Top);
	                            }
	                            else if (this.Define2.Equals("左对齐"))
	                            {
	                                alignPos.Add(oneGroupItem.Left);
	                            }
	                            else if (this.Define2.Equals("右对齐"))
	                            {
	                                alignPos.Add(oneGroupItem.Left + oneGroupItem.Width);
	                            }
	                        }
	                    }
	                }
	                else
	                {
	                    if (this.Define1.ToUpper().Contains(oneShape.Type.ToString().ToUpper() + "|"))
	                    {
	                        if (this.Define2.Equals("顶端对齐"))
	                        {
	                            alignPos.Add(oneShape.Top);
	                        }
	                        else if (this.Define2.Equals("左对齐"))
	                        {
	                            alignPos.Add(oneShape.Left);
	                        }
	                        else if (this.Define2.Equals("右对齐"))
	                        {
	                            // 图片对齐方式必须除掉剪裁值
	                            if (oneShape.Type.Equals(Microsoft.Office.Core.MsoShapeType.msoPicture))
	                            {
	                                // Ungrouped pictures take their right edge from the crop's
	                                // ShapeLeft + ShapeWidth. Grouped pictures still use Left +
	                                // Width.
	                                alignPos.Add(oneShape.PictureFormat.Crop.ShapeLeft + oneShape.PictureFormat.Crop.ShapeWidth);
	                            }
	                            else
	                            {
	                                alignPos.Add(oneShape.Left + oneShape.Width);
	                            }
	                        }
	                    }
	                }
	                if (alignPos.Count >= 20)// 数量超出
	                {
	                    break;
	                }
	            }
	            //相交分析
	            if (alignPos.Count > 1)
	            {
	                // xjNum[i] counts how many other positions lie within 0.6 points of position
	                // i. Each close pair increments both of its entries.
	                int[] xjNum = new int[alignPos.Count];//记录相交数目
	                for (int i = 0; i < alignPos.Count; i++)
	                {
	                    for (int j = i + 1; j < alignPos.Count; j++)
	                    {
	                        if (Math.Abs(alignPos[i] - alignPos[j]) <= 0.6)
	                        {
	                            xjNum[i]++;
	                            xjNum[j]++;
	                        }
	                    }
	                }
	                //获得些图形中具有相交关系的个数
	                ksAnswerObj.KsAnswerTxt = (Convert.ToInt32(xjNum.OrderByDescending(x => x).ToArray().GetValue(0)) + 1).ToString();
	            }
	            // Define1 already ends in '|', so the description reads like 'msoPicture|顶端对齐'.
	            // Only the outer pipes are trimmed.
	            ksAnswerObj.KsAnswerDescription = (this.Define1 + this.Define2).Trim(new char[] { '|' });
	
	            return ksAnswerObj;
            }
            else if (formatPicKey == WordFormatPictureEnum.ShapeCount)
            {
	            int shapeCount = 0;
	            foreach (Microsoft.Office.Interop.Word.Shape oneShape in doc.Shapes)
	            {
	                // This is a plain substring match against Define1, without the '|' suffix that
	                // PicStyle uses. A group is examined only when Define1 names msoGroup, and
	                // then its matching items are counted but the group itself is not. So
	                // 'msoGroup|msoPicture' counts pictures inside groups plus ungrouped pictures.
	                if (this.Define1.ToUpper().Contains(oneShape.Type.ToString().ToUpper()))
	                {
	                    if (oneShape.Type == Microsoft.Office.Core.MsoShapeType.msoGroup)
	                    {
	                        foreach (Microsoft.Office.Interop.Word.Shape oneGroupItem in oneShape.GroupItems)
	                        {
	                            Microsoft.Office.Core.MsoShapeType sharpType = (Microsoft.Office.Core.MsoShapeType)oneGroupItem.Type;
	                            if (this.Define1.ToUpper().Contains(sharpType.ToString().ToUpper()))
	                            {
	                                shapeCount++;
	                            }
	                        }
	                    }
	                    else
	                    {
	                        shapeCount++;
	                    }
	                }
	            }
	            // Inline shapes match by their WdInlineShapeType name and are counted directly.
	            foreach (Microsoft.Office.Interop.Word.InlineShape oneShape in doc.InlineShapes)
	            {
	                if (this.Define1.ToUpper().Contains(oneShape.Type.ToString().ToUpper()))
	                {
	                    shapeCount++;
	                }
	            }
	            ksAnswerObj.KsAnswerTxt = shapeCount.ToString();
	
	            return ksAnswerObj;
            }
            else if (formatPicKey == WordFormatPictureEnum.ShapeLockAnchorCount)
            {
	            int lockAnchorCount = 0;
	            foreach (Microsoft.Office.Interop.Word.Shape oneShape in doc.Shapes)
	            {
	                if (this.Define1.ToUpper().Contains(oneShape.Type.ToString().ToUpper()))
	                {
	                    // Word reports a set LockAnchor as -1, so negating it gives 1 only for
	                    // locked anchors. A group counts as a single shape here, and inline shapes
	                    // are not read.
	                    if (oneShape.LockAnchor * -1 == 1)
	                    {
	                        lockAnchorCount++;
	                    }
	                }
	            }
	            ksAnswerObj.KsAnswerTxt = lockAnchorCount.ToString();
	
	            return ksAnswerObj;
            }
            else if (formatPicKey == WordFormatPictureEnum.LockAspectRatioCount)
            {
	            int lockAspectRatio = 0;
	            int shapeCount = 0;
	            foreach (Microsoft.Office.Interop.Word.Shape oneShape in doc.Shapes)
	            {
	                if (this.Define1.ToUpper().Contains(oneShape.Type.ToString().ToUpper()))
	                {
	                    shapeCount++;
	                    if (oneShape.LockAspectRatio == Microsoft.Office.Core.MsoTriState.msoTrue)
	                    {
	                        lockAspectRatio++;
	                    }
	                }
	            }
	            // With no matching floating shape the answer carries only ErrInfo and no count.
	            // Matching shapes with none locked give '0'.
	            if (shapeCount == 0)
	            {
	                ksAnswerObj.ErrInfo = "未插入图片";
	            }
	            else
	            {
	                ksAnswerObj.KsAnswerTxt = lockAspectRatio.ToString();
	            }
	            return ksAnswerObj;
            }
            else if (formatPicKey == WordFormatPictureEnum.ShapeCountBySize)
            {
	            int pictureNum = 0;
	            int pictureCount = 0;
	            string sizedesc = "";
	            foreach (Microsoft.Office.Interop.Word.Shape oneShape in doc.Shapes)
	            {
	                pictureCount++;
	                // The counter rises for every floating shape, matching or not, so only the
	                // first 50 shapes are examined. It is reset below, which gives inline shapes
	                // their own limit of 50.
	                if (pictureCount > 50)
	                {
	                    break;
	                }
	                // The test runs the other way from the other branches: the shape's type name
	                // must contain Define1. So a fragment such as 'picture' matches both
	                // msoPicture and wdInlineShapePicture.
	                if (oneShape.Type.ToString().ToUpper().Contains(this.Define1.ToUpper()))
	                {
	                    if (IsRuleShapeBySize(oneShape, this.Define2, this.Define3))
	                    {
	                        pictureNum++;
	                    }
	                    // Every type-matching shape is listed with its converted width*height,
	                    // whether or not it passed the size check.
	                    sizedesc += string.Format("Type:{0} {1}*{2};", oneShape.Type.ToString(), MsOfficeConvert.PToCm(oneShape.Width), MsOfficeConvert.PToCm(oneShape.Height));
	                }
	            }
	            pictureCount = 0;
	            foreach (Microsoft.Office.Interop.Word.InlineShape oneShape in doc.InlineShapes)
	            {
	                pictureCount++;
	                if (pictureCount > 50)
	                {
	                    break;
	                }
	                if (oneShape.Type.ToString().ToUpper().Contains(this.Define1.ToUpper()))
	                {
	                    if (IsRuleShapeBySize(oneShape, this.Define2, this.Define3))
	                    {
	                        pictureNum++;
	                    }
	                    sizedesc += string.Format("Type:{0} {1}*{2};", oneShape.Type.ToString(), MsOfficeConvert.PToCm(oneShape.Width), MsOfficeConvert.PToCm(oneShape.Height));
	                }
	            }
	
	            ksAnswerObj.KsAnswerTxt = pictureNum.ToString();
	            ksAnswerObj.KsAnswerDescription = string.Format("符合尺寸（图形宽：{0} * 高：{1}）的照片个数", this.Define2, this.Define3);
	            // The size list is appended only when Define4 is exactly '--'.
	            if (this.Define4 == "--")
	            {
	                ksAnswerObj.KsAnswerDescription += "\n" + sizedesc;
	            }
	            return ksAnswerObj;
            }
            else if (formatPicKey == WordFormatPictureEnum.PicWidth_CM
                || formatPicKey == WordFormatPictureEnum.PicHeight_CM
                || formatPicKey == WordFormatPictureEnum.PicSize_CM
                 || formatPicKey == WordFormatPictureEnum.PicAlignment
                 || formatPicKey == WordFormatPictureEnum.PicKeepWithNext
                 || formatPicKey == WordFormatPictureEnum.PicNextText
                )
            {
                // This comparison is exact and case-sensitive. Any other Define1 value takes the
                // floating-shape path below, where shapes are matched by Pic_Name.
                if (this.Define1 == "InlineShapes")
                {
                    int picNum = 0;
                    foreach (Microsoft.Office.Interop.Word.InlineShape oneShape in doc.InlineShapes)
                    {
                        if (oneShape.Type == Microsoft.Office.Interop.Word.WdInlineShapeType.wdInlineShapePicture)
                        {
                            picNum++;
                            // Only inline pictures are numbered, starting from 1. The number
                            // padded to three digits must occur in Define2, so Define2 '001|003'
                            // selects the first and third pictures.
                            if (this.Define2.Contains(picNum.ToString().PadLeft(3, '0')))
                            {
                                //对齐
                                if (formatPicKey == WordFormatPictureEnum.PicAlignment)
                                {
                                    // Writes the alignment enum name of the picture's paragraphs,
                                    // followed by '|' for each picture.
                                    ksAnswerObj.KsAnswerTxt += oneShape.Range.Paragraphs.Alignment.ToString() + "|";
                                }
                                else if (formatPicKey == WordFormatPictureEnum.PicKeepWithNext)
                                {
                                    // KeepWithNext is -1 when set, so negation gives '1' for set
                                    // and '0' for clear.
                                    ksAnswerObj.KsAnswerTxt += (oneShape.Range.Paragraphs.KeepWithNext * -1).ToString() + "|";
                                }
                                else if (formatPicKey == WordFormatPictureEnum.PicNextText)
                                {
                                    Microsoft.Office.Interop.Word.Range range = doc.Range(oneShape.Range.End, System.Type.Missing);
                                    // Word collections are 1-based, so j = 1 is the rest of the
                                    // picture's own paragraph and is skipped. The loop runs up to
                                    // Count, and Define3 sets the most paragraphs to read.
                                    for (int j = 2; j <= range.Paragraphs.Count; j++) //跳过图片段落
                                    {
                                        // 检测行数
                                        if (j - 1 > Convert.ToInt32(this.Define3))
                                        {
                                            // With Define3 '2', paragraphs j = 2 and 3 are read
                                            // and j = 4 stops the loop. Define3 must parse as an
                                            // integer as soon as a second paragraph exists.
                                            break;
                                        }
                                        // Paragraph texts are joined with carriage returns and
                                        // line feeds removed and no '|' between paragraphs or
                                        // pictures.
                                        ksAnswerObj.KsAnswerTxt += range.Paragraphs[j].Range.Text.Replace("\r", "").Replace("\n", "");
                                    }
                                }
                                else
                                {
                                    ksAnswerObj.KsAnswerTxt += PicAttr(oneShape, formatPicKey);
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (Microsoft.Office.Interop.Word.Shape oneShape in doc.Shapes)
                    {
                        // A group's picture items are matched one by one only when Define3
                        // contains '每个图片'.
                        if (oneShape.Type == Microsoft.Office.Core.MsoShapeType.msoGroup && this.Define3.Contains("每个图片")) //当是组合图形并且是标记关系图名为标记名,参数为每个图片时
                        {
                            //提取组合图形里面名称为"Pic_Name"的对象
                            foreach (Microsoft.Office.Interop.Word.Shape groupItem in oneShape.GroupItems)
                            {
                                if (groupItem.Type == Microsoft.Office.Core.MsoShapeType.msoPicture)
                                {
                                    // Names match when either one, with spaces removed and
                                    // upper-cased, contains the other. So Pic_Name 'Picture 1'
                                    // matches 'Picture1' and also 'Picture10'.
                                    if (Pic_Name.Replace(" ", "").ToUpper().Contains(groupItem.Name.Replace(" ", "").ToUpper()) || groupItem.Name.Replace(" ", "").ToUpper().Contains(Pic_Name.Replace(" ", "").ToUpper()))
                                    {
                                        ksAnswerObj.KsAnswerTxt += PicAttr(groupItem, formatPicKey);
                                    }
                                }
                            }
                        }
                        // This check runs independently of the group check above. A group can
                        // therefore add both per-item values and, when Define3 also contains
                        // '组合图形' and IsGroupPic accepts it, a value for itself.
                        if (oneShape.Type == Microsoft.Office.Core.MsoShapeType.msoPicture || (this.Define3.Contains("组合图形") && IsGroupPic(oneShape))) //当是图片或组合图形并且是标记关系图名为标记名,参数为组合图形或空时
                        {
                            if (Pic_Name.Replace(" ", "").ToUpper().Contains(oneShape.Name.Replace(" ", "").ToUpper()) || oneShape.Name.Replace(" ", "").ToUpper().Contains(Pic_Name.Replace(" ", "").ToUpper()))
                            {
                                ksAnswerObj.KsAnswerTxt += PicAttr(oneShape, formatPicKey);
                            }
                        }
                    }
                }

                // Removes the outer '|' separators. A null or empty answer is left unchanged.
                if (!string.IsNullOrEmpty(ksAnswerObj.KsAnswerTxt))
                {
                    ksAnswerObj.KsAnswerTxt = ksAnswerObj.KsAnswerTxt.Trim(new char[] { '|' });
                }

                return ksAnswerObj;
            }
            else
            {
                foreach (Microsoft.Office.Interop.Word.Shape oneShape in doc.Shapes)
                {
                    // Only floating pictures, or groups that IsGroupPic accepts when Define3
                    // contains '组合图形', give values. Each entry has the form 'Name_Value|'.
                    if (oneShape.Type == Microsoft.Office.Core.MsoShapeType.msoPicture || (this.Define3.Contains("组合图形") && IsGroupPic(oneShape))) //当是图片或组合图形并且是标记关系图名为标记名,参数为组合图形或空时
                    {
                        //文字环绕方式
                        if (formatPicKey == WordFormatPictureEnum.WrapFormat)
                        {
                            if (this.Define3.Contains("仅环绕方式"))
                            {
                                // When Define3 contains '仅环绕方式', only the WdWrapType names are
                                // listed, without shape names.
                                ksAnswerObj.KsAnswerTxt += oneShape.WrapFormat.Type.ToString() + "|";
                            }
                            else
                            {
                                ksAnswerObj.KsAnswerTxt += oneShape.Name + "_" + oneShape.WrapFormat.Type.ToString() + "|";
                            }
                        }
                        else if (formatPicKey == WordFormatPictureEnum.ReflectionType)
                        {
                            // Writes enum names, so a shape gives entries like 'Picture
                            // 1_msoReflectionType1' here or 'Picture 1_msoTrue' under PicVisible.
                            ksAnswerObj.KsAnswerTxt += oneShape.Name + "_" + oneShape.Reflection.Type.ToString() + "|";
                        }
                        else if (formatPicKey == WordFormatPictureEnum.PicVisible)
                        {
                            ksAnswerObj.KsAnswerTxt += oneShape.Name + "_" + oneShape.Visible.ToString() + "|";
                        }
                    }
                }

                //WordFormatPictureEnum.ParaStyle
                int picNum2 = 1;
                // picNum2 counts every inline shape, pictures or not. So ParaStyle numbers can
                // differ from the picture-only numbering used by the InlineShapes path above.
                foreach (Microsoft.Office.Interop.Word.InlineShape oneShape in doc.InlineShapes)
                {
                    if (formatPicKey == WordFormatPictureEnum.ParaStyle)
                    {
                        // Writes the localised style name of the paragraph holding the inline
                        // shape, e.g. '2_Normal|'.
                        ksAnswerObj.KsAnswerTxt += (picNum2 + "_" + oneShape.Range.ParagraphStyle.NameLocal + "|");
                    }
                    picNum2++;
                }

                if (ksAnswerObj.KsAnswerTxt != null)
                {
                    // Only WrapFormat, ReflectionType, PicVisible and ParaStyle append anything in
                    // this branch. Any other key that reaches it returns KsAnswerTxt unchanged
                    // apart from this trim.
                    ksAnswerObj.KsAnswerTxt = ksAnswerObj.KsAnswerTxt.Trim(new char[] { '|' });
                }

                return ksAnswerObj;
            }
        }
    }
}
