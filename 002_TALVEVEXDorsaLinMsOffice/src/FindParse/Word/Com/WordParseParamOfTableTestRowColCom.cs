/*
 * Reads one property of a Word document through COM interop and returns it as a string answer for
 * scoring. The property is usually a table, a cell, a border or an Excel object shown in the
 * document. GetKsAnswer turns the configured property key into a WordTableTestRowColEnum value. It
 * then runs a switch for the Excel-object and custom-attribute keys, a shared table-count guard,
 * and a long if/else chain for the other keys, handing table, cell and border groups to the
 * private helpers. Inherited settings choose what is read: TableNo, Row, Col, Find, Count and
 * Define1/Define3. A TableNo of 999 means FindTable locates the table by its text.
 */
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Word;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    /// <summary>
    /// Word.COM得到的列参数实现类
    /// </summary>
    public class WordParseParamOfTableTestRowColCom : AbstractWordParseParamOfTableTestRowCol
    {
        /// <summary>
        /// Debug logger; GetKsAnswer writes the requested table, row, column and key, the table
        /// count and the table style name through it.
        /// </summary>
        private Log.ILogger log = Log.LoggerClient.GetLogger("WordParseParamOfTableTestRowColCom");
        /// <summary>
        /// 通过具体传入doc的类型获得KsAnswer对象
        /// </summary>
        /// <param name="obj">要被评分的文件的doc</param>
        /// <param name="scoringResourcePath">基准文件目录</param>
        /// <returns>实现了IKsAnswer接口的结果对象</returns>
        public override TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer.IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            // The caller passes the document as object; anything that is not a Word _Document is
            // rejected with IllegalMarkParamException before any property is read, so every later
            // branch can use doc directly.
            _Document doc = obj as _Document;
            if (doc == null)
            {
                throw new IllegalMarkParamException("WordParseParamOfTableTestRowColCom", "不是要求的MSWord._Document类型");
            }
            //指定WordTableTestRowColEnum类型
            WordTableTestRowColEnum wpsEnu = WordTableTestRowColEnum.NotSupport;

            // The property key comes from OpvbKey.PropKey and is matched to an enum member by name
            // with case ignored, so "tab_style" selects Tab_Style. A key that names no member
            // makes Enum.Parse throw, and the catch maps that to NotSupport, so the caller gets an
            // ErrInfo text instead of an exception.
            try
            {
                wpsEnu = (WordTableTestRowColEnum)Enum.Parse(typeof(WordTableTestRowColEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                wpsEnu = WordTableTestRowColEnum.NotSupport;
            }

            log.Debug("TableNo=" + this.TableNo + ";Row=" + this.Row + ";Col=" + this.Col + ";key='" + this.OpvbKey.PropKey + "'");
            // Single result object shared by every branch and by the helper methods, which fill
            // and return this same instance. KsAnswerTxt holds the value to be scored,
            // KsAnswerDescription a readable note, and ErrInfo the reason when the value could not
            // be read.
            TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer.KsAnswerOfString ksResult = new DorsaLinRule.KsAnswer.KsAnswerOfString();
            if (wpsEnu == WordTableTestRowColEnum.NotSupport)
            {
                ksResult.ErrInfo = "不支持的属性类型！";
                return ksResult;
            }

            // Upper bound on how many tables the scanning loops below visit. Each loop counts
            // tables from 1 and stops once the counter reaches this value, even if the wanted
            // table lies further on.
            int tableMaxNum = ScoringConst.GetWordTableMax();

            // The Excel-object keys, LinkedOLEObject and TableCustomAttr all return from inside
            // this switch. CellCustomAttr only fills the answer and breaks, then passes the count
            // guard and matches none of the later branches, so it reaches the final return with
            // its value intact. Every other key falls to default and continues below.
            switch (wpsEnu)
            {
                case WordTableTestRowColEnum.IsExistsLinkedOleExcelTable:
                case WordTableTestRowColEnum.ExcelTableWidth:
                case WordTableTestRowColEnum.ExcelTableHeight:
                    {
                        // The first inline shape that qualifies decides the answer and the loop
                        // returns on it. A shape qualifies if it is a linked OLE object whose
                        // source name is in LinkedExcelName, or an embedded object whose ProgID
                        // names an Excel sheet. Width and height are converted from points to
                        // centimetres by MsOfficeConvert.PToCm.
                        foreach (InlineShape ilsp in doc.InlineShapes)
                        {
                            if (ilsp.Type == WdInlineShapeType.wdInlineShapeLinkedOLEObject)
                            {
                                // LinkFormat is checked for null before SourceName is read. The
                                // match uses LinkedExcelName.Contains, so the configured value
                                // must include the full source name that Word reports for the
                                // link.
                                if (ilsp.LinkFormat != null)
                                {
                                    if (LinkedExcelName.Contains(ilsp.LinkFormat.SourceName))
                                    {
                                        if (wpsEnu == WordTableTestRowColEnum.IsExistsLinkedOleExcelTable)
                                        {
                                            ksResult.KsAnswerTxt = "true";
                                            ksResult.KsAnswerDescription = "找到链接的OLE表格";
                                        }
                                        else if (wpsEnu == WordTableTestRowColEnum.ExcelTableWidth)
                                        {
                                            ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(ilsp.Width).ToString();
                                        }
                                        else if (wpsEnu == WordTableTestRowColEnum.ExcelTableHeight)
                                        {
                                            ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(ilsp.Height).ToString();
                                        }
                                        return ksResult;
                                    }
                                }
                            }
                            else if (ilsp.Type == WdInlineShapeType.wdInlineShapeEmbeddedOLEObject)
                            {
                                // An embedded object has no link, so it is recognised by ProgID
                                // alone, and no file-name check is made. Both sides are
                                // lowercased, so any ProgID containing "Excel.Sheet" with a
                                // version suffix after it also matches.
                                if (ilsp.OLEFormat != null && !string.IsNullOrEmpty(ilsp.OLEFormat.ProgID))
                                {
                                    if (ilsp.OLEFormat.ProgID.ToLower().Contains("Excel.Sheet".ToLower()))
                                    {
                                        if (wpsEnu == WordTableTestRowColEnum.IsExistsLinkedOleExcelTable)
                                        {
                                            ksResult.KsAnswerTxt = "true";
                                            ksResult.KsAnswerDescription = "找到wdInlineShapeEmbeddedOLEObject类型的表格";
                                        }
                                        else if (wpsEnu == WordTableTestRowColEnum.ExcelTableWidth)
                                        {
                                            ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(ilsp.Width).ToString();
                                        }
                                        else if (wpsEnu == WordTableTestRowColEnum.ExcelTableHeight)
                                        {
                                            ksResult.KsAnswerTxt = MsOfficeConvert.PToCm(ilsp.Height).ToString();
                                        }
                                        return ksResult;
                                    }

                                }
                            }
                        }
                        // Reached when no shape qualified, including a document with no inline
                        // shapes. All three keys then get "false", so a width or height request
                        // also yields "false" rather than a number.
                        ksResult.KsAnswerTxt = "false";
                        return ksResult;
                    }
                case WordTableTestRowColEnum.LinkedOLEObject:
                    {
                        // Collects every floating Shape and every InlineShape that has a
                        // LinkFormat into one list of object. They are read back through dynamic
                        // because the two interop types share no common interface for LinkFormat,
                        // Width and Height.
                        List<object> lst = new List<object>();
                        foreach (Shape shp in doc.Shapes)
                        {
                            if (shp.LinkFormat != null)
                            {
                                lst.Add(shp);
                            }
                        }
                        foreach (InlineShape shp in doc.InlineShapes)
                        {
                            if (shp.LinkFormat != null)
                            {
                                lst.Add(shp);
                            }
                        }
                        // resultStr becomes the scored answer and resultStr1 the description. Both
                        // are built as '|'-ended segments, one group per matching linked object in
                        // list order (floating shapes first), and the outer separators are trimmed
                        // at the end.
                        string resultStr = "";
                        string resultStr1 = "";
                        foreach (dynamic shp in lst)
                        {
                            if (LinkedExcelName.Contains(shp.LinkFormat.SourceName))
                            {
                                // Define1 is a list of request keywords, and each keyword it
                                // contains adds one segment. "源文件" adds the source name to the
                                // answer, while the description always receives the source name.
                                if (Define1.Contains("源文件"))
                                {
                                    resultStr += string.Format("文件：{0}|", shp.LinkFormat.SourceName);
                                }
                                resultStr1 += shp.LinkFormat.SourceName + "|";
                                if (Define1.Contains("宽(范围)"))
                                {
                                    double actWidth = Convert.ToDouble(MsOfficeConvert.PToCm(shp.Width));
                                    // Range parsing, for example with Define1
                                    // "源文件|宽(范围):5-8|高(范围):3-4". Substring from the keyword gives
                                    // "宽(范围):5-8|高(范围):3-4", Split('|')[0] gives "宽(范围):5-8", and
                                    // splitting on the keyword, ':', '：', '、' and '-' with empties
                                    // removed gives ["5","8"]. An actual width of 6.2 cm then adds
                                    // "宽（5-8）：True|".
                                    string defStr = Define1.Substring(Define1.IndexOf("宽(范围)")).Split('|')[0];
                                    var defArr = defStr.Split(new string[] { "宽(范围)", ":", "：", "、", "-" }, StringSplitOptions.RemoveEmptyEntries);
                                    bool blnV = (actWidth >= Convert.ToDouble(defArr[0])) && (actWidth <= Convert.ToDouble(defArr[1]));
                                    resultStr += string.Format("宽（{0}-{1}）：{2}|", defArr[0], defArr[1], blnV);
                                    resultStr1 += string.Format("实际宽：{0}|", actWidth.ToString());
                                }
                                if (Define1.Contains("高(范围)"))
                                {
                                    double actHeight = Convert.ToDouble(MsOfficeConvert.PToCm(shp.Height));
                                    string defStr = Define1.Substring(Define1.IndexOf("高(范围)")).Split('|')[0];
                                    var defArr = defStr.Split(new string[] { "高(范围)", ":", "：", "、", "-" }, StringSplitOptions.RemoveEmptyEntries);
                                    bool blnV = (actHeight >= Convert.ToDouble(defArr[0])) && (actHeight <= Convert.ToDouble(defArr[1]));
                                    resultStr += string.Format("高（{0}-{1}）：{2}|", defArr[0], defArr[1], blnV);
                                    resultStr1 += string.Format("实际高：{0}|", actHeight.ToString());
                                }
                                if (Define1.Contains("是否自动更新"))
                                {
                                    // LinkFormat.AutoUpdate is the link's automatic-update flag;
                                    // its text, True or False, goes into the answer.
                                    resultStr += string.Format("是否自动更新：{0}|", shp.LinkFormat.AutoUpdate.ToString());
                                }
                            }
                        }

                        // If no linked object matched, both strings stay empty and the answer is
                        // an empty string, not "false" as in the Excel-object case above.
                        ksResult.KsAnswerTxt = resultStr.Trim(new char[] { '|' });
                        ksResult.KsAnswerDescription = resultStr1.Trim(new char[] { '|' });

                        return ksResult;
                    }
                case WordTableTestRowColEnum.TableCustomAttr:
                    {
                        // Reports several facts about one table at once, each chosen by a keyword
                        // in Define1 and appended as a '|'-ended segment. The table comes from
                        // FindTable, either by position or, for TableNo 999, by contained text.
                        Table t = FindTable(doc);
                        // "是否存在" takes priority. It only reports True or False for whether the
                        // table was found and skips every other keyword, so no missing-table error
                        // is raised in that mode.
                        if (Define1.Contains("是否存在"))
                        {
                            ksResult.KsAnswerTxt = (t != null).ToString();
                        }
                        else
                        {
                            if (t == null)
                            {
                                // For the 999 lookup the message is rewritten to name the Define3
                                // text instead of a number. For example, TableNo 999 with Define3
                                // "Total" produces a message about the table containing 'Total'.
                                ksResult.ErrInfo = string.Format("文档中不存在第{0}个表格！", this.TableNo).Replace("第999个表格", string.Format("包含'{0}'的表格",this.Define3));
                                return ksResult;
                            }

                            //start range
                            int startPage;
                            if (Define1.Contains("页"))
                            {
                                // A collapsed range at the table's start position gives the page
                                // number on which the table begins; both page keywords rely on it.
                                startPage = doc.Range(t.Range.Start, t.Range.Start).Information[WdInformation.wdActiveEndPageNumber];
                                if (Define1.Contains("起始页"))
                                {
                                    ksResult.KsAnswerTxt += string.Format("起始页：{0}|", startPage.ToString());
                                }
                                if (Define1.Contains("总页数"))
                                {
                                    // The offset from the end of the table text back to its last
                                    // "\r\a" end mark locates the final row. For example, with
                                    // text length 120 and the last "\r\a" at index 116, the offset
                                    // is 4. The page read at End-4 gives endPage, and a start page
                                    // of 2 with an end page of 3 reports 2 pages.
                                    int endPageLength= t.Range.Text.Length - t.Range.Text.LastIndexOf("\r\a");
                                    int endPage = doc.Range(t.Range.End - endPageLength ,t.Range.End- endPageLength).Information[WdInformation.wdActiveEndPageNumber];
                                    ksResult.KsAnswerTxt += string.Format("总页数：{0}|", (endPage - startPage + 1).ToString());
                                }
                            }
                            //end range
                            if (Define1.Contains("表格后文字"))
                            {
                                // The three characters after "表格后文字：" (six characters long) give
                                // how many characters after the table to read. For example,
                                // "表格后文字：050" reads 50 characters. Fewer than three characters, or
                                // non-digits, make Substring or Convert.ToInt32 throw.
                                int j = Convert.ToInt32(Define1.Substring((Define1.IndexOf("表格后文字：") + 6), 3));
                                int k = t.Range.End + j;
                                // The end is clipped to the end of the last paragraph so the range
                                // stays inside the document. Carriage returns and line feeds are
                                // then stripped from the whole segment.
                                if (doc.Paragraphs.Last.Range.End < k)
                                {
                                    k = doc.Paragraphs.Last.Range.End;
                                }
                                ksResult.KsAnswerTxt += string.Format("表格后文字：{0}|", doc.Range(t.Range.End, k).Text).Replace("\r", "").Replace("\n", "");
                            }

                            if (Define1.Contains("自动调整"))
                            {
                                string str = "";
                                // Maps the preferred width type to the three AutoFit choices in
                                // Word: auto to fit contents, percent to fit window, points to
                                // fixed column width. Any other type adds an empty segment that
                                // still ends with '|'.
                                switch (t.PreferredWidthType)
                                {
                                    case WdPreferredWidthType.wdPreferredWidthAuto:
                                        str += "根据内容调整表格";
                                        break;
                                    case WdPreferredWidthType.wdPreferredWidthPercent:
                                        str += "根据窗口调整表格";
                                        break;
                                    case WdPreferredWidthType.wdPreferredWidthPoints:
                                        str += "固定列宽";
                                        break;
                                    default:
                                        break;
                                }
                                ksResult.KsAnswerTxt += str + "|";
                            }

                            // Description names the table and the request, for example
                            // "表格2起始页|总页数". For the 999 lookup the "表格999" prefix is removed,
                            // leaving only Define1.
                            ksResult.KsAnswerDescription = string.Format("表格{0}{1}", this.TableNo, this.Define1).Replace("表格999", "");
                            ksResult.KsAnswerTxt = ksResult.KsAnswerTxt.Trim(new char[] { '|' });
                        }
                        return ksResult;
                    }
                //调入通用的获得Cell属性方法
                case WordTableTestRowColEnum.CellCustomAttr:
                    {
                        // Reads the single cell at Row, Col of the table from FindTable. The
                        // result is built from border or shape keywords in Define1; if Define1
                        // contains neither group, the answer is empty.
                        Table t = FindTable(doc);
                        if (t == null)
                        {
                            ksResult.ErrInfo = string.Format("文档中不存在第{0}个表格！", this.TableNo).Replace("第999个表格", string.Format("包含'{0}'的表格",this.Define3));
                            return ksResult;
                        }
                        Cell c = t.Cell(Row, Col);
                        string str = "";
                        string defStr = Define1;
                        // Each border side named in Define1 is added to a dictionary keyed by its
                        // name. The diagonal keys carry a '#', so a Define1 asking for "斜上#框线"
                        // does not also contain "上框线" and pull in the top border.
                        if (defStr.Contains("框线"))
                        {
                            List<Border> blnRs = new List<Border>();
                            Dictionary<string, Border> bDirection = new Dictionary<string, Border>();
                            if (defStr.Contains("上框线"))
                            {
                                bDirection.Add("上框线", c.Borders[WdBorderType.wdBorderTop]);
                            }
                            if (defStr.Contains("下框线"))
                            {
                                bDirection.Add("下框线", c.Borders[WdBorderType.wdBorderBottom]);
                            }
                            if (defStr.Contains("左框线"))
                            {
                                bDirection.Add("左框线", c.Borders[WdBorderType.wdBorderLeft]);
                            }
                            if (defStr.Contains("右框线"))
                            {
                                bDirection.Add("右框线", c.Borders[WdBorderType.wdBorderRight]);
                            }
                            if (defStr.Contains("斜上#框线"))
                            {
                                bDirection.Add("斜上#框线", c.Borders[WdBorderType.wdBorderDiagonalUp]);
                            }
                            if (defStr.Contains("斜下#框线"))
                            {
                                bDirection.Add("斜下#框线", c.Borders[WdBorderType.wdBorderDiagonalDown]);
                            }
                            // For each requested side, a side with line style none adds
                            // "<side>不存在" whatever attribute was asked. Otherwise each attribute
                            // is added only when Define1 holds the side name followed by its
                            // suffix. For example, "上框线颜#色" adds "上框线颜色：" plus the WdColor text,
                            // while the output always writes plain "颜色".
                            foreach (string s in bDirection.Keys)
                            {
                                if (bDirection[s].LineStyle != WdLineStyle.wdLineStyleNone)
                                {
                                    if (defStr.Contains(s + "颜#色"))
                                    {
                                        str += string.Format("{0}颜色：{1}|", s, bDirection[s].Color.ToString());
                                    }
                                    if (defStr.Contains(s + "线型"))
                                    {
                                        str += string.Format("{0}线型：{1}|", s, bDirection[s].LineStyle.ToString());
                                    }
                                    if (defStr.Contains(s + "线宽"))
                                    {
                                        str += string.Format("{0}线宽：{1}|", s, bDirection[s].LineWidth.ToString());
                                    }
                                    if (defStr.Contains(s + "存在"))
                                    {
                                        str += string.Format("{0}存在|", s);
                                    }
                                }
                                else
                                {
                                    str += string.Format("{0}不存在|", s);
                                }
                            }
                            // Removes the '#' marker from diagonal names in the output, so
                            // "斜上#框线不存在" is reported as "斜上框线不存在".
                            str = str.Trim(new char[] { '|' }).Replace("#框", "框");
                        }
                        //Cell图形属性
                        else if (defStr.Contains("形状设置"))
                        {
                            // Counts floating shapes anchored in the cell and inline shapes in it
                            // whose type text contains Find, case ignored. For example, Find
                            // "picture" matches both msoPicture and wdInlineShapePicture. The
                            // requested sizes are added in centimetres to one decimal.
                            ShapeRange shpRang = c.Range.ShapeRange;
                            int n = 0;
                            string shapeStr = "";
                            foreach (Shape shp in shpRang)
                            {
                                if (shp.Type.ToString().ToUpper().Contains(this.Find.ToUpper()))
                                {
                                    n++;
                                    if (defStr.Contains("Width"))
                                    {
                                        shapeStr += string.Format("Width：{0}|", ScoringConst.PointsToCm_Mm_Inch(shp.Width, "厘米").ToString("0.0"));
                                    }
                                    if (defStr.Contains("Height"))
                                    {
                                        shapeStr += string.Format("Height：{0}|", ScoringConst.PointsToCm_Mm_Inch(shp.Height, "厘米").ToString("0.0"));
                                    }

                                }
                            }
                            InlineShapes inlShp = c.Range.InlineShapes;
                            foreach (InlineShape inlShp1 in inlShp)
                            {
                                if (inlShp1.Type.ToString().ToUpper().Contains(this.Find.ToUpper()))
                                {
                                    n++;
                                    if (defStr.Contains("Width"))
                                    {
                                        shapeStr += string.Format("Width：{0}|", ScoringConst.PointsToCm_Mm_Inch(inlShp1.Width, "厘米").ToString("0.0"));
                                    }
                                    if (defStr.Contains("Height"))
                                    {
                                        shapeStr += string.Format("Height：{0}|", ScoringConst.PointsToCm_Mm_Inch(inlShp1.Height, "厘米").ToString("0.0"));
                                    }
                                }
                            }
                            // With "数量" the count comes first. "未插入形状" replaces the size text only
                            // when nothing matched and no count was asked, so a count request with
                            // no matches yields "0".
                            if (defStr.Contains("数量"))
                            {
                                str += n.ToString() + "|";
                            }
                            if (n == 0 && !defStr.Contains("数量"))
                            {
                                shapeStr = "未插入形状";
                            }
                            str += shapeStr;

                        }
                        ksResult.KsAnswerTxt = str.Trim(new char[] { '|' });

                        break;
                    }
                default:
                    break;
            }

            // Shared guard for all keys below. A TableNo beyond the table count fails here, while
            // 999 passes because it stands for a text lookup. Branches that index
            // doc.Tables[TableNo] directly rely on this guard for the upper bound.
            int noOfTables2 = TableNo;

            int intTableCount = doc.Tables.Count;
            log.Debug("表格个数:'" + intTableCount + "'");
            if (noOfTables2 > intTableCount && noOfTables2 != 999)
            {
                ksResult.ErrInfo = "指定的第" + noOfTables2 + "个表格在文档中未找到！";
                return ksResult;
            }

            if (wpsEnu == WordTableTestRowColEnum.HasTab_Style)
            {
                 // NameLocal is the style name in the document's interface language. The two names
                 // compared are the localized plain and grid table styles; either one is reported
                 // as "未内置表格样式。", any other name as "true".
                 Microsoft.Office.Interop.Word.Style style = doc.Tables[TableNo].Style;
                string getTableStyle = style.NameLocal;
                log.Debug("表格样式为:'" + getTableStyle + "'");

                switch (getTableStyle)
	            {
                    case "普通表格":
                    case "网格型":
              		    ksResult.KsAnswerTxt="未内置表格样式。";
                        break;
                    default:
                        ksResult.KsAnswerTxt = "true";
                        break;
                }
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.BaseLineAlignment)
            {
                // Reads the baseline alignment for the paragraph format of the whole table range
                // and returns its enum text.
                string resultAnswer = doc.Tables[TableNo].Range.ParagraphFormat.BaseLineAlignment.ToString();
                ksResult.KsAnswerTxt = resultAnswer;
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.Tab_Style)
            {
                // Returns the local style name itself, unlike HasTab_Style, which reduces it to a
                // yes/no result.
                Microsoft.Office.Interop.Word.Style style = doc.Tables[TableNo].Style;
                string getTableStyle = style.NameLocal;
                string resultAnswer = getTableStyle;
                ksResult.KsAnswerTxt = resultAnswer;
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.OutsideLineStyle)
            {
                // The outside and inside border keys return Word's enum text from the table's
                // Borders collection, such as a WdLineStyle, WdLineWidth or WdColor name, with no
                // unit conversion.
                string resultAnswer = doc.Tables[TableNo].Borders.OutsideLineStyle.ToString();
                ksResult.KsAnswerTxt = resultAnswer;
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.OutsideLineWidth)
            {
                string resultAnswer = doc.Tables[TableNo].Borders.OutsideLineWidth.ToString();
                ksResult.KsAnswerTxt = resultAnswer;
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.OutsideLineColor)
            {
                string resultAnswer = doc.Tables[TableNo].Borders.OutsideColor.ToString();
                ksResult.KsAnswerTxt = resultAnswer;
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.InsideLineStyle)
            {
                string resultAnswer = doc.Tables[TableNo].Borders.InsideLineStyle.ToString();
                ksResult.KsAnswerTxt = resultAnswer;
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.InsideLineWidth)
            {
                string resultAnswer = doc.Tables[TableNo].Borders.InsideLineWidth.ToString();
                ksResult.KsAnswerTxt = resultAnswer;
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.InsideLineColor)
            {
                string resultAnswer = doc.Tables[TableNo].Borders.InsideColor.ToString();
                ksResult.KsAnswerTxt = resultAnswer;
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.AllowAutoFit)
            {
                // Returns the table's AllowAutoFit flag as True or False.
                string resultAnswer = doc.Tables[TableNo].AllowAutoFit.ToString();
                ksResult.KsAnswerTxt = resultAnswer;
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.PreferredWidth)
            {
                // Returns the raw PreferredWidth number in whatever unit PreferredWidthType sets
                // (points or percent); it is not converted.
                string resultAnswer = doc.Tables[TableNo].PreferredWidth.ToString();
                ksResult.KsAnswerTxt = resultAnswer;
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.TotalColumnsWidth_CM)
            {
                float resultAnswer = 0;

                // Sums the column widths in points and converts with 0.03527 cm per point. For
                // example, three 100 pt columns give 300 × 0.03527 = 10.581, which rounds to
                // "10.58".
                foreach (Column clm in doc.Tables[TableNo].Columns)
                {
	                resultAnswer += clm.Width;
                }
                ksResult.KsAnswerTxt = Math.Round(resultAnswer * 0.03527, 2).ToString();
                return ksResult;
            }
            //Table属性
            else if (wpsEnu == WordTableTestRowColEnum.Table_Shading_BackColor || wpsEnu == WordTableTestRowColEnum.Table_Shading_Texture)
            {
                // Whole-table shading goes to GetTableProps, which reads the table at position
                // TableNo, or the first table for -1.
                return GetTableProps(doc, ksResult, tableMaxNum, wpsEnu);
            }
            //Cell属性
            else if (wpsEnu == WordTableTestRowColEnum.Cell_Shading_BackColor
                || wpsEnu == WordTableTestRowColEnum.Cell_Shading_BackColorIndex
                || wpsEnu == WordTableTestRowColEnum.Cell_Shading_Texture
                || wpsEnu == WordTableTestRowColEnum.Cell_Shading_ForeColor
                || wpsEnu == WordTableTestRowColEnum.FindCellTextFontSize
                || wpsEnu == WordTableTestRowColEnum.FindCellTextFontBold
                || wpsEnu == WordTableTestRowColEnum.HorizontalPositionRelativeToPage
                || wpsEnu == WordTableTestRowColEnum.FindCellText
                || wpsEnu == WordTableTestRowColEnum.FindCellTextOrientation
                || wpsEnu == WordTableTestRowColEnum.FindCellVerticalAlignment
                || wpsEnu == WordTableTestRowColEnum.LineSpacing
                || wpsEnu == WordTableTestRowColEnum.FindCellParagraphFormatAlignment
                || wpsEnu == WordTableTestRowColEnum.ParaNumberStyle
                || wpsEnu == WordTableTestRowColEnum.ParaNumberText
                || wpsEnu == WordTableTestRowColEnum.ParaNumber_TrailingCharacter
                || wpsEnu == WordTableTestRowColEnum.ParaNumberStyleAlignment
                || wpsEnu == WordTableTestRowColEnum.FindCellTextFontName
                || wpsEnu == WordTableTestRowColEnum.FindCellFieldData
                || wpsEnu == WordTableTestRowColEnum.CellWidth
                || wpsEnu == WordTableTestRowColEnum.CellHeight
                || wpsEnu == WordTableTestRowColEnum.CellHeightSame
                || wpsEnu == WordTableTestRowColEnum.CellLeftPadding
                || wpsEnu == WordTableTestRowColEnum.CellRightPadding
                || wpsEnu == WordTableTestRowColEnum.CellTopPadding
                || wpsEnu == WordTableTestRowColEnum.CellBottomPadding
                || wpsEnu == WordTableTestRowColEnum.Cell_Shading_BackColor_Characters
                || wpsEnu == WordTableTestRowColEnum.CellBordersLineStyle)
            {
                // All cell-level keys go to GetTblCellShadingProps. It finds the table with
                // FindTable and checks Row and Col against the table's row and column counts
                // before reading the cell.
                return GetTblCellShadingProps(doc, ksResult, wpsEnu);
            }
            //按标准修改
            else if (wpsEnu == WordTableTestRowColEnum.FindTableAlignmentInDoc
                || wpsEnu == WordTableTestRowColEnum.HeadingFormat
                || wpsEnu == WordTableTestRowColEnum.IsExistsTable)
            {
                // These three keys use FindTable and so honour the 999 text lookup, unlike the
                // direct-index branches further down.
                Table tbl = FindTable(doc);
                if (tbl == null)
                {
                    ksResult.ErrInfo = string.Format("文档中不存在第{0}个表格！", this.TableNo).Replace("第999个表格", string.Format("包含'{0}'的表格", this.Define3));
                    return ksResult;
                }

                if (wpsEnu == WordTableTestRowColEnum.FindTableAlignmentInDoc)//行对齐(行选项卡中) 
                {
                    string str = "";
                    // With "水平相对于" in Define1, the answer has the form "<relative-to text>#<row
                    // alignment>", for example "水平相对页面#wdAlignRowCenter". Without it, only the
                    // WdRowAlignment text is returned.
                    if (Define1.Contains("水平相对于"))
                    {
                        switch (tbl.Range.Rows.RelativeHorizontalPosition)
                        {
                            case WdRelativeHorizontalPosition.wdRelativeHorizontalPositionColumn:
                                str += "水平相对栏";
                                break;
                            case WdRelativeHorizontalPosition.wdRelativeHorizontalPositionPage:
                                str += "水平相对页面";
                                break;
                            case WdRelativeHorizontalPosition.wdRelativeHorizontalPositionMargin:
                                str += "水平相对页边距";
                                break;
                            default:
                                // An unmapped position replaces any text so far with its enum name
                                // plus "#". Together with the "#" added after the switch, the
                                // answer has the form "name##alignment".
                                str = tbl.Range.Rows.RelativeHorizontalPosition.ToString() + "#";
                                break;
                        }
                        str += "#";
                    }
                    ksResult.KsAnswerTxt = str + tbl.Rows.Alignment.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.HeadingFormat)//标题行重复
                {
                    try
                    {
                        // Word reports true as -1, so multiplying by -1 gives "1" when the row
                        // repeats as a heading row and "0" when it does not.
                        ksResult.KsAnswerTxt = (tbl.Rows[Row].HeadingFormat * -1).ToString();
                    }
                    catch
                    {
                        // Fallback when reading the row directly throws. It selects the row
                        // through the cell at (Row, 1) and reads HeadingFormat from the selection,
                        // which moves the active window's selection as a side effect.
                        tbl.Cell(Row, 1).Select();
                        doc.ActiveWindow.Selection.SelectRow();
                        ksResult.KsAnswerTxt = (doc.ActiveWindow.Selection.Rows.HeadingFormat * -1).ToString();
                    }
                }
                else if (wpsEnu == WordTableTestRowColEnum.IsExistsTable)//判断某个表格是否存在
                {
                    int intRows = Row;
                    int intTabRows = tbl.Rows.Count;
                    // IsExistsTable only checks that the position exists and answers "true". The
                    // row is compared with the table's row count.
                    if (intRows > intTabRows)
                    {
                        // For a table found by text, "999个" is removed, so the message reads
                        // "…第表格中找到！" instead of showing the sentinel number.
                        ksResult.ErrInfo = ("指定的第" + intRows + "行未在第" + noOfTables2 + "个表格中找到！").Replace("999个", "");
                        return ksResult;
                    }
                    int intCols = Col;
                    // The column is checked against the cell count of the given row rather than
                    // the table's Columns, so a row with merged cells is judged by its own count.
                    // On failure ErrInfo is set and the answer is not set to "true".
                    int intTabCols = tbl.Rows[intRows].Cells.Count;
                    if (intCols > intTabCols)
                    {
                        ksResult.ErrInfo = "指定的第" + intRows + "行,第" + intCols + "列未在第" + noOfTables2 + "个表格中找到！";
                    }
                    else
                    {
                        ksResult.KsAnswerTxt = "true";
                    }

                }
                return ksResult;
            }

            //Border属性
            else if (wpsEnu == WordTableTestRowColEnum.IsRowBorderTopVisible || wpsEnu == WordTableTestRowColEnum.IsRowBorderBottomVisible || wpsEnu == WordTableTestRowColEnum.IsRowBorderLeftVisible
                    || wpsEnu == WordTableTestRowColEnum.IsRowBorderRightVisible || wpsEnu == WordTableTestRowColEnum.RowBorderRightWidth || wpsEnu == WordTableTestRowColEnum.RowBorderLeftWidth
                    || wpsEnu == WordTableTestRowColEnum.RowBorderTopWidth || wpsEnu == WordTableTestRowColEnum.RowBorderBottomWidth
                    || wpsEnu == WordTableTestRowColEnum.RowBorderBottomStyle || wpsEnu == WordTableTestRowColEnum.RowBorderBottomColor
                    || wpsEnu == WordTableTestRowColEnum.ColumnBorderRightColor || wpsEnu == WordTableTestRowColEnum.ColumnBorderRightStyle || wpsEnu == WordTableTestRowColEnum.ColumnBorderRightWidth
                   || wpsEnu == WordTableTestRowColEnum.TableRowCount
                   || wpsEnu == WordTableTestRowColEnum.ApplyStyleFirstColumn
                   || wpsEnu == WordTableTestRowColEnum.ApplyStyleHeadingRows
                   || wpsEnu == WordTableTestRowColEnum.Tab_AutoFormatType
                   || wpsEnu == WordTableTestRowColEnum.AutoFitContent
                   || wpsEnu == WordTableTestRowColEnum.WrapAroundText)
            {
                // Row and column border keys, row count, style options, auto-format type and
                // wrapping go to GetTableBorderProps, which reads the first table that TableNo
                // selects.
                return GetTableBorderProps(doc, ksResult, tableMaxNum, wpsEnu);
            }

            else if (wpsEnu == WordTableTestRowColEnum.IsExistsTableWithRowsColumnsCount)
            {
                int intRows = this.Row;
                int intCols = this.Col;

                // Uses TableNo as a direct index. Unlike IsExistsTable, the column is compared
                // with the table-wide Columns.Count.
                int intTabRows = doc.Tables[TableNo].Rows.Count;
                log.Debug("表格行数:'" + intTabRows + "'");
                if (intRows > intTabRows)
                {
                    ksResult.ErrInfo = "指定的第" + intRows + "行未在第" + noOfTables2 + "个表格中找到！";
                    return ksResult;
                }
                int intTabCols = doc.Tables[TableNo].Columns.Count;
                log.Debug("表格列数:'" + intTabCols + "'");
                if (intCols > intTabCols)
                {
                    ksResult.ErrInfo = "第" + intCols + "列未在第" + noOfTables2 + "个表格中找到！";
                    return ksResult;
                }
                ksResult.KsAnswerTxt = "true";
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.TableSectionNumber)
            {
                // Same row and column checks as the previous key. The answer is the number of the
                // section in which the table range ends.
                int intRows = this.Row;
                int intCols = this.Col;

                int intTabRows = doc.Tables[TableNo].Rows.Count;
                log.Debug("表格行数:'" + intTabRows + "'");
                if (intRows > intTabRows)
                {
                    ksResult.ErrInfo = "指定的第" + intRows + "行未在第" + noOfTables2 + "个表格中找到！";
                    return ksResult;
                }
                int intTabCols = doc.Tables[TableNo].Columns.Count;
                log.Debug("表格列数:'" + intTabCols + "'");
                if (intCols > intTabCols)
                {
                    ksResult.ErrInfo = "第" + intCols + "列未在第" + noOfTables2 + "个表格中找到！";
                    return ksResult;
                }

                ksResult.KsAnswerTxt = doc.Tables[TableNo].Range.Information[WdInformation.wdActiveEndSectionNumber].ToString();

                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.RowHeight)
            {
                int intRows = this.Row;

                int intTabRows = doc.Tables[TableNo].Rows.Count;
                log.Debug("表格行数:'" + intTabRows + "'");
                if (intRows > intTabRows)
                {
                    ksResult.ErrInfo = "指定的第" + intRows + "行未在第" + noOfTables2 + "个表格中找到！";
                    return ksResult;
                }

                // Height is reported only when the row has a set rule (at least or exactly). For
                // example, 28.35 pt × 0.03527 = 0.99990, which rounds to "1". An auto height is
                // reported as ErrInfo instead.
                if (doc.Tables[TableNo].Rows[Row].HeightRule != WdRowHeightRule.wdRowHeightAuto)
                {
                    ksResult.KsAnswerTxt = Math.Round(doc.Tables[TableNo].Rows[Row].Height * 0.03527, 2).ToString();
                }
                else
                {
                    ksResult.ErrInfo = "此行行高被设置为自动";
                }
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.ColumnWidth)
            {
                int intCols = this.Col;

                int intTabCols = doc.Tables[TableNo].Columns.Count;
                log.Debug("表格列数:'" + intTabCols + "'");
                if (intCols > intTabCols)
                {
                    ksResult.ErrInfo = "指定的第" + intCols + "列未在第" + noOfTables2 + "个表格中找到！";
                    return ksResult;
                }
                // Column width in centimetres, rounded to two places; only the upper bound of Col
                // is checked.
                ksResult.KsAnswerTxt = Math.Round(doc.Tables[TableNo].Columns[Col].Width * 0.03527, 2).ToString();
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.IsCellWidthEqual)
            {
                int mmm = 0;

                // Counts tables from 1 and examines only the table whose position equals TableNo,
                // with -1 taking the first table. The outer loop ends after that one table in
                // every case.
                foreach (Table tbl in doc.Tables)
                {
                    mmm++;
                    if (TableNo != -1 && TableNo != mmm)
                    {
                        if (mmm >= tableMaxNum)
                        {
                            break;
                        }
                        continue;
                    }
                    // ColsToBeCompared lists column numbers such as "1,3,4". Each cell in Row is
                    // compared with the last accepted width, allowing a difference of 1 point. For
                    // example, widths 72, 72.5 and 74 fail at the third because |74-72.5| = 1.5. A
                    // missing row or column also gives "false". An empty list never sets the
                    // answer.
                    string[] colStrs = ColsToBeCompared.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    float old = 0;
                    foreach (string s in colStrs)
                    {
                        ksResult.KsAnswerTxt = "true";
                        int n = Convert.ToInt32(s);
                        if (tbl.Rows.Count < Row || tbl.Columns.Count < n)
                        {
                            ksResult.KsAnswerTxt = "false";
                            break;
                        }
                        float newWidth = tbl.Cell(Row, n).Width;
                        if (old != 0 && Math.Abs(newWidth - old) > 1)
                        {
                            ksResult.KsAnswerTxt = "false";
                            break;
                        }
                        else
                        {
                            old = newWidth;
                        }

                    }
                    if (mmm >= tableMaxNum)
                    {
                        break;
                    }
                    break;
                }
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.CellNotExistMayBeCellIsMerge)
            {
                int mmm = 0;

                foreach (Table tbl in doc.Tables)
                {
                    mmm++;
                    if (TableNo != -1 && TableNo != mmm)
                    {
                        if (mmm >= tableMaxNum)
                        {
                            break;
                        }
                        continue;
                    }

                    try
                    {
                        ksResult.KsAnswerTxt = "false";
                        // tbl.Cell throws through COM when no cell exists at Row, Col, for example
                        // where cells are merged. So "true" means the cell is missing and "false"
                        // means it exists.
                        Cell c = tbl.Cell(Row, Col);
                    }
                    catch
                    {
                        ksResult.KsAnswerTxt = "true";
                    }
                    break;
                }
                return ksResult;
            }
                //表格格式(TabFormat)
            else if (wpsEnu == WordTableTestRowColEnum.Cell_LineStyle || wpsEnu == WordTableTestRowColEnum.Cell_LineWidth || wpsEnu == WordTableTestRowColEnum.Cell_Color
                || wpsEnu == WordTableTestRowColEnum.Cell_ColorIndex || wpsEnu == WordTableTestRowColEnum.Tab_LineSpacing)
            {
                int mmm = 0;

                foreach (Table tbl in doc.Tables)
                {
                    mmm++;
                    if (TableNo != -1 && TableNo != mmm)
                    {
                        if (mmm >= tableMaxNum)
                        {
                            break;
                        }
                        continue;
                    }
                    // Unlike the other keys of this group, positions outside the table's row or
                    // column count are reported as ErrInfo before any cell is read.
                    if (Row > tbl.Rows.Count || Col > tbl.Columns.Count)
                    {
                        ksResult.ErrInfo = "按考试要求未找到要求的表格。要求的表格为(" + Row + "," + Col + ")";
                        return ksResult;
                    }
                    if (wpsEnu == WordTableTestRowColEnum.Tab_LineSpacing)//行距
                    {
                        // Tab_LineSpacing reports the cell's height in centimetres, not a
                        // paragraph line spacing.
                        ksResult.KsAnswerTxt = ScoringConst.PointsToCm_Mm_Inch(tbl.Cell(Row, Col).Height, "厘米").ToString();
                    }
                    else if (wpsEnu == WordTableTestRowColEnum.Cell_LineStyle)//线型
                    {
                        // CellsType is parsed as an integer and cast to WdBorderType to pick which
                        // border of the cell is read. The same cast is used for width, colour
                        // index and colour.
                        ksResult.KsAnswerTxt = tbl.Cell(Row, Col).Borders[(WdBorderType)int.Parse(CellsType)].LineStyle.ToString();
                    }
                    else if (wpsEnu == WordTableTestRowColEnum.Cell_LineWidth)//线宽
                    {
                        ksResult.KsAnswerTxt = tbl.Cell(Row, Col).Borders[(WdBorderType)int.Parse(CellsType)].LineWidth.ToString();
                    }
                    else if (wpsEnu == WordTableTestRowColEnum.Cell_ColorIndex)//Cell边框颜色编号
                    {
                        ksResult.KsAnswerTxt = tbl.Cell(Row, Col).Borders[(WdBorderType)int.Parse(CellsType)].ColorIndex.ToString();
                    }
                    else if (wpsEnu == WordTableTestRowColEnum.Cell_Color)
                    {
                        WdColor wdColor = tbl.Cell(Row, Col).Borders[(WdBorderType)int.Parse(CellsType)].Color;
                        int answer = (int)wdColor;

                        // A negative colour value is treated as a theme colour and flagged in
                        // ErrInfo. Automatic colour is excluded from that test, and the number is
                        // still returned as the answer.
                        if (wdColor != WdColor.wdColorAutomatic && answer.ToString().StartsWith("-"))
                        {
                            ksResult.ErrInfo = "边框颜色设置了主题颜色，而题目要求标准色或其他颜色";
                        }
                        ksResult.KsAnswerTxt = answer.ToString();
                    }
                    break;
                }
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.FindTableText)
            {
                int mmm = 0;
                int j = 0;
                // TableNo 999 scans all tables up to the maximum and stops at the first table
                // whose match count reaches Count; any other value examines only that table. j
                // holds the count of the last examined table, not a total.
                foreach (Table tbl in doc.Tables)
                {
                    mmm++;
                    if (TableNo != 999 && TableNo != mmm)
                    {
                        if (mmm >= tableMaxNum)
                        {
                            break;
                        }
                        continue;
                    }

                    // Find is used as an uppercase regex pattern with only brackets and
                    // parentheses escaped, so other metacharacters such as '.' or '*' still act as
                    // pattern syntax. Uppercasing both sides makes the match ignore case.
                    Regex r = new Regex(Find.ToUpper().Replace("[", "\\[").Replace("]", "\\]").Replace("(", "\\(").Replace(")", "\\)"));
                    j = r.Matches(tbl.Range.Text.ToUpper()).Count;

                    if (j >= Count)
                    {
                        break;
                    }

                    if (mmm >= tableMaxNum)
                    {
                        break;
                    }
                }

                ksResult.KsAnswerTxt = (j >= Count).ToString();
                string TableNoStr = TableNo.ToString();
                // For 999 the first Replace gives "所有表" and the second finds nothing more to
                // replace. For 3 only the second applies, giving "表3". The text then reads, for
                // example, "在表3中查找'X'2处,表格中共有1处".
                ksResult.KsAnswerDescription = "在" + TableNoStr.Replace("999", "所有表").Replace(TableNoStr, "表" + TableNoStr) + "中查找'" + Find + "'" + Count + "处,表格中共有" + j + "处";
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.FindTableTextAndCellShape)
            {
                int mmm = 0;
                int j = 0;
                // Finds a table that contains Find at least Count times with the same escaped
                // regex, then describes the matching shapes in the cell at Row, Col of that table.
                // TableNo 999 lets every table up to the maximum be tried.
                foreach (Table tbl in doc.Tables)
                {
                    mmm++;
                    if (TableNo != 999 && TableNo != mmm)
                    {
                        if (mmm >= tableMaxNum)
                        {
                            break;
                        }
                        continue;
                    }

                    Regex r = new Regex(Find.ToUpper().Replace("[", "\\[").Replace("]", "\\]").Replace("(", "\\(").Replace(")", "\\)"));
                    j = r.Matches(tbl.Range.Text.ToUpper()).Count;

                    if (j >= Count)
                    {
                        try
                        {
                            ShapeRange shpRang = tbl.Cell(Row, Col).Range.ShapeRange;
                            InlineShapes inlRang = tbl.Cell(Row, Col).Range.InlineShapes;

                            //为了避免枚举陷阱，使用New List，再排列
                            Dictionary<int, string> shpTypeStrDic = new Dictionary<int, string>();
                            Dictionary<int, object> shpObjDic = new Dictionary<int, object>();
                            string shapeTypeStr = ShapeType.ToUpper();
                            string shapeNameStr = ShapeName.ToUpper();

                            foreach (Shape shp in shpRang)
                            {

                                // A shape is kept when its uppercase type text contains ShapeType
                                // or ShapeType contains it. This allows either a short fragment
                                // such as "PICTURE" or a full enum name.
                                if (shp.Type.ToString().ToUpper().Contains(shapeTypeStr) || shapeTypeStr.Contains(shp.Type.ToString().ToUpper()))
                                {
                                    shpTypeStrDic.Add(shpTypeStrDic.Count, shp.Type.ToString());
                                    shpObjDic.Add(shpObjDic.Count, shp);
                                }
                            }

                            foreach (InlineShape inlShp in inlRang)
                            {
                                if (inlShp.Type.ToString().ToUpper().Contains(shapeTypeStr) || shapeTypeStr.Contains(inlShp.Type.ToString().ToUpper()))
                                {
                                    shpTypeStrDic.Add(shpTypeStrDic.Count, inlShp.Type.ToString());
                                    shpObjDic.Add(shpObjDic.Count, inlShp);
                                }

                            }




                            foreach (int nFor in shpTypeStrDic.Keys)
                            {
                                string s = "";
                                dynamic shp = shpObjDic[nFor];

                                // With ShapeName set, the field codes in the shape's range are
                                // joined and must contain it, case ignored. The first shape that
                                // fails this stops the whole loop, so later shapes are not
                                // described.
                                if (!String.IsNullOrEmpty(shapeNameStr))
                                {
                                    string s1 = "";
                                    foreach (Field item in shp.Range.Fields)
                                    {
                                        
                                        s1 += item.Code.Text;
                                    }

                                    if (!s1.ToUpper().Contains(shapeNameStr))
                                    {
                                        break;
                                    }
                                }

                                // Define1 keywords choose the parts, each ending in ';'. Width and
                                // height are in centimetres to one decimal, and segments from all
                                // kept shapes are appended without trimming.
                                if (Define1.Contains("类型"))
                                {
                                    s += string.Format("类型：{0};", shpTypeStrDic[nFor]);
                                }

                                if (Define1.Contains("宽"))
                                {
                                    s += string.Format("宽：{0};", MsOfficeConvert.PToCm(shp.Width).ToString("0.0"));
                                }

                                if (Define1.Contains("高"))
                                {
                                    s += string.Format("高：{0};", MsOfficeConvert.PToCm(shp.Height).ToString("0.0"));
                                }
                                ksResult.KsAnswerTxt += s;

                            }
                        }
                        catch
                        {

                        }

                        break;
                    }

                    if (mmm >= tableMaxNum)
                    {
                        break;
                    }
                }
                string TableNoStr = TableNo.ToString();
                // The description names the table (as in FindTableText) and the requested text,
                // shape type and shape name, for example "在表2中查找文本：X|picture：Y".
                ksResult.KsAnswerDescription = "在" + TableNoStr.Replace("999", "所有表").Replace(TableNoStr, "表" + TableNoStr) + "中查找" + string.Format("文本：{0}|{1}：{2}", Find, ShapeType, ShapeName);
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.FindTableTextLst)
            {
                int mmm = 0;
                Regex aa = null;
                // The answer starts as "false" and becomes "true" at the first table, within
                // TableNo's scope, whose match count reaches Count.
                ksResult.KsAnswerTxt = "false";
                foreach (Table tbl in doc.Tables)
                {
                    mmm++;
                    int j = 0;
                    if (TableNo != 999 && TableNo != mmm)
                    {
                        if (mmm >= tableMaxNum)
                        {
                            break;
                        }
                        continue;
                    }
                    // An empty Find returns the raw text of the first examined table, cell marks
                    // included, instead of a true/false result.
                    if (Find == "")
                    {
                        ksResult.KsAnswerTxt = tbl.Range.Text;
                        break;
                    }
                    else
                    {
                        // Here Find is an unescaped regex with spaces removed from both pattern
                        // and text. For example, "A.+C" matches "A B C" after it becomes "ABC",
                        // which is the usage the description text explains.
                        aa = new Regex(Find.ToUpper().Replace(" ", ""));
                        j = aa.Matches(tbl.Range.Text.ToUpper().Replace(" ", "")).Count;
                    }



                    if (j >= Count)
                    {
                        ksResult.KsAnswerTxt = "true";
                        ksResult.KsAnswerDescription = string.Format("----查找结果在第{0}张表", mmm);
                        break;
                    }

                    if (mmm >= tableMaxNum)
                    {
                        break;
                    }
                }
                string TableNoStr = TableNo.ToString();
                // The final description wraps any "----查找结果在第N张表" note set on a hit. Without a hit
                // the note is empty and only the search request is described.
                ksResult.KsAnswerDescription = string.Format("在{0}中查找'{1}'{2}处(.+ 表示任意字符 .*表示空或者任意字符){3}", TableNoStr.Replace("999", "所有表").Replace(TableNoStr, "表" + TableNoStr), Find, Count, ksResult.KsAnswerDescription);
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.TableTitle)
            {
                int mmm = 0;
                // A specific TableNo returns that table's Title. For 999 the titles of all tables
                // up to the maximum are joined, each followed by '|', and the trailing separator
                // is kept.
                foreach (Table tbl in doc.Tables)
                {
                    mmm++;
                    if (TableNo == mmm)
                    {
                        ksResult.KsAnswerTxt = tbl.Title;
                        break;
                    }
                    if (TableNo == 999)
                    {
                        ksResult.KsAnswerTxt += tbl.Title + "|";

                    }
                    if (mmm >= tableMaxNum)
                    {
                        break;
                    }
                }
                ksResult.KsAnswerDescription = TableNo.ToString().Replace("999", "所有表").Replace(TableNo.ToString(), "表" + TableNo.ToString()) + "的标题";
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.CellShapeCount)
            {
                // Indexes the table and cell directly with no range check. It counts floating and
                // inline shapes whose type text contains Find, and the description strings their
                // type names together with no separator.
                ShapeRange shpRang = doc.Tables[TableNo].Cell(Row, Col).Range.ShapeRange;
                InlineShapes inlShp = doc.Tables[TableNo].Cell(Row, Col).Range.InlineShapes;
                int matchCount = 0;
                foreach (Shape shp in shpRang)
                {
                    if (shp.Type.ToString().ToUpper().Contains(this.Find.ToUpper()))
                    {
                        matchCount++;
                        ksResult.KsAnswerDescription += shp.Type.ToString();
                    }
                }
                foreach (InlineShape inlShp1 in inlShp)
                {
                    if (inlShp1.Type.ToString().ToUpper().Contains(this.Find.ToUpper()))
                    {
                        matchCount++;
                        ksResult.KsAnswerDescription += inlShp1.Type.ToString();
                    }
                }
                ksResult.KsAnswerTxt = matchCount.ToString();
                return ksResult;
            }
            else if (wpsEnu == WordTableTestRowColEnum.TableStyleOptions)//表格样式选项
            {
                int mmm = 0;

                // As in the scans above, only the table at position TableNo, or the first for -1,
                // is read, and the loop ends after it.
                foreach (Table tbl in doc.Tables)
                {
                    mmm++;
                    if (TableNo != -1 && TableNo != mmm)
                    {
                        if (mmm >= tableMaxNum)
                        {
                            break;
                        }
                        continue;
                    }


                    // Output order is fixed by these checks, not by the order of words in Find.
                    // For example, Find "镶边行、标题行" gives the heading-row flag first and then the
                    // banded-row flag, such as "True|False".
                    if (Find.Contains("标题行"))
                    {
                        ksResult.KsAnswerTxt += tbl.ApplyStyleHeadingRows.ToString() + "|";
                    }

                    if (Find.Contains("第一列"))
                    {
                        ksResult.KsAnswerTxt += tbl.ApplyStyleFirstColumn.ToString() + "|";

                    }

                    if (Find.Contains("最后一列"))
                    {
                        ksResult.KsAnswerTxt += tbl.ApplyStyleLastColumn.ToString() + "|";

                    }
                    if (Find.Contains("镶边行"))
                    {
                        ksResult.KsAnswerTxt += tbl.ApplyStyleRowBands.ToString() + "|";
                    }

                    if (Find.Contains("镶边列"))
                    {
                        ksResult.KsAnswerTxt += tbl.ApplyStyleColumnBands.ToString() + "|";
                    }

                    if (Find.Contains("汇总行"))
                    {
                        ksResult.KsAnswerTxt += tbl.ApplyStyleLastRow.ToString() + "|";
                    }

                    break;
                }
                // Only the trailing separator is trimmed. The description simply repeats Find, so
                // the answer values can be matched to the requested options.
                ksResult.KsAnswerTxt = ksResult.KsAnswerTxt.Trim(new char[] { '|' });
                ksResult.KsAnswerDescription= Find;
                return ksResult;
            }

            return ksResult;
        }

        //返回doc对象,各种指定样式属性的对象.
        private TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer.IKsAnswer GetTableBorderProps(_Document doc, DorsaLinRule.KsAnswer.KsAnswerOfString ksResult, int tableMaxNum, WordTableTestRowColEnum wpsEnu)
        {
            // Reads one property of the first table that TableNo selects, by its 1-based position
            // or the first table for -1, and returns at once. If no table matches within the
            // maximum, ksResult comes back unchanged.
            int mmm = 0;

            foreach (Table tbl in doc.Tables)
            {
                mmm++;
                if (TableNo != -1 && TableNo != mmm)
                {
                    if (mmm >= tableMaxNum)
                    {
                        break;
                    }
                    continue;
                }

                if (wpsEnu == WordTableTestRowColEnum.IsRowBorderTopVisible)//上边框是否可见
                {
                    // Row and Col index the table's Rows and Columns directly with no range check.
                    // The four Visible keys return True or False.
                    ksResult.KsAnswerTxt = tbl.Rows[Row].Borders[WdBorderType.wdBorderTop].Visible.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.IsRowBorderBottomVisible)//下边框是否可见
                {
                    ksResult.KsAnswerTxt = tbl.Rows[Row].Borders[WdBorderType.wdBorderBottom].Visible.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.IsRowBorderLeftVisible)//左边框是否可见
                {
                    ksResult.KsAnswerTxt = tbl.Rows[Row].Borders[WdBorderType.wdBorderLeft].Visible.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.IsRowBorderRightVisible)//右边框是否可见
                {
                    ksResult.KsAnswerTxt = tbl.Rows[Row].Borders[WdBorderType.wdBorderRight].Visible.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.RowBorderRightWidth)//线宽
                {
                    ksResult.KsAnswerTxt = tbl.Rows[Row].Borders[WdBorderType.wdBorderRight].LineWidth.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.RowBorderLeftWidth)//线宽
                {
                    ksResult.KsAnswerTxt = tbl.Rows[Row].Borders[WdBorderType.wdBorderLeft].LineWidth.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.RowBorderTopWidth)//线宽
                {
                    ksResult.KsAnswerTxt = tbl.Rows[Row].Borders[WdBorderType.wdBorderTop].LineWidth.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.RowBorderBottomWidth)//线宽
                {
                    ksResult.KsAnswerTxt = tbl.Rows[Row].Borders[WdBorderType.wdBorderBottom].LineWidth.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.RowBorderBottomStyle)//线型
                {
                    ksResult.KsAnswerTxt = tbl.Rows[Row].Borders[WdBorderType.wdBorderBottom].LineStyle.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.RowBorderBottomColor)//下边框的颜色
                {
                    ksResult.KsAnswerTxt = tbl.Rows[Row].Borders[WdBorderType.wdBorderBottom].Color.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.ColumnBorderRightColor)//右边框的颜色
                {
                    // Column keys read the right border of column Col; row keys read the named
                    // border of row Row.
                    ksResult.KsAnswerTxt = tbl.Columns[Col].Borders[WdBorderType.wdBorderRight].Color.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.ColumnBorderRightStyle)//线型
                {
                    ksResult.KsAnswerTxt = tbl.Columns[Col].Borders[WdBorderType.wdBorderRight].LineStyle.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.ColumnBorderRightWidth)//线宽
                {
                    ksResult.KsAnswerTxt = tbl.Columns[Col].Borders[WdBorderType.wdBorderRight].LineWidth.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.TableRowCount)
                {
                    ksResult.KsAnswerTxt = tbl.Rows.Count.ToString();
                }
                //表格样式选项
                else if (wpsEnu == WordTableTestRowColEnum.ApplyStyleFirstColumn)//是否包含第一列
                {
                    ksResult.KsAnswerTxt = tbl.ApplyStyleFirstColumn.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.ApplyStyleHeadingRows)//是否包含标题行
                {
                    ksResult.KsAnswerTxt = tbl.ApplyStyleHeadingRows.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.Tab_AutoFormatType)//样式外观
                {
                    ksResult.KsAnswerTxt = tbl.AutoFormatType.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.AutoFitContent)//根据内容自动调整
                {
                    // Reports "1" only when auto-fit is allowed and the preferred width is not a
                    // percentage, which rules out fit-to-window. Any other case returns the error
                    // sentence as the answer text.
                    ksResult.KsAnswerTxt = tbl.AllowAutoFit && tbl.PreferredWidthType != WdPreferredWidthType.wdPreferredWidthPercent ? "1" : "没有根据内容调整表格，而题目要求这样操作";
                }
                else if (wpsEnu == WordTableTestRowColEnum.WrapAroundText)//文字环绕
                {
                    // Word reports true as -1, so the product is "1" when text wraps around the
                    // table and "0" when it does not.
                    ksResult.KsAnswerTxt = (tbl.Rows.WrapAroundText * -1).ToString();
                }


                return ksResult;
            }
            return ksResult;

        }

        /// <summary>
        /// 表格的颜色及样式
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="ksResult"></param>
        /// <param name="tableMaxNum"></param>
        /// <param name="wpsEnu"></param>
        /// <returns></returns>
        private TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer.IKsAnswer GetTableProps(_Document doc, DorsaLinRule.KsAnswer.KsAnswerOfString ksResult, int tableMaxNum, WordTableTestRowColEnum wpsEnu)
        {
            // Same table selection as GetTableBorderProps. Shading is read for the whole table
            // range and returned as enum text.
            int mmm = 0;
            foreach (Table tbl in doc.Tables)
            {
                mmm++;
                if (TableNo != -1 && TableNo != mmm)
                {
                    if (mmm >= tableMaxNum)
                    {
                        break;
                    }
                    continue;
                }

                if (wpsEnu == WordTableTestRowColEnum.Table_Shading_BackColor)//表格背景色
                {
                    ksResult.KsAnswerTxt = tbl.Range.Shading.BackgroundPatternColor.ToString();
                }
                else if (wpsEnu == WordTableTestRowColEnum.Table_Shading_Texture)//表格配色样式
                {
                    ksResult.KsAnswerTxt = tbl.Range.Shading.Texture.ToString();
                }


                return ksResult;
            }
            return ksResult;
        }

        /// <summary>
        /// Cell的表格颜色及样式
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="ksResult"></param>
        /// <param name="wpsEnu"></param>
        /// <returns></returns>
        private TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer.IKsAnswer GetTblCellShadingProps(_Document doc, DorsaLinRule.KsAnswer.KsAnswerOfString ksResult, WordTableTestRowColEnum wpsEnu)
        {
            // FindTable applies the 999 text lookup. Row and Col are then checked against the row
            // count and the table-wide column count, so a column that exists only in some rows
            // still passes here.
            Table t = FindTable(doc);

            if (t == null)
            {
                ksResult.ErrInfo = "根据指定条件未找到指定表格！";
                return ksResult;
            }
            if (t.Rows.Count < Row || t.Columns.Count < Col)
            {
                ksResult.ErrInfo = "未找到指定表格中的单元格！";
                return ksResult;
            }

            if (wpsEnu == WordTableTestRowColEnum.Cell_Shading_BackColor)//背景色
            {
                ksResult.KsAnswerTxt = t.Cell(Row, Col).Shading.BackgroundPatternColor.ToString();
            }
            else if (wpsEnu == WordTableTestRowColEnum.Cell_Shading_BackColorIndex)//Cell边框颜色编号
            {
                ksResult.KsAnswerTxt = t.Cell(Row, Col).Shading.BackgroundPatternColorIndex.ToString();
            }
            else if (wpsEnu == WordTableTestRowColEnum.CellBordersLineStyle)//线型
            {
                // Defaults to the top border. A non-empty Define1 must be a WdBorderType member
                // name, case ignored, such as "wdBorderBottom"; anything else makes Enum.Parse
                // throw.
                WdBorderType wdBorderType = WdBorderType.wdBorderTop;

                if (!string.IsNullOrEmpty(Define1))
                {
                    wdBorderType = (WdBorderType)Enum.Parse(typeof(WdBorderType), Define1, true);
                }

                ksResult.KsAnswerTxt = t.Cell(Row, Col).Borders[wdBorderType].LineStyle.ToString();
            }
                //单元格效果：底纹式样（如：清除、垂直、对角线-自上而下等）
            else if (wpsEnu == WordTableTestRowColEnum.Cell_Shading_Texture)
            {
                ksResult.KsAnswerTxt = t.Cell(Row, Col).Shading.Texture.ToString();
            }
                //单元格效果：前景色
            else if (wpsEnu == WordTableTestRowColEnum.Cell_Shading_ForeColor)
            {
                ksResult.KsAnswerTxt = t.Cell(Row, Col).Shading.ForegroundPatternColor.ToString();
            }
                //单元格字号
            else if (wpsEnu == WordTableTestRowColEnum.FindCellTextFontSize)
            {
                ksResult.KsAnswerTxt = t.Cell(Row, Col).Range.Font.Size.ToString();
            }
                //单元格文字是否加粗
            else if (wpsEnu == WordTableTestRowColEnum.FindCellTextFontBold)
            {
                // Bold is -1 for true, so the product gives "1" for bold and "0" for not bold.
                ksResult.KsAnswerTxt = (t.Cell(Row, Col).Range.Font.Bold * -1).ToString();
            }
            ////单元格水平位置
            else if (wpsEnu == WordTableTestRowColEnum.HorizontalPositionRelativeToPage)//单元格水平位置
            {
                // Horizontal position of the cell range from the page's left edge, converted from
                // points at 0.03527 cm per point without rounding.
                ksResult.KsAnswerTxt = (t.Cell(Row, Col).Range.get_Information(WdInformation.wdHorizontalPositionRelativeToPage) * 0.03527).ToString();
            }
                //单元格文字
            else if (wpsEnu == WordTableTestRowColEnum.FindCellText)
            {
                // Cell text ends with "\r\a", so the '\a' is trimmed first and then the '\r',
                // leaving only the visible text.
                ksResult.KsAnswerTxt = t.Cell(Row, Col).Range.Text.Trim(new char[] { '\a' }).Trim(new char[] { '\r' });
            }
                //单元格中的文字方向
            else if (wpsEnu == WordTableTestRowColEnum.FindCellTextOrientation)
            {
                // Orientation is read from the selection, so the cell is selected first. This
                // moves the active window's selection.
                t.Cell(Row, Col).Range.Select();
                ksResult.KsAnswerTxt = doc.ActiveWindow.Selection.Orientation.ToString();
            }
                //单元格中的文字的垂直对齐样式
            else if (wpsEnu == WordTableTestRowColEnum.FindCellVerticalAlignment)
            {
                ksResult.KsAnswerTxt = t.Cell(Row, Col).VerticalAlignment.ToString();
            }
                //单元格行距
            else if (wpsEnu == WordTableTestRowColEnum.LineSpacing)
            {
                // Line spacing of the paragraphs in the cell, in points, returned unconverted.
                ksResult.KsAnswerTxt = t.Cell(Row, Col).Range.Paragraphs.LineSpacing.ToString();
            }
                //单元格段落对齐方式
            else if (wpsEnu == WordTableTestRowColEnum.FindCellParagraphFormatAlignment)
            {
                ksResult.KsAnswerTxt = t.Cell(Row, Col).Range.ParagraphFormat.Alignment.ToString();
            }
                //自动编号的样式（自动识别中文或者数字编号）
            else if (wpsEnu == WordTableTestRowColEnum.ParaNumberStyle)
            {
                // Numbering keys require a list template on the cell range; without one, ErrInfo
                // reports that no numbering is set. This key reads the number style of list level
                // 1.
                if (t.Cell(Row, Col).Range.ListFormat.ListTemplate != null)
                {
                    ksResult.KsAnswerTxt = t.Cell(Row, Col).Range.ListFormat.ListTemplate.ListLevels[1].NumberStyle.ToString();
                }
                else
                {
                    ksResult.ErrInfo = "没有设置自动编号";
                }
            }
                //自动编号的编码（如：A,B,C）
            else if (wpsEnu == WordTableTestRowColEnum.ParaNumberText)
            {
                if (t.Cell(Row, Col).Range.ListFormat.ListTemplate != null)
                {
                    // ListString is the number text Word shows for the paragraph, for example "A."
                    // or "1)".
                    ksResult.KsAnswerTxt = t.Cell(Row, Col).Range.ListFormat.ListString.ToString();
                }
                else
                {
                    ksResult.ErrInfo = "没有设置自动编号";
                }
            }
                //多级列表的向导后占位符
            else if (wpsEnu == WordTableTestRowColEnum.ParaNumber_TrailingCharacter)
            {
                if (t.Cell(Row, Col).Range.ListFormat.ListTemplate != null)
                {
                    Microsoft.Office.Interop.Word.Range rg = t.Cell(Row, Col).Range;
                    if (rg.ListFormat.ListTemplate != null)
                    {
                        // Uses the cell's own list level number, unlike the other numbering keys,
                        // which read level 1.
                        WdTrailingCharacter wdtc = rg.ListFormat.ListTemplate.ListLevels[rg.ListFormat.ListLevelNumber].TrailingCharacter;
                        string s = "";
                        switch (wdtc)
                        {
                            case WdTrailingCharacter.wdTrailingNone:
                                s = "不特别标注";
                                break;
                            case WdTrailingCharacter.wdTrailingSpace:
                                s = "空格";
                                break;
                            case WdTrailingCharacter.wdTrailingTab:
                                float tabPosition = rg.ListFormat.ListTemplate.ListLevels[rg.ListFormat.ListLevelNumber].TabPosition;
                                // A tab position above 99999 is reported as the default tab, and
                                // any other position is given in centimetres.
                                if (tabPosition > 99999)
                                {
                                    s = "制表符：默认";
                                }
                                else
                                {
                                    s = string.Format("制表符：{0}", MsOfficeConvert.PToCm(tabPosition));
                                }
                                break;
                        }
                        ksResult.KsAnswerTxt = s;
                    }
                    else
                    {
                        ksResult.ErrInfo = "没有设置多级列表";
                    }
                }
                else
                {
                    ksResult.ErrInfo = "没有设置自动编号";
                }
            }
                //自动编号的样式对齐方式
            else if (wpsEnu == WordTableTestRowColEnum.ParaNumberStyleAlignment)
            {
                if (t.Cell(Row, Col).Range.ListFormat.ListTemplate != null)
                {
                    ksResult.KsAnswerTxt = t.Cell(Row, Col).Range.ListFormat.ListTemplate.ListLevels[1].Alignment.ToString();
                }
                else
                {
                    ksResult.ErrInfo = "没有设置自动编号";
                }
            }
                //单元格文字字体
            else if (wpsEnu == WordTableTestRowColEnum.FindCellTextFontName)
            {
                // Font.Name is the default answer; Define1 "NameAscii", case ignored, switches to
                // the font used for ASCII text.
                ksResult.KsAnswerTxt = t.Cell(Row, Col).Range.Font.Name;
                if (Define1.Equals("NameAscii", StringComparison.OrdinalIgnoreCase))
                {
                    ksResult.KsAnswerTxt = t.Cell(Row, Col).Range.Font.NameAscii;
                }
                else
                {
                    ksResult.KsAnswerTxt = t.Cell(Row, Col).Range.Font.Name;
                }
            }
                //单元格域
            else if (wpsEnu == WordTableTestRowColEnum.FindCellFieldData)
            {
                // With an empty Find, all field codes in the cell are concatenated. Otherwise each
                // field code is tested separately with the regex (spaces removed, uppercase), and
                // the answer becomes "true" as soon as one field has at least Count matches.
                foreach (Field item in t.Cell(Row, Col).Range.Fields)
                {
                    if (String.IsNullOrWhiteSpace(Find))
                    {
                        ksResult.KsAnswerTxt += item.Code.Text;
                    }
                    else
                    {
                        ksResult.KsAnswerTxt = "false";
                        ksResult.KsAnswerDescription = string.Format("表{0} Cell({1},{2})域是否包含{3}", TableNo, Row, Col, this.Find);
                        Regex r = new Regex(Find.ToUpper().Replace(" ", ""));
                        int numHas = r.Matches(item.Code.Text.ToUpper().Replace(" ", "")).Count;

                        if (numHas >= Count)
                        {
                            ksResult.KsAnswerTxt = "true";
                            break;
                        }
                    }
                }
            }
                //单元格宽度
            else if (wpsEnu == WordTableTestRowColEnum.CellWidth)
            {
                // Width and height are converted at 0.03527 cm per point and rounded to two
                // places. For example, 56.7 pt gives 2.00.
                ksResult.KsAnswerTxt = Math.Round(t.Cell(Row, Col).Width * 0.03527, 2).ToString();
            }
                //单元格高度
            else if (wpsEnu == WordTableTestRowColEnum.CellHeight)
            {
                ksResult.KsAnswerTxt = Math.Round(t.Cell(Row, Col).Height * 0.03527, 2).ToString();
            }
            else if (wpsEnu == WordTableTestRowColEnum.CellHeightSame)
            {
                // Starts true only for tables with more than one row. Each row's rounded height is
                // compared with row 1's and may differ by 0.05 cm, so 0.80 and 0.87 give False. A
                // one-row table always reports False.
                bool h = t.Rows.Count > 1;
                double n = Math.Round(t.Rows[1].Cells.Height * 0.03527, 2);
                foreach (Row r in t.Rows)
                {
                    if (Math.Abs(Math.Round(r.Cells.Height * 0.03527, 2) - n) > 0.05)
                    {
                        h = false;
                        break;
                    }
                }
                ksResult.KsAnswerTxt = h.ToString();
            }
            else if (wpsEnu == WordTableTestRowColEnum.CellLeftPadding)
            {
                // Padding values use the same point-to-centimetre rounding as width and height.
                ksResult.KsAnswerTxt = Math.Round(t.Cell(Row, Col).LeftPadding * 0.03527, 2).ToString();
            }
            else if (wpsEnu == WordTableTestRowColEnum.CellRightPadding)
            {
                ksResult.KsAnswerTxt = Math.Round(t.Cell(Row, Col).RightPadding * 0.03527, 2).ToString();
            }
            else if (wpsEnu == WordTableTestRowColEnum.CellTopPadding)
            {
                ksResult.KsAnswerTxt = Math.Round(t.Cell(Row, Col).TopPadding * 0.03527, 2).ToString();

            }
            else if (wpsEnu == WordTableTestRowColEnum.CellBottomPadding)
            {
                ksResult.KsAnswerTxt = Math.Round(t.Cell(Row, Col).BottomPadding * 0.03527, 2).ToString();

            }
            else if (wpsEnu == WordTableTestRowColEnum.Cell_Shading_BackColor_Characters)
            {
                // With Find set, the distinct shading colours of all characters in the cell are
                // collected, each wrapped in ';', for example ";wdColorYellow;wdColorAutomatic;".
                // Without Find, only the first character's colour is returned, with no separators.
                string s = ";";
                if (!string.IsNullOrWhiteSpace(Find))
                {
                    foreach (Microsoft.Office.Interop.Word.Range item in t.Cell(Row, Col).Range.Characters)
                    {
                        if (!s.Contains(";" + item.Shading.BackgroundPatternColor.ToString() + ";"))
                        {
                            s += item.Shading.BackgroundPatternColor.ToString() + ";";
                        }

                    }
                }
                else
                {
                    s = t.Cell(Row, Col).Range.Characters[1].Shading.BackgroundPatternColor.ToString();
                }
                ksResult.KsAnswerTxt = s;
            }
            return ksResult;
        }

        //获取表格实例
        private Table FindTable(_Document doc)
        {
            // TableNo 999 returns the first table, within the maximum count, whose text contains
            // Define3. Any other value is used as a 1-based index when the document has that many
            // tables. Otherwise the method returns null, and callers turn null into ErrInfo.
            Table result = null;
            int mmm = ScoringConst.GetWordTableMax();
            int tableIndex = 0;
            if (TableNo == 999)
            {
                foreach (Table tbl in doc.Tables)
                {
                    tableIndex++;
                    if (tbl.Range.Text.Contains(this.Define3))
                    {
                        result = tbl;
                        break;
                    }
                    if (tableIndex >= mmm)
                    {
                        break;
                    }
                }
            }
            else
            {
                if (doc.Tables.Count >= this.TableNo)
                {
                    result = doc.Tables[TableNo];
                }
            }
            return result;
        }
    }
}
