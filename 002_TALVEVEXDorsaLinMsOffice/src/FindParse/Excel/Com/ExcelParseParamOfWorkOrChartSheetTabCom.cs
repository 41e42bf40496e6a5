/*
 * Reads a property of a workbook sheet, either a worksheet or a chart sheet, through COM interop
 * and returns it as a string answer. GetKsAnswer parses OpvbKey.PropKey into
 * WorkOrChartSheetTabEnu. WookbookName looks the sheet up by position SheetNum, while the other
 * properties first search all sheets by name and record the 1-based position in tempI. Wookbook
 * and WookbookType answer from that name search alone, while SheetTabColor and WookbookNum fall
 * back to position SheetNameAlias when no name matches. Only a non-workbook argument throws, and
 * other failures go to ErrInfo.
 */
using Microsoft.Office.Interop.Excel;
using TALVEVEX.DorsaLin.Log;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com
{
    /// <summary>
    /// 工作或图表工作表的扩展属性查找和解析相关参数类的Com实现
    /// </summary>
    public class ExcelParseParamOfWorkOrChartSheetTabCom : AbstractExcelParseParamOfWorkOrChartSheetTab
    {
        /// <summary>
        /// Every branch returns the same KsAnswerOfString instance, which is held as IKsAnswer and
        /// therefore cast on each write.
        /// </summary>
        public override TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer.IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            _Workbook workbook = obj as _Workbook;
            if (workbook == null)
            {
                throw new IllegalMarkParamException("ExcelParseParamOfWorkOrChartSheetTabCom", "不是要求的MSExcel._Workbook类型！");
            }


            WorkOrChartSheetTabEnu proEnu = WorkOrChartSheetTabEnu.NotSupport;
            try
            {
                // The parse ignores case; an unknown key throws and is mapped to NotSupport.
                proEnu = (WorkOrChartSheetTabEnu)Enum.Parse(typeof(WorkOrChartSheetTabEnu), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                proEnu = WorkOrChartSheetTabEnu.NotSupport;
            }
            IKsAnswer ksAnswerOfStr = new KsAnswerOfString();
            if (proEnu == WorkOrChartSheetTabEnu.NotSupport)
            {
                ((KsAnswerOfString)ksAnswerOfStr).ErrInfo = "不支持的属性类型！";
                return ksAnswerOfStr;
            }
            else if (proEnu.Equals(WorkOrChartSheetTabEnu.WookbookName))
            {
                //判断参数指定的sheet是否存在
                if (SheetNum > workbook.Sheets.Count)
                {
                    ((KsAnswerOfString)ksAnswerOfStr).ErrInfo = "在Excel文件中查找的第" + SheetNum + "工作薄不存在！";
                    return ksAnswerOfStr;
                }
                else
                {
                    // Sheets is 1-based and counts worksheets and chart sheets together, so
                    // SheetNum 2 names the second sheet in that collection.
                    string writeName = workbook.Sheets[SheetNum].Name;
                    ((KsAnswerOfString)ksAnswerOfStr).KsAnswerTxt = writeName;
                    return ksAnswerOfStr;
                }
            }
            else
            {
                // One of writeSheet and writeChart is set when the name search matches; both stay
                // null otherwise.
                Worksheet writeSheet = null;
                Chart writeChart = null;
                string writeDisplayName = string.Empty;

                //取指定名称的工作表
                int tempI = 0;
                // tempI counts every sheet visited, so after a match it holds that sheet's 1-based
                // position, and without a match it ends at the total sheet count.
                foreach (object sheet in workbook.Sheets)
                {
                    tempI++;
                    //判断是否匹配工作表名称，这里忽略空格和大小写
                    if (sheet is Worksheet)
                    {
                        // Only the sheet's own name loses its spaces and case is ignored, so a tab
                        // named "Sales Data" matches SheetName "salesdata" but not SheetName
                        // "Sales Data".
                        if (((Worksheet)sheet).Name.Replace(" ", "").Equals(SheetName, StringComparison.OrdinalIgnoreCase))
                        {
                            writeSheet = (Worksheet)sheet;
                            writeDisplayName = writeSheet.Name;
                            break;
                        }
                    }
                    else if (sheet is Chart)
                    {
                        if (((Chart)sheet).Name.Replace(" ", "").Equals(SheetName, StringComparison.OrdinalIgnoreCase))
                        {
                            writeChart = (Chart)sheet;
                            writeDisplayName = writeChart.Name;
                            break;
                        }
                    }
                }

                // Existence is answered as "true" or "false" with a description rather than as an
                // error.
                if (proEnu == WorkOrChartSheetTabEnu.Wookbook)
                {
                    if (writeSheet == null && writeChart == null)
                    {
                        ((KsAnswerOfString)ksAnswerOfStr).KsAnswerTxt = "false";
                        ((KsAnswerOfString)ksAnswerOfStr).KsAnswerDescription = "工作表不存在";
                    }
                    else
                    {
                        ((KsAnswerOfString)ksAnswerOfStr).KsAnswerTxt = "true";
                        ((KsAnswerOfString)ksAnswerOfStr).KsAnswerDescription = "工作表存在";
                    }

                    return ksAnswerOfStr;
                }
                else if (proEnu == WorkOrChartSheetTabEnu.WookbookType)
                {
                    // Unlike Wookbook, a sheet that is not found is reported here as an error.
                    if (writeSheet != null)
                    {
                        ((KsAnswerOfString)ksAnswerOfStr).KsAnswerTxt = "普通工作表";
                        ((KsAnswerOfString)ksAnswerOfStr).KsAnswerDescription = String.Format("'{0}'工作表类型", SheetName);
                    }
                    else if (writeChart != null)
                    {
                        ((KsAnswerOfString)ksAnswerOfStr).KsAnswerTxt = "图表工作表";
                        ((KsAnswerOfString)ksAnswerOfStr).KsAnswerDescription = String.Format("'{0}'工作表类型", SheetName);
                    }
                    else
                    {
                        ((KsAnswerOfString)ksAnswerOfStr).ErrInfo = String.Format("工作表'{0}'不存在", SheetName);
                    }

                    return ksAnswerOfStr;
                }
                else
                {
                    // The name search failed, so SheetNameAlias is tried as a 1-based position in
                    // Sheets, accepted only when it is positive and no larger than the sheet
                    // count.
                    if (writeSheet == null && writeChart == null)
                    {
                        if ((SheetNameAlias > 0) && workbook.Sheets.Count >= SheetNameAlias)
                        {
                            //在此之前，已确保sheetNameAlias大于0即下标从1开始的（WorkOrChartSheetTabEnu枚举按1开始）
                            tempI = Convert.ToInt32(SheetNameAlias);
                            if (workbook.Sheets[SheetNameAlias] is Worksheet)
                            {
                                // A sheet found by position sets tempI to SheetNameAlias, so
                                // WookbookNum reports that position.
                                writeSheet = (Worksheet)workbook.Sheets[SheetNameAlias];
                            }
                            else if (workbook.Sheets[SheetNameAlias] is Chart)
                            {
                                writeChart = (Chart)workbook.Sheets[SheetNameAlias];
                            }
                        }
                        else
                        {
                            ((KsAnswerOfString)ksAnswerOfStr).ErrInfo = "参数指定的sheet:'" + SheetName + "'不存在！";
                            return ksAnswerOfStr;
                        }
                    }

                    if (proEnu == WorkOrChartSheetTabEnu.SheetTabColor)
                    {
                        if (writeSheet != null)
                        {
                            // A tab with no colour reports ColorIndex xlColorIndexNone (-4142),
                            // and its text is compared with both the number and the constant name;
                            // any other tab yields Tab.Color as text.
                            if ("-4142".Equals(writeSheet.Tab.ColorIndex.ToString()) || "xlColorIndexNone".Equals(writeSheet.Tab.ColorIndex.ToString()))
                            {
                                ((KsAnswerOfString)ksAnswerOfStr).KsAnswerTxt = "未设置标签颜色";
                            }
                            else
                            {
                                ((KsAnswerOfString)ksAnswerOfStr).KsAnswerTxt = writeSheet.Tab.Color.ToString();
                            }
                        }
                        else
                        {
                            // Reached for a chart sheet, whose tab gets the same no-colour test.
                            if ("-4142".Equals(writeChart.Tab.ColorIndex.ToString()) || "xlColorIndexNone".Equals(writeChart.Tab.ColorIndex.ToString()))
                            {
                                ((KsAnswerOfString)ksAnswerOfStr).KsAnswerTxt = "未设置标签颜色";
                            }
                            else
                            {
                                ((KsAnswerOfString)ksAnswerOfStr).KsAnswerTxt = writeChart.Tab.Color.ToString();
                               
                            }
                        }
                    }
                    else if (proEnu == WorkOrChartSheetTabEnu.WookbookNum)
                    {
                        ((KsAnswerOfString)ksAnswerOfStr).KsAnswerTxt = tempI.ToString();
                    }

                    // WookbookNum has reported tempI, which is either the matched position or the
                    // SheetNameAlias fallback; any other key reaching here leaves KsAnswerTxt
                    // unset.
                    return ksAnswerOfStr;
                }
            }
        }
    }
}
