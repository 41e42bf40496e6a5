/*
 * Scores an Excel answer through COM interop by resolving a worksheet of the given workbook and
 * scanning a rectangular block of cells for one whose displayed text equals the search string. It
 * then reads a cell in the same column as the match, at a fixed row. The property key picks the
 * result: either that cell's displayed text, or whether it holds a formula when its text contains
 * the expected result. Bad keys, sheets and range definitions are reported in the answer's ErrInfo
 * rather than thrown.
 */
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System;
using System.Linq;
using System.Text;
using SYNETOR.QB.FileOperationItem.Mark.Interface;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com
{
    /// <summary>
    /// MS办公软件-Excel----多范围单元格固定中查找指定单元格xml操作参数(Com)
    /// </summary>
    public  class ExcelParseParamOfParaTitleFindCom : AbstracExcelParamOfParaTitleFind
    {

        #region ================重写基类方法============================
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            // The argument must be a COM workbook; anything else throws instead of returning an
            // error answer.
            Microsoft.Office.Interop.Excel._Workbook wk = obj as Microsoft.Office.Interop.Excel._Workbook;
            if (wk == null)
            {
                throw new IllegalMarkParamException("ExcelParseParamOfFormatConditionCom", "不是要求的MSExcel._Workbook类型！");
            }
            ExcelParaTitleFindEnu p_type = ExcelParaTitleFindEnu.NotSupport;
            try
            {
                // Parsing ignores case, and an unknown, empty or null key lands in the catch and
                // becomes NotSupport, so the caller gets an error answer instead of an exception.
                p_type = (ExcelParaTitleFindEnu)Enum.Parse(typeof(ExcelParaTitleFindEnu), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                p_type = ExcelParaTitleFindEnu.NotSupport;
            }
            KsAnswerOfString ksAnswer = new KsAnswerOfString();
            if (p_type == ExcelParaTitleFindEnu.NotSupport)
            {
                ksAnswer.ErrInfo = "不支持的属性类型！";
                return ksAnswer;
            }

            //找到目标sheet
            bool blNameExist = false;
            // Sheet names are matched ignoring case, so "sheet1" finds "Sheet1".
            foreach (Microsoft.Office.Interop.Excel.Worksheet sht in wk.Worksheets)
            {
                if (sht.Name.Equals(SheetName, StringComparison.OrdinalIgnoreCase))
                {
                    blNameExist = true;
                    break;
                }
            }
            Microsoft.Office.Interop.Excel.Worksheet wsht = null;
            if (!blNameExist)
            {
                // When no name matches, SheetNameAlias is tried as a 1-based sheet index; it must
                // lie between 1 and the sheet count, so 3 with three sheets picks the last one and
                // 0 or 4 gives the error.
                if (SheetNameAlias > 0 && (!(wk.Worksheets.Count<SheetNameAlias)))
                {
                    wsht = wk.Worksheets[SheetNameAlias];
                }
                else
                {
                    ksAnswer.ErrInfo = "参数指定的sheet:'" + SheetName + "'不存在！";
                    return ksAnswer;
                }
            }
            else
            {
                wsht = wk.Worksheets[SheetName];
            }

            //行列,支持26字母表示，效率不高，但无碍
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
            // Row and Range hold the top-left and bottom-right corners, such as "B3" and "D5": the
            // first character's ASCII code gives the column letter and the rest gives the row
            // number. That example scans codes 66 to 68 (B to D) on rows 3 to 5, so only
            // single-letter columns are handled.
            int RowAsASCIICode = asciiEncoding.GetBytes(Row)[0];
            int RangeAsASCIICode = asciiEncoding.GetBytes(Range)[0];
            if (!(ScoringConst.IsNumeric(Row.Substring(1)) && ScoringConst.IsNumeric(Range.Substring(1))))
            {
                ksAnswer.ErrInfo = "指定的单元格范围定义错误,请查看";
                return ksAnswer;
            }
            int RowNum = Convert.ToInt32(Row.Substring(1));
            int RangeNum = Convert.ToInt32(Range.Substring(1));

            string findOK = "";
            Microsoft.Office.Interop.Excel.Range rg = null;
 
            // Rows form the outer loop and columns the inner one, and each address is rebuilt from
            // the column's character plus the row number.
            for (int i = RowNum; i<=RangeNum; i++)
            {
                for (int j = RowAsASCIICode; j<=RangeAsASCIICode; j++)
                {
                    if (j >=0 && (j<=255))
                    {
                        byte[] BG = {(byte)j};
                        string result = asciiEncoding.GetString(BG);
                        result = result + i;
                        //遍历,采用根据位置定位
                        rg = wsht.Range[result];
                        if (rg != null)
                        {
                            if (rg.Text != null)
                            {
                                // The comparison uses the displayed Text and is exact and
                                // case-sensitive, so a cell whose number format changes its
                                // display will not match its raw value.
                                if (rg.Text.ToString() == this.Find)
                                {
                                    findOK = result;
                                    break;
                                }
                            }
                        }
                    }
                }
               
            }

            //找到目标单元格，获取指定信
            if (p_type == ExcelParaTitleFindEnu.Find_Value ||
                p_type == ExcelParaTitleFindEnu.FindHasTitleFormula)
            {
                string dyn_Row = "";
                if (!string.IsNullOrEmpty(findOK))
                {
                    // The target keeps the matched cell's column letter, but its row is FindNum +
                    // 1 whatever the matched row was; a match at "C2" with FindNum 5 reads "C6".
                    dyn_Row = findOK.Substring(0, 1) + (this.FindNum + 1).ToString();
                }
                //直接定位目标单元格
                Microsoft.Office.Interop.Excel.Range findRg = string.IsNullOrEmpty(dyn_Row) ? null : wsht.Range[dyn_Row];
                if (findRg != null)
                {
                    if (p_type == ExcelParaTitleFindEnu.Find_Value)
                    {
                        ksAnswer.KsAnswerTxt = findRg.Text;
                    }
                    else if (p_type == ExcelParaTitleFindEnu.FindHasTitleFormula)
                    {
                        string dyn_find_rlst = findRg.Text;
                        // If the text does not contain FindResult, KsAnswerTxt stays unset, unlike
                        // the "false" given for a matching text without a formula.
                        if (dyn_find_rlst.Contains(this.FindResult))
                        {
                            if (findRg.HasFormula)
                            {
                                ksAnswer.KsAnswerTxt = "true";
                            }
                            else
                            {
                                ksAnswer.KsAnswerTxt="false";
                            }
                        }
                    }
                }
                else
                {
                    // Reached when nothing in the block matched, so a missing title is reported as
                    // a description rather than as ErrInfo.
                    ksAnswer.KsAnswerDescription = "没有找到指定的目标";
                }
            }
            // Property keys other than the two handled above come back as an empty answer.
            return ksAnswer;
        }
        #endregion========重写基类方法============================
    }
}
