/*
 * Reads text and text-formatting values from PowerPoint shapes through COM interop.
 * GetShapeTextProp is the entry point: it walks group shapes depth-first and hands each plain
 * shape to GetSimpleShapeTextProp. That method looks for findText case-insensitively, first in the
 * shape's text frame and then in its table cells, and returns the requested property of the first
 * match as a string. The PptSlideFindEnum value picks the property: the Part values, plus
 * SlideParaAlignment and SlideParaIndentLevel, read only the matched text located with
 * TextRange.Find, while the others read the whole text range or frame. An empty string means
 * nothing matched or the enum value is not handled.
 */
using System;

using System.Linq;
using System.Text;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.Log;
using QuestPropKey = TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;


namespace TALVEVEX.DorsaLin.MsOffice
{
    /// <summary>
    /// An Obsolete attribute with no message makes the compiler warn wherever this class is used.
    /// </summary>
    [Obsolete]
    public   class MsOfficePptFind
    {
        /// <summary>
        /// 获取形状内的文本内容
        /// </summary>
        /// <param name="shape"></param>
        /// <returns></returns>
        public static void GetShapeText(Shape shape)
        {
            // Gathers text line by line: the shape's own text, if it has any, followed by every
            // non-empty table cell in row order. Each piece ends with the newline that AppendLine
            // adds.
            StringBuilder sbShapeTxt = new StringBuilder();
            #region  "文本框类型"
            // HasTextFrame is tested before TextFrame is read, and HasText before TextRange, so a
            // shape without a frame or with an empty frame adds nothing.
            if (shape.HasTextFrame == MsoTriState.msoTrue)
            {
                if (shape.TextFrame.HasText == MsoTriState.msoTrue)
                {
                    sbShapeTxt.AppendLine(shape.TextFrame.TextRange.Text.ToString());
                }
            }
            #endregion
            #region "表格类型"
            // This check is independent of the text-frame check above, not an else, so a shape
            // that passes both contributes both frame text and cell text.
            if (shape.HasTable == MsoTriState.msoTrue)
            {
                int colcount = shape.Table.Columns.Count;
                int rowcount = shape.Table.Rows.Count;
                // Cell indices start at 1 and both bounds are inclusive. For example, a 2×3 table
                // visits (1,1), (1,2), (1,3), (2,1), (2,2), (2,3).
                for (int i = 1; i <= rowcount; i++)
                {
                    for (int j = 1; j <= colcount; j++)
                    {
                        if (shape.Table.Cell(i, j).Shape.HasTextFrame == MsoTriState.msoTrue)
                        {
                            if (shape.Table.Cell(i, j).Shape.TextFrame.HasText == MsoTriState.msoTrue)
                            {
                                string cellText = (string)shape.Table.Cell(i, j).Shape.TextFrame.TextRange.Text;
                                sbShapeTxt.AppendLine(cellText);
                            } 
                        }

                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// A group shape is searched member by member, recursing into nested groups. The first
        /// non-empty value wins, and later members are not read. A non-group shape returns whatever
        /// GetSimpleShapeTextProp gives, including an empty string.
        /// </summary>
        public static string GetShapeTextProp(Shape shape, string findText, QuestPropKey.PptSlideFindEnum pptEnu)
        {
            if (shape.Type == MsoShapeType.msoGroup)
            {
                foreach (Microsoft.Office.Interop.PowerPoint.Shape shapeOfGroup in shape.GroupItems)
                {
                    string propValue = GetShapeTextProp(shapeOfGroup, findText, pptEnu);
                    // An empty result, whether from no match or from an unhandled enum value,
                    // moves the search on to the next member of the group.
                    if (!string.IsNullOrEmpty(propValue))
                    {
                        return propValue;
                    }
                }
            }
            else
            {
                return GetSimpleShapeTextProp(shape, findText, pptEnu);
            }
            // Reached only for a group in which no member produced a value, including a group with
            // no members.
            return string.Empty;
        }
        /// <summary>
        /// Matching lowercases both sides and uses Contains, so "Title" finds "my TITLE text".
        /// findText must not be null, because calling ToLower on it would throw. An empty findText
        /// is contained in every string, so it matches the first frame that has text.
        /// </summary>
        private static string GetSimpleShapeTextProp(Shape shape, string findText, QuestPropKey.PptSlideFindEnum pptEnu)
        {

            #region  "文本框类型"
            if (shape.HasTextFrame == MsoTriState.msoTrue)
            {
                if (shape.TextFrame.HasText == MsoTriState.msoTrue)
                {
                    // A frame that contains the text, but with an enum value not listed below,
                    // falls through to the table check instead of returning.
                    if (shape.TextFrame.TextRange.Text.ToLower().Contains(findText.ToLower()))
                    {
                        if (pptEnu == QuestPropKey.PptSlideFindEnum.SlideFontSize)
                        {
                            // Reads the size of the entire text range, not only the matched words.
                            return shape.TextFrame.TextRange.Font.Size.ToString();
                        }
                        else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlidePartFontSize)
                        {
                            // With After set to 0, Find starts at the beginning of the range. With
                            // MatchCase and WholeWords set to msoFalse, it returns the first
                            // case-insensitive occurrence, even inside a longer word, and only
                            // that range's font is read.
                            return shape.TextFrame.TextRange.Find(findText, 0, MsoTriState.msoFalse, MsoTriState.msoFalse).Font.Size.ToString();
                        }
                        else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlideFontName)
                        {
                            return shape.TextFrame.TextRange.Font.Name;
                        }
                        else if (pptEnu == QuestPropKey.PptSlideFindEnum.Spacing)
                        {
                            // Character spacing is read through TextFrame2 rather than TextFrame.
                            return shape.TextFrame2.TextRange.Font.Spacing.ToString();
                        }
                        else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlideFontName_FarEast)
                        {
                            return shape.TextFrame.TextRange.Font.NameFarEast;
                        }
                        else if (pptEnu == QuestPropKey.PptSlideFindEnum.FontOrientation)
                        {
                            // Orientation is an enum value, and ToString gives its member name
                            // rather than its number.
                            return shape.TextFrame.Orientation.ToString();
                        }
                        else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlidePartFontName)
                        {

                            return shape.TextFrame.TextRange.Find(findText, 0, MsoTriState.msoFalse, MsoTriState.msoFalse).Font.Name;
                        }
                        else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlidePartFontName_FarEast)
                        {
                            return shape.TextFrame.TextRange.Find(findText, 0, MsoTriState.msoFalse, MsoTriState.msoFalse).Font.NameFarEast;
                        }
                        else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlidePartFontUnderline)
                        {
                            // Only msoTrue counts. msoFalse or a mixed state on the found range
                            // gives "false", and the same applies to Shadow and Bold below.
                            return shape.TextFrame.TextRange.Find(findText, 0, MsoTriState.msoFalse, MsoTriState.msoFalse).Font.Underline == MsoTriState.msoTrue ? "true" : "false";
                        }
                        else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlidePartFontShadow)
                        {
                            return shape.TextFrame.TextRange.Find(findText, 0, MsoTriState.msoFalse, MsoTriState.msoFalse).Font.Shadow == MsoTriState.msoTrue ? "true" : "false";
                        }
                        else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlidePartFontBold)
                        {
                            return shape.TextFrame.TextRange.Find(findText, 0, MsoTriState.msoFalse, MsoTriState.msoFalse).Font.Bold.Equals(MsoTriState.msoTrue) ? "true" : "false";
                        }
                        else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlideFontColor)
                        {
                            // RGB is the packed integer red + green×256 + blue×65536, written in
                            // decimal. For example, pure blue gives 16711680.
                            return shape.TextFrame.TextRange.Font.Color.RGB.ToString();
                        }
                        else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlidePartFontColor)
                        {
                            return shape.TextFrame.TextRange.Find(findText, 0, MsoTriState.msoFalse, MsoTriState.msoFalse).Font.Color.RGB.ToString();
                        }
                        else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlideParaAlignment)
                        {
                            // findText is lowercased here. This does not change what Find matches,
                            // because MatchCase is off.
                            return shape.TextFrame.TextRange.Find(findText.ToLower(), 0, MsoTriState.msoFalse, MsoTriState.msoFalse).ParagraphFormat.Alignment.ToString();
                        }
                        else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlideFontBold)
                        {
                            return shape.TextFrame.TextRange.Font.Bold.Equals(MsoTriState.msoTrue) ? "true" : "false";
                        }
                        else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlideParaIndentLevel)
                        {
                            // Passing -1 for both arguments takes the paragraphs of the found
                            // range and reports their IndentLevel.
                            return shape.TextFrame.TextRange.Find(findText.ToLower(), 0, MsoTriState.msoFalse, MsoTriState.msoFalse).Paragraphs(-1, -1).IndentLevel.ToString();
                        }
                    }
                }
            }
            #endregion
            #region "表格类型"
            // Reached when the frame gave no match or an unhandled enum value. Cells are searched
            // row by row, and the first cell that contains the text and has a handled enum value
            // decides the result.
            if (shape.HasTable == MsoTriState.msoTrue)
            {
                int colcount = shape.Table.Columns.Count;
                int rowcount = shape.Table.Rows.Count;
                for (int i = 1; i <= rowcount; i++)
                {
                    for (int j = 1; j <= colcount; j++)
                    {
                        // Unlike the frame branch, HasText is not tested here. An empty cell
                        // simply fails the Contains check when findText is non-empty.
                        if (shape.Table.Cell(i, j).Shape.HasTextFrame == MsoTriState.msoTrue)
                        {
                            string strTemp = (string)shape.Table.Cell(i, j).Shape.TextFrame.TextRange.Text;
                            if (strTemp.ToLower().Contains(findText.ToLower()))
                            {
                                // The same property choices as the text-frame branch, read from
                                // the cell's own shape instead of the outer shape.
                                if (pptEnu == QuestPropKey.PptSlideFindEnum.SlideFontSize)
                                {
                                    return shape.Table.Cell(i, j).Shape.TextFrame.TextRange.Font.Size.ToString();
                                }
                                else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlidePartFontSize)
                                {
                                    return shape.Table.Cell(i, j).Shape.TextFrame.TextRange.Find(findText, 0, MsoTriState.msoFalse, MsoTriState.msoFalse).Font.Size.ToString();
                                }
                                else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlideFontName)
                                {
                                    return shape.Table.Cell(i, j).Shape.TextFrame.TextRange.Font.Name;
                                }
                                else if (pptEnu == QuestPropKey.PptSlideFindEnum.Spacing)
                                {
                                    return shape.Table.Cell(i, j).Shape.TextFrame2.TextRange.Font.Spacing.ToString();
                                }
                                else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlideFontName_FarEast)
                                {
                                    return shape.Table.Cell(i, j).Shape.TextFrame.TextRange.Font.NameFarEast;
                                }
                                else if (pptEnu == QuestPropKey.PptSlideFindEnum.FontOrientation)
                                {
                                    return shape.Table.Cell(i, j).Shape.TextFrame.Orientation.ToString();
                                }
                                else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlidePartFontName)
                                {
                                    return shape.Table.Cell(i, j).Shape.TextFrame.TextRange.Find(findText, 0, MsoTriState.msoFalse, MsoTriState.msoFalse).Font.Name;
                                }
                                else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlidePartFontName_FarEast)
                                {
                                    return shape.Table.Cell(i, j).Shape.TextFrame.TextRange.Find(findText, 0, MsoTriState.msoFalse, MsoTriState.msoFalse).Font.NameFarEast;
                                }
                                else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlidePartFontUnderline)
                                {
                                    return shape.Table.Cell(i, j).Shape.TextFrame.TextRange.Find(findText, 0, MsoTriState.msoFalse, MsoTriState.msoFalse).Font.Underline == MsoTriState.msoTrue ? "true" : "false";
                                }
                                else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlidePartFontShadow)
                                {
                                    return shape.Table.Cell(i, j).Shape.TextFrame.TextRange.Find(findText, 0, MsoTriState.msoFalse, MsoTriState.msoFalse).Font.Shadow == MsoTriState.msoTrue ? "true" : "false";
                                }
                                else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlidePartFontBold)
                                {
                                    return shape.Table.Cell(i, j).Shape.TextFrame.TextRange.Find(findText, 0, MsoTriState.msoFalse, MsoTriState.msoFalse).Font.Bold.Equals(MsoTriState.msoTrue) ? "true" : "false";
                                }
                                else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlideFontColor)
                                {
                                    return shape.Table.Cell(i, j).Shape.TextFrame.TextRange.Font.Color.RGB.ToString();
                                }
                                else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlidePartFontColor)
                                {
                                    return shape.Table.Cell(i, j).Shape.TextFrame.TextRange.Find(findText, 0, MsoTriState.msoFalse, MsoTriState.msoFalse).Font.Color.RGB.ToString();
                                }
                                else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlideParaAlignment)
                                {
                                    return shape.Table.Cell(i, j).Shape.TextFrame.TextRange.Find(findText.ToLower(), 0, MsoTriState.msoFalse, MsoTriState.msoFalse).ParagraphFormat.Alignment.ToString();
                                }
                                else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlideFontBold)
                                {
                                    return shape.Table.Cell(i, j).Shape.TextFrame.TextRange.Font.Bold.Equals(MsoTriState.msoTrue) ? "true" : "false";
                                }
                                else if (pptEnu == QuestPropKey.PptSlideFindEnum.SlideParaIndentLevel)
                                {
                                    return shape.Table.Cell(i, j).Shape.TextFrame.TextRange.Find(findText.ToLower(), 0, MsoTriState.msoFalse, MsoTriState.msoFalse).Paragraphs(-1, -1).IndentLevel.ToString();
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            // An empty string signals that neither the frame nor any cell matched, or that the
            // enum value is not handled.
            return string.Empty;
        }


    }
}
