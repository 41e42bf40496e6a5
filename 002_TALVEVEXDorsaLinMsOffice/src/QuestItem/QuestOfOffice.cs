/*
 * Scores a candidate's Office answer files. For each score point group, Mark finds the named file
 * under the answer folder and checks its size. It then opens the file through COM automation or
 * the Open XML SDK and gives the opened object to the group's score point definitions, adding each
 * result to an XML tree and a running total. GetOperObjectByType opens the file, records the
 * office type and keeps the application or package handle in instance fields. CloseKsAnswerObject
 * closes the COM document, and CloseApp runs in a finally after each group to quit the application
 * and close the packages. Failed opens are retried only for known messages or through repair
 * modes, and the handle fields and the skip list are shared instance state.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Validation;
using SYNETOR.QB.FileOperationItem.Mark;
using SYNETOR.QB.FileOperationItem.Mark.CommonUtils;
using SYNETOR.QB.FileOperationItem.Mark.Interface;
using SYNETOR.QB.FileOperationItem.Mark.Interface.AnswerState;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using SYNETOR.QB.FileOperationItem.Mark.MsOffice.MsOfficeCommon;
using SYNETOR.QB.FileOperationItem.Mark.MsOffice.QuestItem;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Word;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.Log;
using TALVEVEX.DorsaLin.Welsavio12Quest;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Word = Microsoft.Office.Interop.Word;


namespace TALVEVEX.DorsaLin.MsOffice.QuestItem
{
    /// <summary>
    /// Office题解析类
    /// 支持一个Quest中包含多个考生文件，对每个考生文件生成一个原始评分结[XML格式]列表如下：
    /// 1、a.doc=》['CheckItemGroup', 'CheckItem', 'CheckItem'...]
    /// 2、b.xls=》['CheckItemGroup', 'CheckItem', 'CheckItem'...]
    /// 3、c.ppt=》['CheckItemGroup', 'CheckItem', 'CheckItem'...]
    /// 
    /// 每个CheckItemGroup对象对应1个考生文件，该对象包含1个对应CheckItem原始评分点结果列表
    /// CheckItem对象对应考生文件的1个评分点，该对象包含此评分点的评分结果返回值
    /// </summary>
    public class QuestOfOffice : Welsavio12Quest.Quest
    {
        #region 数据绑定

        private TALVEVEX.DorsaLin.Log.ILogger log = TALVEVEX.DorsaLin.Log.LoggerClient.GetLogger("QuestOfOffice");

        /// <summary>
        /// Case-insensitive message fragments that mark a COM open failure as recoverable: when
        /// GetWordComObject, GetExcelComObject or GetPptComObject sees any of them, KillProcess
        /// runs for the office type and the open is tried exactly once more.
        /// </summary>
        private string[] ArrComExceptionKey = new string[] {
            "远程过程调用失败",
            "HRESULT:0x800706BE",
            "HRESULT:0x800706BF",
            "RPC服务器不可用",
            "COM 组件创建实例失败",
            "HRESULT:0x800706B5",
            "HRESULT:0x800706BA",
            "检索COM类工厂中CLSID为",
            "000209FF-0000-0000-C000-000000000046","{00024500-0000-0000-C000-000000000046}"
        };

        /// <summary>
        /// Localized and English fragments of type-library and interface registration errors, in
        /// the same shape as the other key lists, so they can be passed to IsExistsExceptionMsg.
        /// </summary>
        private string[] ArrScoringPointException = new string[] {
            "库没有注册",
            "TYPE_E_LIBNOTREGISTERED",
            "0x8002801D",
            "没有注册接口",
            "Interface not registered",
            "0x80040155"
        };

        /// <summary>
        /// Localized and English forms of the "used by another process" message; an IOException
        /// carrying either one makes the XML open loops in GetOperObjectByType call KillProcess and
        /// retry.
        /// </summary>
        private string[] ArrUsedByProcessException = new string[] {
            "另一进程使用",
            "being used by another process"
        };

        /// <summary>
        /// Application handles set by the Init*Com method for the file being scored; CloseApp quits
        /// each non-null one and resets it to null so the next group starts without one.
        /// </summary>
        private Word._Application objAppWord = null;
        private Excel._Application objAppExcel = null;
        private PowerPoint._Application objAppPpt = null;
        /// <summary>
        /// Office type of the most recent GetOperObjectByType call; CloseApp passes it to
        /// KillProcess, so it is set before any open is attempted.
        /// </summary>
        private int objAppType = 0;

        /// <summary>
        /// Open XML packages kept open while XML-mode score points read from them (the Word part
        /// handed to scorers belongs to wordDocument); only CloseApp closes them, since
        /// CloseKsAnswerObject does nothing in XML mode.
        /// </summary>
        private WordprocessingDocument wordDocument = null;
        private SpreadsheetDocument excelDocument = null;

        /// <summary>
        /// Full paths whose open failed with a "command failed" or file-extension error; Mark skips
        /// any later group that resolves to the same path. The list lives on the instance, so its
        /// entries carry over to later Mark calls on it.
        /// </summary>
        List<String> upadateExtFile = new List<string>();

        #endregion 数据绑定

        #region 私有方法

        /// <summary>
        /// Attempt count for the XML open loops: with the post-increment test, i is 1 on the first
        /// try and 2 on the second, and an in-use failure is rethrown when i equals 2.
        /// </summary>
        private const int MaxTryCount = 2;    //最大尝试次数

        /// <summary>
        /// Closes the object GetOperObjectByType returned, without saving, in COM mode only. A null
        /// or differently typed object is passed over by the "as" casts, and any exception is
        /// logged with its stack trace instead of thrown, so Mark still reaches CloseApp.
        /// </summary>
        private void CloseKsAnswerObject(object objParse, int officeType, int parseType)
        {
            try
            {
                // Word and WPSWord share one branch, as do the Excel and PowerPoint pairs;
                // ParseType then chooses COM or XML handling.
                if (officeType == (int)ECredentialFileType.OfficeWord || officeType == (int)ECredentialFileType.WPSWord)
                {
                    if (parseType == (int)EAnserFileParseType.ByCom)
                    {
                        object oMissing = Type.Missing;
                        object docSave = WdSaveOptions.wdDoNotSaveChanges;

                        Microsoft.Office.Interop.Word._Document document = objParse as _Document;
                        if (document != null)
                        {
                            document.Close(ref docSave, ref oMissing, ref oMissing);
                            document = null;
                        }
                    }
                }
                else if (officeType == (int)ECredentialFileType.OfficeExcel || officeType == (int)ECredentialFileType.WPSExcel)
                {
                    if (parseType == (int)EAnserFileParseType.ByCom)
                    {
                        object oMissing = Type.Missing;
                        Microsoft.Office.Interop.Excel._Workbook Workbook = objParse as Microsoft.Office.Interop.Excel._Workbook;
                        if (Workbook != null)
                        {
                            // Passing false as SaveChanges closes the workbook without writing
                            // changes made during scoring.
                            Workbook.Close(false, oMissing, oMissing);
                            Workbook = null;
                        }
                    }
                    else //xml
                    {

                    }
                }
                else if (officeType == (int)ECredentialFileType.OfficePpt || officeType == (int)ECredentialFileType.WPSPpt)
                {
                    if (parseType == (int)EAnserFileParseType.ByCom)
                    {
                        Microsoft.Office.Interop.PowerPoint._Presentation ppt = objParse as _Presentation;
                        if (ppt != null)
                        {
                            ppt.Close();
                            ppt = null;
                        }
                    }
                    else //xml
                    {

                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("关闭Office对象出错:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Quits each application handle that is set, then closes the Open XML packages. Each Quit
        /// is followed, in a finally, by KillProcess for objAppType, so the kill is attempted even
        /// when Quit throws; that exception then reaches the outer catch, is logged, and the
        /// remaining steps of this method are not run.
        /// </summary>
        private void CloseApp()
        {
            try
            {
                if (objAppWord != null)
                {
                    try
                    {
                        object oMissing = Type.Missing;
                        Object docSave = WdSaveOptions.wdDoNotSaveChanges;
                        // Word's Quit takes the save option by reference; wdDoNotSaveChanges means
                        // edits made during scoring are not written back.
                        objAppWord.Quit(ref docSave, ref oMissing, ref oMissing);
                        objAppWord = null;
                    }
                    finally
                    {
                        KillProcess(objAppType);
                    }
                }
                if (objAppExcel != null)
                {
                    try
                    {
                        objAppExcel.Quit();
                        objAppExcel = null;
                    }
                    finally
                    {
                        KillProcess(objAppType);
                    }
                }
                if (objAppPpt != null)
                {
                    try
                    {
                        objAppPpt.Quit();
                        objAppPpt = null;
                    }
                    finally
                    {
                        KillProcess(objAppType);
                    }
                }

                // Packages are closed after the applications; nulling the fields keeps a second
                // CloseApp call from closing them again.
                if (wordDocument != null)
                {
                    wordDocument.Close();
                    wordDocument = null;
                }
                if (excelDocument != null)
                {
                    excelDocument.Close();
                    excelDocument = null;
                }
            }
            catch (Exception ex)
            {
                log.Error("退出失败========="+ex.Message);
            }
        }

        /// <summary>
        /// 根据文件类型获取Office对象
        /// </summary>
        /// <param name="officeType"></param>
        /// <param name="parseType"></param>
        /// <returns></returns>
        private object GetOperObjectByType(string fileFullName, int officeType, int parseType, String passWord)
        {
            // Returns what the score points receive: a Word document, Excel workbook or PowerPoint
            // presentation in COM mode, a MainDocumentPart or SpreadsheetDocument in XML mode, and
            // the path string otherwise. objAppType is recorded first so CloseApp targets the
            // right process even when opening fails.
            objAppType = officeType;
            if (officeType == (int)ECredentialFileType.OfficeWord || officeType == (int)ECredentialFileType.WPSWord)
            {
                if (parseType == (int)EAnserFileParseType.ByCom)
                {
                    return GetWordComObject(fileFullName, officeType);
                }
                else
                {
                    // Trace with MaxTryCount 2: the test sees 0 and sets i to 1, and the open
                    // runs; on an in-use IOException i is not 2, so the process is killed and the
                    // thread waits 500 ms; the test sees 1, sets i to 2, and a second in-use
                    // failure is rethrown. An IOException with any other message is caught without
                    // action, and when the loop ends the method falls through to returning the
                    // path.
                    int i = 0;
                    while (i++ < MaxTryCount)
                    {
                        try
                        {
                            return GetWordXmlObject(fileFullName);
                        }
                        catch (System.IO.IOException ex)
                        {
                            if (IsExistsExceptionMsg(ex.Message, ArrUsedByProcessException))
                            {
                                if (i == MaxTryCount)//最后一次还发生此异常
                                {
                                    throw ex;
                                }
                                KillProcess(officeType);

                                //KillProcess方法是在另一个线程中执行，存在一个进程未被杀死的问题 
                                //此处等待片刻再继续执行
                                System.Threading.Thread.Sleep(500);
                            }
                        }
                    }
                }
            }
            else if (officeType == (int)ECredentialFileType.OfficeExcel || officeType == (int)ECredentialFileType.WPSExcel)
            {
                if (parseType == (int)EAnserFileParseType.ByCom)
                {
                    return GetExcelComObject(fileFullName, passWord, officeType);
                }
                else //xml
                {
                    // Same two-attempt loop as the Word branch; the package is opened read-only
                    // and stored in excelDocument so CloseApp can close it.
                    int i = 0;
                    while (i++ < MaxTryCount)
                    {
                        try
                        {
                            this.excelDocument = SpreadsheetDocument.Open(fileFullName, false);
                            return excelDocument;
                        }
                        catch (System.IO.IOException ex)
                        {
                            if (IsExistsExceptionMsg(ex.Message, ArrUsedByProcessException))
                            {
                                if (i == MaxTryCount)//最后一次还发生此异常
                                {
                                    throw ex;
                                }
                                KillProcess(officeType);

                                //KillProcess方法是在另一个线程中执行，存在一个进程未被杀死的问题 
                                //此处等待片刻再继续执行
                                System.Threading.Thread.Sleep(500);
                            }
                        }
                    }
                }
            }
            else if (officeType == (int)ECredentialFileType.OfficePpt || officeType == (int)ECredentialFileType.WPSPpt)
            {
                if (parseType == (int)EAnserFileParseType.ByCom)
                {
                    return GetPptComObject(fileFullName, officeType);
                }
                else //xml
                {

                }
            }
            // Reached for PowerPoint in XML mode, for an office type not listed above, and when an
            // XML loop ends without returning; the score points then get the file path string.
            return fileFullName;
        }

        /// <summary>
        /// Returns the package's main document part and leaves the package in wordDocument for
        /// CloseApp.
        /// </summary>
        private MainDocumentPart GetWordXmlObject(string fileFullName)
        {
            try
            {
                // The answer file is opened read-only. On an invalid hyperlink failure ("Invalid
                // Hyperlink" from older SDKs, "A malformed URI was found" from 2.x), a copy in the
                // temp folder is repaired and opened for writing, so only the copy changes and the
                // returned part belongs to the copy.
                this.wordDocument = WordprocessingDocument.Open(fileFullName, false);
            }
            catch (Exception ex)
            {
                // Only the hyperlink and URI messages start the repair; any other failure is
                // rethrown unchanged, so an IOException can still trigger the in-use retry in
                // GetOperObjectByType.
                if (ex.Message.Contains("Invalid Hyperlink") || ex.Message.Contains("A malformed URI was found"))
                {
                    //文档中存在不合法的超链接地址 尝试修复
                    string tempPath = CopyFile(fileFullName, fileFullName);

                    // The stream to the temp copy is disposed before the package is reopened, so
                    // UriFixer's changes are on disk and the file is not held by two handles.
                    using (FileStream fileStream = new FileStream(tempPath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                    {
                        UriFixer.FixInvalidUri(fileStream, brokenUri => UriFixer.FixUri(brokenUri));
                    }

                    this.wordDocument = WordprocessingDocument.Open(tempPath, true);
                }
                else
                {
                    throw ex;
                }
            }
            return wordDocument.MainDocumentPart;
        }

        /// <summary>
        /// Opens through COM; if the failure message contains a known COM fragment, KillProcess
        /// runs and the open is tried once more. A second failure, or any other first failure,
        /// propagates to Mark.
        /// </summary>
        private object GetWordComObject(string fileFullName, int officeType)
        {
            try { 
                return InitWordDocmentCom(fileFullName, officeType);
            }catch(Exception ex)
            {
                if (IsExistsComExceptionMsg(ex.Message))
                {
                    KillProcess(officeType);
                    return InitWordDocmentCom(fileFullName, officeType);
                }
                else
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Same single retry as GetWordComObject, for workbooks.
        /// </summary>
        private object GetExcelComObject(string fileFullName, string passWord, int officeType)
        {
            try
            {
                return InitExcelWorkBookCom(fileFullName, passWord, officeType);
            }
            catch (Exception ex)
            {
                if (IsExistsComExceptionMsg(ex.Message))
                {
                    KillProcess(officeType);
                    return InitExcelWorkBookCom(fileFullName, passWord, officeType);
                }
                else
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Same single retry as GetWordComObject, for presentations.
        /// </summary>
        private object GetPptComObject(string fileFullName, int officeType)
        {
            try
            {
                return InitPptPresCom(fileFullName, officeType);
            }
            catch (Exception ex)
            {
                if (IsExistsComExceptionMsg(ex.Message))
                {
                    KillProcess(officeType);
                    return InitPptPresCom(fileFullName, officeType);
                }
                else
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 异常信息是否存在已知的COM问题异常
        /// </summary>
        /// <param name="exMsg"></param>
        /// <returns></returns>
        private bool IsExistsComExceptionMsg(string exMsg)
        {
            return IsExistsExceptionMsg(exMsg, ArrComExceptionKey);
        }

        /// <summary>
        /// Case-insensitive substring test: both the message and each key are lower-cased, and the
        /// first key found returns true. For example, the key "Interface not registered" matches a
        /// message containing "INTERFACE NOT REGISTERED". An empty key array gives false.
        /// </summary>
        private bool IsExistsExceptionMsg(string exMsg, String[] arrDefineExceptionMsg)
        {
            foreach (string comExceptionKey in arrDefineExceptionMsg)
            {
                if (exMsg.ToLower().Contains(comExceptionKey.ToLower()))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// COM初始化Word对象
        /// </summary>
        /// <param name="fileFullName"></param>
        /// <param name="officeType"></param>
        /// <returns></returns>
        private object InitWordDocmentCom(string fileFullName, int officeType)
        {
            // The answer file's folder is stored in DocumentContext.Path before Word opens the
            // file.
            DocumentContext.Path = System.IO.Path.GetDirectoryName(fileFullName);

            object oMissing = Missing.Value;
            object oPath = fileFullName;
            // In Documents.Open's positional list, the twelfth and thirteenth arguments are
            // Visible and OpenAndRepair; the first attempt passes isReadOnly (false) to both, so
            // Word opens the file hidden and without repair.
            object isReadOnly = false;
            object omitRep = true;

            // WPSWord creates its application through a ProgID, and any other type creates a new
            // Word application. The handle is stored before the open so CloseApp can quit it if
            // opening fails.
            objAppWord = officeType == (int)ECredentialFileType.WPSWord ? QuestOfOffice.GetApplication_WPS() : new Word.Application();

            try
            {
                Microsoft.Office.Interop.Word.Document doc = objAppWord.Documents.Open(ref oPath, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                            ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                            ref oMissing, ref isReadOnly, ref isReadOnly, ref oMissing, ref oMissing,
                                            ref oMissing);
                doc.Activate();

                return doc;
            }
            catch
            { 
                //try to fix doc type
                DocumentFixer.FixWord(fileFullName);

                // After DocumentFixer.FixWord has processed the file, this second attempt passes
                // omitRep (true) as OpenAndRepair; if it also fails, the exception goes to
                // GetWordComObject.
                Microsoft.Office.Interop.Word.Document doc = objAppWord.Documents.Open(ref oPath, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                            ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                            ref oMissing, ref isReadOnly, ref omitRep, ref oMissing, ref oMissing,
                                            ref oMissing);
                    doc.Activate();

                    return doc;

            }
        }

        /// <summary>
        /// COM初始化Excel工作簿对象
        /// </summary>
        /// <param name="fileFullName"></param>
        /// <param name="passWord"></param>
        /// <param name="officeType"></param>
        /// <returns></returns>
        private object InitExcelWorkBookCom(string fileFullName, string passWord, int officeType)
        {
            // The application is created first, then DocumentFixer.FixExcel gets to adjust the
            // file before any open; its true result only produces a log entry.
            objAppExcel = officeType == (int)ECredentialFileType.WPSExcel ? QuestOfOffice.GetApplication_ET() : new Excel.Application();

            object oMissing = System.Reflection.Missing.Value;

            object run = true;
            object ignoreReadOnlyRecommended = false;

            //检测行数 并洗白
            object UpdateLinks = 0;
            var fixedRowCol = DocumentFixer.FixExcel(fileFullName, officeType);
            if (fixedRowCol)
            {
                log.Info( string.Format("{0}行或列数过多,已自动修复",fileFullName));
            }

            // Corrupt-load modes are tried in order: normal load, then repair, then extract data.
            // Only a failure in the last mode propagates, to GetExcelComObject. All three use the
            // same application instance.
            try
            {
                return OpenWorkbooks(fileFullName,passWord,XlCorruptLoad.xlNormalLoad);
            }
            catch
            {
                try {
                    return OpenWorkbooks(fileFullName, passWord, XlCorruptLoad.xlRepairFile);
                }
                catch
                {
                    return OpenWorkbooks(fileFullName, passWord, XlCorruptLoad.xlExtractData);
                }
            }
        }
        private object OpenWorkbooks(string fileFullName,string passWord,XlCorruptLoad loadType)
        {
            object oMissing = System.Reflection.Missing.Value;

            object run = true;
            object ignoreReadOnlyRecommended = false;

            object UpdateLinks = 0;

            // Workbooks.Open positional slots: UpdateLinks 0, the value in run (true) as both
            // ReadOnly and IgnoreReadOnlyRecommended, the group's password, and CorruptLoad from
            // the caller. The other slots are Missing, so Excel applies its defaults.
            return objAppExcel.Workbooks.Open(fileFullName, UpdateLinks, run, oMissing, passWord, oMissing, run, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, oMissing, loadType);

        }
        /// <summary>
        /// COM初始化Ppt演示文稿对象
        /// </summary>
        /// <param name="fileFullName"></param>
        /// <param name="officeType"></param>
        /// <returns></returns>
        private object InitPptPresCom(string fileFullName, int officeType)
        {
            // WPSPpt creates its application through a ProgID, and any other type creates a new
            // PowerPoint application; the handle stays in objAppPpt for CloseApp.
            objAppPpt = officeType == (int)ECredentialFileType.WPSPpt ? QuestOfOffice.GetApplication_WPP(): new PowerPoint.Application();

            try
            {
                // Opens read-only, not untitled and without a window; if that fails, Open2007 is
                // tried with the same flags plus OpenAndRepair set to true.
                return objAppPpt.Presentations.Open(fileFullName, MsoTriState.msoTrue, MsoTriState.msoFalse, MsoTriState.msoFalse);
            }
            catch
            {
                return objAppPpt.Presentations.Open2007(fileFullName, MsoTriState.msoTrue, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
            }
        }

        /// <summary>
        /// Looks up the COM class by ProgID and creates an instance. For an unregistered ProgID,
        /// GetTypeFromProgID returns null and CreateInstance throws, so the failure surfaces in the
        /// caller's open and its retry logic.
        /// </summary>
        private static object GetApplicationInstance(string versionStr)
        {
            var ketType = Type.GetTypeFromProgID(versionStr);
            return Activator.CreateInstance(ketType);//throw exception
        }

        /// <summary>
        /// The created object is cast with "as", here and in the two factories below, so an object
        /// lacking the requested application interface comes back as null.
        /// </summary>
        public static Word._Application GetApplication_WPS()
        {
            return GetApplicationInstance("Kwps.Application") as Word.Application;
        }
        public static Excel._Application GetApplication_ET()
        {
            return GetApplicationInstance("Ket.Application") as Excel.Application;
        }
        public static PowerPoint._Application GetApplication_WPP()
        {
            return GetApplicationInstance("Kwpp.Application") as PowerPoint.Application;
        }

        /// <summary>
        /// Calls SysUtils.KillProcess with the process name mapped from the office type, but only
        /// when ScoringConst.GetMsOfficeKillPro() returns "1". With any other setting, or an
        /// unlisted type, it does nothing, and the retries that follow a kill run against whatever
        /// process is still running.
        /// </summary>
        private void KillProcess(int officeType)
        {
            if ("1".Equals(ScoringConst.GetMsOfficeKillPro()))
            {
                switch (officeType)
                {
                    case (int)ECredentialFileType.OfficeWord:
                        SysUtils.KillProcess("WINWORD");
                        break;
                    case (int)ECredentialFileType.WPSWord:
                        SysUtils.KillProcess("WPS");
                        break;
                    case (int)ECredentialFileType.OfficeExcel:
                        SysUtils.KillProcess("EXCEL");
                        break;
                    case (int)ECredentialFileType.WPSExcel:
                        SysUtils.KillProcess("ET");
                        break;
                    case (int)ECredentialFileType.OfficePpt:
                        SysUtils.KillProcess("POWERPNT");
                        break;
                    case (int)ECredentialFileType.WPSPpt:
                        SysUtils.KillProcess("WPP");
                        break;
                }
            }
        }

        /// <summary>
        /// Kills only processes of the mapped name whose MainWindowTitle is empty, so instances
        /// showing a titled window keep running. An unlisted type leaves the name empty, and all
        /// exceptions are swallowed.
        /// </summary>
        private void CloseProcess(int officeType)
        {
            try {
                string processName = "";
                switch (officeType)
                {
                    case (int)ECredentialFileType.OfficeWord:
                        processName = "WINWORD";
                        break;
                    case (int)ECredentialFileType.WPSWord:
                        processName = "WPS";
                        break;
                    case (int)ECredentialFileType.OfficeExcel:
                        processName = "EXCEL";
                        break;
                    case (int)ECredentialFileType.WPSExcel:
                        processName = "ET";
                        break;
                    case (int)ECredentialFileType.OfficePpt:
                        processName = "POWERPNT";
                        break;
                    case (int)ECredentialFileType.WPSPpt:
                        processName = "WPP";
                        break;
                }
                Process[] arrProcess = Process.GetProcessesByName(processName);

                for (int i = 0; i < arrProcess.Length; i++)
                {
                    if (arrProcess[i].MainWindowTitle == "")
                        arrProcess[i].Kill();
                }
            } catch
            {

            }
        }
        #endregion 私有方法

        #region Quest成员实现

        /// <summary>
        /// Lists each answer file named by the groups once: names are trimmed and compared ignoring
        /// case, in first-seen order. For example, groups naming "A.doc", "a.doc " and "b.xls" give
        /// the entries "A.doc" and "b.xls". The path and fileName arguments are not read.
        /// </summary>
        public override WELSAVIO12MKAnswerStateDetermine GetAnswerStateDetermine(String ksPath, String questResourcePath, String fileName)
        {
            WELSAVIO12MKAnswerStateDetermine answerState = new WELSAVIO12MKAnswerStateDetermine();

            var fileNames = new List<string>();
            var curFileName = "";
            foreach (var scorePointGroup in this.SpGroupLst)
            {
                curFileName = scorePointGroup.FileName.Trim();
                if (!fileNames.Contains(curFileName, StringComparer.OrdinalIgnoreCase))
                {
                    fileNames.Add(curFileName);
                    answerState.AddFileEntry(curFileName);
                }
            }

            return answerState;
        }

        /// <summary>
        /// Builds the file list with GetAnswerStateDetermine and converts it through
        /// ScoringStateConvertor; the arguments are only passed through.
        /// </summary>
        public override WELSAVIO12MKAnswerScoringDetermine GetAnswerScoringDetermine(String ksPath, String questResourcePath, String fileName)
        {
            WELSAVIO12MKAnswerStateDetermine stateDetermine = this.GetAnswerStateDetermine(ksPath, questResourcePath, fileName);
            return ScoringStateConvertor.ConvertStateToScoringDetermine(stateDetermine);
        }

        /// <summary>
        /// Scores the groups in SpGroupLst in order and returns the summed score, the XML detail
        /// and a return code. A missing, empty, oversized or already-failed file, or a known open
        /// error, marks the file node and moves on to the next group. A failed point gets 0 and its
        /// group keeps going. An IllegalMarkParamException outside the point loop, or an
        /// unclassified file error, ends the whole call.
        /// </summary>
        public override FileOperationMarkResult Mark(string ksPath, string questResourcePath, FileOperationMarkOption option, IProgress<String> progress, System.Threading.CancellationTokenSource cts)
        {
            //返回码
            var rcEnu = default(ReturnCodeEnum);
            //得分    
            double score = 0;
            //构建XML格式结果
            ScoreDetailByXml sdx = new ScoreDetailByXml();
            // Root of the result: each group adds a file node beneath it, and each score point
            // adds a node under its file node.
            XElement xeFile = sdx.XeFile();


            var msg = "";
            WpsOfficeUtils.TryUpdateMSOMisc(WpsOfficeUtils.KSOfficeVersion.AnyOffice);

            #region 遍历得分点组列表 对每个分Office文件进行解析和评分
            // Counts groups that got past the cancel check; used only in log and progress text.
            int scorePointDefineIndex = 0;
            foreach (ScorePointGroup spg in this.SpGroupLst)
            {
                //构建节点---fileNode,此节点下有多个 ruleNode
                XElement xeFileFlag = sdx.CreateFileNode(xeFile, spg.FileName, spg.ParseType);

                var curAnswerFileFullName = "";
                try
                {
                    #region 取消评分检查点
                    // Cancellation is checked before each file and before each score point. These
                    // returns happen inside try blocks, so the finally blocks still run: CloseApp
                    // quits the application, and at point level the stored details and sum are
                    // refreshed.
                    if (cts != null && cts.Token.IsCancellationRequested)
                    {
                        this.LogProgressWrite(progress, "用户取消评分......");
                        m_strMarkScoreDetails = xeFile.ToString();
                        return new FileOperationMarkResult()
                        {
                            MarkDetails = xeFile.ToString(),
                            Score = score,
                            RcEnu = ReturnCodeEnum.CancelMaring
                        };
                    }
                    #endregion 取消评分检查点
                    scorePointDefineIndex++;
                    // Path.Combine returns the second part alone when spg.FileName is rooted, so a
                    // group can name an absolute path.
                    curAnswerFileFullName = Path.Combine(ksPath, spg.FileName);
                    progress.Report( String.Format("准备对考生文件 {0} 评分",curAnswerFileFullName) );
                    if (string.IsNullOrEmpty(curAnswerFileFullName))
                    {
                        sdx.ModifyFileFlag(xeFileFlag, "作答文件'" + curAnswerFileFullName + "'为空，评分继续！", "NotExist");
                        rcEnu = ReturnCodeEnum.ExistsSomeNotExistsOfScorePointGroupFile;
                        continue;
                    }

                    //考生文件不存在处理
                    if (!File.Exists(curAnswerFileFullName))
                    {
                        // When the exact name is missing, files with the same extension are
                        // searched for one whose name, with spaces removed, equals the group's
                        // name or that name with the extension repeated. For "a.doc" the extension
                        // is ".doc", so "a .doc" or "a.doc.doc" is scored instead. The extension
                        // starts at the first dot, so "x.v2.doc" searches "*.v2.doc".
                        bool isExistScoringPointFile = false;
                        DirectoryInfo KsFileDI = new DirectoryInfo(ksPath);
                        int posIndex = spg.FileName.IndexOf(".");
                        string ext = "";
                        ext = spg.FileName.Substring(posIndex);
                        foreach (FileInfo fileInfo in KsFileDI.GetFiles("*" + ext))
                        {
                            string extFileName = spg.FileName + ext;
                            if (fileInfo.Name.Replace(" ", "").Equals(spg.FileName, StringComparison.OrdinalIgnoreCase) || fileInfo.Name.Replace(" ", "").Equals(extFileName, StringComparison.OrdinalIgnoreCase))
                            {
                                curAnswerFileFullName = Path.Combine(ksPath, fileInfo.Name);
                                isExistScoringPointFile = true;
                                progress.Report(String.Format("找到文件 {0} 开始评分", curAnswerFileFullName));
                                break;
                            }
                        }
                        if (!isExistScoringPointFile)
                        {
                            sdx.ModifyFileFlag(xeFileFlag, "作答文件'" + curAnswerFileFullName + "'不存在，评分继续！", "NotExist");
                            rcEnu = ReturnCodeEnum.ExistsSomeNotExistsOfScorePointGroupFile;
                            continue;
                        }
                    }

                    //文件大小检查
                    FileInfo curFileInfo = new FileInfo(curAnswerFileFullName);
                    double curAFileLen = curFileInfo.Length;
                    // Length is a whole number of bytes, so this test is true only for an empty
                    // file, which is marked SizeZero and skipped.
                    if (curAFileLen <= 0.01)//文件大小为0（单位：字节）
                    {
                        msg = "评分目标文件‘" + curAnswerFileFullName + "’大小为0，跳过此文件继续评分！";
                        log.Info(msg);
                        sdx.ModifyFileFlag(xeFileFlag, msg, "SizeZero");
                        rcEnu = ReturnCodeEnum.ExistsSomeNotExistsOfScorePointGroupFile;
                        continue;
                    }
                    // Oversized files are marked SuperLarge and skipped with the same return code
                    // as missing ones.
                    if (ScoringUtils.IsExceedFileSize(curFileInfo))
                    {
                        msg = "评分目标文件‘" + curAnswerFileFullName + "'超过系统的大小限制(" + ParamCfgConst.GetFileSizeLimitInfo() + ")，跳过此文件继续评分！";
                        log.Info(msg);
                        sdx.ModifyFileFlag(xeFileFlag, msg, "SuperLarge");
                        rcEnu = ReturnCodeEnum.ExistsSomeNotExistsOfScorePointGroupFile;
                        continue;
                    }
                    //修改扩展名的再次执行修改扩展名，会导致不存在异常
                    if (upadateExtFile.Contains(curAnswerFileFullName))
                    {
                        continue;
                    }
                    //1、创建扫描器操作对象
                    Object objOpAnswer = GetOperObjectByType(curAnswerFileFullName, spg.QuestType, spg.ParseType, spg.PassWord);

                    progress.Report( String.Format("正在对文件 {0} 进行评分，{1} 部分......",
                        curAnswerFileFullName, spg.ParseType == (int)EAnserFileParseType.ByCom ? "Com" : "XML" )
                        );

                    // IterationCount numbers the points within a group from 1 and is passed to
                    // CreatePrimaryNode.
                    int IterationCount = 0;
                    foreach (IScorePointDefine scorePointDefine in spg.ScorePointDefineLst)
                    {
                        IterationCount++;
                        //创建ScorePoint 节点
                        XElement xeScorePoint = sdx.CreatePrimaryNode(xeFileFlag, scorePointDefine, IterationCount);

                        try
                        {
                            #region 取消评分检查点
                            if (cts != null && cts.Token.IsCancellationRequested)
                            {
                                this.LogProgressWrite(progress, "用户取消评分......");
                                return new FileOperationMarkResult()
                                {
                                    MarkDetails = xeFile.ToString(),
                                    Score = score,
                                    RcEnu = ReturnCodeEnum.CancelMaring
                                };
                            }
                            #endregion 取消评分检查点
                            msg = "开始评分 第'" + scorePointDefineIndex + "'组,第'" + IterationCount.ToString() + "'个评分点";
                            this.LogProgressWrite(progress, msg);
                            // Each definition receives the object from GetOperObjectByType, so the
                            // type it gets depends on the group's QuestType and ParseType. The
                            // point's score is added to the total before its node is filled.
                            double curScore = scorePointDefine.GetScore(objOpAnswer, questResourcePath);
                            score = score + curScore;
                            sdx.SetPrimaryNodeAttrVal(xeScorePoint, scorePointDefine.GetScoreDetails(), "Normal", curScore);
                        }
                        catch (IllegalMarkParamException imEx)
                        {
                            // An IllegalMarkParamException here fails only this point: its node
                            // gets "Error" and 0, the code becomes ExistsScoringIssueFile, and the
                            // next point runs.
                            log.Info("第'" + scorePointDefineIndex + "'组,第'" + IterationCount.ToString() + "'个评分点评分时发生IllegalMarkParamException异常。详细信息：'" + imEx.Msg);
                            sdx.SetPrimaryNodeAttrVal(xeScorePoint, imEx.Msg, "Error", 0);
                            rcEnu = ReturnCodeEnum.ExistsScoringIssueFile;
                        }
                        catch (Exception ex)
                        {
                            // Any other exception also fails just this point, with
                            // ExistsScoringExpFile as the code.
                            msg = "第'" + scorePointDefineIndex + "'组,第'" + IterationCount.ToString() + "'个评分点评分时发生异常。详细信息：'" + ex.Message + "'";
                            sdx.SetPrimaryNodeAttrVal(xeScorePoint, ex.Message, "Error", 0);
                            log.Error(msg);
                            log.Error(ex.StackTrace);
                            rcEnu = ReturnCodeEnum.ExistsScoringExpFile;
                        }
                        finally
                        {
                            // Runs after each point, including failed and cancelled ones, so the
                            // inherited fields hold the partial result if a later step throws.
                            m_strMarkScoreDetails = xeFile.ToString();
                            m_dMarkScoreSum = score;
                        }
                        log.Debug( "结束评分 第'" + scorePointDefineIndex + "'组,第'" + IterationCount.ToString() + "'个评分点" );
                    }

                    // Reached after all of the group's points ran; if the open throws or a cancel
                    // returns, this is skipped and only the finally's CloseApp releases the
                    // application.
                    CloseKsAnswerObject(objOpAnswer, spg.QuestType, spg.ParseType);
                }
                catch (UriFormatException uriEx)
                {
                    // A UriFormatException from opening or scoring marks the file "Error", sets
                    // ExistsScoringExpFile and moves on to the next group.
                    log.Error("UriFormatException异常，文档中可能包含不合法的URI。异常详细:" + uriEx.Message);
                    sdx.ModifyFileFlag(xeFileFlag, uriEx.Message, "Error");
                    rcEnu = ReturnCodeEnum.ExistsScoringExpFile;
                    continue;
                }
                catch (IllegalMarkParamException imEx0)
                {
                    // Rethrown so that one raised outside the point loop ends the call instead of
                    // being classified below.
                    throw imEx0;
                }
                catch (Exception ex)
                {
                    // Known messages are classified: hyperlink or URI failures mark
                    // InvalidHyperlink, and "command failed" or extension errors are also added to
                    // upadateExtFile so the same path is skipped later. None of these branches
                    // changes rcEnu.
                    if (ex.Message.Contains("Invalid Hyperlink") || ex.Message.Contains("A malformed URI was found"))
                    {
                        sdx.ModifyFileFlag(xeFileFlag, ex.Message, "InvalidHyperlink");
                        log.Error( "文件'" + curAnswerFileFullName + "'打开时发生异常，详细信息如下：" +  ex.Message);
                        continue;
                    }
                    else if (ex.Message.Contains("命令失败"))
                    {
                        msg = String.Format("命令失败（文件占用弹出提示框取消打开、或者其它提示后用户未操作）导致文件 {0} 打开异常", curAnswerFileFullName );
                        sdx.ModifyFileFlag(xeFileFlag, msg ,"Error");
                        upadateExtFile.Add(curAnswerFileFullName);
                        continue;
                    }
                    else if (ex.Message.Contains("扩展名") || ex.Message.ToLower().Contains("file extension"))
                    {
                        msg = String.Format("考生手动修改扩展名导致文件 {0} 打开异常", curAnswerFileFullName);
                        sdx.ModifyFileFlag(xeFileFlag, msg, "Error");
                        upadateExtFile.Add(curAnswerFileFullName);
                        continue;
                    }
                    else
                    {
                        log.Error( "文件'" + curAnswerFileFullName + "'评分时发生异常，详细信息如下：" + ex.StackTrace);
                        // Anything else is logged with its stack trace and turned into
                        // ScoringFileErrorException, which stops scoring of the remaining groups.
                        throw new ScoringFileErrorException(curAnswerFileFullName, ex.Message);
                    }
                }
                finally
                {
                    // Runs after each group, including skipped, failed and cancelled ones, so no
                    // application or package stays open across files; the completion message is
                    // therefore written once per group.
                    CloseApp();
                    LogProgressWrite(progress, "评分完成！");
                }
            }
            #endregion

            // The total is written to the root node only here; the cancel returns send the detail
            // without it.
            sdx.ModifyScore(xeFile, score);
            // default(ReturnCodeEnum) means no problem was recorded and is reported as Succeed;
            // otherwise the code from the last problem recorded is returned.
            return new FileOperationMarkResult()
            {
                MarkDetails = xeFile.ToString(),
                Score = score,
                RcEnu = rcEnu == default(ReturnCodeEnum) ? ReturnCodeEnum.Succeed : rcEnu
            };
        }

        /// <summary>
        /// Copies the file into the temp folder, overwriting an earlier copy of the same name, and
        /// returns the copy's path. The folder is the Temp environment variable unless the
        /// TempFolder app setting is non-empty, and it is created when missing. The copy takes
        /// newFileFullName's file name, so two sources with the same name share one temp path.
        /// </summary>
        private string CopyFile(String fileFullName, string newFileFullName)
        {
            var tempPath = Environment.GetEnvironmentVariable("Temp");

            if (!String.IsNullOrEmpty(ParamCfgConst.GetAppSettingValue("TempFolder")))
            {
                tempPath = ParamCfgConst.GetAppSettingValue("TempFolder");
            }

            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            string tempKsFile = System.IO.Path.Combine(tempPath, System.IO.Path.GetFileName(newFileFullName));
            File.Copy(fileFullName, tempKsFile, true);
            return tempKsFile;
        }

        /// <summary>
        /// COM-only counterpart of GetOperObjectByType: it dispatches on the office type without
        /// the XML branches and without setting objAppType, and returns the path for other types.
        /// </summary>
        private object GetComObjectByType(string fileFullName, int officeType, String passWord)
        {
            if (officeType == (int)ECredentialFileType.OfficeWord || officeType == (int)ECredentialFileType.WPSWord)
            {
                return GetWordComObject(fileFullName, officeType);
            }
            else if (officeType == (int)ECredentialFileType.OfficeExcel || officeType == (int)ECredentialFileType.WPSExcel)
            {
                return GetExcelComObject(fileFullName, passWord, officeType);
            }
            else if (officeType == (int)ECredentialFileType.OfficePpt || officeType == (int)ECredentialFileType.WPSPpt)
            {
                return GetPptComObject(fileFullName, officeType);
            }
            else
            {
                return fileFullName;
            }
        }

        /// <summary>
        /// The mark file list is the list GetReplyStateDetermineFiles returns.
        /// </summary>
        public override List<DetermineFileEntry> GetMarkDetermineFiles()
        {
            return GetReplyStateDetermineFiles();
        }

        #endregion Quest成员实现
    }
}
