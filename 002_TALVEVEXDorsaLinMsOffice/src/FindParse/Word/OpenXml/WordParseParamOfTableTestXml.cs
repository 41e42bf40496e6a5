/*
 * Reads one formatting property of a numbered table in a Wordprocessing document body through the
 * Open XML SDK and returns it as text in a KsAnswerOfString for keyword scoring. GetKsAnswer turns
 * the property key into a WordTableTestEnum and checks the table number. It then runs one branch
 * per property: style id, outer border theme colour, line type or width, and inner border theme
 * colour, line type or width. The colour branches turn each border's theme colour, shade and tint
 * into a label with word_TestContentChange_xml, which reads the theme name from the same
 * MainDocumentPart. Where several sides or directions are read, they must give identical text, or
 * a fixed "mixed" message becomes the answer.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Linq;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.Log;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.OpenXml
{
    /// <summary>
    /// 在微软Office文件内寻找关键字-分析参数
    /// 路径:对象或对象集合
    /// WordParseParamOfTableTest
    /// </summary>
    [Serializable]
    public class WordParseParamOfTableTestXml : AbstractWordParseParamOfTableTest
    {
        #region "字段"
        /// <summary>
        /// 日志
        /// </summary>
        private ILogger log = LoggerClient.GetLogger("WordParseParamOfTableTestXml");
        #endregion

        #region "方法"        
        /// <summary>
        /// 根据Office文件得到关键字分析的参数(关键字与答案的关联集合)
        /// </summary>
        /// <param name="obj">Office文件内部对象(MainDocumentPart)</param>
        /// <param name="scoringResourcePath">关键字分析资源路径(用于格式资源非法或者未知时替换处理的数据)，没有则为null</param>
        /// <returns>关键字分析的参数(关键字与答案的关联集合)</returns>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            // The answer object is created before any check, so each early exit below returns this
            // same instance with either ErrInfo or KsAnswerTxt filled in by this method.
            KsAnswerOfString ksAnswer = new KsAnswerOfString();
            // `as` yields null both for a null argument and for any object that is not a
            // MainDocumentPart, so the single check below covers both cases.
            MainDocumentPart mdPart = obj as MainDocumentPart;
            if (null == mdPart)
            {
                // This is the only exception the method raises itself; problems found inside the
                // document are reported through the returned answer text.
                throw new IllegalMarkParamException("WordParseParamOfTableTestXml", "不是要求的WordprocessingDocument(OpenXml)类型");
            }
            // Starting at NotSupport means a key that fails to parse and a key that names
            // NotSupport both reach the same rejection below.
            WordTableTestEnum WordTableTest_wordParseType = WordTableTestEnum.NotSupport;//属性类型
            try
            {
                // Enum.Parse with ignoreCase true accepts the key in any letter case, e.g.
                // "tablestyle" gives TableStyle; a null, empty or unknown name throws and is
                // caught below, while a numeric string is accepted and cast even if no member has
                // that value.
                WordTableTest_wordParseType = (WordTableTestEnum)System.Enum.Parse(typeof(WordTableTestEnum), OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                // Every parse failure folds into NotSupport, so a bad key produces an error text
                // in the answer rather than an exception.
                WordTableTest_wordParseType = WordTableTestEnum.NotSupport;
            }
            // NotSupport returns at once with ErrInfo set and no table is read.
            if (WordTableTest_wordParseType == WordTableTestEnum.NotSupport)
            {
                ksAnswer.ErrInfo = "不支持的属性类型！";
                return ksAnswer;
            }
            // Every branch takes tables from doc.Body with Descendants, in document order, so
            // tables nested inside another table's cells are counted and numbered as well.
            DocumentFormat.OpenXml.Wordprocessing.Document doc = mdPart.Document;
            // A TableNo past the last table is reported as "table not found" for every key.
            if (TableNo > doc.Body.Descendants<Table>().Count())
            {
                ksAnswer.ErrInfo = "未找到指定的表格";
                return ksAnswer;
            }
            // The style branch re-counts the tables, clamps TableNo and then walks the tables to
            // the chosen one, returning its style id.
            if (WordTableTest_wordParseType == WordTableTestEnum.TableStyle)
            {                
                //表格计数
                int tableAmount = doc.Body.Descendants<Table>().Count();
                if (TableNo > tableAmount)
                {
                    ksAnswer.ErrInfo = "未找到指定的表格";
                    return ksAnswer;
                }
                else
                {
                    // A TableNo of zero or below is raised to 1 and written back to this instance,
                    // so later calls on the same object also see 1.
                    if (this.TableNo <= 1)
                    {
                        this.TableNo = 1;
                    }
                    // index counts from 1 so it compares directly with the 1-based TableNo; e.g.
                    // TableNo 3 matches the third table that Descendants yields.
                    int index = 0;
                    foreach (var table in doc.Body.Descendants<Table>())
                    {
                        index++;
                        if (index == TableNo)
                        {
                            if (table.Descendants<TableProperties>() != null)
                            {
                                // The first TableProperties under the table is used; by the schema
                                // a table's own properties come first among its children, ahead of
                                // those of any nested table.
                                if (table.Descendants<TableProperties>().FirstOrDefault().TableStyle != null)
                                {
                                    // Val.Value is the style id text as stored in the document; it
                                    // becomes KsAnswerTxt and the method returns at once, which
                                    // ends the loop at the match.
                                    ksAnswer.KsAnswerTxt = table.Descendants<TableProperties>().FirstOrDefault().TableStyle.Val.Value;
                                    return ksAnswer;
                                }
                            }
                        }
                    }
                    // Reached when the chosen table carries no style element; KsAnswerTxt is not
                    // set here and only the description explains the empty result.
                    ksAnswer.KsAnswerDescription = "得到表格样式为空";
                }
                
            }
            else if (WordTableTest_wordParseType == WordTableTestEnum.OutsideLine_ThemeColor)
            {
                /////表格外边框颜色测试
                string strTableBorderUp = "";
                // For each side, strTableBorderUp1 holds the theme colour name text,
                // strTableBorderUp2 its integer form, strTableBorderUp3 the shade label and
                // strTableBorderUp the tint label; all four are cleared after each side so nothing
                // leaks into the next one.
                string strTableBorderUp1 = "";
                string strTableBorderUp2 = "";
                string strTableBorderUp3 = "";
                // shade and tint first hold the byte parsed from the document's hex text and are
                // then overwritten with the derived percentage.
                int shade;//亮度数值
                int tint;//淡色数值
                // One result text per side; the final check compares these four strings exactly.
                string strtopColor = "";
                string strrighttColor = "";
                string strbottomColor = "";
                string strleftColor = "";
                // ElementAt is zero-based, so TableNo 1 picks the first table. This branch and the
                // later branches use TableNo as given, without the clamping done in the TableStyle
                // branch; ParseScoringOfTableTest already raises a TableNo below 1 to 1.
                var tblProp = doc.Body.Descendants<Table>().ElementAt<Table>(this.TableNo-1);
                // Count() here counts the child elements of the chosen table, so any table with
                // rows or properties takes this branch and the else message applies only to a
                // table with no children.
                if (tblProp.Count() > 0)
                {
                    // Each side is looked up first among the table-level TableProperties borders
                    // and, only when that yields null, among the first TableCellProperties in the
                    // table, which belongs to the first cell.
                    var topBorders = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<TopBorder>().FirstOrDefault() ?? tblProp.Descendants<TableCellProperties>().FirstOrDefault().Descendants<TopBorder>().FirstOrDefault();
                    if (topBorders != null)
                    {
                        //设置边框颜色
                        if (topBorders.ThemeColor != null)
                        {
                            // InnerText is the colour name exactly as written in the XML
                            // attribute, such as "accent1", which the helper maps to a name label;
                            // the integer form on the next line selects a second label.
                            strTableBorderUp1 = topBorders.ThemeColor.InnerText.ToString();
                            strTableBorderUp2 = Convert.ToInt32(topBorders.ThemeColor.Value).ToString();
                        }
                        //设置边框主题色加深
                        if (topBorders.ThemeShade != null)
                        {
                            // ThemeShade is two hex digits, so base-16 parsing turns e.g. "BF"
                            // into 191.
                            shade = Convert.ToInt32(topBorders.ThemeShade.Value, 16);
                            // Worked example: 191 / 255.0 * 100 = 74.9, Convert.ToInt32 rounds
                            // that to 75, and 100 - 75 gives 25, so the label reads "深色 25%"; a
                            // value of "FF" gives 0%.
                            shade = 100 - Convert.ToInt32((shade / 255.0) * 100);
                            strTableBorderUp3 = "深色 " + shade.ToString()+"%";
                        }
                        //设置边框主题色淡化
                        if (topBorders.ThemeTint != null)
                        {
                            // Tint uses the same conversion: "99" is 153, 153 / 255.0 * 100 = 60,
                            // and 100 - 60 yields "淡色 40%".
                            tint = Convert.ToInt32(topBorders.ThemeTint.Value, 16);
                            tint = 100 - Convert.ToInt32((tint / 255.0) * 100);
                            strTableBorderUp = "淡色 "+tint.ToString() + "%";
                        }
                        // Both parts stay empty only when the border has no ThemeColor attribute,
                        // e.g. a border coloured with a fixed RGB value, so this side is reported
                        // as not using a theme colour.
                        if (strTableBorderUp1 == "" && strTableBorderUp2 == "")
                        {
                            strtopColor = "外框线上边设置了标准色或其他颜色，而题目要求主题颜色。";
                        }
                        else
                        {
                            // The helper returns an empty string for any token it does not know,
                            // so an unmapped colour still yields a side text, only with blank
                            // parts.
                            strTableBorderUp1 = word_TestContentChange_xml("ThemeColorName1", mdPart, strTableBorderUp1);//取主题色的名字
                            strTableBorderUp2 = word_TestContentChange_xml("ThemeColorName2", mdPart, strTableBorderUp2);//取主题色
                            // Example: integer label "蓝色", name label "强调文字颜色 1", shade "深色 25%"
                            // and no tint give "蓝色 强调文字颜色 1,深色 25%"; when both shade and tint
                            // exist they are joined with no separator.
                            strtopColor = strTableBorderUp2 + " " + strTableBorderUp1 + "," + strTableBorderUp3.Trim() + strTableBorderUp.Trim();
                        }
                    }
                    else
                    {
                        // A side with no border element in either place gets its own message, and
                        // the wording differs from side to side.
                        strtopColor = "未设置外框线的上边。";
                    }
                    // Cleared before the right side; without this a right border lacking a shade
                    // would reuse the top side's shade label.
                    strTableBorderUp1 = "";
                    strTableBorderUp2 = "";
                    strTableBorderUp3 = "";
                    strTableBorderUp = "";

                    //右边
                    var rightBorders = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<RightBorder>().FirstOrDefault() ?? tblProp.Descendants<TableCellProperties>().FirstOrDefault().Descendants<RightBorder>().FirstOrDefault();
                    if (rightBorders != null)
                    {
                        //设置边框颜色
                        if (rightBorders.ThemeColor != null)
                        {
                            strTableBorderUp1 = rightBorders.ThemeColor.InnerText.ToString();
                            strTableBorderUp2 = Convert.ToInt32(rightBorders.ThemeColor.Value).ToString();

                        }
                        //设置边框主题色加深
                        if (rightBorders.ThemeShade != null)
                        {
                            shade = Convert.ToInt32(rightBorders.ThemeShade.Value, 16);
                            shade = 100 - Convert.ToInt32((shade / 255.0) * 100);
                            strTableBorderUp3 = "深色 " + shade.ToString() + "%";
                        }
                        //设置边框主题色淡化
                        if (rightBorders.ThemeTint != null)
                        {
                            tint = Convert.ToInt32(rightBorders.ThemeTint.Value, 16);
                            tint = 100 - Convert.ToInt32((tint / 255.0) * 100);
                            strTableBorderUp = "淡色 " + tint.ToString() + "%";
                        }
                        // Same non-theme test as for the top side.
                        if (strTableBorderUp1 == "" && strTableBorderUp2 == "")
                        {
                            strrighttColor = "外框线右边设置了标准色或其他颜色，而题目要求主题颜色。";
                        }
                        else
                        {
                            strTableBorderUp1 = word_TestContentChange_xml("ThemeColorName1", mdPart, strTableBorderUp1);
                            strTableBorderUp2 = word_TestContentChange_xml("ThemeColorName2", mdPart, strTableBorderUp2);
                            strrighttColor = strTableBorderUp2 + " " + strTableBorderUp1 + "," + strTableBorderUp3.Trim() + strTableBorderUp.Trim();
                        }
                    }
                    else
                    {
                        strrighttColor = "未设置外框线的右边。";
                    }
                    strTableBorderUp1 = "";
                    strTableBorderUp2 = "";
                    strTableBorderUp3 = "";
                    strTableBorderUp = "";

                    //底边
                    var bottomBorders = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<BottomBorder>().FirstOrDefault() ?? tblProp.Descendants<TableCellProperties>().FirstOrDefault().Descendants<BottomBorder>().FirstOrDefault();
                    if (bottomBorders != null)
                    {
                        //设置边框颜色
                        if (bottomBorders.ThemeColor != null)
                        {
                            strTableBorderUp1 = bottomBorders.ThemeColor.InnerText.ToString();
                            strTableBorderUp2 = Convert.ToInt32(bottomBorders.ThemeColor.Value).ToString();
                        }
                        //设置边框主题色加深
                        if (bottomBorders.ThemeShade != null)
                        {
                            shade = Convert.ToInt32(bottomBorders.ThemeShade.Value, 16);
                            shade = 100 - Convert.ToInt32((shade / 255.0) * 100);
                            strTableBorderUp3 = "深色 " + shade.ToString() + "%";
                        }
                        //设置边框主题色淡化
                        if (bottomBorders.ThemeTint != null)
                        {
                            tint = Convert.ToInt32(bottomBorders.ThemeTint.Value, 16);
                            tint = 100 - Convert.ToInt32((tint / 255.0) * 100);
                            strTableBorderUp = "淡色 " + tint.ToString() + "%";
                        }
                        if (strTableBorderUp1 == "" && strTableBorderUp2 == "")
                        {
                            strbottomColor = "外框线底边设置了标准色或其他颜色，而题目要求主题颜色。";
                        }
                        else
                        {
                            strTableBorderUp1 = word_TestContentChange_xml("ThemeColorName1", mdPart, strTableBorderUp1);
                            strTableBorderUp2 = word_TestContentChange_xml("ThemeColorName2", mdPart, strTableBorderUp2);
                            strbottomColor = strTableBorderUp2 + " " + strTableBorderUp1 + "," + strTableBorderUp3.Trim() + strTableBorderUp.Trim();
                        }
                    }
                    else
                    {
                        strbottomColor = "未设置外框线的底边。";
                    }
                    strTableBorderUp1 = "";
                    strTableBorderUp2 = "";
                    strTableBorderUp3 = "";
                    strTableBorderUp = "";

                    //左边框
                    var leftBorders = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<LeftBorder>().FirstOrDefault() ?? tblProp.Descendants<TableCellProperties>().FirstOrDefault().Descendants<LeftBorder>().FirstOrDefault();
                    if (leftBorders != null)
                    {
                        //设置边框颜色
                        if (leftBorders.ThemeColor != null)
                        {
                            strTableBorderUp1 = leftBorders.ThemeColor.InnerText.ToString();
                            strTableBorderUp2 = Convert.ToInt32(leftBorders.ThemeColor.Value).ToString();
                        }
                        //设置边框主题色加深
                        if (leftBorders.ThemeShade != null)
                        {
                            shade = Convert.ToInt32(leftBorders.ThemeShade.Value, 16);
                            shade = 100 - Convert.ToInt32((shade / 255.0) * 100);
                            strTableBorderUp3 = "深色 " + shade.ToString() + "%";
                        }
                        //设置边框主题色淡化
                        if (leftBorders.ThemeTint != null)
                        {
                            tint = Convert.ToInt32(leftBorders.ThemeTint.Value, 16);
                            tint = 100 - Convert.ToInt32((tint / 255.0) * 100);
                            strTableBorderUp = "淡色 " + tint.ToString() + "%";
                        }
                        if (strTableBorderUp1 == "" && strTableBorderUp2 == "")
                        {
                            strleftColor = "外框线左边设置了标准色或其他颜色，而题目要求主题颜色。";
                        }
                        else
                        {
                            strTableBorderUp1 = word_TestContentChange_xml("ThemeColorName1", mdPart, strTableBorderUp1);
                            strTableBorderUp2 = word_TestContentChange_xml("ThemeColorName2", mdPart, strTableBorderUp2);
                            strleftColor = strTableBorderUp2 + " " + strTableBorderUp1 + "," + strTableBorderUp3.Trim() + strTableBorderUp.Trim();
                        }
                    }
                    else
                    {
                        strleftColor = "未设置外框线的左边。";
                    }
                    //对边框主题色进行检查
                    if ((strtopColor == strrighttColor && strrighttColor == strbottomColor && strbottomColor == strleftColor)
                        || (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<TopBorder>().FirstOrDefault() == null && strtopColor == strleftColor))
                    {
                        // The top side's text stands for all sides, e.g. "蓝色 强调文字颜色 1,深色 25%".
                        ksAnswer.KsAnswerTxt = strtopColor;
                    }
                    else
                    {
                        // Any difference, even only in the shade or tint percentage, produces the
                        // mixed-colour message.
                        ksAnswer.KsAnswerTxt = "外框线主题颜色设置了混合色。";
                    }
                }
                else
                {
                    ksAnswer.KsAnswerTxt = "未设置外框线。";
                }
            }
            else if (WordTableTest_wordParseType == WordTableTestEnum.OutsideLineStyle)
            {
                ////////表格外框线线型测试
                string strTopBorderType = "";//上边框
                // Each side string starts empty and receives either the border's line type text or
                // a per-side "not set" message.
                string strRightBorderType = "";//右边框
                string strLeftBorderType = "";
                string strBottomBorderType = "";
                // Table selection is the same as in the colour branch.
                var tblProp = doc.Body.Descendants<Table>().ElementAt<Table>(this.TableNo-1);
                if (tblProp.Count() > 0)
                {
                    // Only the table-level TableProperties borders are read here; the cell-level
                    // fallback used for colours is not consulted.
                    if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<TopBorder>() != null)
                    {
                        // `?.Val` is null both when the side has no border element and when the
                        // element has no val attribute, and either case gives the not-set message.
                        if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<TopBorder>().FirstOrDefault()?.Val != null)
                        {
                            // The text produced by Val's ToString is what gets compared and
                            // returned as the line type.
                            strTopBorderType = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<TopBorder>().FirstOrDefault().Val.ToString();
                        }
                        else
                        {
                            strTopBorderType = "未设置外框线的上边。";
                        }
                    }
                    if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<RightBorder>() != null)
                    {
                        if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<RightBorder>().FirstOrDefault()?.Val != null)
                        {
                            strRightBorderType = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<RightBorder>().FirstOrDefault().Val.ToString();
                        }
                        else
                        {
                            strRightBorderType = "未设置外框线的右边。";
                        }
                    }
                    if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<BottomBorder>() != null)
                    {
                        if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<BottomBorder>().FirstOrDefault()?.Val!= null)
                        {
                            strBottomBorderType = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<BottomBorder>().FirstOrDefault().Val.ToString();
                        }
                        else
                        {
                            strBottomBorderType = "未设置外框线的底边。";
                        }
                    }
                    if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<LeftBorder>() != null)
                    {
                        if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<LeftBorder>().FirstOrDefault()?.Val!= null)
                        {
                            strLeftBorderType = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<LeftBorder>().FirstOrDefault().Val.ToString();
                        }
                        else
                        {
                            strLeftBorderType = "未设置外框线的左边。";
                        }
                    }
                    // All four texts must match exactly; because each missing side carries its own
                    // message, one missing side is enough to make the result mixed.
                    if (strTopBorderType == strRightBorderType && strRightBorderType == strLeftBorderType && strLeftBorderType == strBottomBorderType)
                    {
                        ksAnswer.KsAnswerTxt = strTopBorderType;
                    }
                    else
                    {
                        ksAnswer.KsAnswerTxt = "外框线线型设置了混合型。";
                    }
                }
                else
                {
                    // Reached only for a table element with no children at all.
                    ksAnswer.KsAnswerTxt = "未设置外框线。";
                }
            }
            else if (WordTableTest_wordParseType == WordTableTestEnum.OutsideLineWidth)
            {
                ////////表格外框线线型宽度
                string strTopBorderType = "";//上边框
                // Same structure as the line-type branch, with Size read instead of Val.
                string strRightBorderType = "";//右边框
                string strLeftBorderType = "";
                string strBottomBorderType = "";
                var tblProp = doc.Body.Descendants<Table>().ElementAt<Table>(this.TableNo-1);
                if (tblProp.Count() > 0)
                {
                    if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<TopBorder>() != null)
                    {
                        // Size is the sz attribute, which WordprocessingML counts in eighths of a
                        // point, so "4" means a half-point line and "12" a 1.5-point line.
                        if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<TopBorder>().FirstOrDefault()?.Size != null)
                        {
                            // The number is returned as text with no unit conversion.
                            strTopBorderType = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<TopBorder>().FirstOrDefault().Size.ToString();
                        }
                        else
                        {
                            strTopBorderType = "未设置外框线的上边。";
                        }
                    }
                    if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<RightBorder>() != null)
                    {
                        if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<RightBorder>().FirstOrDefault()?.Size != null)
                        {
                            strRightBorderType = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<RightBorder>().FirstOrDefault().Size.ToString();
                        }
                        else
                        {
                            strRightBorderType = "未设置外框线的右边。";
                        }
                    }
                    if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<BottomBorder>() != null)
                    {
                        if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<BottomBorder>().FirstOrDefault()?.Size != null)
                        {
                            strBottomBorderType = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<BottomBorder>().FirstOrDefault().Size.ToString();
                        }
                        else
                        {
                            strBottomBorderType = "未设置外框线的底边。";
                        }
                    }
                    if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<LeftBorder>() != null)
                    {
                        if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<LeftBorder>().FirstOrDefault()?.Size != null)
                        {
                            strLeftBorderType = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<LeftBorder>().FirstOrDefault().Size.ToString();
                        }
                        else
                        {
                            strLeftBorderType = "未设置外框线的左边。";
                        }
                    }
                    // Four equal numbers, e.g. all "4", give "4" as the answer; any side that
                    // differs gives the mixed-width message.
                    if (strTopBorderType == strRightBorderType && strRightBorderType == strLeftBorderType && strLeftBorderType == strBottomBorderType)
                    {
                        ksAnswer.KsAnswerTxt = strTopBorderType;
                    }
                    else
                    {
                        ksAnswer.KsAnswerTxt = "外框线线型宽度设置了混合型。";
                    }
                }
                else
                {
                    ksAnswer.KsAnswerTxt = "未设置外框线。";
                }
            }
            else if (WordTableTest_wordParseType == WordTableTestEnum.InsideLine_ThemeColor)
            {
                ////////表格内边框颜色
                string strTableBorderInside = "";
                // The four parts play the same roles as for the outer borders; strInside1 collects
                // the horizontal result and strInside the vertical one.
                string strTableBorderInside1 = "";
                string strTableBorderInside2 = "";
                string strTableBorderInside3 = "";
                int shade;//亮度数值
                int tint;//淡色数值
                string strInside = "";
                string strInside1 = "";

                // Table selection is the same as in the outer-border branches.
                var tblProp = doc.Body.Descendants<Table>().ElementAt<Table>(this.TableNo-1);
                //检验表格属性是否存在
                if (tblProp.Count() > 0)
                {
                    // Horizontal inner lines come from the table-level insideH border; the first
                    // cell's bottom border is consulted only when insideH is absent.
                    var insideHBorders = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<InsideHorizontalBorder>().FirstOrDefault();
                    string colorHB;
                    if (insideHBorders != null)
                    {
                        colorHB = insideHBorders.Color?.Value;

                        if (insideHBorders.ThemeColor != null)
                        {
                            strTableBorderInside1 = insideHBorders.ThemeColor.InnerText.ToString();
                            strTableBorderInside2 = Convert.ToInt32(insideHBorders.ThemeColor.Value).ToString();
                        }
                        if (insideHBorders.ThemeShade != null)
                        {
                            // Same hex-to-percentage conversion as for the outer borders.
                            shade = Convert.ToInt32(insideHBorders.ThemeShade.Value, 16);
                            shade = 100 - Convert.ToInt32((shade / 255.0) * 100);
                            strTableBorderInside3 = "深色 " + shade.ToString()+"%";
                        }
                        if (insideHBorders.ThemeTint != null)
                        {
                            tint = Convert.ToInt32(insideHBorders.ThemeTint.Value, 16);
                            tint = 100 - Convert.ToInt32((tint / 255.0) * 100);
                            strTableBorderInside = "淡色 " + tint.ToString() + "%";
                        }
                        // An insideH without ThemeColor is reported as a non-theme colour.
                        if (strTableBorderInside1 == "" && strTableBorderInside2 == "")
                        {
                            strInside1 = "内框线的水平线设置了标准色或其他颜色，而题目要求主题颜色。";
                        }
                        else
                        {
                            strTableBorderInside1 = word_TestContentChange_xml("ThemeColorName1", mdPart, strTableBorderInside1);
                            strTableBorderInside2 = word_TestContentChange_xml("ThemeColorName2", mdPart, strTableBorderInside2);
                            // The result has the shape "<integer label> <name
                            // label>,<shade><tint>", the same as for outer sides.
                            strInside1 = strTableBorderInside2 + " " + strTableBorderInside1 + "," + strTableBorderInside3.Trim() + strTableBorderInside.Trim();
                        }
                    }
                   else if (tblProp.Descendants<TableCellProperties>().FirstOrDefault().Descendants<BottomBorder>().FirstOrDefault() != null)
                    {
                        // The first TableCellProperties in the table belongs to the first cell, so
                        // that one cell's bottom border stands for every horizontal inner line.
                        var cellBottomBorder = tblProp.Descendants<TableCellProperties>().FirstOrDefault().Descendants<BottomBorder>().FirstOrDefault();
                        if (cellBottomBorder != null)
                        {
                            if (cellBottomBorder.ThemeColor != null)
                            {
                                strTableBorderInside1 = cellBottomBorder.ThemeColor.InnerText.ToString();
                                strTableBorderInside2 = Convert.ToInt32(cellBottomBorder.ThemeColor.Value).ToString();
                            }
                            if (cellBottomBorder.ThemeShade != null)
                            {
                                shade = Convert.ToInt32(cellBottomBorder.ThemeShade.Value, 16);
                                shade = 100 - Convert.ToInt32((shade / 255.0) * 100);
                                strTableBorderInside3 = "深色 " + shade.ToString() + "%";
                            }
                            if (cellBottomBorder.ThemeTint != null)
                            {
                                tint = Convert.ToInt32(cellBottomBorder.ThemeTint.Value, 16);
                                tint = 100 - Convert.ToInt32((tint / 255.0) * 100);
                                strTableBorderInside = "淡色 " + tint.ToString() + "%";
                            }
                            if (strTableBorderInside1 == "" && strTableBorderInside2 == "")
                            {
                                // A cell bottom border without ThemeColor yields a fixed message
                                // instead of a colour label.
                                strInside1 = "外框线上边设置了标准色或其他颜色，而题目要求主题颜色。";
                            }
                            else
                            {
                                strTableBorderInside1 = word_TestContentChange_xml("ThemeColorName1", mdPart, strTableBorderInside1);
                                strTableBorderInside2 = word_TestContentChange_xml("ThemeColorName2", mdPart, strTableBorderInside2);
                                strInside1 = strTableBorderInside2 + " " + strTableBorderInside1 + "," + strTableBorderInside3.Trim() + strTableBorderInside.Trim();
                            }
                        }
                        else
                        {
                            strInside1 = "未设置内框线的水平线。";
                        }
                    }
                    else
                    {
                        // Reached when neither insideH nor a first-cell bottom border exists.
                        strInside1 = "未设置内框线的水平线";
                    }

                    //////内边框垂直线颜色
                    strTableBorderInside = "";
                    strTableBorderInside1 = "";
                    strTableBorderInside2 = "";
                    strTableBorderInside3 = "";
                    // Vertical inner lines are looked up first as table-level insideV, then as an
                    // insideV inside the first cell's properties, and after that, below, as the
                    // first cell's right border.
                    var insideVBorders = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<InsideVerticalBorder>().FirstOrDefault() ?? tblProp.Descendants<TableCellProperties>().FirstOrDefault().Descendants<InsideVerticalBorder>().FirstOrDefault();
                    if (insideVBorders != null)
                    {
                        if (insideVBorders.ThemeColor != null)
                        {
                            // The strings from the horizontal pass are reset above, so a missing
                            // ThemeColor on insideV leaves them empty.
                            strTableBorderInside1 = insideVBorders.ThemeColor.InnerText.ToString();
                            strTableBorderInside2 = Convert.ToInt32(insideVBorders.ThemeColor.Value).ToString();
                        }
                        if (insideVBorders.ThemeShade != null)
                        {
                            shade = Convert.ToInt32(insideVBorders.ThemeShade.Value, 16);
                            shade = 100 - Convert.ToInt32((shade / 255.0) * 100);
                            strTableBorderInside3 = "深色 " + shade.ToString() + "%";
                        }
                        if (insideVBorders.ThemeTint != null)
                        {
                            tint = Convert.ToInt32(insideVBorders.ThemeTint.Value, 16);
                            tint = 100 - Convert.ToInt32((tint / 255.0) * 100);
                            strTableBorderInside = "淡色 " + tint.ToString() + "%";
                        }
                        if (strTableBorderInside1 == "" && strTableBorderInside2 == "")
                        {
                            // Unlike the horizontal case, a non-theme vertical line ends the
                            // method immediately with this text as the answer, without comparing
                            // it against the horizontal result.
                            ksAnswer.KsAnswerTxt = "内框线的垂直线设置了标准色或其他颜色，而题目要求主题颜色。";
                            return ksAnswer;
                        }
                        else
                        {
                            strTableBorderInside1 = word_TestContentChange_xml("ThemeColorName1", mdPart, strTableBorderInside1);
                            strTableBorderInside2 = word_TestContentChange_xml("ThemeColorName2", mdPart, strTableBorderInside2);
                            strInside = strTableBorderInside2 + " " + strTableBorderInside1 + "," + strTableBorderInside3.Trim() + strTableBorderInside.Trim();
                        }
                    }
                    else if (tblProp.Descendants<TableCellProperties>().FirstOrDefault().Descendants<RightBorder>().FirstOrDefault() != null)
                    {
                        // The first cell's right border stands for every vertical inner line.
                        var cellRightBorder = tblProp.Descendants<TableCellProperties>().FirstOrDefault().Descendants<RightBorder>().FirstOrDefault();
                        if (cellRightBorder != null)
                        {
                            if (cellRightBorder.ThemeColor != null)
                            {
                                strTableBorderInside1 = cellRightBorder.ThemeColor.InnerText.ToString();
                                strTableBorderInside2 = Convert.ToInt32(cellRightBorder.ThemeColor.Value).ToString();
                            }
                            if (cellRightBorder.ThemeShade != null)
                            {
                                shade = Convert.ToInt32(cellRightBorder.ThemeShade.Value, 16);
                                shade = 100 - Convert.ToInt32((shade / 255.0) * 100);
                                strTableBorderInside3 = "深色 " + shade.ToString() + "%";
                            }
                            if (cellRightBorder.ThemeTint != null)
                            {
                                tint = Convert.ToInt32(cellRightBorder.ThemeTint.Value, 16);
                                tint = 100 - Convert.ToInt32((tint / 255.0) * 100);
                                strTableBorderInside = "淡色 " + tint.ToString() + "%";
                            }
                            if (strTableBorderInside1 == "" && strTableBorderInside2 == "")
                            {
                                // Returns early in the same way as the insideV case above.
                                ksAnswer.KsAnswerTxt = "外框线上边设置了标准色或其他颜色，而题目要求主题颜色。";
                                return ksAnswer;
                            }
                            else
                            {
                                strTableBorderInside1 = word_TestContentChange_xml("ThemeColorName1", mdPart, strTableBorderInside1);
                                strTableBorderInside2 = word_TestContentChange_xml("ThemeColorName2", mdPart, strTableBorderInside2);
                                strInside = strTableBorderInside2 + " " + strTableBorderInside1 + "," + strTableBorderInside3.Trim() + strTableBorderInside.Trim();
                            }
                        }
                        else
                        {
                            strInside = "未设置内框线的垂直线。";
                        }
                    }
                    else
                    {
                        // Reached when no vertical source exists at all.
                        strInside = "未设置内框线的垂直线。";
                    }

                    // The horizontal and vertical texts must match exactly; e.g. both "蓝色 强调文字颜色
                    // 1," give that text, while a differing shade gives the mixed message.
                    if (strInside1 == strInside)
                    {
                        ksAnswer.KsAnswerTxt = strInside1;
                    }
                    else
                    {
                        ksAnswer.KsAnswerTxt = "内框线主题颜色设置了混合色。";
                    }
                }
                else
                {
                    // Reached only for a table element with no children.
                    ksAnswer.KsAnswerTxt = "未设置内框线。";
                }
            }
            else if (WordTableTest_wordParseType == WordTableTestEnum.InsideLineStyle)
            {
                //////表格内边框线型
                string strTableBorderInside1 = "";
                // Both strings start empty and stay empty when neither the table-level border nor
                // the first-cell fallback exists; two empty strings compare equal, and the answer
                // is then "".
                string strTableBorderInside2 = "";
                var tblProp = doc.Body.Descendants<Table>().ElementAt<Table>(this.TableNo-1);
                if (tblProp.Count() > 0)
                {
                    // The horizontal line type comes first from the table-level insideH.
                    if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<InsideHorizontalBorder>().FirstOrDefault() != null)
                    {
                        if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<InsideHorizontalBorder>().FirstOrDefault().Val != null)
                        {
                            strTableBorderInside1 = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<InsideHorizontalBorder>().FirstOrDefault().Val.ToString();
                        }
                        else
                        {
                            strTableBorderInside1 = "未设置内框线的水平线。";
                        }
                    }
                    else if (tblProp.Descendants<TableCellProperties>().FirstOrDefault().Descendants<BottomBorder>().FirstOrDefault() != null)
                    {
                        // As a fallback, the first cell's bottom border line type stands for the
                        // horizontal lines.
                        var cellBottomBorder = tblProp.Descendants<TableCellProperties>().FirstOrDefault().Descendants<BottomBorder>().FirstOrDefault();
                        if (cellBottomBorder != null)
                        {
                            strTableBorderInside1 = cellBottomBorder.Val.ToString();
                        }
                        else
                        {
                            strTableBorderInside1 = "未设置内框线的水平线。";
                        }
                    }
                  
                    // The vertical line type comes from the table-level insideV, or else from the
                    // first cell's right border.
                    if(tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<InsideVerticalBorder>().FirstOrDefault()!= null)
                    {
                        if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<InsideVerticalBorder>().FirstOrDefault().Val != null)
                        {
                            strTableBorderInside2 = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<InsideVerticalBorder>().FirstOrDefault().Val.ToString();
                        }
                        else
                        {
                            strTableBorderInside2 = "未设置内框线的垂直线。";
                        }
                    }
                    else if (tblProp.Descendants<TableCellProperties>().FirstOrDefault().Descendants<RightBorder>().FirstOrDefault() != null)
                    {
                        var cellRightBorder = tblProp.Descendants<TableCellProperties>().FirstOrDefault().Descendants<RightBorder>().FirstOrDefault();
                        if (cellRightBorder != null)
                        {
                            strTableBorderInside2 = cellRightBorder.Val.ToString();
                        }
                        else
                        {
                            strTableBorderInside2 = "未设置内框线的水平线。";
                        }
                    }
                   
                    // Equal texts give that line type as the answer; a different type on either
                    // direction gives the mixed-type message.
                    if (strTableBorderInside1 == strTableBorderInside2)
                    {
                        ksAnswer.KsAnswerTxt = strTableBorderInside1;
                    }
                    else
                    {
                        ksAnswer.KsAnswerTxt = "内框线线型设置了混合型。";
                    }
                }
                else
                {
                    ksAnswer.KsAnswerTxt = "未设置内框线。";
                }
            }
            //////表格内边框线型宽度
            else if (WordTableTest_wordParseType == WordTableTestEnum.InsideLineWidth)
            {
                // Same structure as the inner line-type branch, reading Size in eighths of a point
                // instead of Val.
                string strTableBorderInside1 = "";
                string strTableBorderInside2 = "";
                var tblProp = doc.Body.Descendants<Table>().ElementAt<Table>(this.TableNo-1);
                if (tblProp.Count() > 0)
                {
                    if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<InsideHorizontalBorder>().FirstOrDefault() != null)
                    {
                        if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<InsideHorizontalBorder>().FirstOrDefault().Size != null)
                        {
                            strTableBorderInside1 = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<InsideHorizontalBorder>().FirstOrDefault().Size.ToString();
                        }
                        else
                        {
                            strTableBorderInside1 = "未设置内框线的水平线。";
                        }
                    }
                    else if (tblProp.Descendants<TableCellProperties>().FirstOrDefault().Descendants<BottomBorder>().FirstOrDefault() != null)
                    {
                        var cellBottomBorder = tblProp.Descendants<TableCellProperties>().FirstOrDefault().Descendants<BottomBorder>().FirstOrDefault();
                        if (cellBottomBorder != null)
                        {
                            // The first cell's bottom border size stands for the horizontal lines.
                            strTableBorderInside1 = cellBottomBorder.Size.ToString();
                        }
                        else
                        {
                            strTableBorderInside1 = "未设置内框线的水平线。";
                        }
                    }
                    if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<InsideVerticalBorder>().FirstOrDefault() != null)
                    {
                        if (tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<InsideVerticalBorder>().FirstOrDefault().Size != null)
                        {
                            strTableBorderInside2 = tblProp.Descendants<TableProperties>().FirstOrDefault().Descendants<InsideVerticalBorder>().FirstOrDefault().Size.ToString();
                        }
                        else
                        {
                            strTableBorderInside2 = "未设置内框线的垂直线。";
                        }
                    }
                    else if (tblProp.Descendants<TableCellProperties>().FirstOrDefault().Descendants<RightBorder>().FirstOrDefault()  != null)
                    {
                        var cellRightBorder = tblProp.Descendants<TableCellProperties>().FirstOrDefault().Descendants<RightBorder>().FirstOrDefault();
                        if (cellRightBorder != null)
                        {
                            // The first cell's right border size stands for the vertical lines.
                            strTableBorderInside2 = cellRightBorder.Size.ToString();
                        }
                        else
                        {
                            strTableBorderInside2 = "未设置内框线的水平线。";
                        }
                    }

                    // E.g. horizontal "4" and vertical "4" give "4", while "4" and "8" give the
                    // mixed-width message.
                    if (strTableBorderInside1 == strTableBorderInside2)
                    {
                        ksAnswer.KsAnswerTxt = strTableBorderInside1;
                    }
                    else
                    {
                        ksAnswer.KsAnswerTxt = "内框线线型宽度设置了混合型。";
                    }
                }
                else
                {
                    ksAnswer.KsAnswerTxt = "未设置内框线。";
                }
            }
            // Branches that did not return early end here; a parsed key that matches none of the
            // branches returns the answer untouched.
            return ksAnswer;
        }

        #region "辅助设置表格题名称文本或编号"

        /// <summary>
        /// Translates a theme colour token or number into a display label; tTestSource picks the
        /// lookup table, and an unmatched source or value leaves the result as "".
        /// </summary>
        public string word_TestContentChange_xml(string tTestSource, MainDocumentPart mdPart, string tTestContent)
        {
            //下拉选框测试及主题颜色等
            string tTestContent_new = "";
            // Only two source names are handled; anything else goes to default and returns "".
            switch (tTestSource)
            {
                case "ThemeColorName1":
                    // Long and short token spellings map to the same label, e.g. both
                    // "background1" and "bg1" give "背景 1".
                    switch (tTestContent)
                    {
                        case "none": tTestContent_new = "无"; break;
                        case "accent1": tTestContent_new = "强调文字颜色 1"; break;
                        case "accent2": tTestContent_new = "强调文字颜色 2"; break;
                        case "accent3": tTestContent_new = "强调文字颜色 3"; break;
                        case "accent4": tTestContent_new = "强调文字颜色 4"; break;
                        case "accent5": tTestContent_new = "强调文字颜色 5"; break;
                        case "accent6": tTestContent_new = "强调文字颜色 6"; break;
                        case "background1":
                        case "bg1":
                            tTestContent_new = "背景 1"; break;

                        case "background2":
                        case "bg2":
                            tTestContent_new = "背景 2"; break;
                        case "hyperlink": tTestContent_new = "超链接颜色"; break;
                        case "followedHyperlink": tTestContent_new = "已访问的超链接颜色"; break;
                        case "dark1":
                        case "dk1":
                            tTestContent_new = "深色主色 1"; break;

                        case "dark2":
                        case "dk2":
                            tTestContent_new = "深色主色 2"; break;

                        case "light1":
                        case "lt1":
                            tTestContent_new = "浅色主色 1"; break;

                        case "light2":
                        case "lt2":
                            tTestContent_new = "浅色主色 2"; break;

                        case "text1":
                        case "tx1":
                            tTestContent_new = "文本 1"; break;

                        case "text2":
                        case "tx2":
                            tTestContent_new = "文本 2"; break;

                    }
                    break;
                case "ThemeColorName2":
                    // The labels for numbers depend on the theme name: an exact match with the
                    // string below selects colour names, and any other name selects column
                    // ordinals; mdPart.ThemePart is read here, so the document needs a theme part
                    // for this call.
                    switch (mdPart.ThemePart.Theme.Name.ToString())
                    {
                        case "Office 主题\u200B\u200B":
                            switch (tTestContent)
                            {
                                // The keys are the decimal strings made by Convert.ToInt32 of the
                                // ThemeColor value; e.g. "4" gives "蓝色" here and "第五列" in the
                                // default set.
                                case "13": tTestContent_new = "白色"; break;
                                case "14": tTestContent_new = "黑色"; break;
                                case "15": tTestContent_new = "茶色"; break;
                                case "16": tTestContent_new = "深蓝"; break;
                                case "4": tTestContent_new = "蓝色"; break;
                                case "5": tTestContent_new = "红色"; break;
                                case "6": tTestContent_new = "橄榄色"; break;
                                case "7": tTestContent_new = "紫色"; break;
                                case "8": tTestContent_new = "水绿色"; break;
                                case "9": tTestContent_new = "橙色"; break;
                            }
                            break;
                        default:
                            switch (tTestContent)
                            {
                                // For any other theme name the same ten numbers map to column
                                // ordinals instead of colour names.
                                case "13": tTestContent_new = "第一列"; break;
                                case "14": tTestContent_new = "第二列"; break;
                                case "15": tTestContent_new = "第三列"; break;
                                case "16": tTestContent_new = "第四列"; break;
                                case "4": tTestContent_new = "第五列"; break;
                                case "5": tTestContent_new = "第六列"; break;
                                case "6": tTestContent_new = "第七列"; break;
                                case "7": tTestContent_new = "第八列"; break;
                                case "8": tTestContent_new = "第九列"; break;
                                case "9": tTestContent_new = "第十列"; break;
                            }
                            break;
                    }
                    break;
                default:
                    break;

            }
            // The result is "" when neither switch matched, and callers place it into the answer
            // text as it is.
            return tTestContent_new;
        }
        #endregion
        #endregion
    }
}
