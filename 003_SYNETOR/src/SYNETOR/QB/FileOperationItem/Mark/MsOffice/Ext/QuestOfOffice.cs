/*
 * Scores candidate Office answer files against their score-point groups. For each group, Mark
 * finds the answer file in the candidate folder, with a space-insensitive fallback search, and
 * skips missing, empty or oversized files. It then opens the file through GetOperObjectByType and
 * passes that object to every score point's GetScore, adding up the score and the detail text. The
 * file is opened either by COM automation of Word, Excel or PowerPoint (Microsoft or WPS) or as an
 * Open XML package. The opened application or package is held in instance fields.
 * CloseKsAnswerObject closes a COM document, and CloseApp runs in a finally after every group to
 * quit the application, close packages and optionally kill the Office process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using SYNETOR.QB.FileOperationItem.Mark.Interface.Ext;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Word;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.Log;
using TALVEVEX.DorsaLin.MsOffice;
using TALVEVEX.DorsaLin.MsOffice.QuestItem;
using TALVEVEX.DorsaLin.Welsavio12Quest;
using TALVEVEX.DorsaLin.DorsaLinRule;
using SYNETOR.QB.FileOperationItem.Mark.Interface;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using SYNETOR.QB.FileOperationItem.Mark.Interface.AnswerState;
using SYNETOR.QB.FileOperationItem.Mark.Interface.Ext.CommonData.Ext;
using SYNETOR.QB.FileOperationItem.Mark.MsOffice;
using SYNETOR.QB.FileOperationItem.Mark.MsOffice.QuestItem;
using DocumentFormat.OpenXml.Packaging;

namespace SYNETOR.QB.FileOperationItem.Mark.MsOffice.Ext
{
    /// <summary>
    /// Holds at most one open Office application or package at a time; GetOperObjectByType sets
    /// these fields and CloseApp resets them after each group.
    /// </summary>
    public class QuestOfOffice : Quest
    {
        /// <summary>
        /// Office type codes compared with ScorePointGroup.QuestType; KillProcess and
        /// CloseKsAnswerObject switch on the literal values 1 to 6, so these numbers must stay in
        /// step with those cases.
        /// </summary>
        public const int OfficeWord = 1;

        public const int OfficeExcel = 2;

        public const int OfficePpt = 3;

        public const int WpsOfficeWord = 4;

        public const int WpsOfficeExcel = 5;

        public const int WpsOfficePpt = 6;

        /// <summary>
        /// Parse type codes from ScorePointGroup.ParseType: 1 opens through COM; any other value
        /// gives Open XML for Word and Excel and the plain path for PowerPoint.
        /// </summary>
        public const int ParseTypeCom = 1;

        public const int ParseTypeOpenXml = 2;

        /// <summary>
        /// Attempts made to open an Open XML package that another process holds; on the last
        /// attempt the IOException is rethrown.
        /// </summary>
        private const int MaxTryCount = 3;

        private readonly ILogger _log = LoggerClient.GetLogger("QuestOfOffice");

        /// <summary>
        /// COM application created by the Init*Com methods; a non-null value tells CloseApp it must
        /// be quit.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application objAppWord;

        private Microsoft.Office.Interop.Excel.Application objAppExcel;

        private Microsoft.Office.Interop.PowerPoint.Application objAppPpt;

        /// <summary>
        /// Open XML package kept open while score points read it; CloseApp closes it and sets the
        /// field to null.
        /// </summary>
        private WordprocessingDocument wordDocument;

        private SpreadsheetDocument excelDocument;

        /// <summary>
        /// Office type of the latest GetOperObjectByType call; CloseApp passes it to KillProcess,
        /// so the process killed is the one for the most recently opened group.
        /// </summary>
        private int objAppType;

        /// <summary>
        /// Message fragments (COM and RPC failure text, HRESULT codes and class IDs) matched
        /// case-insensitively; a match makes the Get*ComObject methods kill the Office process and
        /// try once more.
        /// </summary>
        private string[] ArrComExceptionKey = new string[10] { "远程过程调用失败", "HRESULT:0x800706BE", "HRESULT:0x800706BF", "RPC服务器不可用", "COM 组件创建实例失败", "HRESULT:0x800706B5", "HRESULT:0x800706BA", "检索COM类工厂中CLSID为", "000209FF-0000-0000-C000-000000000046", "{00024500-0000-0000-C000-000000000046}" };

        /// <summary>
        /// Fragments of type-library or interface registration errors; if a score point fails with
        /// one of these and IgnoreErrors is not 1, Mark rethrows instead of recording the point and
        /// going on.
        /// </summary>
        private string[] ArrScoringPointException = new string[6] { "库没有注册", "TYPE_E_LIBNOTREGISTERED", "0x8002801D", "没有注册接口", "Interface not registered", "0x80040155" };

        /// <summary>
        /// Chinese and English fragments of file-in-use IOException messages that trigger the
        /// kill-and-retry loop in GetOperObjectByType.
        /// </summary>
        private string[] ArrUsedByProcessException = new string[2] { "另一进程使用", "being used by another process" };

        //
        // 摘要:
        //     填充作答状态对象
        //
        // 参数:
        //   ksPath:
        //     考生文件夹路径
        //
        //   questResourcePath:
        //     考试项目资源目录
        //
        //   fileName:
        //     文件名称
        //
        // 返回结果:
        //     返回试题作答状态
        public override WELSAVIO12MKAnswerStateDetermine GetAnswerStateDetermine(string ksPath, string questResourcePath, string fileName)
        {
            WELSAVIO12MKAnswerStateDetermine answerStateDetermine = new WELSAVIO12MKAnswerStateDetermine();
            // Names already added; the comparison ignores case so each file is listed once.
            List<string> filentList = new List<string>();
            foreach (TALVEVEX.DorsaLin.Welsavio12Quest.ScorePointGroup spGroupLst in base.SpGroupLst)
            {
                // Names are trimmed before comparing, so "a.docx" and " A.DOCX " give one entry,
                // spelled as the first one seen.
                string item = spGroupLst.FileName.Trim();
                if (filentList.Contains(item, StringComparer.OrdinalIgnoreCase))
                {
                    continue;
                }
                filentList.Add(item);
                answerStateDetermine.AddFileEntry(item);
            }
            return answerStateDetermine;
        }

        //
        // 摘要:
        //     填充作答判定状态对象
        //
        // 参数:
        //   ksPath:
        //     考生文件夹路径
        //
        //   questResourcePath:
        //     考试项目资源目录
        //
        //   fileName:
        //     文件名称
        public override WELSAVIO12MKAnswerScoringDetermine GetAnswerScoringDetermine(string ksPath, string questResourcePath, string fileName)
        {
            // Derives the scoring determine by converting the answer state built from the group
            // file names.
            return ScoringStateConvertor.ConvertStateToScoringDetermine(GetAnswerStateDetermine(ksPath, questResourcePath, fileName));
        }

        //
        // 摘要:
        //     对于待评分文件进行评分
        //
        // 参数:
        //   questResourcePath:
        //     考试项目资源目录
        //
        //   progress:
        //     进度条
        //
        //   cts:
        //     取消执行对象
        public override FileOperationMarkResult Mark(string ksPath, string questResourcePath, FileOperationMarkOption option, IProgress<string> progress, CancellationTokenSource cts, out List<ScoringPointGroupResult> markResult)
        {
            // A group result is appended before any checks, so a skipped file still shows its
            // score points, filled by FillWith with the reason.
            markResult = new List<ScoringPointGroupResult>();
            // Only failure codes are ever assigned, so the last failure from any group survives
            // later successful groups.
            ReturnCodeEnum rcEnu = ReturnCodeEnum.Success;
            double totalScore = 0.0;
            // Counts groups from 1 after the cancel check; it is used only in messages.
            int groupIndex = 0;
            StringBuilder stringBuilder = new StringBuilder();
            foreach (TALVEVEX.DorsaLin.Welsavio12Quest.ScorePointGroup spGroupLst in base.SpGroupLst)
            {
                ScoringPointGroupResult scoringPointGroupResult = new ScoringPointGroupResult
                {
                    FileName = spGroupLst.FileName,
                    ScorePointResults = new List<ScorePointResult>()
                };
                markResult.Add(scoringPointGroupResult);
                string answerFilePath = "";
                try
                {
                    // Cancellation is checked before each group and before each score point; the
                    // partial score and details are returned with Cancel, and the outer finally
                    // still runs CloseApp.
                    if (cts != null && cts.Token.IsCancellationRequested)
                    {
                        LogProgressWrite(progress, "用户取消评分......");
                        // This path stores the details here because no score-point finally has run
                        // for this group.
                        m_strMarkScoreDetails = stringBuilder.ToString();
                        return new FileOperationMarkResult
                        {
                            MarkDetails = stringBuilder.ToString(),
                            Score = totalScore,
                            RcEnu = ReturnCodeEnum.Cancel
                        };
                    }
                    groupIndex++;
                    answerFilePath = Path.Combine(ksPath, spGroupLst.FileName);
                    if (progress != null)
                    {
                        progress.Report("准备对考生文件 " + answerFilePath + " 评分");
                    }
                    // Path.Combine returns an empty string only when both ksPath and FileName are
                    // empty.
                    if (string.IsNullOrEmpty(answerFilePath))
                    {
                        stringBuilder.AppendLine("作答文件'" + answerFilePath + "'为空，评分继续！");
                        FillWith(spGroupLst, scoringPointGroupResult, "考生作答文件 " + spGroupLst.FileName + " 不存在");
                        rcEnu = ReturnCodeEnum.FileEmpty;
                        continue;
                    }
                    // Fallback search: files in ksPath with the same extension whose names, with
                    // spaces removed, equal FileName or FileName plus the extension again.
                    if (!File.Exists(answerFilePath))
                    {
                        bool found = false;
                        DirectoryInfo directoryInfo = new DirectoryInfo(ksPath);
                        // The extension starts at the first dot, so "a.b.docx" gives ".b.docx"; a
                        // name with no dot makes Substring throw, and the outer catch turns that
                        // into ScoringFileErrorException.
                        int dotIndex = spGroupLst.FileName.IndexOf(".", StringComparison.Ordinal);
                        string extension = spGroupLst.FileName.Substring(dotIndex);
                        FileInfo[] files = directoryInfo.GetFiles("*" + extension);
                        foreach (FileInfo fileInfo in files)
                        {
                            // For "report.docx" this is "report.docx.docx", so a file saved with a
                            // doubled extension also matches.
                            string nameWithExtension = spGroupLst.FileName + extension;
                            // Spaces are removed only from the name on disk, so "report .docx"
                            // matches FileName "report.docx", but not the other way round.
                            if (fileInfo.Name.Replace(" ", "").Equals(spGroupLst.FileName, StringComparison.OrdinalIgnoreCase) || fileInfo.Name.Replace(" ", "").Equals(nameWithExtension, StringComparison.OrdinalIgnoreCase))
                            {
                                answerFilePath = Path.Combine(ksPath, fileInfo.Name);
                                found = true;
                                if (progress != null)
                                {
                                    progress.Report($"找到文件 {answerFilePath} 开始评分");
                                }
                                break;
                            }
                        }
                        if (!found)
                        {
                            stringBuilder.AppendLine("作答文件'" + answerFilePath + "'不存在，评分继续！");
                            FillWith(spGroupLst, scoringPointGroupResult, "考生作答文件 " + spGroupLst.FileName + " 不存在");
                            rcEnu = ReturnCodeEnum.FileEmpty;
                            continue;
                        }
                    }
                    FileInfo answerFileInfo = new FileInfo(answerFilePath);
                    // A zero-length file is skipped with FileEmpty; each of its score points gets
                    // the message as Desc and no score.
                    if (answerFileInfo.Length <= 0)
                    {
                        string emptyFileMsg = "评分目标文件‘" + answerFilePath + "’大小为0，跳过此文件继续评分！";
                        _log.Info(emptyFileMsg);
                        FillWith(spGroupLst, scoringPointGroupResult, "考生作答文件 " + spGroupLst.FileName + " 为空");
                        stringBuilder.AppendLine(emptyFileMsg);
                        rcEnu = ReturnCodeEnum.FileEmpty;
                        continue;
                    }
                    // When IgnoreErrors is not 1, an oversized file aborts Mark through the
                    // IllegalMarkParamException rethrow below; otherwise it is skipped like an
                    // empty file.
                    if (ScoringUtils.IsExceedFileSize(answerFileInfo))
                    {
                        if (option.IgnoreErrors != 1)
                        {
                            throw new IllegalMarkParamException(((int)ReturnCodeEnum.ScorePointRunException).ToString(), "作答文件'" + answerFilePath + "'超过系统的大小限制(" + ParamCfgConst.GetFileSizeLimitInfo() + ")");
                        }
                        string tooBigMsg = "评分目标文件‘" + answerFilePath + "'超过系统的大小限制(" + ParamCfgConst.GetFileSizeLimitInfo() + ")，跳过此文件继续评分！";
                        _log.Info(tooBigMsg);
                        FillWith(spGroupLst, scoringPointGroupResult, "考生作答文件 " + spGroupLst.FileName + " 超过系统大小限制");
                        stringBuilder.AppendLine(tooBigMsg);
                        rcEnu = ReturnCodeEnum.FileEmpty;
                        continue;
                    }
                    // Every score point in the group gets this object; depending on QuestType and
                    // ParseType it is a COM document, a Word MainDocumentPart, a
                    // SpreadsheetDocument or the path string.
                    object operObject = GetOperObjectByType(answerFilePath, spGroupLst.QuestType, spGroupLst.ParseType, spGroupLst.PassWord);
                    // Any ParseType other than 1 is labelled XML, including PowerPoint groups,
                    // which receive only the path.
                    string parseTypeName = ((spGroupLst.ParseType == ParseTypeCom) ? "Com" : "XML");
                    stringBuilder.AppendLine("******************开始评分文件：'" + spGroupLst.FileName + "',解析方式：'" + parseTypeName + "'");
                    if (progress != null)
                    {
                        progress.Report("正在对文件 " + answerFilePath + " 进行评分，" + parseTypeName + " 部分......");
                    }
                    stringBuilder.AppendLine();
                    // Restarts for each group; messages show points as group N, point M.
                    int pointIndex = 0;
                    foreach (IScorePointDefine scorePointDefineLst in spGroupLst.ScorePointDefineLst)
                    {
                        // The result entries are added before scoring, so a point that throws
                        // still appears with its full score and the error text as Desc.
                        ScorePointResult scorePointResult = new ScorePointResult
                        {
                            Name = scorePointDefineLst.ScorePointName,
                            MarkRuleResults = new List<MarkRuleResult>()
                        };
                        scoringPointGroupResult.ScorePointResults.Add(scorePointResult);
                        IScoringRule scoringRule = scorePointDefineLst.GetScoringRule();
                        MarkRuleResult markRuleResult = new MarkRuleResult
                        {
                            FullScore = scoringRule.GetFullScore(),
                            Desc = scoringRule.GetDesc()
                        };
                        scorePointResult.MarkRuleResults.Add(markRuleResult);
                        pointIndex++;
                        try
                        {
                            // Returning here skips CloseKsAnswerObject, but the outer finally
                            // still quits the application or closes the package.
                            if (cts != null && cts.Token.IsCancellationRequested)
                            {
                                LogProgressWrite(progress, "用户取消评分......");
                                return new FileOperationMarkResult
                                {
                                    MarkDetails = stringBuilder.ToString(),
                                    Score = totalScore,
                                    RcEnu = ReturnCodeEnum.Cancel
                                };
                            }
                            string startMsg = string.Format("开始评分 第'{0}'组,第{1}'个评分点", groupIndex, pointIndex);
                            LogProgressWrite(progress, startMsg);
                            // The score is added only when GetScore returns, so a point that
                            // throws adds nothing and its Score is never set.
                            double score = scorePointDefineLst.GetScore(operObject, questResourcePath);
                            totalScore += score;
                            markRuleResult.Score = score;
                            stringBuilder.AppendLine(scorePointDefineLst.GetScoreDetails());
                        }
                        catch (IllegalMarkParamException paramEx)
                        {
                            // A parameter error in one point is recorded as that point's Desc and
                            // sets OptionFileParseError; scoring goes on with the next point.
                            _log.Info($"第'{groupIndex}'组,第{pointIndex}'个评分点评分时发生IllegalMarkParamException异常。详细信息：'{paramEx.Msg}");
                            stringBuilder.AppendLine(paramEx.Msg);
                            markRuleResult.Desc = paramEx.Msg;
                            rcEnu = ReturnCodeEnum.OptionFileParseError;
                        }
                        catch (Exception pointEx)
                        {
                            // The point's description is replaced by the error message so the
                            // result shows why it scored nothing.
                            markRuleResult.Desc = pointEx.Message;
                            string errorMsg = $"第'{groupIndex}'组,第{pointIndex}'个评分点评分时发生异常。详细信息：'{pointEx.Message}'";
                            stringBuilder.AppendLine("【错误】---得分为：0   " + errorMsg);
                            stringBuilder.AppendLine();
                            _log.Error(errorMsg);
                            _log.Error(pointEx.StackTrace);
                            // A rethrow here reaches the outer generic catch, which wraps it in
                            // ScoringFileErrorException and ends Mark.
                            if (IsExistsExceptionMsg(pointEx.Message, ArrScoringPointException) && option.IgnoreErrors != 1)
                            {
                                throw;
                            }
                            rcEnu = ReturnCodeEnum.ScorePointRunException;
                        }
                        finally
                        {
                            // Runs after every point, so the base-class details and sum track
                            // progress even if a later exception ends Mark.
                            m_strMarkScoreDetails = stringBuilder.ToString();
                            m_dMarkScoreSum = totalScore;
                        }
                        _log.Debug($"结束评分 第'{groupIndex}'组,第{pointIndex}'个评分点");
                    }
                    stringBuilder.AppendLine("******************结束评分文件：'" + spGroupLst.FileName + "',解析方式：'" + parseTypeName + "'\r\n");
                    stringBuilder.AppendLine("\r\n");
                    // The COM document is closed only after all points; if a throw skips this,
                    // CloseApp in the outer finally still quits the application.
                    CloseKsAnswerObject(operObject, spGroupLst.QuestType, spGroupLst.ParseType);
                    continue;
                }
                catch (UriFormatException uriEx)
                {
                    // An invalid URI in the package ends scoring of this group with
                    // PkgInvalidHyperlinkUri; points already added stay unscored and the loop
                    // moves to the next group.
                    _log.Error("UriFormatException异常，文档中可能包含不合法的URI。异常详细:" + uriEx.Message);
                    rcEnu = ReturnCodeEnum.PkgInvalidHyperlinkUri;
                    continue;
                }
                catch (IllegalMarkParamException)
                {
                    // Parameter errors, including the file-size error, propagate unchanged to the
                    // caller.
                    throw;
                }
                catch (Exception fileEx)
                {
                    // Any other error ends Mark, wrapped with the answer file path.
                    _log.Error("文件'" + answerFilePath + "'评分时发生异常，详细信息如下：" + fileEx.StackTrace);
                    throw new ScoringFileErrorException(answerFilePath, fileEx.Message);
                }
                finally
                {
                    // Runs after each group, including skipped ones, so each COM-parsed group gets
                    // its own application instance from GetOperObjectByType.
                    CloseApp();
                    LogProgressWrite(progress, "评分完成！");
                }
            }
            // Success becomes Success1; any failure code set earlier is returned as is.
            return new FileOperationMarkResult
            {
                MarkDetails = stringBuilder.ToString(),
                Score = totalScore,
                RcEnu = ((rcEnu == ReturnCodeEnum.Success) ? ReturnCodeEnum.Success1 : rcEnu)
            };
        }

        //
        // 摘要:
        //     获取判定文件对象集合
        public override List<DetermineFileEntry> GetMarkDetermineFiles()
        {
            // Uses the base class's reply-state file list as the files to mark.
            return GetReplyStateDetermineFiles();
        }

        //
        // 摘要:
        //     关闭Office杀进程
        private void KillProcess(int officeType)
        {
            // Does nothing unless the configured kill setting is "1"; codes 1 to 3 map to the
            // Microsoft Office process names and 4 to 6 to the WPS ones, and any other code kills
            // nothing.
            if (!"1".Equals(ScoringConst.GetMsOfficeKillPro()))
            {
                return;
            }
            switch (officeType)
            {
                case 1:
                    SysUtils.KillProcess("WINWORD");
                    break;
                case 2:
                    SysUtils.KillProcess("EXCEL");
                    break;
                case 3:
                    SysUtils.KillProcess("POWERPNT");
                    break;
                case 4:
                    SysUtils.KillProcess("WPS");
                    break;
                case 5:
                    SysUtils.KillProcess("ET");
                    break;
                case 6:
                    SysUtils.KillProcess("WPP");
                    break;
            }
        }

        //
        // 摘要:
        //     关闭Office的Com对象
        //
        // 参数:
        //   objParse:
        //     Com对象
        private void CloseKsAnswerObject(object objParse, int officeType, int parseType)
        {
            // Only COM-parsed documents (parseType 1) are closed here, without saving; Open XML
            // packages are closed by CloseApp. The "as" casts leave an object of any other type
            // untouched.
            switch (officeType)
            {
                case 1:
                case 4:
                    if (parseType == 1)
                    {
                        // Type.Missing fills the optional Close arguments that are not given.
                        object missing = Type.Missing;
                        object saveChanges = WdSaveOptions.wdDoNotSaveChanges;
                        (objParse as _Document)?.Close(ref saveChanges, ref missing, ref missing);
                    }
                    break;
                case 2:
                case 5:
                    if (parseType == 1)
                    {
                        object missing = Type.Missing;
                        (objParse as Microsoft.Office.Interop.Excel._Workbook)?.Close(false, missing, missing);
                    }
                    break;
                case 3:
                case 6:
                    // PowerPoint Close takes no save option; the presentation was opened read-only
                    // by InitPptPresCom.
                    if (parseType == 1 && objParse is Microsoft.Office.Interop.PowerPoint._Presentation)
                    {
                        (objParse as Microsoft.Office.Interop.PowerPoint._Presentation).Close();
                    }
                    break;
            }
        }

        //
        // 摘要:
        //     退出Office程序
        private void CloseApp()
        {
            // Each application is quit and its field reset; the inner finally kills the process
            // even when Quit throws. An exception from any step is logged and ends the method, so
            // the steps after it are not reached in this call.
            try
            {
                if (objAppWord != null)
                {
                    try
                    {
                        // Word quits without saving; the missing values fill the optional format
                        // and routing arguments.
                        object missing = Type.Missing;
                        object saveChanges = WdSaveOptions.wdDoNotSaveChanges;
                        ((Microsoft.Office.Interop.Word._Application)objAppWord).Quit(ref saveChanges, ref missing, ref missing);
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
                // The XML packages are closed and the fields reset, so a later CloseApp does not
                // close them again.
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
                _log.Error("退出失败=========" + ex.Message);
            }
        }

        //
        // 摘要:
        //     拷贝文件
        private string CopyFile(string fileFullName, string newFileFullName)
        {
            // The copy goes to the TempFolder app setting when it is set, otherwise to the Temp
            // environment folder; the folder is created if it is missing.
            string path = Environment.GetEnvironmentVariable("Temp");
            if (!string.IsNullOrEmpty(ParamCfgConst.GetAppSettingValue("TempFolder")))
            {
                path = ParamCfgConst.GetAppSettingValue("TempFolder");
            }
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // Only the file name of newFileFullName is used and an existing copy is overwritten,
            // so "D:\ks\a.docx" becomes "<temp folder>\a.docx".
            string targetFile = Path.Combine(path, Path.GetFileName(newFileFullName));
            File.Copy(fileFullName, targetFile, overwrite: true);
            return targetFile;
        }

        //
        // 摘要:
        //     根据题目类型返回相应对象
        //
        // 参数:
        //   fileFullName:
        //     考生定位文件全路径
        //
        //   officeType:
        //     office类型
        //
        //   passWord:
        //     密码
        private object GetOperObjectByType(string fileFullName, int officeType, int parseType, string passWord)
        {
            // Recorded before opening so that CloseApp kills the right process type even if
            // opening fails.
            objAppType = officeType;
            switch (officeType)
            {
                case 1:
                case 4:
                    // Open XML path: an in-use IOException kills the process and waits 500 ms
                    // before the next try; other IOExceptions retry at once; non-IO exceptions
                    // propagate. If all three tries fail with other IOExceptions, the loop ends
                    // and the path string is returned.
                    if (parseType != ParseTypeCom)
                    {
                        for (int attempt = 1; attempt <= MaxTryCount; attempt++)
                        {
                            try
                            {
                                // Returns the main document part; the package itself stays in
                                // wordDocument for CloseApp.
                                return GetWordXmlObject(fileFullName);
                            }
                            catch (IOException ex)
                            {
                                if (IsExistsExceptionMsg(ex.Message, ArrUsedByProcessException))
                                {
                                    if (attempt == MaxTryCount)
                                    {
                                        throw;
                                    }
                                    KillProcess(officeType);
                                    Thread.Sleep(500);
                                }
                            }
                        }
                        break;
                    }
                    return GetWordComObject(fileFullName, officeType);
                case 2:
                case 5:
                    if (parseType != ParseTypeCom)
                    {
                        for (int attempt = 1; attempt <= MaxTryCount; attempt++)
                        {
                            try
                            {
                                // For Excel the SpreadsheetDocument itself is both stored for
                                // CloseApp and returned to the score points.
                                return excelDocument = SpreadsheetDocument.Open(fileFullName, isEditable: false);
                            }
                            catch (IOException ex)
                            {
                                if (IsExistsExceptionMsg(ex.Message, ArrUsedByProcessException))
                                {
                                    if (attempt == MaxTryCount)
                                    {
                                        throw;
                                    }
                                    KillProcess(officeType);
                                    Thread.Sleep(500);
                                }
                            }
                        }
                        break;
                    }
                    return GetExcelComObject(fileFullName, passWord, officeType);
                case 3:
                case 6:
                    // PowerPoint is opened only through COM; any other parse type gets the path.
                    if (parseType == ParseTypeCom)
                    {
                        return GetPptComObject(fileFullName, officeType);
                    }
                    break;
            }
            // Reached for non-COM PowerPoint, for codes outside 1 to 6 and after exhausted Open
            // XML retries.
            return fileFullName;
        }

        private MainDocumentPart GetWordXmlObject(string fileFullName)
        {
            try
            {
                // Opened read-only; the package stays open in the field until CloseApp.
                wordDocument = WordprocessingDocument.Open(fileFullName, isEditable: false);
            }
            catch (Exception ex)
            {
                // Only an "Invalid Hyperlink" failure is repaired; every other error is rethrown.
                if (!ex.Message.Contains("Invalid Hyperlink"))
                {
                    throw ex;
                }
                // The bad URIs are rewritten in a temp copy, so the candidate's file is not
                // changed; the copy is then opened editable.
                string fixedFileFullName = CopyFile(fileFullName, fileFullName);
                // The stream is disposed before the package is reopened, so the rewritten copy is
                // not held open twice.
                using (FileStream stream = new FileStream(fixedFileFullName, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                {
                    UriFixer.FixInvalidUri(stream, (string brokenUri) => UriFixer.FixUri(brokenUri));
                }
                wordDocument = WordprocessingDocument.Open(fixedFileFullName, isEditable: true);
            }
            return wordDocument.MainDocumentPart;
        }

        /// <summary>
        /// Failures that match the COM fragments cause one process kill and one more try; any other
        /// failure, or a second failure, propagates to Mark.
        /// </summary>
        private object GetWordComObject(string fileFullName, int officeType)
        {
            try
            {
                return InitWordDocmentCom(fileFullName, officeType);
            }
            catch (Exception ex)
            {
                if (!IsExistsComExceptionMsg(ex.Message))
                {
                    throw;
                }
                KillProcess(officeType);
                return InitWordDocmentCom(fileFullName, officeType);
            }
        }

        /// <summary>
        /// Same single kill-and-retry rule as the Word COM path.
        /// </summary>
        private object GetExcelComObject(string fileFullName, string passWord, int officeType)
        {
            try
            {
                return InitExcelWorBookCom(fileFullName, passWord, officeType);
            }
            catch (Exception ex)
            {
                if (!IsExistsComExceptionMsg(ex.Message))
                {
                    throw;
                }
                KillProcess(officeType);
                return InitExcelWorBookCom(fileFullName, passWord, officeType);
            }
        }

        /// <summary>
        /// Same single kill-and-retry rule as the Word COM path.
        /// </summary>
        private object GetPptComObject(string fileFullName, int officeType)
        {
            try
            {
                return InitPptPresCom(fileFullName, officeType);
            }
            catch (Exception ex)
            {
                if (!IsExistsComExceptionMsg(ex.Message))
                {
                    throw;
                }
                KillProcess(officeType);
                return InitPptPresCom(fileFullName, officeType);
            }
        }

        private bool IsExistsComExceptionMsg(string exMsg)
        {
            return IsExistsExceptionMsg(exMsg, ArrComExceptionKey);
        }

        private bool IsExistsExceptionMsg(string exMsg, string[] arrDefineExceptionMsg)
        {
            // Case-insensitive substring test; true when any fragment appears in the message,
            // false for an empty fragment array.
            return arrDefineExceptionMsg.Any((string text) => exMsg.ToLower().Contains(text.ToLower()));
        }

        //
        // 摘要:
        //     实例化Word对象
        //
        // 参数:
        //   fileFullName:
        //     文件路径
        private object InitWordDocmentCom(string fileFullName, int officeType)
        {
            // The shared document context is pointed at the answer file's folder before the
            // document is opened.
            MsOfficeCommon.DocumentContext.Path = Path.GetDirectoryName(fileFullName);
            object fileName = fileFullName;
            object nv = Missing.Value;
            object isRead = true;
            object isRead2 = false;
            // Each call creates a new application: WPS through its ProgID, otherwise from the
            // class ID, which is also listed in ArrComExceptionKey.
            objAppWord = (officeType == WpsOfficeWord) ? GetApplication_WPS() : (Microsoft.Office.Interop.Word.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046")));

            try
            {
                // The positional arguments follow Word's Documents.Open order; the 12th and 13th
                // are Visible and OpenAndRepair, both false here.
                Document document = objAppWord.Documents.Open(ref fileName, ref nv, ref nv, ref nv, ref nv, ref nv, ref nv, ref nv, ref nv, ref nv, ref nv, ref isRead2, ref isRead2, ref nv, ref nv, ref nv);
                document.Activate();
                return document;
            }
            catch
            {
                // On failure, DocumentFixer.FixWord is tried on the file (its errors are only
                // logged), then the file is reopened in the same application with OpenAndRepair
                // true; an error from that second open propagates.
                try
                {
                    DocumentFixer.FixWord(fileFullName);
                }
                catch (Exception ex)
                {
                    _log.Warning("Failed to fix word. " + ex.Message);
                }
                Document repairedDocument = objAppWord.Documents.Open(ref fileName, ref nv, ref nv, ref nv, ref nv, ref nv, ref nv, ref nv, ref nv, ref nv, ref nv, ref isRead2, ref isRead, ref nv, ref nv, ref nv);
                repairedDocument.Activate();
                return repairedDocument;
            }
        }

        //
        // 摘要:
        //     实例化Excel工作簿对象
        //
        // 参数:
        //   fileFullName:
        //     文件路径
        //
        //   passWord:
        //     口令
        private object InitExcelWorBookCom(string fileFullName, string passWord, int officeType)
        {
            // A new application is created for each call, from the WPS ProgID or from the class
            // ID.
            objAppExcel = (officeType == WpsOfficeExcel) ? GetApplication_ET() : (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            bool isFixed = false;

            try
            {
                // FixExcel runs before the workbook is opened; true means the file was changed,
                // which is logged as a fix for too many rows or columns.
                isFixed = DocumentFixer.FixExcel(fileFullName, officeType);
            }
            catch (Exception ex)
            {
                _log.Warning("Failed to fix excel. " + ex.Message);
            }
            if (isFixed)
            {
                _log.Info(fileFullName + "行或列数过多,已自动修复");
            }

            try
            {
                // Load modes are tried in turn: normal, then repair, then extract data; an error
                // from the last one propagates.
                return OpenWorkbooks(fileFullName, passWord, XlCorruptLoad.xlNormalLoad);
            }
            catch
            {
                try
                {
                    return OpenWorkbooks(fileFullName, passWord, XlCorruptLoad.xlRepairFile);
                }
                catch
                {
                    return OpenWorkbooks(fileFullName, passWord, XlCorruptLoad.xlExtractData);
                }
            }
        }

        /// <summary>
        /// Opens read-only with UpdateLinks 0, the given password and the read-only recommendation
        /// ignored; the load mode goes in Excel's CorruptLoad position.
        /// </summary>
        private object OpenWorkbooks(string fileFullName, string passWord, XlCorruptLoad loadType) => objAppExcel.Workbooks.Open(fileFullName, 0, true, Missing.Value, passWord, Missing.Value, true, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, loadType);

        //
        // 摘要:
        //     实例化Ppt对象
        //
        // 参数:
        //   fileFullName:
        //     文件路径
        //
        //   officeType:
        //     Office类型
        private object InitPptPresCom(string fileFullName, int officeType)
        {
            // A new application is created for each call; the presentation opens read-only, not
            // untitled and with no window.
            objAppPpt = (officeType == WpsOfficePpt) ? GetApplication_WPP() : (Microsoft.Office.Interop.PowerPoint.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("91493441-5A91-11CF-8700-00AA0060263B")));
            try
            {
                return objAppPpt.Presentations.Open(fileFullName, MsoTriState.msoTrue, MsoTriState.msoFalse, MsoTriState.msoFalse);
            }
            catch
            {
                // If the plain open fails, Open2007 is tried with its last flag, OpenAndRepair,
                // set to msoTrue.
                return objAppPpt.Presentations.Open2007(fileFullName, MsoTriState.msoTrue, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
            }
        }

        // 摘要:
        //     获取应用程序实例(COM)
        // 参数:
        //   versionStr:
        //     版本字符串
        // 返回结果:
        //     office应用程序
        private static object GetApplicationInstance(string versionStr)
        {
            // Resolves the ProgID; if it is not registered, the exception text contains the ProgID
            // so the caller can see which application is missing.
            var type = Type.GetTypeFromProgID(versionStr);
            if (type == null)
            {
                throw new Exception("应用程序未找到:" + versionStr);
            }
            return Activator.CreateInstance(type);
        }


        // 摘要:
        //     获取WPS word应用程序
        public static Microsoft.Office.Interop.Word.Application GetApplication_WPS()
        {
            // The "as" cast returns null when the created object does not implement the Word
            // interface.
            return GetApplicationInstance("Kwps.Application") as Microsoft.Office.Interop.Word.Application;
        }

        // 摘要:
        //     获取WPS excel应用程序
        public static Microsoft.Office.Interop.Excel.Application GetApplication_ET()
        {
            return GetApplicationInstance("Ket.Application") as Microsoft.Office.Interop.Excel.Application;
        }

        // 摘要:
        //     获取WPS ppt应用程序
        public static Microsoft.Office.Interop.PowerPoint.Application GetApplication_WPP()
        {
            return GetApplicationInstance("Kwpp.Application") as Microsoft.Office.Interop.PowerPoint.Application;
        }

        private void FillWith(TALVEVEX.DorsaLin.Welsavio12Quest.ScorePointGroup spg, ScoringPointGroupResult spgResult, string text)
        {
            // Replaces any earlier entries with one per score point, each carrying the full score
            // and the given text as Desc, with no score set.
            spgResult.ScorePointResults = new List<ScorePointResult>();
            foreach (IScorePointDefine item in spg.ScorePointDefineLst)
            {
                ScorePointResult scorePointResult = new ScorePointResult
                {
                    Name = item.ScorePointName,
                    MarkRuleResults = new List<MarkRuleResult>()
                };
                spgResult.ScorePointResults.Add(scorePointResult);
                IScoringRule scoringRule = item.GetScoringRule();
                MarkRuleResult markRuleResult = new MarkRuleResult
                {
                    FullScore = scoringRule.GetFullScore(),
                    Desc = text
                };
                scorePointResult.MarkRuleResults.Add(markRuleResult);
            }
        }
    }
}
