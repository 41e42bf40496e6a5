/*
 * Reads one worksheet-tab property from an Excel workbook passed in through COM interop and
 * returns it as a string answer. The property is picked by parsing OpvbKey.PropKey, ignoring case,
 * into WorkSheetTabEnu. Sheet-position and sheet-order queries are answered at once. Other
 * properties first find the target sheet by its trimmed name, ignoring case, or else by the
 * 1-based position SheetNameAlias, and then read tab color, visibility or window settings.
 * Problems are reported through ErrInfo on the returned answer rather than thrown, except when the
 * argument has the wrong type.
 */
using System;

using System.Linq;
using Microsoft.Office.Interop.Excel;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com
{
    /// <summary>
    /// 微软Excel的工作表查找参数处理类[office2007 及以后版本使用]
    /// </summary>
    public  class ExcelParseParamOfWorkSheetTabCom : AbstractExcelParseParamOfWorkSheetTab
    {
        /// <summary>
        /// 获取工作表标签相关的考生答案
        /// </summary>
        /// <returns>返回题目要求考点的答案，多个值时统一将“|”作为分隔符</returns>
        public override IKsAnswer GetKsAnswer(Object obj,String scoringResourcePath)
        {
            // Anything that is not a workbook, null included, ends in IllegalMarkParamException.
            _Workbook _excelApp = obj as _Workbook;
            if (null == _excelApp)
            {
                throw new IllegalMarkParamException("ExcelParseParamOfWorkSheetTabCom", "不是要求的MSExcel._Workbook类型！");
            }

            #region 将属性值字符串转换为enum类型
            WorkSheetTabEnu workSheetTabEnum=WorkSheetTabEnu.NotSupport;
            try
            {
                // Parsing ignores case, so "ishide" gives IsHide; an unknown or null key throws
                // and falls back to NotSupport below.
                workSheetTabEnum=(WorkSheetTabEnu)Enum.Parse(typeof(WorkSheetTabEnu), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                workSheetTabEnum = WorkSheetTabEnu.NotSupport;
            } 
            #endregion
            KsAnswerOfString ksAnswerOfWST = new KsAnswerOfString();

            if (workSheetTabEnum == WorkSheetTabEnu.NotSupport)
            {
                ksAnswerOfWST.ErrInfo = "不支持的属性类型！";
                return ksAnswerOfWST;
            }

            bool exist = false;
            #region 根据类型处理操作并获取参数
            //处理“WorkSheetTabEnu.WookbookNum”
            if (workSheetTabEnum == WorkSheetTabEnu.WookbookNum)
            {
               // SheetNum is used as a 1-based COM index, so with 3 sheets a SheetNum of 4 returns
               // the error while 3 returns the last sheet's name.
               if (SheetNum > _excelApp.Worksheets.Count)
                {
                   ksAnswerOfWST.ErrInfo = "在Excel文件中查找的第" + SheetNum + "工作薄不存在！";
                    return ksAnswerOfWST;
                }
                ksAnswerOfWST.KsAnswerTxt = _excelApp.Worksheets[SheetNum].Name;

                return ksAnswerOfWST;
            }
            //处理“WorkSheetTabEnu.WookbookLst”
            else  if (workSheetTabEnum == WorkSheetTabEnu.WookbookLst)
            {
                // For this property SheetName holds several names joined by "|"; empty pieces are
                // dropped, so "A||B" gives A and B.
                String[] sheetNameArray = SheetName.Split(new String[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                ksAnswerOfWST.KsAnswerTxt = "";

                // The outer loop follows workbook order, so the result lists matches in the order
                // the sheets appear, not the order given: sheets B, X, A with SheetName "A|B" give
                // "B|A". The key is appended as written, not in the sheet's own casing.
                foreach (Worksheet sheetDisplay in _excelApp.Worksheets)
                {
                    foreach (String key in sheetNameArray)
                    {
                        if (sheetDisplay.Name.Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                        {
                            ksAnswerOfWST.KsAnswerTxt = ksAnswerOfWST.KsAnswerTxt + key + "|";
                            break;
                        }

                    }
                }
                // Removes the trailing separator; if no sheet matched, the answer is an empty
                // string.
                ksAnswerOfWST.KsAnswerTxt = ksAnswerOfWST.KsAnswerTxt.Trim(new char[] { '|' });
                ksAnswerOfWST.KsAnswerDescription = "工作表[" + this.SheetName + "]的显示顺序";
                return ksAnswerOfWST;
            }
            //处理其他的情况
            else
            {
                // Only the sheet's name is trimmed, not SheetName. The untrimmed real name is kept
                // so that the indexer below can find the sheet.
                String realWorkSheetName = String.Empty;
                foreach (Worksheet sheetDisplay in _excelApp.Worksheets)
                {
                    if (sheetDisplay.Name.Trim().Equals(SheetName, StringComparison.OrdinalIgnoreCase))
                    {
                        realWorkSheetName = sheetDisplay.Name;
                        exist = true;
                        break;
                    }
                }

               // 处理“WorkSheetTabEnu.Wookbook”
               if (workSheetTabEnum == WorkSheetTabEnu.Wookbook)
                 {
                    // The existence test answers "true" or "false" and never falls back to
                    // SheetNameAlias.
                    if (exist)
                    {
                        ksAnswerOfWST.KsAnswerTxt = "true";
                        ksAnswerOfWST.KsAnswerDescription = "工作表存在";
                    }
                    else
                    {
                        ksAnswerOfWST.KsAnswerTxt = "false";
                        ksAnswerOfWST.KsAnswerDescription = "工作表不存在";
                    }
                    return ksAnswerOfWST;
                 }

                Worksheet exist_sheet = null;
                if (!exist)
                {
                    // When the name is not found, SheetNameAlias is taken as a 1-based position:
                    // with 3 sheets, an alias of 2 picks the second sheet, while 0 or 4 gives the
                    // error.
                    if (SheetNameAlias > 0 && _excelApp.Worksheets.Count >= SheetNameAlias)
                    {
                        exist_sheet = (Worksheet)_excelApp.Worksheets[SheetNameAlias];
                    }
                    else
                    {
                       ksAnswerOfWST.ErrInfo = "参数指定的sheet:'" + this.SheetName + "'不存在！";
                        return ksAnswerOfWST;
                    }
                }
                else
                {
                    exist_sheet = (Worksheet)_excelApp.Worksheets[realWorkSheetName];
                }

               // 处理“WorkSheetTabEnu.WorkSheetTabColor”
               if (workSheetTabEnum == WorkSheetTabEnu.WorkSheetTabColor)
               {
                    // ColorIndex is compared in its string form. Either listed value means no tab
                    // color is set; otherwise the numeric Color value is returned as text.
                    if ("-4142".Equals(exist_sheet.Tab.ColorIndex.ToString()) || "xlColorIndexNone".Equals(exist_sheet.Tab.ColorIndex.ToString()))
                    {
                        ksAnswerOfWST.KsAnswerTxt = "未设置标签颜色";
                    }
                    else
                    {
                        ksAnswerOfWST.KsAnswerTxt = exist_sheet.Tab.Color.ToString();
                    }
               }
               // 处理“WorkSheetTabEnu.IsHide”
               else if (workSheetTabEnum == WorkSheetTabEnu.IsHide)
               {
                    // Visible and hidden map to fixed words; every other value, very hidden
                    // included, is reported as "VeryHide".
                    switch (exist_sheet.Visible)
                    {
                        case XlSheetVisibility.xlSheetVisible:
                            ksAnswerOfWST.KsAnswerTxt = "Show";
                            break;
                        case XlSheetVisibility.xlSheetHidden:
                            ksAnswerOfWST.KsAnswerTxt = "Hide";
                            break;
                        case XlSheetVisibility.xlSheetVeryHidden:
                        default:
                            ksAnswerOfWST.KsAnswerTxt = "VeryHide";
                            break;
                    }
               }
               // 处理“WorkSheetTabEnu.DisplayGridlines”
               else if (workSheetTabEnum == WorkSheetTabEnu.DisplayGridlines)
               {
                    // Gridlines are a window setting of the active sheet, so the sheet is
                    // activated first so that window 1 shows it.
                    exist_sheet.Activate();
                   ksAnswerOfWST.KsAnswerTxt = _excelApp.Windows[1].DisplayGridlines.ToString();
               }
               // 处理“WorkSheetTabEnu.DisplayHeadings ”
               else if (workSheetTabEnum == WorkSheetTabEnu.DisplayHeadings)
               {
                   // Headings are a window setting of the active sheet, so the target sheet is
                   // activated before reading window 1.
                   exist_sheet.Activate();
                   ksAnswerOfWST.KsAnswerTxt = _excelApp.Windows[1].DisplayHeadings.ToString();
               }
               // 处理“WorkSheetTabEnu.DisplayWorkbookTabs ”
               else if (workSheetTabEnum == WorkSheetTabEnu.DisplayWorkbookTabs)
               {
                   // Tab display is read from window 1 without activating the sheet, so the answer
                   // does not depend on which sheet was found, though finding it must still
                   // succeed.
                   ksAnswerOfWST.KsAnswerTxt = _excelApp.Windows[1].DisplayWorkbookTabs.ToString();
               }
               // 处理“WorkSheetTabEnu.ActivateSheetName ”
               else if (workSheetTabEnum == WorkSheetTabEnu.ActivateSheetName)
               {
                    // Gives the first selected sheet of window 1, which need not be the sheet
                    // found above.
                    ksAnswerOfWST.KsAnswerTxt = _excelApp.Windows[1].SelectedSheets[1].Name.ToString();
               }
                // A property that none of the branches handle returns the answer with no text set.
                return ksAnswerOfWST;
            }
            #endregion
        }
    }
}
