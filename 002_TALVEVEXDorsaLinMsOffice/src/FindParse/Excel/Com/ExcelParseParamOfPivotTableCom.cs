/*
 * Reads one property of a pivot table in an Excel workbook opened through COM interop and returns
 * it as a string answer. GetKsAnswer parses OpvbKey.PropKey into an ExcelPivoTableEnu value and
 * finds the worksheet. It then picks the pivot table by name (Range) or, if no name matches, by
 * 1-based position (PivotTablesNum). Area properties go through GetDataRange, which collects row,
 * column or data fields and filters them against SourceName with IsConDataSource; the other
 * properties are read late-bound from the pivot table. Unknown keys, missing sheets and missing
 * pivot tables come back as ErrInfo, and only a non-workbook argument throws.
 */
using Microsoft.Office.Interop.Excel;
using TALVEVEX.DorsaLin.Log;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com
{
    /// <summary>
    /// 透视表的扩展属性查找和解析相关参数类的Com实现
    /// </summary>
    public partial class ExcelParseParamOfPivotTableCom : AbstracExcelParamOfPivotTable
    {

        private TALVEVEX.DorsaLin.Log.ILogger log = TALVEVEX.DorsaLin.Log.LoggerClient.GetLogger("TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com.ExcelParseParamOfPivotTableCom");

        /// <summary>
        /// 获取透视表相关的考生答案：透视表为SheetName工作表中名为Range或第PivotTablesNum个透视表
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            // The caller must pass the COM workbook; anything else is a parameter error that
            // aborts this item instead of producing an answer.
            _Workbook book = obj as _Workbook;
            if (book == null)
            {
                throw new IllegalMarkParamException("ExcelParseParamOfPivotTableCom", "不是要求的MSExcel._Workbook类型！");
            }
            ExcelPivoTableEnu pivotEnu = ExcelPivoTableEnu.NotSupport;
            try
            {
                // Parsing ignores case, so a key such as "pivotrange" selects PivotRange; a key
                // with no matching member throws and is mapped to NotSupport.
                pivotEnu = (ExcelPivoTableEnu)Enum.Parse(typeof(ExcelPivoTableEnu), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                pivotEnu = ExcelPivoTableEnu.NotSupport;
            }
            KsAnswerOfString ksAnswer = new KsAnswerOfString();
            if (pivotEnu == ExcelPivoTableEnu.NotSupport)
            {
                ksAnswer.ErrInfo = "不支持的属性类型！";
                return ksAnswer;
            }
            Worksheet sheet = ExcelComSheets.Find(book, SheetName, SheetNameAlias);
            if (sheet == null)
            {
                ksAnswer.ErrInfo = "参数指定的sheet:'" + SheetName + "'不存在！";
                return ksAnswer;
            }
            // The lookup runs before the HasPivotTable branch so that this property can report
            // absence as a plain "false" answer, while every other property treats absence as an
            // error.
            PivotTable pivotTable = this.GetPivotTable(sheet, this.PivotTablesNum);
            if (pivotEnu == ExcelPivoTableEnu.HasPivotTable)
            {
                ksAnswer.KsAnswerTxt = pivotTable != null ? "true" : "false";
                return ksAnswer;
            }
            if (pivotTable == null)
            {
                ksAnswer.ErrInfo = "在指定的sheet'" + sheet.Name + "'中未找到透视表";
                return ksAnswer;
            }
            // Members not used through the typed interface here (TableStyle2, ShowDrillIndicators,
            // TableRange1) are read late-bound through this dynamic reference.
            dynamic p = pivotTable;
            object value = null;
            switch (pivotEnu)
            {
                //各区域的字段名，以“|”连接
                case ExcelPivoTableEnu.PivoTableRow: value = string.Join("|", this.GetDataRange(pivotTable, "行")["行"].Select(f => f.Name)); break;
                case ExcelPivoTableEnu.PivoTableCol: value = string.Join("|", this.GetDataRange(pivotTable, "列")["列"].Select(f => f.Name)); break;
                case ExcelPivoTableEnu.PivoTableData: value = string.Join("|", this.GetDataRange(pivotTable, "值")["值"].Select(f => f.Name)); break;
                // Summary functions are taken from the same filtered data fields, in the same
                // order as PivoTableData, so the Nth entries of both joined strings describe the
                // same field.
                case ExcelPivoTableEnu.DataFieldFunction: value = string.Join("|", this.GetDataRange(pivotTable, "汇总方式")["汇总方式"].Select(f => ((dynamic)f).Function.ToString())); break;
                //ExcelFieldName是否在该区域的字段中
                case ExcelPivoTableEnu.IsExistRowField: value = this.GetDataRange(pivotTable, "行")["行"].Any(f => f.Name == this.ExcelFieldName); break;
                case ExcelPivoTableEnu.IsExistColField: value = this.GetDataRange(pivotTable, "列")["列"].Any(f => f.Name == this.ExcelFieldName); break;
                case ExcelPivoTableEnu.IsExistDataField: value = this.GetDataRange(pivotTable, "值")["值"].Any(f => f.Name == this.ExcelFieldName); break;
                case ExcelPivoTableEnu.PivotTableStyle: value = p.TableStyle2.Name; break;
                case ExcelPivoTableEnu.ShowDrillIndicators: value = p.ShowDrillIndicators; break;
                // Dollar signs are stripped from the absolute address, so "$A$3:$D$12" becomes
                // "A3:D12".
                case ExcelPivoTableEnu.PivotRange: value = ((string)p.TableRange1.Address).Replace("$", ""); break;
                // Reached only by enum members that have no case above.
                default:
                    ksAnswer.ErrInfo = "不支持的属性类型！";
                    return ksAnswer;
            }
            // Convert.ToString turns the IsExist booleans into "True" or "False" with a capital
            // letter, unlike the lowercase text written for HasPivotTable.
            ksAnswer.KsAnswerTxt = Convert.ToString(value);
            return ksAnswer;
        }

        /// <summary>
        /// 按名称（Range参数）获取工作表中的透视表，找不到时返回null
        /// </summary>
        private PivotTable GetPivotTable(Microsoft.Office.Interop.Excel.Worksheet sheet)
        {
            // Returns the first pivot table whose trimmed name equals the trimmed Range, ignoring
            // case, so a table named "Sales " matches Range "sales".
            foreach (PivotTable pivotTable in (PivotTables)sheet.PivotTables(Type.Missing))
            {
                if (pivotTable.Name.Trim().Equals(this.Range.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    return pivotTable;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取指定的透视表
        /// </summary>
        /// <param name="sheet">透视表所在的工作表</param>
        /// <param name="index">这个透视表在工作表的添加次序</param>
        /// <returns>透视表</returns>
        private PivotTable GetPivotTable(Microsoft.Office.Interop.Excel.Worksheet sheet, int index)
        {
            PivotTable pivotTable = null;

            //透视表名称参数优先级高于添加次序
            if (!string.IsNullOrWhiteSpace(this.Range))
            {
                // A non-blank Range takes priority, and the position is used only when no pivot
                // table has that name.
                pivotTable = this.GetPivotTable(sheet);
            }

            //如果不是根据透视表名称查找的要查找的透视表,则根据添加次序来查找透视表
            if (pivotTable == null && ((PivotTables)sheet.PivotTables(Type.Missing)).Count >= index)
            {
                // Reached only when the sheet holds at least index pivot tables;
                // PivotTables(index) is 1-based, so index 1 is the first in the sheet's
                // collection.
                pivotTable = sheet.PivotTables(index);
            }

            return pivotTable;
        }

        /// <summary>
        /// 获取透视表中需要查找的区域的字段集合
        /// </summary>
        /// <param name="p">透视表</param>
        /// <param name="filedType">要获取的字段类型</param>
        /// <returns>字段集合</returns>
        private Dictionary<string, List<PivotField>> GetDataRange(PivotTable p, string filedType)
        {
            // Each area whose label appears in filedType gets its own key, even when no field
            // passes the filter, so the callers in GetKsAnswer can index the label they passed and
            // receive an empty list rather than a missing key.
            Dictionary<string, List<PivotField>> dataRange = new Dictionary<string, List<PivotField>>();

            // IsConDataSource keeps a field when either normalized name contains the other.
            string conSrcName = this.SourceName;

            if (p != null)
            {
                //如果类型中包含"数值"
                if (filedType.Contains("值"))
                {
                    dataRange.Add("值", new List<PivotField>());
                    // The DataFields collection is 1-based, so Item(i) is read from 1 up to Count
                    // inclusive.
                    PivotFields fields = (PivotFields)p.get_DataFields(Type.Missing);

                    for (int i = 1; i <= fields.Count; i++)
                    {
                        PivotField field = fields.Item(i);

                        //非直接指定来源名或者直接指定来源名，但与参数指定一致
                        if (this.IsConDataSource(field.SourceName, conSrcName))
                        {
                            dataRange["值"].Add(field);
                        }
                    }
                }

                //如果类型中包含"汇总方式"
                if (filedType.Contains("汇总方式"))
                {
                    dataRange.Add("汇总方式", new List<PivotField>());
                    // The same data fields as in the 值 branch are read again; this separate list
                    // lets the caller read each field's Function.
                    PivotFields fields = (PivotFields)p.get_DataFields(Type.Missing);

                    for (int i = 1; i <= fields.Count; i++)
                    {
                        PivotField field = fields.Item(i);

                        //非直接指定来源名或者直接指定来源名，但与参数指定一致
                        if (this.IsConDataSource(field.SourceName, conSrcName))
                        {
                            dataRange["汇总方式"].Add(field);
                        }
                    }
                }

                //如果类型中包含"行"
                if (filedType.Contains("行"))
                {
                    dataRange.Add("行", new List<PivotField>());
                    PivotFields fields = (PivotFields)p.get_RowFields(Type.Missing);

                    for (int i = 1; i <= fields.Count; i++)
                    {
                        PivotField field = fields.Item(i);

                        //非直接指定来源名或者直接指定来源名，但与参数指定一致
                        if (this.IsConDataSource(field.SourceName, conSrcName))
                        {
                            dataRange["行"].Add(field);
                        }
                    }
                }

                //如果类型中包含"列"
                if (filedType.Contains("列"))
                {
                    dataRange.Add("列", new List<PivotField>());
                    PivotFields fields = (PivotFields)p.get_ColumnFields(Type.Missing);

                    for (int i = 1; i <= fields.Count; i++)
                    {
                        PivotField field = fields.Item(i);

                        //非直接指定来源名或者直接指定来源名，但与参数指定一致
                        if (this.IsConDataSource(field.SourceName, conSrcName))
                        {
                            dataRange["列"].Add(field);
                        }
                    }
                }
            }

            // When p is null the dictionary comes back empty; GetKsAnswer calls this only after it
            // has returned early for a null pivot table.
            return dataRange;

        }

        /// <summary>
        /// 判断两个字符串中后者是否包含在前者字符串中
        /// </summary>
        /// <param name="str1">字符串1</param>
        /// <param name="str2">字符串2</param>
        /// <returns>返回判断结果</returns>
        private bool IsConDataSource(string str1, string str2)
        {
            //处理形如"sum（字段1）"，去空格
            str1 = str1.Replace(" ", "").ToUpper();
            // Spaces are removed and both sides are upper-cased, so "Sum of Price" becomes
            // "SUMOFPRICE" and parameter "price" becomes "PRICE".
            str2 = str2.Replace(" ", "").ToUpper();

            // Containment is tested both ways: "SUMOFPRICE" contains "PRICE", so that field
            // matches, and a longer parameter would match a shorter source name just the same.
            return str1.Contains(str2) || str2.Contains(str1);
        }

    }
}
