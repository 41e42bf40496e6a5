/*
 * Answers workbook-level questions about an open Excel workbook over COM: whether a sheet exists,
 * its custom and built-in document properties, whether it has a password, and a reading-layout
 * property. The key in OpvbKey.PropKey is parsed into ExcelWorkbookEnum, and one switch fills
 * KsAnswerTxt and sometimes a description. Keys it does not support end in ErrInfo; only an input
 * that is not a workbook throws.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.ExcelParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Excel.Com
{
    /// <summary>
    /// 工作簿查找参数的Com实现：文件和工作表是否存在、文档属性、密码和WPS阅读模式
    /// </summary>
    public class ExcelParseParamOfWorkbookCom : AbstractExcelParseParamOfWorkbook
    {
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            _Workbook book = obj as _Workbook;
            if (book == null)
            {
                throw new IllegalMarkParamException("ExcelParseParamOfWorkbookCom", "不是要求的MSExcel._Workbook类型！");
            }
            ExcelWorkbookEnum workbookEnum = ExcelWorkbookEnum.NotSupport;
            try
            {
                workbookEnum = (ExcelWorkbookEnum)Enum.Parse(typeof(ExcelWorkbookEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                workbookEnum = ExcelWorkbookEnum.NotSupport;
            }
            KsAnswerOfString ksAnswer = new KsAnswerOfString();
            // Held as dynamic so the document-property collections bind at run time.
            dynamic wb = book;
            // NotSupport is not checked first here; it falls to the default case like any other
            // key without a case.
            switch (workbookEnum)
            {
                //工作簿已打开，文件必然存在
                case ExcelWorkbookEnum.IsExistFile:
                    ksAnswer.KsAnswerTxt = "true";
                    ksAnswer.KsAnswerDescription = "文件存在。";
                    break;
                case ExcelWorkbookEnum.IsExistSheet:
                    // The sheet searched for is the Find text, not SheetName, so a rule can ask
                    // about any sheet.
                    bool exist = ExcelComSheets.Find(book, Find, 0) != null;
                    ksAnswer.KsAnswerTxt = exist ? "true" : "false";
                    ksAnswer.KsAnswerDescription = (exist ? "存在'" : "不存在'") + Find + "'Sheet!";
                    break;
                case ExcelWorkbookEnum.CustomDocumentProperties:
                    List<string> props = new List<string>();
                    // Each custom property gives "name：value"; two properties give "a：1|b：2", and
                    // none gives "".
                    foreach (dynamic prop in wb.CustomDocumentProperties)
                    {
                        props.Add(prop.Name + "：" + prop.Value);
                    }
                    ksAnswer.KsAnswerTxt = string.Join("|", props);
                    break;
                case ExcelWorkbookEnum.PackageProperties:
                    // Author and Category are read from the built-in properties, in that fixed
                    // order.
                    ksAnswer.KsAnswerTxt = "作者：" + wb.BuiltinDocumentProperties["Author"].Value + "|类型：" + wb.BuiltinDocumentProperties["Category"].Value;
                    break;
                case ExcelWorkbookEnum.IsPassWord:
                    // The boolean's ToString gives "True" or "False".
                    ksAnswer.KsAnswerTxt = wb.HasPassword.ToString();
                    break;
                case ExcelWorkbookEnum.WpsReadingLayout:
                    string type = "False";
                    // Every custom property is scanned. The last one named KSOReadingLayout sets
                    // the answer, and without one the answer stays "False".
                    foreach (dynamic prop in wb.CustomDocumentProperties)
                    {
                        if (prop.Name == "KSOReadingLayout")
                        {
                            type = prop.Value.ToString();
                        }
                    }
                    ksAnswer.KsAnswerTxt = type;
                    ksAnswer.KsAnswerDescription = "是否开启阅读模式";
                    break;
                default:
                    ksAnswer.ErrInfo = "不支持的属性类型！";
                    break;
            }
            return ksAnswer;
        }
    }
}
