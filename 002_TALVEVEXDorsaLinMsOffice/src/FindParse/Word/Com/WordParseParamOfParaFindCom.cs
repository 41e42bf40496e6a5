/*
 * Reads formatting, layout, field, note, index, style and revision facts from a Word document
 * opened through COM interop and returns them as text answers in a KsAnswerOfString. GetKsAnswer
 * parses the property key into a WordParaFindEnum, checks the paragraph parameter, then
 * dispatches. Most per-text keys go through WordParaFind, which finds the Count-th occurrence of
 * the search text and reads one property of that range. Style, field, note, index and comment keys
 * are handled inline or through GetStyle, GetStyleProperties, IsOnePage and the custom-attribute
 * helpers. GetKsAnswer and most helpers read the inherited Para, Find, Count, Define1 and Define2
 * members instead of taking arguments, so these must be set before GetKsAnswer runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using SYNETOR.QB.FileOperationItem.Mark.MsOffice.MsOfficeCommon;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using Microsoft.Office.Core;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using TALVEVEX.DorsaLin.Log;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    using Com = Microsoft.Office.Interop.Word;

    /// <summary>
    /// Word implementation of the paragraph-find reader. The dispatch below works only on a
    /// Com._Document and uses the base class's parameter members as its inputs.
    /// </summary>
    public class WordParseParamOfParaFindCom : AbstractWordParseParamOfParaFind
    {
        TALVEVEX.DorsaLin.Log.ILogger log = TALVEVEX.DorsaLin.Log.LoggerClient.GetLogger("WordParseParamOfParaFindCom");

        /// <summary>
        /// Entry point. obj must be a Com._Document; scoringResourcePath is not read here. On
        /// success the extracted value goes into KsAnswerTxt. Failures are mostly reported through
        /// ErrInfo, though a few branches put a message into KsAnswerTxt or KsAnswerDescription
        /// instead. Exceptions from COM calls outside the try blocks below are not caught here and
        /// reach the caller.
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            // The as-cast yields null for any other object type, so the check below turns a wrong
            // argument into IllegalMarkParamException rather than a later NullReferenceException.
            Com._Document doc = obj as Com._Document;
            if (doc == null)
            {
                // The exception carries the class name and a message stating that the argument is
                // not the required document type.
                throw new IllegalMarkParamException("WordParseParamOfParaFindCom", "不是要求的MSWord._Document类型");
            }

            WordParaFindEnum wordParaFind = WordParaFindEnum.NotSupport;
            // Enum.Parse is called with ignoreCase true, so a key such as 'bold' maps to Bold. Any
            // key that is not an enum name, or a null key, throws, and the catch maps it to
            // NotSupport.
            try
            {
                wordParaFind = (WordParaFindEnum)Enum.Parse(typeof(WordParaFindEnum), OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                wordParaFind = WordParaFindEnum.NotSupport;
            }

            // Every branch below writes into this one answer object, except IsOnePage, which
            // replaces it.
            KsAnswerOfString retval = new KsAnswerOfString();

            // Memo is filled before any early return, so even error answers carry the key's
            // description text.
            retval.Memo = wordParaFind.GetEnumDescription();

            if (wordParaFind == WordParaFindEnum.NotSupport)
            {
                retval.ErrInfo = "不支持的属性类型！";
                return retval;
            }

            // The paragraph count is read once and used for two guards. An empty document is
            // refused outright, and a positive Para beyond the last paragraph is refused. A Para
            // of zero or less passes and means the whole document in WordParaFind.
            int endParaCount = doc.Paragraphs.Count;

            //如果段落为空，则直接提示
            if (endParaCount == 0)
            {
                // No key is answered for a document without paragraphs, including keys that do not
                // depend on paragraphs, such as comment or footnote counts.
                retval.ErrInfo = "段落数为0！";
                return retval;
            }

            //如果指定的段落参数超过段落总数，提示
            if (Para > 0 && Para > endParaCount)
            {
                // Example: Para 5 against a 3-paragraph document stops here with this message.
                // Para 0 or -1 passes because the first half of the condition is false.
                retval.ErrInfo = "考生文档段落数量小于指定段落参数！";
                return retval;
            }

            // Every key in this list is answered by WordParaFind, which finds the Count-th
            // occurrence of Find inside paragraph Para, or inside the whole document when Para is
            // below 1, and reads a single property of that range.
            if (wordParaFind == WordParaFindEnum.Font ||

                   wordParaFind == WordParaFindEnum.Font_Xw ||
                   wordParaFind == WordParaFindEnum.FontColor ||
                   wordParaFind == WordParaFindEnum.Points ||
                   wordParaFind == WordParaFindEnum.ColorIndex ||
                   wordParaFind == WordParaFindEnum.Bold ||
                   wordParaFind == WordParaFindEnum.Italic ||

                   wordParaFind == WordParaFindEnum.Underline ||
                   wordParaFind == WordParaFindEnum.UnderlineColor ||
                   wordParaFind == WordParaFindEnum.ColorIndex ||
                   wordParaFind == WordParaFindEnum.IsExists ||
                   wordParaFind == WordParaFindEnum.FindBeforeAfterCharacter ||
                   wordParaFind == WordParaFindEnum.HorizontalPositionRelativeToPage ||
                   wordParaFind == WordParaFindEnum.LineUnitBefore ||
                   wordParaFind == WordParaFindEnum.LineUnitAfter ||
                   wordParaFind == WordParaFindEnum.LineSpacingRule_1 ||
                   wordParaFind == WordParaFindEnum.LineSpacingRule ||
                   wordParaFind == WordParaFindEnum.Alignment ||
                   wordParaFind == WordParaFindEnum.KeepWithNext ||
                   wordParaFind == WordParaFindEnum.KeepTogether ||
                   wordParaFind == WordParaFindEnum.HalfWidthPunctuationOnTopOfLine ||
                   wordParaFind == WordParaFindEnum.AddSpaceBetweenFarEastAndAlpha ||
                   wordParaFind == WordParaFindEnum.AddSpaceBetweenFarEastAndDigit ||
                   wordParaFind == WordParaFindEnum.SpaceBefore ||
                   wordParaFind == WordParaFindEnum.SpaceAfter ||
                   wordParaFind == WordParaFindEnum.CharacterFirstIndent ||
                   wordParaFind == WordParaFindEnum.LineSpacingRule_2 ||
                   wordParaFind == WordParaFindEnum.FootnoteNumberStyle ||

                   wordParaFind == WordParaFindEnum.SectionNumber ||
                   wordParaFind == WordParaFindEnum.AdjustedPageNumber ||
                   wordParaFind == WordParaFindEnum.IsTextExistOfPage ||
                   wordParaFind == WordParaFindEnum.FontColorFromScheme ||
                   wordParaFind == WordParaFindEnum.FontRBGColorFromScheme ||
                   wordParaFind == WordParaFindEnum.TwoLinesInOne ||
                   wordParaFind == WordParaFindEnum.IsBorderBottomVisible ||
                   wordParaFind == WordParaFindEnum.CharacterLeftIndent ||
                   wordParaFind == WordParaFindEnum.CharacterRealLeftIndent ||
                   wordParaFind == WordParaFindEnum.CharacterRightIndent ||

                   wordParaFind == WordParaFindEnum.ParaStyle ||
                   wordParaFind == WordParaFindEnum.SpaceBeforeAuto ||
                   wordParaFind == WordParaFindEnum.SpaceAfterAuto ||
                   wordParaFind == WordParaFindEnum.ParaNumberStyle ||
                   wordParaFind == WordParaFindEnum.ParaNumberText ||
                   wordParaFind == WordParaFindEnum.ParaNumberFontSize ||
                   wordParaFind == WordParaFindEnum.ParaNumberToInt ||
                   wordParaFind == WordParaFindEnum.ParaNumber_TrailingCharacter ||
                   wordParaFind == WordParaFindEnum.ParaNumber_ListLevels ||

                   wordParaFind == WordParaFindEnum.FormulaSuperscript ||
                   wordParaFind == WordParaFindEnum.FormulaSubscript ||

                   wordParaFind == WordParaFindEnum.FindColumns ||
                   wordParaFind == WordParaFindEnum.FindColumnsEvenlySpaced ||
                   wordParaFind == WordParaFindEnum.OutlineLevel ||

                   wordParaFind == WordParaFindEnum.PageBreakBefore ||
                   wordParaFind == WordParaFindEnum.WidowControl ||


                   wordParaFind == WordParaFindEnum.PageNumber ||
                   wordParaFind == WordParaFindEnum.IsTextAndCanvasAtTheSamePage ||

                   wordParaFind == WordParaFindEnum.BorderOutsideColor ||
                   wordParaFind == WordParaFindEnum.BorderLineWidth ||
                   wordParaFind == WordParaFindEnum.BorderLineStyle ||
                   wordParaFind == WordParaFindEnum.BorderShadowFlag ||

                   wordParaFind == WordParaFindEnum.FindColumnsSpacing ||
                   wordParaFind == WordParaFindEnum.FontScaling ||
                   wordParaFind == WordParaFindEnum.FindColumnWidth ||
                   wordParaFind == WordParaFindEnum.FindColumnWidthOrder ||
                   wordParaFind == WordParaFindEnum.FontSpacing ||
                   wordParaFind == WordParaFindEnum.CharAccent ||
                   wordParaFind == WordParaFindEnum.Shading_Color ||
                   wordParaFind == WordParaFindEnum.Shading_ColorIndex ||
                   wordParaFind == WordParaFindEnum.HighlightColor ||
                   wordParaFind == WordParaFindEnum.Shading_Texture ||
                   wordParaFind == WordParaFindEnum.ShadingForegroundPattern_Color ||
                   wordParaFind == WordParaFindEnum.ShadingForegroundPattern_ColorIndex ||
                   wordParaFind == WordParaFindEnum.ColLine ||
                   wordParaFind == WordParaFindEnum.TextShadowStyle ||
                   wordParaFind == WordParaFindEnum.TextShadowType ||
                   wordParaFind == WordParaFindEnum.TextShadowInfo ||
                   wordParaFind == WordParaFindEnum.FillTextEffect ||
                   wordParaFind == WordParaFindEnum.AllTextEffect ||
                   wordParaFind == WordParaFindEnum.TextGlowStyle ||
                   wordParaFind == WordParaFindEnum.PaperOrientation ||
                   wordParaFind == WordParaFindEnum.TextShadowForeColor ||
                   wordParaFind == WordParaFindEnum.FontPosition ||
                   wordParaFind == WordParaFindEnum.ParaStyleDescription ||
                   wordParaFind == WordParaFindEnum.FitTextWidth ||
                   wordParaFind == WordParaFindEnum.FitTextWidth_Character ||
                   wordParaFind == WordParaFindEnum.VerticalPositionRelativeToPage ||
                   wordParaFind == WordParaFindEnum.TabStop_AllDescription ||
                   wordParaFind == WordParaFindEnum.CustomTab ||
                   wordParaFind == WordParaFindEnum.CustomTabIsSame ||
                   wordParaFind == WordParaFindEnum.FindHyperlinkAddress ||
                   wordParaFind == WordParaFindEnum.TextShadowOffset ||
                   wordParaFind == WordParaFindEnum.Orientation ||
                   wordParaFind == WordParaFindEnum.FindCustomAttr ||
                   wordParaFind == WordParaFindEnum.FindParaContent ||
                   wordParaFind == WordParaFindEnum.FindBreaksColumns)
            {
                String ErrorMsg = String.Empty;
                // WordParaFind reports failure through its out message, so a non-empty message
                // takes priority over the returned text. For IsExists, PageNumber, SectionNumber
                // and HorizontalPositionRelativeToPage, a missing match is not an error but a
                // plain 'false' or '0' value, which ends up here as the answer.
                String StrRetVal = this.WordParaFind(doc, Para, Find, wordParaFind, out ErrorMsg);

                if (!string.IsNullOrEmpty(ErrorMsg))
                {
                    retval.ErrInfo = ErrorMsg;
                }
                else
                {
                    // The value is stored exactly as WordParaFind formatted it, for example an
                    // enum name, a number, or 'true'/'false'.
                    retval.KsAnswerTxt = StrRetVal;
                }
            }
            else if (wordParaFind == WordParaFindEnum.IsTwoTextInOnePage)
            {
                String StrError1 = String.Empty;
                String StrError2 = String.Empty;

                // Both lookups run before either error is checked, so when both fail, Define1's
                // error is the one reported. Each text is located as its Count-th occurrence
                // within Para, using the same Count for both.
                String strPage1 = this.WordParaFind(doc, Para, this.Define1,
                    WordParaFindEnum.PageNumber, out StrError1);

                String strPage2 = this.WordParaFind(doc, Para, this.Define2,
                    WordParaFindEnum.PageNumber, out StrError2);

                // Whitespace-only messages count as no error here, while the general branch above
                // treats any non-empty message as an error.
                if (!String.IsNullOrWhiteSpace(StrError1))
                {
                    retval.ErrInfo = StrError1;
                    return retval;
                }
                if (!String.IsNullOrWhiteSpace(StrError2))
                {
                    retval.ErrInfo = StrError2;
                    return retval;
                }

                // WordParaFind signals a missing match with '0' for PageNumber. That case becomes
                // a not-found message naming the text and Count, instead of a false comparison.
                if (strPage1 == "0")//如果指定内容不存在
                {
                    retval.ErrInfo = String.Format("‘{0}’不存在第{1}处", this.Define1, this.Count);
                    return retval;
                }
                if (strPage2 == "0")
                {
                    retval.ErrInfo = String.Format("‘{0}’不存在第{1}处", this.Define2, this.Count);
                    return retval;
                }

                // The two page strings are compared as WordParaFind returned them. Example: pages
                // '3' and '3' give 'true'; pages '3' and '4' give 'false'.
                retval.KsAnswerTxt = strPage1 == strPage2 ? "true" : "false";
            }
            else if (wordParaFind == WordParaFindEnum.IsTwoTextInOneSection)
            {
                String StrError1 = String.Empty;
                String StrError2 = String.Empty;

                // Same pattern as the page check, but with section numbers. Two texts on different
                // pages of one section still give 'true'.
                String strSection1 = this.WordParaFind(doc, Para, this.Define1,
                    WordParaFindEnum.SectionNumber, out StrError1);

                String strSection2 = this.WordParaFind(doc, Para, this.Define2,
                    WordParaFindEnum.SectionNumber, out StrError2);

                if (!String.IsNullOrWhiteSpace(StrError1))
                {
                    retval.ErrInfo = StrError1;
                    return retval;
                }
                if (!String.IsNullOrWhiteSpace(StrError2))
                {
                    retval.ErrInfo = StrError2;
                    return retval;
                }

                // A '0' section number is WordParaFind's not-found value for SectionNumber. It
                // produces the same not-found message as the page check.
                if (strSection1 == "0")//如果指定内容不存在
                {
                    retval.ErrInfo = String.Format("‘{0}’不存在第{1}处", this.Define1, this.Count);
                    return retval;
                }
                if (strSection2 == "0")
                {
                    retval.ErrInfo = String.Format("‘{0}’不存在第{1}处", this.Define2, this.Count);
                    return retval;
                }

                // Example: both texts in section 2 give 'true'; sections 1 and 2 give 'false'.
                retval.KsAnswerTxt = strSection1 == strSection2 ? "true" : "false";
            }
            else if (wordParaFind == WordParaFindEnum.IsTwoTextSameHorizontalPosition)
            {
                String StrError1 = String.Empty;
                String StrError2 = String.Empty;

                // Horizontal positions come from the page-relative Information value of each
                // match's range, so the two texts match only when those values are textually
                // identical.
                String Position1 = this.WordParaFind(doc, Para, this.Define1,
                    WordParaFindEnum.HorizontalPositionRelativeToPage, out StrError1);

                String Position2 = this.WordParaFind(doc, Para, this.Define2,
                    WordParaFindEnum.HorizontalPositionRelativeToPage, out StrError2);

                if (!String.IsNullOrWhiteSpace(StrError1))
                {
                    retval.ErrInfo = StrError1;
                    return retval;
                }
                if (!String.IsNullOrWhiteSpace(StrError2))
                {
                    retval.ErrInfo = StrError2;
                    return retval;
                }

                // A '0' position is treated as not found. This includes a match whose position
                // value is itself 0.
                if (Position1 == "0")//如果指定内容不存在
                {
                    retval.ErrInfo = String.Format("‘{0}’不存在第{1}处", this.Define1, this.Count);
                    return retval;
                }
                if (Position2 == "0")
                {
                    retval.ErrInfo = String.Format("‘{0}’不存在第{1}处", this.Define2, this.Count);
                    return retval;
                }

                retval.KsAnswerTxt = Position1 == Position2 ? "true" : "false";
            }
            //ParaContent
            else if (wordParaFind == WordParaFindEnum.RangeParaContent)
            {
                //DEFINE1参数指定查找段落范围（起始-结束）
                //DEFINE2参数指定查找字符串，以|分隔

                int indexSplity = Define1.IndexOf("-");
                // Define1 holds a paragraph range such as '2-5'. The number before the first dash
                // is the first paragraph j and the number after it is the last paragraph k, both
                // 1-based indexes into doc.Paragraphs.
                int j = Convert.ToInt32(Define1.Substring(0, indexSplity));
                int k = Convert.ToInt32(Define1.Substring(indexSplity + 1));
                int pcount = doc.Paragraphs.Count;

                // A start beyond the last paragraph returns an empty answer with an explanatory
                // description and no ErrInfo. An end beyond the last paragraph is clamped.
                // Example: with 4 paragraphs, Define1 '3-9' scans paragraphs 3 to 4.
                if (pcount < j)
                {
                    retval.KsAnswerTxt = "";
                    retval.KsAnswerDescription = string.Format("文档共{0}段，第{1}-{2}不存在", pcount, j, k);
                    return retval;
                }
                else if (k > pcount)
                {
                    k = pcount;
                }

                string strRetVal = "";
                // Define2 lists the keywords separated by '|', with empty entries dropped. Each
                // keyword found is removed from this list, so it can be recorded at most once.
                List<string> lstKeyWord = Define2.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                for (int index = j; index <= k; index++)
                {
                    // Spaces, carriage returns and line feeds are removed before matching, so a
                    // keyword written without spaces still matches spaced text.
                    string strParagraph = doc.Paragraphs[index].Range.Text.Replace(" ", "").Replace("\r", "").Replace("\n", "");
                    if (doc.Paragraphs[index].Range.ShapeRange.Count > 0)
                    {
                        // When the paragraph contains floating shapes, the shape range type's enum
                        // name is appended to the text, so a keyword can also match a shape type
                        // name.
                        strParagraph += doc.Paragraphs[index].Range.ShapeRange.Type.ToString();
                    }

                    // Keywords are tried from last to first, and the break takes at most one
                    // keyword per paragraph. Example: keywords A|B|C and a first paragraph
                    // containing A and C record C; A can then be recorded only from a later
                    // paragraph.
                    for (int indexKey = lstKeyWord.Count - 1; indexKey >= 0; indexKey--)
                    {
                        // The comparison is case-insensitive because both sides are upper-cased.
                        if (strParagraph.ToUpper().Contains(lstKeyWord[indexKey].ToUpper()))
                        {
                            strRetVal += string.Format("{0}|", lstKeyWord[indexKey]);
                            lstKeyWord.RemoveAt(indexKey);
                            break;
                        }
                    }

                    // Scanning stops early once every keyword has been recorded.
                    if (lstKeyWord.Count == 0)
                    {
                        break;
                    }
                }

                // The answer lists found keywords in the order they were found, joined by '|'.
                // Keywords never found are simply absent, for example 'C|A' when B was never seen.
                retval.KsAnswerTxt = strRetVal.Trim(new char[] { '|' });
                // The description echoes the clamped range and the raw Define2 list.
                retval.KsAnswerDescription = string.Format("在{0}-{1}段顺序查找指定内容‘{2}’", j, k, this.Define2);
                return retval;
            }
            else if (wordParaFind == WordParaFindEnum.IsOnePage)
            {
                // IsOnePage returns a new answer object, so the Memo set earlier is not carried
                // into this result.
                retval = IsOnePage(doc, Define1, Define2);
            }
            else if (wordParaFind == WordParaFindEnum.StyleFont ||
                     wordParaFind == WordParaFindEnum.StyleFontWest ||
                     wordParaFind == WordParaFindEnum.StyleBold ||
                     wordParaFind == WordParaFindEnum.StylePoints ||
                     wordParaFind == WordParaFindEnum.StyleAlignment ||
                     wordParaFind == WordParaFindEnum.StyleCharacterFirstIndent ||
                     wordParaFind == WordParaFindEnum.StyleFontColor ||
                     wordParaFind == WordParaFindEnum.StyleLineUnitBefore ||
                     wordParaFind == WordParaFindEnum.StyleLineUnitAfter ||
                     wordParaFind == WordParaFindEnum.StyleSpaceBefore ||
                     wordParaFind == WordParaFindEnum.StyleSpaceAfter ||
                     wordParaFind == WordParaFindEnum.StyleKeepWithNext ||
                     wordParaFind == WordParaFindEnum.StyleOutlineLevel ||
                     wordParaFind == WordParaFindEnum.StyleBorderSideColor ||
                     wordParaFind == WordParaFindEnum.StyleShadingBackColor ||
                     wordParaFind == WordParaFindEnum.StyleSideLineWidth ||
                     wordParaFind == WordParaFindEnum.StyleSideLineStyle ||
                     wordParaFind == WordParaFindEnum.StyleParaNumberStyle ||
                     wordParaFind == WordParaFindEnum.StyleParaDescription)
            {
                // For the style keys, Find names a style rather than text to search. When no style
                // matches, KsAnswerTxt stays empty and no ErrInfo is set, unlike the
                // StyleLineSpace group further down.
                retval.KsAnswerTxt = "";
                Com.Style style = GetStyle(doc);

                if (style != null)
                {
                    if (wordParaFind == WordParaFindEnum.StyleFont)
                    {
                        // StyleFont reads the East Asian font name, while StyleFontWest below
                        // reads the Latin name.
                        retval.KsAnswerTxt = style.Font.NameFarEast;
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleFontWest)
                    {
                        retval.KsAnswerTxt = style.Font.Name;
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleBold)
                    {
                        // Word reports a true font flag as -1, so only -1 counts as bold. 0 and
                        // any other value, including a mixed state, give 'false'.
                        retval.KsAnswerTxt = style.Font.Bold == -1 ? "true" : "false";
                    }
                    else if (wordParaFind == WordParaFindEnum.StylePoints)
                    {
                        // The size is the style's point size as a float string, for example
                        // '10.5'.
                        retval.KsAnswerTxt = style.Font.Size.ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleAlignment)
                    {
                        // Alignment and the other enum-valued answers are the enum member names,
                        // for example 'wdAlignParagraphCenter'.
                        retval.KsAnswerTxt = style.ParagraphFormat.Alignment.ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleCharacterFirstIndent)
                    {
                        // The first-line indent is in character units, not points.
                        retval.KsAnswerTxt = style.ParagraphFormat.CharacterUnitFirstLineIndent.ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleFontColor)
                    {
                        // The colour is the RGB value of TextColor as a decimal integer string.
                        retval.KsAnswerTxt = style.Font.TextColor.RGB.ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleLineUnitBefore)
                    {
                        retval.KsAnswerTxt = style.ParagraphFormat.LineUnitBefore.ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleLineUnitAfter)
                    {
                        retval.KsAnswerTxt = style.ParagraphFormat.LineUnitAfter.ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleSpaceBefore)
                    {
                        // 如果未设置段前间距，默认值为 段前行距/12;
                        float result = style.ParagraphFormat.SpaceBefore;
                        // The raw SpaceBefore in points is the default answer.
                        string strVal = result.ToString();
                        if (IsEqualFloat(result, 0) == true)
                        {
                            // Example: SpaceBefore 0 and LineUnitBefore 6 give '0.5'. A non-zero
                            // SpaceBefore such as 12 is returned unchanged as '12'.
                            strVal = Math.Round(style.ParagraphFormat.LineUnitBefore / 12, 1).ToString();
                        }
                        retval.KsAnswerTxt = strVal.ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleSpaceAfter)
                    {
                        // 如果未设置段后间距，默认值为 段后行距/12;
                        float result = style.ParagraphFormat.SpaceAfter;
                        // The raw SpaceAfter in points is the default answer.
                        string resultAfter = result.ToString();
                        if (IsEqualFloat(result, 0) == true)
                        {
                            // Example: SpaceAfter 0 and LineUnitAfter 12 give '1'. A non-zero
                            // SpaceAfter such as 6 is returned as '6'.
                            resultAfter = Math.Round(style.ParagraphFormat.LineUnitAfter / 12, 1).ToString();
                        }
                        retval.KsAnswerTxt = resultAfter.ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleKeepWithNext)
                    {
                        // Multiplying by -1 turns Word's -1 for true into 1, so the answer is '1'
                        // when the flag is set and '0' when it is clear.
                        retval.KsAnswerTxt = (style.ParagraphFormat.KeepWithNext * -1).ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleOutlineLevel)
                    {
                        // The outline level is the enum member name, for example 'wdOutlineLevel1'
                        // or 'wdOutlineLevelBodyText'.
                        retval.KsAnswerTxt = style.ParagraphFormat.OutlineLevel.ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleBorderSideColor)
                    {
                        // Count chooses the border side through GetBoderType. Values 1 to 8 pick a
                        // side; anything else falls back to the bottom border.
                        Com.WdBorderType wdBorderType = GetBoderType(this.Count);
                        // 根据类型获取指定边框 如 style.Borders[Com.WdBorderType.wdBorderBottom]
                        retval.KsAnswerTxt = style.Borders[wdBorderType].Color.ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleShadingBackColor)
                    {
                        Com.WdBorderType wdBorderType = GetBoderType(this.Count);
                        // The background colour is read from the style's shading as a whole, not
                        // from a particular border side.
                        retval.KsAnswerTxt = style.Shading.BackgroundPatternColor.ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleSideLineWidth)
                    {
                        Com.WdBorderType wdBorderType = GetBoderType(this.Count);
                        // The line width is the enum member name of the chosen side's width.
                        retval.KsAnswerTxt = style.Borders[wdBorderType].LineWidth.ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleSideLineStyle)
                    {
                        Com.WdBorderType wdBorderType = GetBoderType(this.Count);
                        // The line style is the enum member name, for example 'wdLineStyleSingle'.
                        retval.KsAnswerTxt = style.Borders[wdBorderType].LineStyle.ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleParaNumberStyle)
                    {
                        // 获取第一级编号的编号样式
                        retval.KsAnswerTxt = style.ListTemplate.ListLevels[1].NumberStyle.ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleParaDescription)
                    {
                        // Carriage returns and line feeds are stripped, so a multi-line style
                        // description compares as one line.
                        retval.KsAnswerTxt = style.Description.Replace("\r", "").Replace("\n", "");
                    }
                }
            }
            else if (wordParaFind == WordParaFindEnum.StyleProperties)
            {
                // Define1 names the style properties to report. GetStyleProperties returns them as
                // 'label：value' pairs joined by '|', or an empty string when the style named by
                // Find does not exist.
                retval.KsAnswerTxt = GetStyleProperties(doc, Define1);
            }
            else if (wordParaFind == WordParaFindEnum.StyleLineSpace ||
                     wordParaFind == WordParaFindEnum.StyleLineSpacingRule ||
                     wordParaFind == WordParaFindEnum.StyleLeftIndent)
            {
                // Unlike the style group above, a missing style here produces ErrInfo rather than
                // an empty answer.
                Com.Style style = GetStyle(doc);
                if (style != null)
                {
                    if (wordParaFind == WordParaFindEnum.StyleLineSpace)
                    {
                        // LineSpacing is the raw value in points; the rule that gives it meaning
                        // is read by the next key.
                        retval.KsAnswerTxt = style.ParagraphFormat.LineSpacing.ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleLineSpacingRule)
                    {
                        retval.KsAnswerTxt = style.ParagraphFormat.LineSpacingRule.ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.StyleLeftIndent)
                    {
                        retval.KsAnswerTxt = style.ParagraphFormat.LeftIndent.ToString();
                    }
                }
                else
                {
                    // The error text states that no value was found for the requested style
                    // property.
                    retval.ErrInfo = "未找到指定样式的属性值";
                }
            }
            else if (wordParaFind == WordParaFindEnum.IsFieldRefExist)
            {
                //是否存在交叉引用
                retval.KsAnswerTxt = "false";
                // The answer starts as 'false' and becomes 'true' at the first REF field whose
                // result contains Find. The match may be exact, or made after removing every space
                // from both the result and Find.
                foreach (Com.Field item in doc.Fields)
                {
                    //域类型：交叉引用
                    if (item.Type == Com.WdFieldType.wdFieldRef)
                    {
                        // The assignment writes the filtered text back into the field result in
                        // the open document, not only into a local string.
                        item.Result.Text = StringFilter(item.Result.Text);
                        if (item.Result.Text.Contains(Find) ||
                            item.Result.Text.Replace(" ", "").Contains(Find.Replace(" ", "")))
                        {
                            retval.KsAnswerTxt = "true";
                            break;
                        }
                    }
                }
            }
            else if (wordParaFind == WordParaFindEnum.AllFieldRefText)
            {
                foreach (Com.Field item in doc.Fields)
                {
                    if (item.Type == Com.WdFieldType.wdFieldRef)
                    {
                        item.Result.Text = StringFilter(item.Result.Text);
                        // Each REF field result is appended followed by '|', and the trailing
                        // separator is kept. If there are no REF fields, nothing is assigned to
                        // KsAnswerTxt.
                        retval.KsAnswerTxt = retval.KsAnswerTxt + item.Result.Text + "|";
                    }
                }
            }
            else if (wordParaFind == WordParaFindEnum.IsFieldSequenceExist)
            {
                //是否存在题注域

                //标识是否查找内容
                bool bFieldFlag = Define1.Contains("内容");
                // When Define1 contains '内容', the answer is caption content rather than a flag, so
                // it starts empty instead of 'false'.
                string strFieldFind = bFieldFlag ? "" : "false";
                foreach (Com.Field item in doc.Fields)
                {
                    if (item.Type == Com.WdFieldType.wdFieldSequence)
                    {
                        // The SEQ field's result must equal Define2 when Define2 is given, and
                        // otherwise must equal Count as text. Example: Count 2 and an empty
                        // Define2 look for a caption field whose code contains Find and whose
                        // result is '2'.
                        string Num = Count.ToString();
                        if (string.IsNullOrEmpty(Define2) == false)
                        {
                            Num = Define2;
                        }

                        if (item.Code.Text.Contains(Find) && item.Result.Text.Equals(Num))
                        {
                            if (Define1.Contains("内容"))
                            {
                                // Content mode returns the caption paragraph's text with control
                                // characters removed, then '|', then the properties named in
                                // Define1 as read by FindParaRangeCustomAttr. The surrounding '|'
                                // characters are then trimmed.
                                strFieldFind = item.Result.Paragraphs[1].Range.Text.Replace("\r", "").Replace("\a", "").Replace("\n", "").Replace("\v", "") + "|";
                                strFieldFind += FindParaRangeCustomAttr(item.Result.Paragraphs[1].Range, Define1);
                                strFieldFind = strFieldFind.Trim(new char[] { '|' });
                            }
                            else
                            {
                                // Flag mode answers 'true' at the first matching caption field in
                                // the body.
                                strFieldFind = "true";
                            }
                            break;
                        }
                    }
                }

                // The non-short-circuit | evaluates both sides. Text boxes are searched whenever
                // no body field answered 'true', and always in content mode, where a text-box
                // match replaces a body match.
                if (((strFieldFind != "true") | bFieldFlag))
                {
                    //文本框中
                    foreach (Com.Shape item in doc.Shapes)
                    {
                        // Each shape is probed inside try/catch, so a shape whose TextFrame or
                        // TextRange cannot be read is skipped silently.
                        try
                        {
                            if (item.TextFrame != null)
                            {
                                foreach (Com.Field drawItem in item.TextFrame.TextRange.Fields)
                                {
                                    //域类型：题注域
                                    if (drawItem.Type == Com.WdFieldType.wdFieldSequence)
                                    {
                                        // Text-box captions are matched against Count only, never
                                        // against Define2. The break leaves only the inner field
                                        // loop, so a later shape with a matching caption can still
                                        // replace the answer.
                                        if (drawItem.Code.Text.Contains(Find) && drawItem.Result.Text.Equals(Count.ToString()))
                                        {
                                            //内容查找
                                            if (bFieldFlag)
                                            {
                                                // In content mode the answer is the whole text-box
                                                // text, not only the caption paragraph.
                                                strFieldFind = item.TextFrame.TextRange.Text.Replace("\r", "").Replace("\n", "");
                                                if (Define1.Contains("对齐"))
                                                {
                                                    // When Define1 contains '对齐', the caption
                                                    // paragraph's alignment enum name is appended after
                                                    // '|'.
                                                    strFieldFind = strFieldFind + "|" + drawItem.Result.Paragraphs[1].Format.Alignment.ToString();
                                                }
                                            }
                                            else
                                            {
                                                strFieldFind = "true";
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                retval.KsAnswerTxt = strFieldFind;
            }
            else if (wordParaFind == WordParaFindEnum.GetFieldCodeByIndex ||
                     wordParaFind == WordParaFindEnum.GetFieldCodeOfAll ||
                     wordParaFind == WordParaFindEnum.GetFieldResultOfAll)
            {
                // idx counts every field in document order, including fields whose code lacks
                // Find. As a result, GetFieldCodeByIndex answers only if the Count-th field
                // overall also contains Find. Example: Count 3 returns field 3's code when that
                // code contains Find; otherwise no answer is assigned.
                int idx = 0;
                StringBuilder sb = new StringBuilder();
                foreach (Com.Field item in doc.Fields)
                {
                    idx++;
                    // A COM error while reading one field is swallowed, and that field is skipped
                    // without stopping the loop.
                    try
                    {
                        if (wordParaFind == WordParaFindEnum.GetFieldCodeByIndex &&
                            item.Code.Text.Contains(Find) && idx == Count)
                        {
                            //域代码   对应的是第Count个域
                            retval.KsAnswerTxt = item.Code.Text;
                            // Returning here skips the separator clean-up below, so the field code
                            // is returned with its original spacing and control characters.
                            return retval;
                        }
                        else if (wordParaFind == WordParaFindEnum.GetFieldCodeOfAll &&
                                 item.Code.Text.Contains(Find))
                        {
                            //取所有的域代码
                            sb.Append(item.Code.Text);
                        }
                        else if (wordParaFind == WordParaFindEnum.GetFieldResultOfAll)
                        {
                            //取所有的域值
                            if (item.Result.Text.Contains(Find) || item.Code.Text.Contains(Find))
                            {
                                // A field's result is collected when either its result or its code
                                // contains Find.
                                sb.Append(item.Result.Text);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // Form feeds and line breaks are dropped, and tabs become a literal backslash-t,
                // so the collected text stays on one line.
                sb = sb.Replace("\f", "").Replace("\r", "").Replace("\n", "").Replace("\t", "\\t");
                if (wordParaFind == WordParaFindEnum.GetFieldCodeOfAll || wordParaFind == WordParaFindEnum.GetFieldResultOfAll)
                {
                    //Define1 为空时返回所有域的值
                    if (string.IsNullOrWhiteSpace(Define1))
                    {
                        retval.KsAnswerTxt = sb.ToString();
                    }
                    else
                    {
                        // Otherwise Define1 holds regex patterns separated by '||'. They are
                        // upper-cased and stripped of spaces, like the collected text. Each
                        // pattern adds one 'true' or 'false', in order, joined by '|'.
                        string[] lstFind = Define1.ToUpper().Replace(" ", "").Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                        string strValue = sb.ToString().ToUpper().Replace(" ", "");

                        foreach (var itemFind in lstFind)
                        {
                            string KsAnswerTemp = "false";
                            // The pattern is compiled as a regex with default options, so regex
                            // metacharacters in Define1 keep their special meaning.
                            System.Text.RegularExpressions.Regex regexObj = new System.Text.RegularExpressions.Regex(itemFind);
                            int number = 0;
                            int indexFor = 0;
                            // The text is scanned in 350-character chunks, and only the match
                            // count of the last chunk examined is kept. strValue is declared
                            // outside the pattern loop, so each later pattern starts at the chunk
                            // where the previous pattern stopped. With empty text the loop does
                            // not run, and number stays 0.
                            while (strValue.Length > 0)
                            {
                                var matchResults = regexObj.Matches(strValue.Length > 350 ? strValue.Substring(0, 350) : strValue);
                                number = matchResults.Count;
                                // The loop moves on while the chunk count is below Count, more
                                // than 350 characters remain, and indexFor is at most 10, so at
                                // most twelve chunks are examined. Example: Count 1 with 800
                                // characters, and no match in characters 0–349 but one in 350–699,
                                // ends with number 1.
                                if (!(number < Count && strValue.Length > 350 && indexFor <= 10))
                                {
                                    //匹配数已够或内容不足 350 时结束
                                    break;
                                }
                                else
                                {
                                    strValue = strValue.Substring(350);
                                }
                                indexFor++;
                            }
                            // A pattern passes when the final chunk count reaches Count. Count 0
                            // or less therefore always gives 'true'.
                            if (number >= Count)
                            {
                                KsAnswerTemp = "true";
                            }

                            retval.KsAnswerTxt = retval.KsAnswerTxt + KsAnswerTemp + "|";
                        }

                        retval.KsAnswerTxt = retval.KsAnswerTxt.Trim(new char[] { '|' });
                        // The description echoes the raw Define1 patterns.
                        retval.KsAnswerDescription = string.Format("是否包含域{0}", Define1);

                    }
                }
            }
            else if (wordParaFind == WordParaFindEnum.IsFieldEmbedOrLinkExist)
            {
                //是否存在OLE对象
                retval.KsAnswerTxt = "";
                // Every EMBED or LINK field whose ProgID contains Find has its ProgID appended,
                // followed by ';'. An empty Find matches every such field and lists them all; a
                // non-empty Find stops after the first match.
                foreach (Com.Field item in doc.Fields)
                {
                    if (item.Type == Com.WdFieldType.wdFieldEmbed || item.Type == Com.WdFieldType.wdFieldLink)
                    {
                        if (item.OLEFormat.ProgID.Contains(Find))
                        {
                            retval.KsAnswerTxt = retval.KsAnswerTxt + item.OLEFormat.ProgID + ";";
                            if (Find != "")
                            {
                                break;
                            }
                        }
                    }
                }
                // Only trailing and leading ';' characters are trimmed, so several ProgIDs remain
                // separated by ';'.
                retval.KsAnswerTxt = retval.KsAnswerTxt.Trim(new char[] { ';' });
            }
            else if (wordParaFind == WordParaFindEnum.IsFieldEmbedOrLinkCodeText)
            {
                //获取所有嵌入或链接域的域代码

                retval.KsAnswerTxt = "";
                foreach (Com.Field item in doc.Fields)
                {
                    if (item.Type == Com.WdFieldType.wdFieldEmbed || item.Type == Com.WdFieldType.wdFieldLink)
                    {
                        // The codes of all embedded and linked fields are joined with '|', and the
                        // trailing '|' is kept.
                        retval.KsAnswerTxt = retval.KsAnswerTxt + item.Code.Text + "|";
                    }
                }
            }
            else if (wordParaFind == WordParaFindEnum.IsDisplayAsIcon)
            {
                retval.KsAnswerTxt = "";
                foreach (Com.Field item in doc.Fields)
                {
                    if (item.Type == Com.WdFieldType.wdFieldEmbed || item.Type == Com.WdFieldType.wdFieldLink)
                    {
                        // Here the filter is the icon label rather than the ProgID. The
                        // DisplayAsIcon value appended for each match is Word's boolean text, for
                        // example 'True'.
                        if (item.OLEFormat.IconLabel.Contains(Find))
                        {
                            retval.KsAnswerTxt = retval.KsAnswerTxt + item.OLEFormat.DisplayAsIcon.ToString() + ";";
                            if (Find != "")
                            {
                                break;
                            }
                        }
                    }
                }
                retval.KsAnswerTxt = retval.KsAnswerTxt.Trim(new char[] { ';' });
            }
            else if (wordParaFind == WordParaFindEnum.FieldEmbedOrLinkIconLable)
            {
                retval.KsAnswerTxt = "";
                foreach (Com.Field item in doc.Fields)
                {
                    if (item.Type == Com.WdFieldType.wdFieldEmbed || item.Type == Com.WdFieldType.wdFieldLink)
                    {
                        if (item.OLEFormat.ProgID.Contains(Find))
                        {
                            // The icon label is appended for each object whose ProgID contains
                            // Find. An empty Find lists every embedded or linked object's label.
                            retval.KsAnswerTxt = retval.KsAnswerTxt + item.OLEFormat.IconLabel + ";";
                            if (Find != "")
                            {
                                break;
                            }
                        }
                    }
                }
                retval.KsAnswerTxt = retval.KsAnswerTxt.Trim(new char[] { ';' });
            }
            else if (wordParaFind == WordParaFindEnum.FieldIndexEntryCount)
            {
                retval.KsAnswerTxt = "false";
                // The regex captures the quoted entry text of an XE field code, which must be
                // followed by a space after the closing quote. Because .+ is greedy, a code with
                // several quoted parts is captured up to the last quote that is followed by a
                // space.
                System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("XE \"(.+)\" ");
                int intFind = 0;
                foreach (Com.Field item in doc.Fields)
                {
                    //索引项域
                    if (item.Type == Com.WdFieldType.wdFieldIndexEntry)
                    {
                        var m = re.Match(item.Code.Text);
                        if (m.Success)
                        {
                            // Only entries exactly equal to Find are counted, with a
                            // case-sensitive comparison.
                            if (m.Groups[1].ToString().Equals(Find))
                            {
                                intFind++;
                            }
                        }
                    }
                }
                // The answer is the count as text, so the initial 'false' is always replaced, for
                // example by '0' when no entry matches.
                retval.KsAnswerTxt = intFind.ToString();
            }
            else if (wordParaFind == WordParaFindEnum.IsTestExistInIndex)
            {
                retval.KsAnswerTxt = "false";
                foreach (Com.Index Item in doc.Indexes)
                {
                    // The answer is 'true' when any index's generated text contains Find, using a
                    // case-sensitive comparison.
                    if (Item.Range.Text.Contains(Find))
                    {
                        retval.KsAnswerTxt = "true";
                        break;
                    }
                }
            }
            else if (wordParaFind == WordParaFindEnum.IndexInfo)
            {
                if (doc.Indexes.Count >= Count)
                {
                    // Count is a 1-based index into doc.Indexes. The answer packs seven index
                    // settings as 'Name:value' pairs joined by '|', each value being the enum name
                    // or number that Word returns.
                    Com.Index Item = doc.Indexes[Count];
                    retval.KsAnswerTxt = string.Format("HeadingSeparator:{0}|Type:{1}|RightAlignPageNumbers:{2}|NumberOfColumns:{3}|SortBy:{4}|IndexLanguage:{5}|TabLeader:{6}",
                        Item.HeadingSeparator, Item.Type, Item.RightAlignPageNumbers, Item.NumberOfColumns,
                        Item.SortBy, Item.IndexLanguage, Item.TabLeader);
                }
                else
                {
                    // A Count larger than the number of indexes is reported with both numbers. A
                    // Count of 0 or less passes the check above and makes the indexer call throw.
                    retval.ErrInfo = string.Format("文档中索引总数{0}小于{1}", doc.Indexes.Count, Count);
                }
            }
            else if (wordParaFind == WordParaFindEnum.IndexText)
            {
                if (doc.Indexes.Count > 0)
                {
                    foreach (Com.Index item in doc.Indexes)
                    {
                        // Each index's paragraph marks become '|', and the texts of several
                        // indexes are concatenated directly one after another.
                        retval.KsAnswerTxt += item.Range.Text.Replace("\r", "|");
                    }
                }
                else
                {
                    // A document without indexes answers with the literal text '无索引' rather than
                    // an error.
                    retval.KsAnswerTxt = "无索引";
                }
            }
            else if (wordParaFind == WordParaFindEnum.FootnotesText)
            {
                //获取文档中的所有脚注文本
                StringBuilder str = new StringBuilder();

                // Footnotes are selected by the body paragraph that holds their reference mark. An
                // empty Find keeps all of them. Otherwise that paragraph, with spaces removed and
                // upper-cased, must contain Find upper-cased.
                foreach (Com.Footnote item in doc.Footnotes)
                {
                    if (string.IsNullOrWhiteSpace(Find) ||
                        item.Reference.Paragraphs[1].Range.Text.Replace(" ", "").ToUpper().Contains(Find.ToUpper()))
                    {
                        // Each footnote's text goes on its own line through AppendLine, so the
                        // answer ends with a line break when any footnote matched.
                        str.AppendLine(item.Range.Text);
                    }
                }

                retval.KsAnswerTxt = str.ToString();
                return retval;
            }
            else if (wordParaFind == WordParaFindEnum.Footnotes_NumberStyle2)
            {
                //按Find查找脚注，而不是Count
                foreach (Com.Footnote item in doc.Footnotes)
                {
                    // Returns the number style of the first footnote whose own text contains Find.
                    // Unlike FootnotesNumber, this lookup is by text, and not finding any footnote
                    // is an error.
                    if (item.Range.Text.Contains(Find))
                    {
                        retval.KsAnswerTxt = item.Reference.FootnoteOptions.NumberStyle.ToString();
                        return retval;
                    }
                }
                retval.ErrInfo = "未找到指定文本所在的脚注";
                return retval;
            }
            else if (wordParaFind == WordParaFindEnum.EndnotesText)
            {
                //获取文档中的所有尾注文本
                StringBuilder str = new StringBuilder();
                // Endnotes use the same selection as footnotes above: an empty Find keeps all,
                // otherwise the reference paragraph must contain Find.
                foreach (Com.Endnote item in doc.Endnotes)
                {
                    if (string.IsNullOrWhiteSpace(Find) ||
                        item.Reference.Paragraphs[1].Range.Text.Replace(" ", "").ToUpper().Contains(Find.ToUpper()))
                    {
                        str.AppendLine(item.Range.Text);
                    }
                }
                retval.KsAnswerTxt = str.ToString();
                return retval;
            }
            else if (wordParaFind == WordParaFindEnum.EndnotesNumber)
            {
                // Define1 works as a set of flags. For every endnote whose text contains Find,
                // each keyword present in Define1 appends one value, in the fixed order number
                // style, starting number, numbering rule, content check.
                StringBuilder strAnswer = new StringBuilder();
                foreach (Com.Endnote item in doc.Endnotes)
                {
                    if (item.Range.Text.Contains(Find))
                    {
                        // The option values come from EndnoteOptions of the note's own range, so
                        // they reflect the settings of the section that holds the note.
                        if (Define1.Contains("编号格式"))
                        {
                            strAnswer.Append(item.Range.EndnoteOptions.NumberStyle.ToString() + "|");
                        }

                        if (Define1.Contains("起始编号"))
                        {
                            strAnswer.Append(item.Range.EndnoteOptions.StartingNumber.ToString() + "|");
                        }

                        if (Define1.Contains("编号规则"))
                        {
                            strAnswer.Append(item.Range.EndnoteOptions.NumberingRule.ToString() + "|");
                        }

                        //编号文本内容
                        if (Define1.Contains("查询Note内容"))
                        {
                            string strText = "";
                            if (Define1.Contains("正文引用处"))
                            {
                                // '正文引用处' in Define1 switches the checked paragraph from the
                                // note's own text to the body paragraph that holds its reference
                                // mark.
                                strText = item.Reference.Paragraphs[1].Range.Text;
                            }
                            else
                            {
                                strText = item.Range.Paragraphs[1].Range.Text;
                            }

                            int conCount = 0;
                            // Define2 lists '|'-separated pieces that must all appear in the
                            // chosen paragraph, in any order. Counting stops at the first missing
                            // piece. An empty Define2 splits into one empty piece, which every
                            // text contains.
                            for (int index = 0; index < Define2.Split(new char[] { '|' }).Length; index++)
                            {
                                string strTemp = Define2.Split(new char[] { '|' })[index];
                                if (strTemp == "#编号#")
                                {
                                    // The placeholder '#编号#' is replaced by the single character
                                    // with code 2 before the Contains check.
                                    strTemp = Convert.ToString((char)2);
                                }
                                if (strText.Contains(strTemp))
                                {
                                    conCount++;
                                }
                                else
                                {
                                    break;
                                }
                            }

                            // The check is True only when every piece was found. Example: Define2
                            // 'a|#编号#|b' needs a, the code-2 character and b all present, giving
                            // '应用格式：True|'.
                            strAnswer.Append(String.Format("应用格式：{0}|", (Define2.Split(new char[] { '|' }).Length == conCount).ToString()));
                        }
                    }
                }

                // Answers from several matching endnotes are concatenated in order, and only the
                // outer '|' characters are trimmed.
                retval.KsAnswerTxt = strAnswer.ToString().Trim(new char[] { '|' });
                return retval;
            }
            else if (wordParaFind == WordParaFindEnum.FootnotesNumber)
            {
                StringBuilder strAnswer = new StringBuilder();
                // Same flags, order and content check as the endnote branch above, applied to
                // footnotes and their FootnoteOptions.
                foreach (Com.Footnote item in doc.Footnotes)
                {
                    if (item.Range.Text.Contains(Find))
                    {
                        if (Define1.Contains("编号格式"))
                        {
                            strAnswer.Append(item.Range.FootnoteOptions.NumberStyle.ToString() + "|");
                        }

                        if (Define1.Contains("起始编号"))
                        {
                            strAnswer.Append(item.Range.FootnoteOptions.StartingNumber.ToString() + "|");
                        }

                        if (Define1.Contains("编号规则"))
                        {
                            strAnswer.Append(item.Range.FootnoteOptions.NumberingRule.ToString() + "|");
                        }

                        //编号文本内容
                        if (Define1.Contains("查询Note内容"))
                        {
                            string strText = "";
                            if (Define1.Contains("正文引用处"))
                            {
                                strText = item.Reference.Paragraphs[1].Range.Text;
                            }
                            else
                            {
                                strText = item.Range.Paragraphs[1].Range.Text;
                            }

                            int conCount = 0;
                            // Example: Define2 'x|y' with only 'x' in the text gives conCount 1
                            // against 2 pieces, so the answer gets '应用格式：False|'.
                            for (int index = 0; index < Define2.Split(new char[] { '|' }).Length; index++)
                            {
                                string strTemp = Define2.Split(new char[] { '|' })[index];
                                if (strTemp == "#编号#")
                                {
                                    strTemp = Convert.ToString((char)2);
                                }
                                if (strText.Contains(strTemp))
                                {
                                    conCount++;
                                }
                                else
                                {
                                    break;
                                }
                            }

                            strAnswer.Append(String.Format("应用格式：{0}|", (Define2.Split(new char[] { '|' }).Length == conCount).ToString()));
                        }
                    }
                }

                retval.KsAnswerTxt = strAnswer.ToString().Trim(new char[] { '|' });
                return retval;
            }
            else if (wordParaFind == WordParaFindEnum.FootnotesProps)
            {
                StringBuilder strAnswer = new StringBuilder();

                foreach (Com.Footnote item in doc.Footnotes)
                {
                    // A footnote is chosen when its own text contains Find, or when its reference
                    // paragraph, spaces removed and upper-cased, contains Find upper-cased. An
                    // empty Find matches every footnote.
                    if (item.Range.Text.Contains(Find) ||
                        item.Reference.Paragraphs[1].Range.Text.Replace(" ", "").ToUpper().Contains(Find.ToUpper()))
                    {
                        // Define1 keywords append location, alignment, RGB colour and text, in
                        // that fixed order, for each chosen footnote.
                        if (Define1.Contains("位置"))
                        {
                            strAnswer.Append(item.Range.FootnoteOptions.Location.ToString() + "|");
                        }
                        if (Define1.Contains("对齐"))
                        {
                            strAnswer.Append(item.Range.ParagraphFormat.Alignment.ToString() + "|");
                        }
                        if (Define1.Contains("颜色"))
                        {
                            strAnswer.Append(item.Range.Font.TextColor.RGB.ToString() + "|");
                        }
                        if (Define1.Contains("内容"))
                        {
                            strAnswer.Append(item.Range.Text + "|");
                        }
                    }
                }
                retval.KsAnswerTxt = strAnswer.ToString().Trim(new char[] { '|' });
                return retval;
            }
            else if (wordParaFind == WordParaFindEnum.Footnotes_Separator)
            {
                //脚注的分割符（横线）
                retval.KsAnswerTxt = doc.Footnotes.Separator.Text;
                return retval;
            }
            else if (wordParaFind == WordParaFindEnum.Footnotes_NumberStyle)
            {
                //脚注的编号格式
                retval.KsAnswerTxt = doc.Footnotes.NumberStyle.ToString();
                return retval;
            }
            else if (wordParaFind == WordParaFindEnum.Endnotes_Separator)
            {
                //尾注的分割符（横线）
                retval.KsAnswerTxt = doc.Endnotes.Separator.Text;
                return retval;
            }
            else if (wordParaFind == WordParaFindEnum.EndnotesProps)
            {
                StringBuilder strAnswer = new StringBuilder();

                foreach (Com.Endnote item in doc.Endnotes)
                {
                    // Only the '位置' keyword is answered for endnotes. It reads the location from
                    // the Endnotes collection of each matching note's range.
                    if (item.Range.Text.Contains(Find))
                    {
                        if (Define1.Contains("位置"))
                        {
                            strAnswer.Append(item.Range.Endnotes.Location.ToString() + "|");
                        }
                    }
                }
                retval.KsAnswerTxt = strAnswer.ToString().Trim(new char[] { '|' });
                return retval;
            }
            else if (wordParaFind == WordParaFindEnum.FootnotesSuperscript || wordParaFind == WordParaFindEnum.EndnotesSuperscript)
            {
                try
                {
                    // Count 0 selects every note whose text contains Find. A positive Count picks
                    // that note by its 1-based index after checking that it exists.
                    if (wordParaFind == WordParaFindEnum.FootnotesSuperscript && doc.Footnotes.Count >= Count)
                    {
                        StringBuilder sb = new StringBuilder();
                        if (Count == 0)
                        {
                            foreach (Com.Footnote item in doc.Footnotes)
                            {
                                if (item.Range.Text.Contains(Find))
                                {
                                    if (Define2 == "Ref")
                                    {
                                        // Define1 is the 1-based character position inside the
                                        // reference mark when Define2 is 'Ref', and inside the
                                        // note text otherwise. The Superscript value is appended
                                        // as Word's number, for example '-1' when set.
                                        sb.Append(item.Reference.Characters[Convert.ToInt32(Define1)].Font.Superscript.ToString());
                                    }
                                    else
                                    {
                                        sb.Append(item.Range.Characters[Convert.ToInt32(Define1)].Font.Superscript.ToString());
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (Define2 == "Ref")
                            {
                                sb.Append(doc.Footnotes[Count].Reference.Characters[Convert.ToInt32(Define1)].Font.Superscript.ToString());
                            }
                            else
                            {
                                sb.Append(doc.Footnotes[Count].Range.Characters[Convert.ToInt32(Define1)].Font.Superscript.ToString());
                            }
                        }
                        // Several matching notes in Count-0 mode are concatenated without
                        // separators, for example '-1-1' for two superscripted characters.
                        retval.KsAnswerTxt = sb.ToString();
                    }
                    else if (wordParaFind == WordParaFindEnum.EndnotesSuperscript && doc.Endnotes.Count >= Count)
                    {
                        StringBuilder sb = new StringBuilder();
                        if (Count == 0)
                        {
                            foreach (Com.Endnote item in doc.Endnotes)
                            {
                                if (item.Range.Text.Contains(Find))
                                {
                                    if (Define2 == "Ref")
                                    {
                                        sb.Append(item.Reference.Characters[Convert.ToInt32(Define1)].Font.Superscript.ToString());
                                    }
                                    else
                                    {
                                        sb.Append(item.Range.Characters[Convert.ToInt32(Define1)].Font.Superscript.ToString());
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (Define2 == "Ref")
                            {
                                sb.Append(doc.Endnotes[Count].Reference.Characters[Convert.ToInt32(Define1)].Font.Superscript.ToString());
                            }
                            else
                            {
                                sb.Append(doc.Endnotes[Count].Range.Characters[Convert.ToInt32(Define1)].Font.Superscript.ToString());
                            }
                        }
                        retval.KsAnswerTxt = sb.ToString();
                    }
                    else
                    {
                        // A Count beyond the note total puts the message into KsAnswerTxt rather
                        // than ErrInfo.
                        retval.KsAnswerTxt = string.Format("第{0}个{1}不存在", Count, wordParaFind == WordParaFindEnum.EndnotesSuperscript ? "尾注" : "脚注");
                    }
                }
                catch
                {
                    // Any COM or conversion error, such as a non-numeric Define1 or a character
                    // position past the end of the note, is reported as a generic read failure for
                    // the note kind.
                    retval.ErrInfo = string.Format("未读取到{0}上标信息", wordParaFind == WordParaFindEnum.EndnotesSuperscript ? "尾注" : "脚注");
                }
                return retval;
            }
            else if (wordParaFind == WordParaFindEnum.CommentText)
            {
                retval.KsAnswerTxt = "";
                // Comment texts are joined in document order, each one followed by '|'.
                foreach (Com.Comment item in doc.Comments)
                {
                    retval.KsAnswerTxt = retval.KsAnswerTxt + item.Range.Text + "|";
                }
                retval.KsAnswerTxt = retval.KsAnswerTxt.Trim(new char[] { ';' });
            }
            else if (wordParaFind == WordParaFindEnum.CommentCount)
            {
                // The comment count is the whole document's total and does not depend on Find or
                // Count.
                retval.KsAnswerTxt = doc.Comments.Count.ToString();
            }
            else if (wordParaFind == WordParaFindEnum.Reviewers)
            {
                string strRetVar = "";
                // Only the '修订数量' request is answered. It reports the revision count in the form
                // 'n处修订', for example '3处修订'. Without that keyword the answer is an empty string.
                if (Define1.Contains("修订数量"))
                {
                    int reviwerCount = 0;
                    // The revisions of the whole document are counted once, independent of how
                    // the window is split.
                    reviwerCount = doc.Revisions.Count;
                    strRetVar += string.Format("{0}处修订", reviwerCount);
                }
                retval.KsAnswerTxt = strRetVar;
            }
            else
            {
                // Keys that parse but have no branch here end with this error. NotSupport itself
                // has already returned earlier.
                retval.ErrInfo = "不支持的属性";
            }
            return retval;
        }

        /// <summary>
        /// 在指定段落（para小于1时为全文）中查找第Count处find文字，读取其属性。
        /// 找不到时，页码、节号和水平位置返回"0"，IsExists返回"false"，其余属性给出错误信息
        /// </summary>
        private string WordParaFind(Com._Document doc, int para, string find, WordParaFindEnum key, out string errMsg)
        {
            // Every path either returns a value with an empty errMsg, or sets errMsg and returns
            // an empty string.
            errMsg = string.Empty;
            // A Para above 0 narrows the search to that paragraph's range; otherwise the whole
            // main story of the document is searched. Offsets found in the text are relative to
            // scope.Start.
            Com.Range scope = para > 0 ? doc.Paragraphs[para].Range : doc.Range(Type.Missing, Type.Missing);
            // StringFilter replaces one character for one character, so offsets into the filtered
            // text are also offsets into scope.Text.
            string text = StringFilter(scope.Text ?? "");
            int pos = -1;
            // Finds the Count-th occurrence by restarting IndexOf one character after the previous
            // hit, so overlapping occurrences count. Count 0 or less is treated as 1. Example:
            // 'aa' in 'aaa' with Count 2 gives pos 1.
            for (int i = 0; i < Math.Max(Count, 1); i++)
            {
                pos = text.IndexOf(find ?? "", pos + 1);
                if (pos < 0) break;
            }
            if (pos < 0)
            {
                if (key == WordParaFindEnum.IsExists) return "false";
                if (key == WordParaFindEnum.PageNumber || key == WordParaFindEnum.SectionNumber || key == WordParaFindEnum.HorizontalPositionRelativeToPage) return "0";
                errMsg = string.Format("未找到第{0}处'{1}'", Count, find);
                return string.Empty;
            }
            // The match becomes a document range from scope.Start plus its offset, spanning
            // find.Length characters. Example: a scope starting at 100 and a match of 'abc' at
            // offset 7 give range 107 to 110. dynamic lets the COM properties below be read
            // without casts.
            dynamic r = doc.Range(scope.Start + pos, scope.Start + pos + find.Length);
            dynamic pf = r.ParagraphFormat;
            dynamic font = r.Font;
            // flag turns Word's tri-state values into text: -1 is 'true', while 0 and any other
            // value, such as a mixed state, are 'false'.
            Func<dynamic, string> flag = v => v == -1 ? "true" : "false";
            switch (key)
            {
                // Reaching the switch means the occurrence exists, so IsExists needs no further
                // reads.
                case WordParaFindEnum.IsExists: return "true";
                // When the Latin font name is empty, the East Asian name is returned instead.
                case WordParaFindEnum.Font: return string.IsNullOrEmpty(font.Name) ? font.NameFarEast : font.Name;
                case WordParaFindEnum.Font_Xw: return font.NameAscii;
                case WordParaFindEnum.FontColor: return font.Color.ToString();
                // ObjectThemeColor is the theme colour enum name, which differs from the RGB value
                // returned by the next key.
                case WordParaFindEnum.FontColorFromScheme: return font.TextColor.ObjectThemeColor.ToString();
                case WordParaFindEnum.FontRBGColorFromScheme: return font.TextColor.RGB.ToString();
                case WordParaFindEnum.Points: return font.Size.ToString();
                case WordParaFindEnum.ColorIndex: return font.ColorIndex.ToString();
                case WordParaFindEnum.Bold: return flag(font.Bold);
                case WordParaFindEnum.Italic: return flag(font.Italic);
                case WordParaFindEnum.Underline: return font.Underline.ToString();
                case WordParaFindEnum.UnderlineColor: return font.UnderlineColor.ToString();
                case WordParaFindEnum.FormulaSuperscript: return flag(font.Superscript);
                case WordParaFindEnum.FormulaSubscript: return flag(font.Subscript);
                case WordParaFindEnum.FontScaling: return font.Scaling.ToString();
                case WordParaFindEnum.FontSpacing: return font.Spacing.ToString();
                case WordParaFindEnum.FontPosition: return font.Position.ToString();
                // EmphasisMark is the enum member name of the mark placed over the characters.
                case WordParaFindEnum.CharAccent: return font.EmphasisMark.ToString();
                case WordParaFindEnum.TextShadowStyle: return font.TextShadow.Style.ToString();
                case WordParaFindEnum.TextShadowType: return font.TextShadow.Type.ToString();
                case WordParaFindEnum.TextShadowForeColor: return font.TextShadow.ForeColor.RGB.ToString();
                // The two shadow offsets are joined as 'x,y', for example '2,3'.
                case WordParaFindEnum.TextShadowOffset: return font.TextShadow.OffsetX + "," + font.TextShadow.OffsetY;
                // These effect keys delegate to GetCustomAttr with a fixed keyword, so the answer
                // format is the one that method builds.
                case WordParaFindEnum.TextShadowInfo: return GetCustomAttr(r, "阴影");
                case WordParaFindEnum.FillTextEffect: return GetCustomAttr(r, "文本填充");
                // AllTextEffect uses Define1 as the condition and defaults to '恰当的文本效果'.
                // GetCustomAttr turns that keyword into a True/False summary per effect.
                case WordParaFindEnum.AllTextEffect: return GetCustomAttr(r, string.IsNullOrEmpty(Define1) ? "恰当的文本效果" : Define1);
                case WordParaFindEnum.TextGlowStyle: return font.Glow.Radius + "," + font.Glow.Color.RGB;
                case WordParaFindEnum.FindCustomAttr: return GetCustomAttr(r, Define1);
                // FindParaContent reports the field codes or results of the first paragraph that
                // holds the match, as selected by Define1.
                case WordParaFindEnum.FindParaContent: return FindParaContentAttr(r, Define1);
                // Highlight is read from the match range itself, while shading and borders below
                // also come from the range rather than its paragraph format.
                case WordParaFindEnum.HighlightColor: return r.HighlightColorIndex.ToString();
                case WordParaFindEnum.TwoLinesInOne: return r.TwoLinesInOne.ToString();
                case WordParaFindEnum.FitTextWidth: return r.FitTextWidth.ToString();
                // The fitted width is expressed in characters by dividing by the font size and
                // rounding to one decimal. Example: FitTextWidth 60 at size 12 gives '5'.
                case WordParaFindEnum.FitTextWidth_Character: return Math.Round(r.FitTextWidth / font.Size, 1).ToString();
                case WordParaFindEnum.Orientation: return r.Orientation.ToString();
                case WordParaFindEnum.Shading_Color: return r.Shading.BackgroundPatternColor.ToString();
                case WordParaFindEnum.Shading_ColorIndex: return r.Shading.BackgroundPatternColorIndex.ToString();
                case WordParaFindEnum.Shading_Texture: return r.Shading.Texture.ToString();
                case WordParaFindEnum.ShadingForegroundPattern_Color: return r.Shading.ForegroundPatternColor.ToString();
                case WordParaFindEnum.ShadingForegroundPattern_ColorIndex: return r.Shading.ForegroundPatternColorIndex.ToString();
                case WordParaFindEnum.BorderOutsideColor: return r.Borders.OutsideColor.ToString();
                case WordParaFindEnum.BorderLineWidth: return r.Borders.OutsideLineWidth.ToString();
                case WordParaFindEnum.BorderLineStyle: return r.Borders.OutsideLineStyle.ToString();
                case WordParaFindEnum.BorderShadowFlag: return flag(r.Borders.Shadow);
                // Only this key reads a border from the paragraph format. It reports whether the
                // paragraph's bottom border is visible.
                case WordParaFindEnum.IsBorderBottomVisible: return flag(pf.Borders[Com.WdBorderType.wdBorderBottom].Visible);
                // Only the first hyperlink inside the match is reported. A match without
                // hyperlinks gives an empty string.
                case WordParaFindEnum.FindHyperlinkAddress: return r.Hyperlinks.Count > 0 ? r.Hyperlinks[1].Address : string.Empty;
                // Returns the character before and after the match as 'before|after'. The start of
                // the before-range is clamped at 0, so at the very beginning of the document that
                // range is empty.
                case WordParaFindEnum.FindBeforeAfterCharacter: return doc.Range(Math.Max(r.Start - 1, 0), r.Start).Text + "|" + doc.Range(r.End, r.End + 1).Text;
                // Checks whether the paragraph holding the match contains character 0x0E, and
                // answers 'true' or 'false' in lower case.
                case WordParaFindEnum.FindBreaksColumns: return r.Paragraphs[1].Range.Text.Contains("\x0e").ToString().ToLower();
                // wdActiveEndPageNumber gives the page of the range's end, so a match that crosses
                // a page break reports the later page.
                case WordParaFindEnum.PageNumber: return r.Information[Com.WdInformation.wdActiveEndPageNumber].ToString();
                // The adjusted page number takes page numbering restarts and starting numbers into
                // account, so it can differ from the physical page counted above.
                case WordParaFindEnum.AdjustedPageNumber: return r.Information[Com.WdInformation.wdActiveEndAdjustedPageNumber].ToString();
                // 'true' only when the match's end page, as text, equals Define1. Example: Define1
                // '2' with the match on page 2 gives 'true'.
                case WordParaFindEnum.IsTextExistOfPage: return (r.Information[Com.WdInformation.wdActiveEndPageNumber].ToString() == Define1).ToString().ToLower();
                case WordParaFindEnum.SectionNumber: return r.Information[Com.WdInformation.wdActiveEndSectionNumber].ToString();
                // Positions come from Word's page-relative Information values, which are computed
                // from the current page layout.
                case WordParaFindEnum.HorizontalPositionRelativeToPage: return r.Information[Com.WdInformation.wdHorizontalPositionRelativeToPage].ToString();
                case WordParaFindEnum.VerticalPositionRelativeToPage: return r.Information[Com.WdInformation.wdVerticalPositionRelativeToPage].ToString();
                case WordParaFindEnum.IsTextAndCanvasAtTheSamePage:
                    // Answers 'true' when any canvas shape's anchor ends on the same page as the
                    // match's end. The page is taken from the anchor, not from where the canvas is
                    // drawn.
                    foreach (dynamic shape in doc.Shapes)
                    {
                        if (shape.Type == (int)MsoShapeType.msoCanvas && shape.Anchor.Information[Com.WdInformation.wdActiveEndPageNumber] == r.Information[Com.WdInformation.wdActiveEndPageNumber]) return "true";
                    }
                    return "false";
                // Page setup values come from the section that holds the match.
                case WordParaFindEnum.PaperOrientation: return r.PageSetup.Orientation.ToString();
                case WordParaFindEnum.FindColumns: return r.PageSetup.TextColumns.Count.ToString();
                case WordParaFindEnum.FindColumnsEvenlySpaced: return flag(r.PageSetup.TextColumns.EvenlySpaced);
                case WordParaFindEnum.FindColumnsSpacing: return r.PageSetup.TextColumns.Spacing.ToString();
                case WordParaFindEnum.FindColumnWidth: return r.PageSetup.TextColumns.Width.ToString();
                // Define1 is the 1-based column number whose width is read. A non-numeric Define1
                // throws FormatException, which leaves this method uncaught.
                case WordParaFindEnum.FindColumnWidthOrder: return r.PageSetup.TextColumns[Convert.ToInt32(Define1)].Width.ToString();
                case WordParaFindEnum.ColLine: return flag(r.PageSetup.TextColumns.LineBetween);
                // The footnote number style comes from the document-wide Footnotes collection,
                // whatever the position of the match.
                case WordParaFindEnum.FootnoteNumberStyle: return ((dynamic)doc.Footnotes).NumberStyle.ToString();
                // The paragraph style is reported by its local name, as shown in the user
                // interface language.
                case WordParaFindEnum.ParaStyle: return ((dynamic)pf.Style).NameLocal;
                case WordParaFindEnum.ParaStyleDescription: return ((dynamic)pf.Style).Description;
                case WordParaFindEnum.Alignment: return pf.Alignment.ToString();
                case WordParaFindEnum.OutlineLevel: return pf.OutlineLevel.ToString();
                case WordParaFindEnum.LineUnitBefore: return pf.LineUnitBefore.ToString();
                case WordParaFindEnum.LineUnitAfter: return pf.LineUnitAfter.ToString();
                case WordParaFindEnum.LineSpacingRule: return pf.LineSpacingRule.ToString();
                // LineSpacingRule_1 expresses spacing in lines by dividing points by 12, for
                // example 18 gives '1.5'. LineSpacingRule_2 returns the raw point value.
                case WordParaFindEnum.LineSpacingRule_1: return (pf.LineSpacing / 12).ToString();
                case WordParaFindEnum.LineSpacingRule_2: return pf.LineSpacing.ToString();
                case WordParaFindEnum.SpaceBefore: return pf.SpaceBefore.ToString();
                case WordParaFindEnum.SpaceAfter: return pf.SpaceAfter.ToString();
                case WordParaFindEnum.SpaceBeforeAuto: return flag(pf.SpaceBeforeAuto);
                case WordParaFindEnum.SpaceAfterAuto: return flag(pf.SpaceAfterAuto);
                // The three Character* indent keys are in character units, while
                // CharacterRealLeftIndent below returns LeftIndent in points.
                case WordParaFindEnum.CharacterFirstIndent: return pf.CharacterUnitFirstLineIndent.ToString();
                case WordParaFindEnum.CharacterLeftIndent: return pf.CharacterUnitLeftIndent.ToString();
                case WordParaFindEnum.CharacterRightIndent: return pf.CharacterUnitRightIndent.ToString();
                case WordParaFindEnum.CharacterRealLeftIndent: return pf.LeftIndent.ToString();
                case WordParaFindEnum.KeepWithNext: return flag(pf.KeepWithNext);
                case WordParaFindEnum.KeepTogether: return flag(pf.KeepTogether);
                case WordParaFindEnum.PageBreakBefore: return flag(pf.PageBreakBefore);
                case WordParaFindEnum.WidowControl: return flag(pf.WidowControl);
                case WordParaFindEnum.HalfWidthPunctuationOnTopOfLine: return flag(pf.HalfWidthPunctuationOnTopOfLine);
                case WordParaFindEnum.AddSpaceBetweenFarEastAndAlpha: return flag(pf.AddSpaceBetweenFarEastAndAlpha);
                case WordParaFindEnum.AddSpaceBetweenFarEastAndDigit: return flag(pf.AddSpaceBetweenFarEastAndDigit);
                case WordParaFindEnum.TabStop_AllDescription:
                case WordParaFindEnum.CustomTab:
                case WordParaFindEnum.CustomTabIsSame:
                    // 每个制表位为"位置,对齐方式,前导符"；CustomTabIsSame判断各制表位的对齐方式和前导符是否相同
                    List<string> tabs = new List<string>();
                    foreach (dynamic tab in pf.TabStops)
                    {
                        tabs.Add(string.Format("{0},{1},{2}", tab.Position, tab.Alignment, tab.Leader));
                    }
                    // Each entry has its position cut off up to the first comma, and the rest is
                    // compared. So the answer is 'true' only when all tab stops share alignment
                    // and leader. With no tab stops the distinct count is 0 and the answer is
                    // 'false'.
                    if (key == WordParaFindEnum.CustomTabIsSame) return (tabs.Select(t => t.Substring(t.IndexOf(','))).Distinct().Count() == 1).ToString().ToLower();
                    // The other tab keys return all stops joined by '|', or an empty string when
                    // the paragraph has none.
                    return string.Join("|", tabs);
                // ListType is the enum member name of the kind of list applied to the match, such
                // as a bulleted or numbered list.
                case WordParaFindEnum.ParaNumberStyle: return r.ListFormat.ListType.ToString();
                // ListString is the visible number or bullet text, for example '1.' or '(a)'.
                case WordParaFindEnum.ParaNumberText: return r.ListFormat.ListString;
                case WordParaFindEnum.ParaNumberToInt: return r.ListFormat.ListValue.ToString();
                case WordParaFindEnum.ParaNumber_ListLevels: return r.ListFormat.ListLevelNumber.ToString();
                // ListLevels is indexed by the match's own ListLevelNumber, so the font size and
                // trailing character come from the level that is actually applied.
                case WordParaFindEnum.ParaNumberFontSize: return r.ListFormat.ListTemplate.ListLevels[r.ListFormat.ListLevelNumber].Font.Size.ToString();
                case WordParaFindEnum.ParaNumber_TrailingCharacter: return r.ListFormat.ListTemplate.ListLevels[r.ListFormat.ListLevelNumber].TrailingCharacter.ToString();
                default:
                    errMsg = "不支持的属性";
                    return string.Empty;
            }
        }

        /// <summary>
        /// 将文本中的不间断连字符替换为普通连字符
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string StringFilter(string str)
        {
            StringBuilder ssb = new StringBuilder();
            string strScoringCheckNodeValue = str;
            // The output has the same length as the input, which keeps text offsets valid for
            // WordParaFind; only code 30 is changed. A null argument throws, so callers pass
            // non-null text.
            for (int i = 0; i < strScoringCheckNodeValue.Length; i++)
            {
                char strTemp = strScoringCheckNodeValue[i];
                if (strTemp == 30)
                {
                    ssb.Append('-');
                }
                else
                {
                    ssb.Append(strTemp.ToString());
                }
            }
            return ssb.ToString();
        }

        /// <summary>
        /// 获取指定段落（或全文）中第Count处查找内容所在的范围
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="para"></param>
        /// <returns></returns>
        private Com.Range GetDocRange(Com._Document doc, int para)
        {
            int start;
            int end;

            // A Para above 0 uses that paragraph's range; otherwise the scope runs from the start
            // of paragraph 1 to the end of the last paragraph.
            int paraCount = doc.Paragraphs.Count;
            if (para > 0)
            {
                start = doc.Paragraphs[para].Range.Start;
                end = doc.Paragraphs[para].Range.End;
            }
            else
            {
                start = doc.Paragraphs[1].Range.Start;
                end = doc.Paragraphs[paraCount].Range.End;
            }

            //在文档中获取查找范围
            object rangeStart = start;
            object rangeEnd = end;
            // The scope's text is searched as a string for Find, using the inherited Find and
            // Count rather than parameters.
            string findText = doc.Range(ref rangeStart, ref rangeEnd).Text;

            int position = 0;
            int offset = 0;
            int startIndex = start;

            // The loop stops at the Count-th occurrence or when no more occur. start carries the
            // previous end value, and startIndex is clamped to the scope end. With no occurrence,
            // both remain at the scope start, and the returned range is empty.
            while ((position = findText.IndexOf(Find, position)) != -1)
            {
                position += Find.Length;
                offset++;
                start = startIndex;
                startIndex = position + start > end ? end : position + start;

                if (offset == Count)
                {
                    break;
                }
            }

            rangeStart = start;
            rangeEnd = startIndex;
            // The range is built from document positions, so the text offsets above are added to
            // the scope start.
            return doc.Range(ref rangeStart, ref rangeEnd);
        }

        /// <summary>
        /// 判断指定的多个特征（及表格、图形）是否在同一页
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="findChar"></param>
        /// <param name="findOther"></param>
        /// <returns></returns>
        private KsAnswerOfString IsOnePage(Com._Document doc, string findChar, string findOther)
        {
            KsAnswerOfString retval = new KsAnswerOfString();
            // The answer defaults to 'true' and becomes 'false' at the first failed condition. The
            // description lists both inputs concatenated.
            retval.KsAnswerTxt = "true";
            retval.KsAnswerDescription = string.Format("同一页中是否存在'{0}{1}'", findChar, findOther);

            // findChar holds '|'-separated texts that must all lie on one page. findOther names
            // extra objects: 'Table' requires a table that covers that page, and 'Shape' requires
            // a shape of a listed type on it.
            List<string> lstFind = findChar.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries).ToList();

            string strError = string.Empty;
            // Para -1 makes WordParaFind search the whole document, using the inherited Count. The
            // first text's page is the reference page; a '0' or non-numeric result means it was
            // not found, and the answer becomes 'false'.
            string iPageFind = this.WordParaFind(doc, -1, lstFind[0], WordParaFindEnum.PageNumber, out strError);

            //特征1 存在   特征2存在  特征页相同
            if (StringUtils.IsNumberic(iPageFind) && iPageFind != "0")
            {
                for (int index = 1; index < lstFind.Count; index++)
                {
                    string otherPos = this.WordParaFind(doc, -1, lstFind[index], WordParaFindEnum.PageNumber, out strError);
                    // Any error, or a different page for a later text, ends with 'false'. Example:
                    // 'A|B' with A on page 2 and B on page 3 fails here.
                    if (!string.IsNullOrWhiteSpace(strError) || iPageFind != otherPos)
                    {
                        retval.KsAnswerTxt = "false";
                        return retval;
                    }
                }

                // findOther is checked with Contains, so it may request both a table and a shape
                // in one string.
                if (findOther.Contains("Table"))
                {
                    int intTablePage = Convert.ToInt32(iPageFind);
                    bool bTableFind = false;
                    // A table counts when the page lies between the table's first and last page.
                    // If no table covers the page, the page is treated as having no table.
                    foreach (Com.Table table in doc.Tables)
                    {
                        object tableStart = table.Range.Start;
                        // The first page comes from a collapsed range at the table start, and the
                        // last page from the whole table range, whose Information reports the page
                        // of its end. Example: a table on pages 2–4 covers reference page 3.
                        int firstPage = doc.Range(ref tableStart, ref tableStart).get_Information(Com.WdInformation.wdActiveEndPageNumber);
                        int lastPage = table.Range.get_Information(Com.WdInformation.wdActiveEndPageNumber);
                        if (firstPage <= intTablePage && intTablePage <= lastPage)
                        {
                            bTableFind = true;
                            break;
                        }
                    }
                    if (!bTableFind)
                    {
                        retval.KsAnswerTxt = "false";
                        return retval;
                    }
                }

                //特征页上是否存在指定类型的图形
                if (findOther.Contains("Shape"))
                {
                    //判断Inline
                    int countFind = 0;
                    int intPageFind = Convert.ToInt32(iPageFind);
                    // findOther is matched against each inline shape type's enum name, for example
                    // 'wdInlineShapePicture' appearing anywhere in findOther. Shapes are visited
                    // in collection order, and the search stops at the first matching-type shape
                    // on a later page.
                    foreach (Com.InlineShape item in doc.InlineShapes)
                    {
                        //Shape类型相同
                        if (findOther.Contains(item.Type.ToString()) == true)
                        {
                            int number = item.Range.get_Information(Com.WdInformation.wdActiveEndPageNumber);
                            if (number == intPageFind)
                            {
                                countFind++;
                                break;
                            }
                            else if (number > intPageFind)
                            {
                                break;
                            }
                        }
                    }

                    //未找到InlineShape时
                    if (countFind == 0)
                    {
                        // Floating shapes are checked only when no inline shape matched on the
                        // reference page.
                        foreach (Com.Shape item in doc.Shapes)
                        {
                            if (findOther.Contains(item.Type.ToString()) == true)
                            {
                                // Each matching floating shape is selected, and its page is read
                                // from the active window's selection. This changes the selection
                                // in the open document.
                                item.Select();
                                int number = doc.ActiveWindow.Selection.get_Information(Com.WdInformation.wdActiveEndPageNumber);
                                if (number == intPageFind)
                                {
                                    countFind++;
                                    break;
                                }
                                else if (number > intPageFind)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // No inline or floating shape of a listed type on the reference page makes the
                    // whole answer 'false'.
                    if (countFind == 0)
                    {
                        retval.KsAnswerTxt = "false";
                        return retval;
                    }
                }
            }
            else
            {
                // A first text that is missing or has a non-numeric page gives 'false' without any
                // table or shape checks.
                retval.KsAnswerTxt = "false";
            }



            return retval;
        }
        /// <summary>
        /// Treats two floats as equal when they differ by less than 0.000001, so a spacing value
        /// that is zero up to float rounding counts as zero.
        /// </summary>
        private bool IsEqualFloat(float f1, float f2)
        {
            float fDelta = 0.000001F;
            if (Math.Abs(f1 - f2) < fDelta)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 通过边框的边框的位置查找边框对象
        /// </summary>
        /// <param name="type">边框的位置类型</param>
        /// <returns>Com.WdBorderType</returns>
        private Com.WdBorderType GetBoderType(int type)
        {
            // Maps 1–8 to top, bottom, left, right, the two diagonals, and the inner vertical and
            // horizontal borders. Any other value, including 0, falls back to the bottom border.
            switch (type)
            {
                case 1: return Com.WdBorderType.wdBorderTop;
                case 2: return Com.WdBorderType.wdBorderBottom;
                case 3: return Com.WdBorderType.wdBorderLeft;
                case 4: return Com.WdBorderType.wdBorderRight;
                case 5: return Com.WdBorderType.wdBorderDiagonalUp;
                case 6: return Com.WdBorderType.wdBorderDiagonalDown;
                case 7: return Com.WdBorderType.wdBorderVertical;
                case 8: return Com.WdBorderType.wdBorderHorizontal;
                default: return Com.WdBorderType.wdBorderBottom;
            }
        }

        /// <summary>
        /// 指定段落查找自定义属性
        /// </summary>
        /// <param name="ParaRange"></param>
        /// <param name="prop"></param>
        /// <returns></returns>
        private string FindParaRangeCustomAttr(Com.Range ParaRange, string prop)
        {
            // prop is read as a set of keywords. Every keyword it contains appends one
            // 'label：value|' pair, in the fixed order of the checks below, and the outer '|' is
            // trimmed at the end. Example: prop '字体字号' gives '字体：<name>|字号：12' for a 12-point
            // range.
            string retStr = "";
            if (prop.Contains("字体"))
            {
                // The font name falls back from the Latin name to the East Asian name, then to the
                // character style's Latin and East Asian names, taking the first one that is
                // non-empty. If all are empty, nothing is appended.
                if (!string.IsNullOrEmpty(ParaRange.Font.Name))
                {
                    retStr += string.Format("字体：{0}|", ParaRange.Font.Name.ToString());
                }
                else if (!string.IsNullOrEmpty(ParaRange.Font.NameFarEast))
                {
                    retStr += string.Format("字体：{0}|", ParaRange.Font.NameFarEast.ToString());
                }
                else if (!string.IsNullOrEmpty(ParaRange.CharacterStyle.Font.Name))
                {
                    retStr += string.Format("字体：{0}|", ParaRange.CharacterStyle.Font.Name);
                }
                else if (!string.IsNullOrEmpty(ParaRange.CharacterStyle.Font.NameFarEast))
                {
                    retStr += string.Format("字体：{0}|", ParaRange.CharacterStyle.Font.NameFarEast);
                }
            }

            // The keyword is matched case-insensitively by upper-casing both sides, so '西文ascii'
            // also works.
            if (prop.ToUpper().Contains("西文Ascii".ToUpper()))
            {
                retStr += string.Format("西文字体：{0}|", ParaRange.Font.NameAscii.ToString());
            }

            if (prop.Contains("字号"))
            {
                retStr += string.Format("字号：{0}|", ParaRange.Font.Size.ToString());
            }

            if (prop.Contains("加粗"))
            {
                // Bold and italic are multiplied by -1, so a set flag reads '1' and a clear one
                // '0'.
                retStr += string.Format("加粗：{0}|", (ParaRange.Font.Bold * -1).ToString());
            }

            if (prop.Contains("颜色"))
            {
                // When TextColor.RGB cannot be read, the catch falls back to the plain Color value
                // under the same label.
                try
                {
                    retStr += string.Format("颜色：{0}|", ParaRange.Font.TextColor.RGB.ToString());
                }
                catch
                {
                    retStr += string.Format("颜色：{0}|", ParaRange.Font.Color.ToString());
                }
            }

            if (prop.Contains("对齐"))
            {
                // Alignment, style, outline level, indents, spacing and page flags below are read
                // from the range's Paragraphs collection.
                retStr += string.Format("对齐：{0}|", ParaRange.Paragraphs.Alignment.ToString());
            }

            if (prop.Contains("倾斜"))
            {
                retStr += string.Format("倾斜：{0}|", (ParaRange.Font.Italic * -1).ToString());
            }

            if (prop.Contains("下划线"))
            {
                retStr += string.Format("下划线：{0}|", ParaRange.Font.Underline.ToString());
            }

            // This check looks for the literal text '下*划线颜*色', including the asterisks; Contains
            // does no wildcard matching.
            if (prop.Contains("下*划线颜*色"))
            {
                // An underline value of 0 means no underline, which is reported as '未设置下划线'
                // instead of a colour.
                if ((int)ParaRange.Font.Underline != 0)
                {
                    retStr += string.Format("下划线颜色：{0}|", ParaRange.Font.UnderlineColor.ToString());
                }
                else
                {
                    retStr += "未设置下划线|";
                }
            }

            if (prop.Contains("字符间距"))
            {
                retStr += string.Format("字符间距：{0}|", ParaRange.Font.Spacing.ToString());
            }

            if (prop.Contains("着重号"))
            {
                retStr += string.Format("着重号：{0}|", ParaRange.Font.EmphasisMark.ToString());
            }

            if (prop.Contains("样式"))
            {
                string strRetVar = "样式：{0}|";
                // Whether a style is set is decided from the Style object and its string form; the
                // local name is written when a style is present.
                if (ParaRange.Paragraphs.Style != null && string.IsNullOrEmpty(ParaRange.Paragraphs.Style.ToString()) == false)
                {
                    strRetVar = string.Format(strRetVar, ParaRange.Paragraphs.Style.NameLocal);
                }
                else
                {
                    strRetVar = string.Format(strRetVar, "未设置");
                }
                retStr += strRetVar;
            }

            if (prop.Contains("大纲级别"))
            {
                retStr += string.Format("大纲级别：{0}|", ParaRange.Paragraphs.OutlineLevel);
            }

            if (prop.Contains("缩进"))
            {
                // The three indent readings are in character units, and each needs its own keyword
                // besides '缩进'.
                if (prop.Contains("首行缩进"))
                {
                    retStr += string.Format("缩进：{0}|", ParaRange.Paragraphs.CharacterUnitFirstLineIndent.ToString());
                }
                if (prop.Contains("左缩进"))
                {
                    retStr += string.Format("左缩进：{0}|", ParaRange.Paragraphs.CharacterUnitLeftIndent.ToString());
                }
                if (prop.Contains("右缩进"))
                {
                    retStr += string.Format("右缩进：{0}|", ParaRange.Paragraphs.CharacterUnitRightIndent.ToString());
                }
            }

            if (prop.Contains("行距"))
            {
                // Single, 1.5 and double spacing are reported as fixed words. Multiple spacing is
                // reported in lines, as points divided by 12, so 30 points gives '行距：2.5倍'.
                // At-least and exact spacing give the point value. Any other rule adds only the
                // '|'.
                switch (ParaRange.Paragraphs.LineSpacingRule)
                {
                    case Com.WdLineSpacing.wdLineSpaceSingle: retStr += "单倍行距"; break;
                    case Com.WdLineSpacing.wdLineSpace1pt5: retStr += "1.5 倍行距"; break;
                    case Com.WdLineSpacing.wdLineSpaceDouble: retStr += "2 倍行距"; break;
                    case Com.WdLineSpacing.wdLineSpaceMultiple: retStr += string.Format("行距：{0}倍", (ParaRange.Paragraphs.LineSpacing / 12).ToString()); break;
                    case Com.WdLineSpacing.wdLineSpaceAtLeast:
                    case Com.WdLineSpacing.wdLineSpaceExactly: retStr += string.Format("行距：{0}磅", ParaRange.Paragraphs.LineSpacing.ToString()); break;
                }
                retStr += "|";
            }

            if (prop.Contains("段前距"))
            {
                if (prop.Contains("段前距(行)"))
                {
                    // The '段前距(行)' reading reports LineUnitBefore in lines, for example
                    // '段前距：0.5行|'.
                    float result = ParaRange.Paragraphs.LineUnitBefore;
                    string strVal = result.ToString();
                    if (IsEqualFloat(result, 0) == true)
                    {
                        strVal = Math.Round(ParaRange.Paragraphs.LineUnitBefore / 12, 1).ToString();
                    }
                    retStr += string.Format("段前距：{0}行|", strVal);
                }

                if (prop.Contains("段前距(磅)"))
                {
                    // The '段前距(磅)' reading reports SpaceBefore in points, for example '段前距：12磅|'.
                    float result = ParaRange.Paragraphs.SpaceBefore;
                    string strVal = result.ToString();
                    if (IsEqualFloat(result, 0) == true)
                    {
                        strVal = Math.Round(ParaRange.Paragraphs.SpaceBefore / 12, 1).ToString();
                    }
                    retStr += string.Format("段前距：{0}磅|", strVal);
                }
            }

            if (prop.Contains("段后距"))
            {
                if (prop.Contains("段后距(行)"))
                {
                    float result = ParaRange.Paragraphs.LineUnitAfter;
                    string strVal = result.ToString();
                    if (IsEqualFloat(result, 0) == true)
                    {
                        strVal = Math.Round(ParaRange.Paragraphs.LineUnitAfter / 12, 1).ToString();
                    }
                    retStr += string.Format("段后距：{0}行|", strVal);
                }
                if (prop.Contains("段后距(磅)"))
                {
                    float result = ParaRange.Paragraphs.SpaceAfter;
                    string strVal = result.ToString();
                    if (IsEqualFloat(result, 0) == true)
                    {
                        strVal = Math.Round(ParaRange.Paragraphs.SpaceAfter / 12, 1).ToString();
                    }
                    retStr += string.Format("段后距：{0}磅|", strVal);
                }
            }

            if (prop.Contains("与下段同页") || prop.Contains("段前分页"))
            {
                if (prop.Contains("与下段同页或段前分页"))
                {
                    // The combined keyword answers True when either keep-with-next or
                    // page-break-before is set. Absolute values are used, so -1 and 1 both count,
                    // and the bool prints as 'True' or 'False'.
                    retStr += string.Format("与下段同页或段前分页：{0}|", (Math.Abs(ParaRange.Paragraphs.KeepWithNext) == 1 || Math.Abs(ParaRange.Paragraphs.PageBreakBefore) == 1));
                }
                else
                {
                    if (prop.Contains("与下段同页"))
                    {
                        // Without the combined keyword, each flag is reported separately as '1' or
                        // '0' through the multiply-by -1 conversion.
                        retStr += string.Format("与下段同页：{0}|", (ParaRange.Paragraphs.KeepWithNext * -1).ToString());
                    }
                    if (prop.Contains("段前分页"))
                    {
                        retStr += string.Format("段前分页：{0}|", (ParaRange.Paragraphs.PageBreakBefore * -1).ToString());
                    }
                }
            }

            if (prop.Contains("取消行号"))
            {
                // NoLineNumber uses the same -1 to '1' conversion as the other flags.
                retStr += string.Format("取消行号：{0}|", (ParaRange.Paragraphs.NoLineNumber * -1).ToString());
            }

            return retStr.Trim(new char[] { '|' });
        }

        /// <summary>
        /// 指定段落查找自定段落里域的属性
        /// </summary>
        /// <param name="ParaRange"></param>
        /// <param name="prop"></param>
        /// <returns></returns>
        private string FindParaContentAttr(Com.Range ParaRange, string prop)
        {
            string retStr = "";
            // With '域代码', the codes of the fields in the first paragraph of the range are joined
            // by '|'; with '域值', their results are. When both keywords are given, codes come
            // first, then results.
            if (prop.Contains("域代码"))
            {
                foreach (Com.Field item in ParaRange.Paragraphs[1].Range.Fields)
                {
                    //域代码可能为空，需要验证
                    retStr += (item.Code != null && item.Code.Text != null) ? item.Code.Text + "|" : "";
                }
            }
            if (prop.Contains("域值"))
            {
                foreach (Com.Field item in ParaRange.Paragraphs[1].Range.Fields)
                {
                    //域值可能为空，需要验证
                    retStr += (item.Result != null && item.Result.Text != null) ? item.Result.Text + "|" : "";
                }
            }

            // An empty answer means neither keyword was present, or that paragraph has no fields
            // with readable code or result.
            return retStr.Trim(new char[] { '|' });
        }

        /// <summary>
        /// 按名称查找样式
        /// </summary>
        private Com.Style GetStyle(Com._Document doc)
        {
            Com.Style retVal = null;
            foreach (Com.Style item in doc.Styles)
            {
                // Each style's local name is compared with Find after removing spaces from both,
                // case-sensitively. The first match in collection order wins; null means none.
                // Example: Find '标题 1' matches a style named '标题1'.
                string styName = item.NameLocal;
                //样式排除空格的影响
                if (styName.Replace(" ", "").Equals(Find.Replace(" ", "")))
                {
                    retVal = item;
                    break;
                }
            }
            return retVal;

        }
        /// <summary>
        /// 获取样式的指定属性
        /// </summary>
        private string GetStyleProperties(Com._Document doc, string prop)
        {
            // Returns an empty string when no style matches Find. Otherwise it appends pairs for
            // each keyword in prop, in fixed order, in the same way as FindParaRangeCustomAttr but
            // reading the style's Font and ParagraphFormat.
            string backStr = "";
            Com.Style style = GetStyle(doc);
            if (style != null)
            {
                if (prop.Contains("字体"))
                {
                    // 'NameFarEast' in prop forces the East Asian font name; otherwise the Latin
                    // name is used unless it is empty.
                    if (prop.Contains("NameFarEast"))
                    {
                        backStr += string.Format("字体：{0}|", style.Font.NameFarEast.ToString());
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(style.Font.Name))
                        {
                            backStr += string.Format("字体：{0}|", style.Font.Name.ToString());
                        }
                        else
                        {
                            backStr += string.Format("字体：{0}|", style.Font.NameFarEast.ToString());
                        }
                    }
                }

                if (prop.ToUpper().Contains("西文Ascii".ToUpper()))
                {
                    backStr += string.Format("西文字体：{0}|", style.Font.NameAscii.ToString());
                }

                if (prop.Contains("字号"))
                {
                    backStr += string.Format("字号：{0}|", style.Font.Size.ToString());
                }

                if (prop.Contains("加粗"))
                {
                    // Only Word's -1 counts as bold here, giving 'true'; any other value gives
                    // 'false'.
                    backStr += string.Format("加粗：{0}|", style.Font.Bold == -1 ? "true" : "false");
                }

                if (prop.Contains("颜色"))
                {
                    backStr += string.Format("颜色：{0}|", style.Font.TextColor.RGB.ToString());
                }

                if (prop.Contains("对齐"))
                {
                    backStr += string.Format("对齐：{0}|", style.ParagraphFormat.Alignment.ToString());
                }

                if (prop.Contains("缩进"))
                {
                    if (prop.Contains("首行缩进"))
                    {
                        backStr += string.Format("缩进：{0}|", style.ParagraphFormat.CharacterUnitFirstLineIndent.ToString());
                    }
                    if (prop.Contains("左缩进"))
                    {
                        backStr += string.Format("左缩进：{0}|", style.ParagraphFormat.CharacterUnitLeftIndent.ToString());
                    }
                    if (prop.Contains("右缩进"))
                    {
                        backStr += string.Format("右缩进：{0}|", style.ParagraphFormat.CharacterUnitRightIndent.ToString());
                    }
                }

                if (prop.Contains("行距"))
                {
                    switch (style.ParagraphFormat.LineSpacingRule)
                    {
                        case Com.WdLineSpacing.wdLineSpaceSingle: backStr += "单倍行距"; break;
                        case Com.WdLineSpacing.wdLineSpace1pt5: backStr += "1.5 倍行距"; break;
                        case Com.WdLineSpacing.wdLineSpaceDouble: backStr += "2 倍行距"; break;
                        // Example: a multiple rule with LineSpacing 24 gives '行距：2倍', and an exact
                        // rule with 20 gives '行距：20磅'.
                        case Com.WdLineSpacing.wdLineSpaceMultiple: backStr += string.Format("行距：{0}倍", (style.ParagraphFormat.LineSpacing / 12).ToString()); break;
                        case Com.WdLineSpacing.wdLineSpaceAtLeast:
                        case Com.WdLineSpacing.wdLineSpaceExactly: backStr += string.Format("行距：{0}磅", style.ParagraphFormat.LineSpacing.ToString()); break;
                    }
                    backStr += "|";
                }

                if (prop.Contains("段前距"))
                {
                    if (prop.Contains("段前距(行)"))
                    {
                        //段前距：0行|
                        float result = style.ParagraphFormat.LineUnitBefore;
                        string strVal = result.ToString();
                        if (IsEqualFloat(result, 0) == true)
                        {
                            strVal = Math.Round(style.ParagraphFormat.LineUnitBefore / 12, 1).ToString();
                        }
                        backStr += string.Format("段前距：{0}行|", strVal);
                    }
                    if (prop.Contains("段前距(磅)"))
                    {
                        float result = style.ParagraphFormat.SpaceBefore;
                        string strVal = result.ToString();
                        if (IsEqualFloat(result, 0) == true)
                        {
                            strVal = Math.Round(style.ParagraphFormat.SpaceBefore / 12, 1).ToString();
                        }
                        backStr += string.Format("段前距：{0}磅|", strVal);
                    }
                }

                if (prop.Contains("段后距"))
                {
                    if (prop.Contains("段后距(行)"))
                    {
                        float result = style.ParagraphFormat.LineUnitAfter;
                        string strVal = result.ToString();
                        if (IsEqualFloat(result, 0) == true)
                        {
                            strVal = Math.Round(style.ParagraphFormat.LineUnitAfter / 12, 1).ToString();
                        }

                        backStr += string.Format("段后距：{0}行|", strVal);
                    }
                    if (prop.Contains("段后距(磅)"))
                    {
                        float result = style.ParagraphFormat.SpaceAfter;
                        string strVal = result.ToString();
                        if (IsEqualFloat(result, 0) == true)
                        {
                            strVal = Math.Round(style.ParagraphFormat.SpaceAfter / 12, 1).ToString();
                        }
                        backStr += string.Format("段后距：{0}磅|", strVal);
                    }

                }

                if (prop.Contains("与下段同页") || prop.Contains("段前分页"))
                {
                    if (prop.Contains("与下段同页或段前分页"))
                    {
                        // The combined form prints 'True' or 'False'; the separate forms below
                        // print '1' or '0'.
                        backStr += string.Format("与下段同页或段前分页：{0}|", (Math.Abs(style.ParagraphFormat.KeepWithNext) == 1 || Math.Abs(style.ParagraphFormat.PageBreakBefore) == 1));
                    }
                    else
                    {
                        if (prop.Contains("与下段同页"))
                        {
                            backStr += string.Format("与下段同页：{0}|", (style.ParagraphFormat.KeepWithNext * -1).ToString());
                        }
                        if (prop.Contains("段前分页"))
                        {
                            backStr += string.Format("段前分页：{0}|", (style.ParagraphFormat.PageBreakBefore * -1).ToString());
                        }
                    }
                }

                if (prop.Contains("边框") == true)
                {
                    // Each border side named in prop is collected in the fixed order top, bottom,
                    // left, right.
                    List<Com.Border> lstSideBorder = new List<Com.Border>();

                    //边框属性列表
                    Dictionary<string, Com.Border> dictionaryBorder = new Dictionary<string, Com.Border>();
                    if (prop.Contains("上边框") == true)
                    {
                        dictionaryBorder.Add("上边框", style.Borders[Com.WdBorderType.wdBorderTop]);
                    }
                    if (prop.Contains("下边框") == true)
                    {
                        dictionaryBorder.Add("下边框", style.Borders[Com.WdBorderType.wdBorderBottom]);
                    }
                    if (prop.Contains("左边框") == true)
                    {
                        dictionaryBorder.Add("左边框", style.Borders[Com.WdBorderType.wdBorderLeft]);
                    }
                    if (prop.Contains("右边框") == true)
                    {
                        dictionaryBorder.Add("右边框", style.Borders[Com.WdBorderType.wdBorderRight]);
                    }
                    foreach (string item in dictionaryBorder.Keys)
                    {
                        // For a visible side, colour and width are added when prop contains the
                        // side name followed by '颜#色' or '线宽'. The '#' is a literal character that
                        // prop must contain. A side that is not visible adds '未设置' plus the side
                        // name.
                        if (dictionaryBorder[item].Visible == true)
                        {
                            if (prop.Contains(item + "颜#色"))
                            {
                                backStr += string.Format("{0}颜色：{1}|", item, dictionaryBorder[item].Color.ToString());
                            }
                            if (prop.Contains(item + "线宽"))
                            {
                                backStr += string.Format("{0}线宽：{1}|", item, dictionaryBorder[item].LineWidth.ToString());
                            }
                        }
                        else
                        {
                            backStr += string.Format("未设置{0}|", item);
                        }
                    }
                    //选择了边框距离正文
                    if (prop.Contains("距正文") == true)
                    {
                        string resultStr = "";

                        // Distances are gathered as '上：n磅、' pieces and wrapped in parentheses
                        // after the final '、' is trimmed, for example '距正文边距：(上：1磅、下：4磅)'. If no
                        // side keyword is present, the result is '距正文边距：()'.
                        if (prop.Contains("距正文上边距") == true)
                        {
                            resultStr += string.Format("上：{0}磅、", style.ParagraphFormat.Borders.DistanceFromTop.ToString());
                        }
                        if (prop.Contains("距正文下边距") == true)
                        {
                            resultStr += string.Format("下：{0}磅、", style.ParagraphFormat.Borders.DistanceFromBottom.ToString());
                        }
                        if (prop.Contains("距正文左边距") == true)
                        {
                            resultStr += string.Format("左：{0}磅、", style.ParagraphFormat.Borders.DistanceFromLeft.ToString());
                        }
                        if (prop.Contains("距正文右边距") == true)
                        {
                            resultStr += string.Format("右：{0}磅、", style.ParagraphFormat.Borders.DistanceFromRight.ToString());
                        }

                        backStr += string.Format("距正文边距：({0})|", resultStr.Trim(new char[] { '、' }));
                    }
                }
                if (prop.Contains("多级列表") == true)
                {
                    if (prop.Contains("编号之后"))
                    {
                        // The list values come from the list level given by the style's
                        // ListLevelNumber in its list template.
                        Com.WdTrailingCharacter wdTrailingCharacter = style.ListTemplate.ListLevels[style.ListLevelNumber].TrailingCharacter;
                        backStr += string.Format("编号之后：{0}|", wdTrailingCharacter.ToString());
                    }
                    if (prop.Contains("编号对#齐方式"))
                    {
                        Com.WdListLevelAlignment wdListLevelAlignment = style.ListTemplate.ListLevels[style.ListLevelNumber].Alignment;
                        backStr += string.Format("编号对齐方式：{0}|", wdListLevelAlignment.ToString());
                    }
                    if (prop.Contains("编号位置"))
                    {
                        // The number position is converted by MsOfficeConvert.PToCm and printed
                        // with default formatting.
                        double wdListNumberPosition = MsOfficeConvert.PToCm(style.ListTemplate.ListLevels[style.ListLevelNumber].NumberPosition);
                        backStr += string.Format("编号位置：{0}|", wdListNumberPosition.ToString());
                    }
                    if (prop.Contains("编号文本缩#进位置"))
                    {
                        // 默认情况下返回的结果值为磅，需进行磅值转化成厘米
                        double wdListNumberText = MsOfficeConvert.PToCm(style.ListTemplate.ListLevels[style.ListLevelNumber].TextPosition);
                        // The text position uses the same conversion but is formatted to one
                        // decimal place.
                        backStr += string.Format("文本缩进位置：{0}|", wdListNumberText.ToString("0.0"));
                    }
                }
                if (prop.Contains("制表位"))
                {
                    StringBuilder retVal = new StringBuilder();
                    //TabStops集合保持升序
                    foreach (Com.TabStop tabStop in style.ParagraphFormat.TabStops)
                    {
                        // Each tab stop becomes 'position/10.5_alignment_leader', and the entries
                        // are joined by ','. Example: position 42 with left alignment and no
                        // leader gives '4_wdAlignTabLeft_wdTabLeaderSpaces'.
                        retVal.Append((tabStop.Position / 10.5) + "_" + tabStop.Alignment.ToString() + "_" + tabStop.Leader.ToString() + ",");
                    }

                    backStr += string.Format("制表位：{0}|", retVal.ToString().TrimEnd(new char[] { ',' }));
                }

                if (prop.Contains("底纹"))
                {
                    // The shading colour is written as the enum or number that Word returns for
                    // BackgroundPatternColor.
                    backStr += string.Format("底纹：{0}|", style.Shading.BackgroundPatternColor);
                }
            }

            // Only the outer '|' is trimmed, so an empty result means either no style or no
            // recognised keyword.
            return backStr.Trim(new char[] { '|' });
        }

        /// <summary>
        /// 获取所有自定义属性
        /// </summary>
        /// <param name="ParaRange"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        private string GetCustomAttr(Com.Range ParaRange, string condition)
        {
            // condition is a keyword string: each effect keyword it contains appends that effect's
            // readings to retStr. Labels and separators matter, because the summary at the end
            // searches retStr for exact default texts.
            string retStr = "";

            bool bFlag = false;

            if (condition.Contains("恰当的文本效果") == true)
            {
                // '恰当的文本效果' expands the condition with the shadow, outline, bevel and reflection
                // keywords, and sets bFlag. With bFlag set, the readings are replaced at the end
                // by a True/False summary per effect.
                condition += "阴影";
                condition += "文本轮廓";
                condition += "文本效果：顶部棱台类型|顶部棱台宽度|顶部棱台高度|底部棱台类型|底部棱台宽度|底部棱台高度|棱台深度|曲面图大小|材料";
                condition += "文本效果:映像|预设";
                condition += "阴影";

                bFlag = true;
            }

            if (condition.Contains("阴影") == true)
            {
                string strShadow = "";
                // The shadow preset is written as style and type together, followed by X, Y, blur
                // and transparency, each as its own '|'-terminated pair.
                strShadow += string.Format("阴影-预设样式：{0} {1}|", ParaRange.Font.TextShadow.Style, ParaRange.Font.TextShadow.Type);
                strShadow += string.Format("阴影-X：{0}|", ParaRange.Font.TextShadow.OffsetX);
                strShadow += string.Format("阴影-Y：{0}|", ParaRange.Font.TextShadow.OffsetY);

                strShadow += string.Format("阴影-模糊：{0}|", ParaRange.Font.TextShadow.Blur);
                strShadow += string.Format("阴影-透明度：{0}|", ParaRange.Font.TextShadow.Transparency);

                retStr += strShadow;
            }

            // '阴*影颜色' is a literal substring that includes the '*'. The shadow colour is also
            // added whenever bFlag is set.
            if (condition.Contains("阴*影颜色") || bFlag)
            {
                retStr = retStr + "阴影颜色：" + ParaRange.Font.TextShadow.ForeColor.RGB.ToString() + "|";
            }

            if (condition.Contains("文本填充") == true)
            {
                string strFillText = "";
                // A mixed fill is reported as no fill. Gradient and solid fills add details. Any
                // other fill type adds nothing beyond the empty text.
                if (ParaRange.Font.Fill.Type == MsoFillType.msoFillMixed)
                {
                    strFillText = "文本填充 - 无";
                }
                else if (ParaRange.Font.Fill.Type == MsoFillType.msoFillGradient)
                {
                    //渐变
                    strFillText = "文本填充 - 渐变|";
                    // A condition exactly equal to '文本填充' turns on the preset colours, type, style
                    // and angle for gradients, and the transparency for solid fills.
                    if (condition.Contains("渐变填充-预设颜色") || condition.Equals("文本填充"))
                    {
                        strFillText += string.Format("渐变填充-预设颜色(ForeColor:{0}|BackColor:{1})|", ParaRange.Font.Fill.ForeColor.RGB.ToString(), ParaRange.Font.Fill.BackColor.RGB.ToString());
                    }
                    if (condition.ToUpper().Contains("渐变填充-类型") || condition.Equals("文本填充"))
                    {
                        strFillText += string.Format("类型：{0}|", ParaRange.Font.Fill.Type);
                    }
                    if (condition.ToUpper().Contains("渐变填充-样式") || condition.Equals("文本填充"))
                    {
                        strFillText += "Style：" + ParaRange.Font.Fill.GradientStyle.ToString() + "|";
                    }
                    if (condition.ToUpper().Contains("渐变填充-方向") || condition.Equals("文本填充"))
                    {
                        // The gradient angle, variant and degree reads are each wrapped in
                        // try/catch, so one unreadable property does not drop the others.
                        try
                        {
                            strFillText += string.Format("方向：{0}|", ParaRange.Font.Fill.GradientAngle);
                        }
                        catch
                        {

                        }
                    }
                    if (condition.ToUpper().Contains("渐变变体".ToUpper()))
                    {
                        try
                        {
                            strFillText += "GradientVariant：" + ParaRange.Font.Fill.GradientVariant.ToString() + "|";
                        }
                        catch
                        {

                        }
                    }
                    if (condition.ToUpper().Contains("渐变深度"))
                    {
                        try
                        {
                            strFillText += "GradientDegree：" + ParaRange.Font.Fill.GradientDegree.ToString() + "|";
                        }
                        catch
                        {

                        }
                    }

                    if (condition.Contains("渐变填充-渐变亮度"))
                    {
                        // The brightness reading is the foreground colour's TintAndShade value.
                        strFillText += string.Format("渐变填充-渐变亮度:{0})|", ParaRange.Font.Fill.ForeColor.TintAndShade.ToString());
                    }
                }
                else if (ParaRange.Font.Fill.Type == MsoFillType.msoFillSolid)
                {
                    // A solid fill always reports its foreground RGB value, followed by the
                    // transparency when requested.
                    strFillText = string.Format("文本填充 - 纯色:{0}|", ParaRange.Font.Fill.ForeColor.RGB.ToString());

                    if (condition.Contains("文本填充-透明度") || condition.Equals("文本填充"))
                    {
                        strFillText += string.Format("透明度:{0}|", ParaRange.Font.Fill.Transparency.ToString());
                    }
                }

                retStr += strFillText;
            }

            if (condition.Contains("文本轮廓") == true)
            {
                string strLineText = "";
                // An invisible outline reports '无线条|'. Otherwise each '文本边框…' keyword adds one
                // reading. The block always starts with the '文本边框：' prefix.
                if (ParaRange.Font.Line.Visible == MsoTriState.msoFalse)
                {
                    strLineText += "无线条|";
                }
                else
                {
                    if (condition.ToUpper().Contains("文本边框类型"))
                    {
                        strLineText += string.Format("类型:{0}|", ParaRange.Font.Line.Style.ToString());
                    }
                    if (condition.ToUpper().Contains("文本边框短划线类型"))
                    {
                        strLineText += string.Format("短划线类型:{0}|", ParaRange.Font.Line.DashStyle.ToString());
                    }
                    if (condition.ToUpper().Contains("文本边框宽度"))
                    {
                        strLineText += string.Format("宽度:{0}|", ParaRange.Font.Line.Weight.ToString());
                    }
                    if (condition.ToUpper().Contains("文本边框透明度"))
                    {
                        strLineText += string.Format("透明度:{0}|", ParaRange.Font.Line.Transparency.ToString());
                    }
                    if (condition.ToUpper().Contains("文本边框颜色"))
                    {
                        strLineText += string.Format("颜色:{0}|", ParaRange.Font.Line.ForeColor.RGB.ToString());
                    }
                }
                // There is no separator before '文本边框：', so it directly follows whatever the
                // previous block wrote.
                retStr += string.Format("文本边框：{0}", strLineText);
            }

            if (condition.Contains("文本效果") == true)
            {
                //棱台	start
                if (condition.Contains("棱台"))
                {
                    // Bevel readings need both '文本效果' and '棱台' in the condition, then '顶部棱台' or
                    // '底部棱台' plus '类型', '宽度' or '高度'. These generic words apply to every side that
                    // is named.
                    if (condition.Contains("顶部棱台"))
                    {
                        //“类型”
                        if (condition.Contains("类型"))
                        {
                            retStr += string.Format("顶部棱台类型:{0}|", ParaRange.Font.ThreeD.BevelTopType.ToString());
                        }
                        //“宽度”
                        if (condition.Contains("宽度"))
                        {
                            retStr += string.Format("顶部棱台宽度:{0}|", ParaRange.Font.ThreeD.BevelTopInset.ToString());
                        }
                        //“高度”
                        if (condition.Contains("高度"))
                        {
                            retStr += string.Format("顶部棱台高度:{0}|", ParaRange.Font.ThreeD.BevelTopDepth.ToString());
                        }
                    }

                    if (condition.Contains("底部棱台"))
                    {
                        //“类型”
                        if (condition.Contains("类型"))
                        {
                            retStr += string.Format("底部棱台类型:{0}|", ParaRange.Font.ThreeD.BevelBottomType.ToString());
                        }
                        //“宽度”
                        if (condition.Contains("宽度"))
                        {
                            retStr += string.Format("底部棱台宽度:{0}|", ParaRange.Font.ThreeD.BevelBottomInset.ToString());
                        }
                        //“高度”
                        if (condition.Contains("高度"))
                        {
                            retStr += string.Format("底部棱台高度:{0}|", ParaRange.Font.ThreeD.BevelBottomDepth.ToString());
                        }
                    }

                    //“深度”
                    if (condition.Contains("深度"))
                    {
                        //“棱台深度”
                        if (condition.Contains("棱台深度"))
                        {
                            // '棱台深度' reports the extrusion depth. '棱台#深度颜色' below requires the
                            // literal '#'.
                            retStr += string.Format("深度:{0}|", ParaRange.Font.ThreeD.Depth.ToString());
                        }
                        //“棱台深度颜色”
                        if (condition.Contains("棱台#深度颜色"))
                        {
                            retStr += string.Format("深度颜色:{0}|", ParaRange.Font.ThreeD.ExtrusionColor.RGB.ToString());
                        }
                    }
                    //“曲面图”
                    if (condition.Contains("曲面图"))
                    {
                        //“曲面图大小”
                        if (condition.Contains("曲面图大小"))
                        {
                            // The contour width and colour are reported as numbers, the colour as
                            // an RGB integer.
                            retStr += string.Format("曲面图大小:{0}|", ParaRange.Font.ThreeD.ContourWidth.ToString());
                        }
                        //“曲面图颜色”
                        if (condition.Contains("曲面图颜色"))
                        {
                            retStr += string.Format("曲面图颜色:{0}|", ParaRange.Font.ThreeD.ContourColor.RGB.ToString());
                        }
                    }
                    //“材料”
                    if (condition.Contains("材料"))
                    {
                        // The preset material is the enum member name, for example
                        // 'msoPresetMaterialMixed' when unset.
                        retStr += string.Format("材料:{0}|", ParaRange.Font.ThreeD.PresetMaterial.ToString());
                    }
                }
                //棱台	end

                //“映像”处理 start
                if (condition.Contains("映像") == true)
                {
                    // '映像' is written without a trailing '|', so the first reading joins to it, as
                    // in '映像预设:…'. Transparency, size, blur and offset are always added with two
                    // decimals.
                    retStr += "映像";
                    //“预设”下的选项
                    if (condition.Contains("预设"))
                    {
                        retStr += string.Format("预设:{0}|", ParaRange.Font.Reflection.Type.ToString());
                    }
                    //“映像-透明度”
                    retStr += string.Format("透明度:{0}|", ParaRange.Font.Reflection.Transparency.ToString("0.00"));
                    //“映像-大小”
                    retStr += string.Format("大小:{0}|", ParaRange.Font.Reflection.Size.ToString("0.00"));
                    //“映像-模糊”
                    retStr += string.Format("模糊:{0}|", ParaRange.Font.Reflection.Blur.ToString("0.00"));
                    //“映像-距离”
                    retStr += string.Format("距离:{0}|", ParaRange.Font.Reflection.Offset.ToString("0.00"));
                }
                //“映像” end
            }

            if (condition.Contains("发光") == true)
            {
                string strGlowText = "";
                // The glow is written as 'RGB radius themeColor', separated by spaces, with no
                // trailing '|'.
                strGlowText = ParaRange.Font.Glow.Color.RGB.ToString();
                strGlowText += " " + ParaRange.Font.Glow.Radius.ToString();
                strGlowText += " " + ParaRange.Font.Glow.Color.ObjectThemeColor.ToString();
                retStr += string.Format("发光：{0}", strGlowText);
            }

            // Each effect is judged unset when retStr contains its all-default reading text, so
            // the answer looks like '阴影：True|边框：False|…', with True meaning the readings differ
            // from those defaults. These checks depend on the exact labels and separators written
            // above.
            if (bFlag)
            {
                string strResult = "";
                strResult += string.Format("阴影：{0}|", !retStr.Contains("阴影-预设样式：msoShadowStyleInnerShadow 0|阴影-X：0|阴影-Y：0|阴影-模糊：0|阴影-透明度：0"));
                strResult += string.Format("边框：{0}|", !retStr.Contains("文本边框：无线条"));
                strResult += string.Format("棱台：{0}|", !retStr.Contains("顶部棱台类型:msoBevelTypeMixed|顶部棱台宽度:0|顶部棱台高度:0|底部棱台类型:msoBevelTypeMixed|底部棱台宽度:0|底部棱台高度:0|深度:0|曲面图大小:0|材料:msoPresetMaterialMixed"));
                strResult += string.Format("映像：{0}|", !retStr.Contains("映像预设:msoReflectionTypeNone"));
                strResult += string.Format("发光：{0}|", !retStr.Contains("发光：0 0 wdNotThemeColor"));
                retStr = strResult.Trim(new char[] { '|' });
            }

            // Only the outer '|' characters are trimmed; the inner separators of the readings
            // remain.
            return retStr.Trim(new char[] { '|' });
        }
    }
}
