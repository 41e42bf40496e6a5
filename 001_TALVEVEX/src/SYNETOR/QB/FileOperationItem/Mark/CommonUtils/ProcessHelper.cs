/*
 * Launches external programs and Windows command-line tools and reports how they ended. Execute is
 * the blocking core: it starts the process hidden with redirected pipes, feeds optional input
 * lines, waits with or without a time limit, and wraps the exit code plus one output stream in a
 * ProcessReturns. The service, taskkill and script helpers are thin cmd.exe wrappers over Execute,
 * and they pass user values through QuoteArgument. The NotWait methods start a process and return
 * at once, while KillProcesses and ExsitsProcess act on running processes by name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace SYNETOR.QB.FileOperationItem.Mark.CommonUtils
{
    /// <summary>
    /// Callback run on the configured Process just before Start, so a caller can change any
    /// StartInfo setting made by Execute or ExecuteWithNotWait.
    /// </summary>
    public delegate void SetProcessProperty(Process process);

    public static class ProcessHelper
    {
        public static void KillProcesses(IEnumerable<string> processNames, bool ignoreError = true)
        {
            foreach (var processName in processNames)
            {
                // GetProcessesByName wants the name without its extension, so "notepad.exe"
                // becomes "notepad"; every running instance with that name is killed.
                var processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(processName));
                foreach (var process in processes)
                {
                    try
                    {
                        process.Kill();
                        // Waits at most one second for the kill to finish; the loop moves on
                        // whether or not the process has exited by then.
                        process.WaitForExit(1000);
                    }
                    catch (Exception ex)
                    {
                        // With ignoreError false, the first failure is rethrown and the remaining
                        // processes and names are not handled.
                        if (!ignoreError)
                        {
                            throw ex;
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Blocking run of exePath. On exit code 0, Info holds standard output; on any other code
        /// it holds standard error. On timeout, Flag is 999.
        /// </summary>
        public static ProcessReturns Execute(
            string exePath, 
            string paramString ="", 
            string[] inputInfo = null, 
            SetProcessProperty setProcessProperty = null,
            Int32 waitSeconds = -1,
            Encoding standardOutputEncoding = null,
            Encoding sStandardErrorEncoding = null)
        {
            standardOutputEncoding = standardOutputEncoding ?? Encoding.Default;
            sStandardErrorEncoding = sStandardErrorEncoding ?? Encoding.Default;
            Process process = new Process();
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.StandardOutputEncoding = standardOutputEncoding;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.StandardErrorEncoding = sStandardErrorEncoding;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.Verb = "runas";
            process.StartInfo.FileName = exePath;
            process.StartInfo.Arguments = paramString;
            if (setProcessProperty != null)
            {
                // The callback runs after every default is set, so it can override any of them,
                // e.g. WorkingDirectory or Arguments.
                setProcessProperty(process);
            }
            process.Start();
            // Both reads start before any input is written or any wait begins, so a child that
            // fills an output pipe cannot block while this method waits for it to exit.
            var standardOutputTask = process.StandardOutput.ReadToEndAsync();
            var standardErrorTask = process.StandardError.ReadToEndAsync();

            if (inputInfo != null && inputInfo.Length > 0)
            {
                foreach (var inputLine in inputInfo)
                {
                    process.StandardInput.WriteLine(inputLine);
                }
            }
            // Closing input signals end-of-file, so a child that reads until EOF can finish; it is
            // closed even when no input lines were given.
            process.StandardInput.Close();

            var isTimeout = false;
            // Zero or a negative waitSeconds (the default is -1) waits without limit; otherwise,
            // e.g., 30 becomes WaitForExit(30000).
            if (waitSeconds <= 0)
            {
                process.WaitForExit();
            }
            else
            {
                isTimeout = !process.WaitForExit(waitSeconds * 1000);
            }

            ProcessReturns returns;
            if (isTimeout)
            {
                // 999 marks a timeout, so Success is false; the message carries the limit in
                // seconds.
                returns = new ProcessReturns(999, "进程执行超时，设定时限" + waitSeconds.ToString() + "秒");
            }
            else
            {
                var exitCode = process.ExitCode;
                // Both streams are read while the process runs; only one is returned.
                if (exitCode == 0)
                {
                    // The text is normalised to CRLF line endings before it is stored in Info.
                    returns = new ProcessReturns(exitCode, StringHelper.ConvertToWinNewLine(standardOutputTask.Result));
                }
                else
                {
                    returns = new ProcessReturns(exitCode, StringHelper.ConvertToWinNewLine(standardErrorTask.Result));
                }
            }

            // Close frees the Process resources; it does not end a child that is still running
            // after a timeout.
            process.Close();
            return returns;
        }

        /// <summary>
        /// 打开CMD窗口并执行命令 但是不等到执行完毕
        /// </summary>
        /// <param name="paramString">参数集合</param>
        /// <param name="inputInfo">参数集合</param>
        /// <param name="setProcessProperty">资助参数</param>
        /// <param name="workingDirectory">指定工作路径</param>
        public static void ExecuteCMDWithNotWait(
            string paramString = "",
            string[] inputInfo = null,
            SetProcessProperty setProcessProperty = null,
            string workingDirectory = "")
        {
            // Runs cmd.exe with no window; paramString becomes cmd's argument line and the
            // inputInfo lines are typed into it.
            ExecuteWithNotWait("cmd.exe", paramString, inputInfo, setProcessProperty, true, workingDirectory);
        }

        /// <summary>
        /// 打开进程执行命令 但是不等到执行完毕
        /// </summary>
        /// <param name="exePath">进程执行路径</param>
        /// <param name="paramString">参数集合</param>
        /// <param name="inputInfo">参数集合</param>
        /// <param name="setProcessProperty">资助参数</param>
        /// <param name="createNoWindow">是否创建窗口</param>
        /// <param name="workingDirectory">指定工作路径</param>
        public static void ExecuteWithNotWait(
            string exePath,
            string paramString = "",
            string[] inputInfo = null,
            SetProcessProperty setProcessProperty = null,
            bool createNoWindow = true,
            string workingDirectory = "")
        {
            // Same start-up as Execute, plus an optional working directory (a blank one keeps the
            // default) and a window switch. The method returns right after writing input and gives
            // the caller no handle to the process.
            Process process = new Process();
            if (!string.IsNullOrWhiteSpace(workingDirectory))
            {
                process.StartInfo.WorkingDirectory = workingDirectory;
            }
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.StandardOutputEncoding = Encoding.Default;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.StandardErrorEncoding = Encoding.Default;
            process.StartInfo.CreateNoWindow = createNoWindow;
            process.StartInfo.Verb = "runas";
            process.StartInfo.FileName = exePath;
            process.StartInfo.Arguments = paramString;
            if (setProcessProperty != null)
            {
                setProcessProperty(process);
            }
            process.Start();

            // Input lines are written, but unlike Execute, standard input is left open.
            if (inputInfo != null && inputInfo.Length > 0)
            {
                foreach (var inputLine in inputInfo)
                {
                    process.StandardInput.WriteLine(inputLine);
                }
            }
        }

        /// <summary>
        /// 调用资源管理器进程执行命令 但是不等到执行完毕
        /// </summary>
        /// <param name="paramString">参数集合</param>
        /// <param name="inputInfo">参数集合</param>
        /// <param name="setProcessProperty">资助参数</param>
        public static void ExecuteExplorerWithNotWait(
            string paramString = "",
            string[] inputInfo = null,
            SetProcessProperty setProcessProperty = null)
        {
            ExecuteWithNotWait("explorer.exe", paramString, null, null, true);
        }

        public static ProcessReturns StartService(string service)
        {
            // Success means cmd exited with 0; Info then carries the tool's output, otherwise its
            // error text.
            return Execute("cmd.exe", "/c net start " + QuoteArgument(service));
        }

        public static ProcessReturns StopService(string service)
        {
            return Execute("cmd.exe", "/c net stop " + QuoteArgument(service));
        }

        public static ProcessReturns RemoveService(string service)
        {
            return Execute("cmd.exe", "/c sc delete " + QuoteArgument(service));
        }

        public static ProcessReturns CheckService(string service)
        {
            return Execute("cmd.exe", "/c sc query " + QuoteArgument(service));
        }

        public static ProcessReturns KillProcess(string processName)
        {
            // taskkill /f /im forcibly ends every process with that image name, e.g. "app.exe".
            return Execute("cmd.exe", string.Format("/c taskkill /f /im {0}", QuoteArgument(processName)));
        }

        public static bool ExsitsProcess(string processName)
        {
            if (processName == null)
                return false;
            // Only the last extension is dropped, so "a.b.exe" looks up "a.b"; a name whose only
            // dot comes first, like ".tool", is kept whole because dotIndex is 0.
            var dotIndex = processName.LastIndexOf(".");
            if (dotIndex > 0)
            {
                processName = processName.Substring(0, dotIndex);
            }
            var ps = Process.GetProcessesByName(processName);
            return ps.Length > 0;
        }

        public static ProcessReturns ExecuteVBS_ChangePath(string filePath)
        {
            FileInfo fi = new FileInfo(filePath);
            // Runs the script with cscript and passes the script's own folder as its argument,
            // e.g. C:\s\x.vbs gets C:\s.
            return Execute("cmd.exe", "/c cscript " + QuoteArgument(filePath) + " " + QuoteArgument(fi.DirectoryName));
        }

        /// <summary>
        /// 将参数用双引号包裹，并去除其中的双引号
        /// </summary>
        private static string QuoteArgument(string value)
        {
            // Embedded quotes are dropped rather than escaped, so My "Svc" becomes "My Svc" and
            // null becomes "".
            return "\"" + (value ?? string.Empty).Replace("\"", string.Empty) + "\"";
        }
    }

    /// <summary>
    /// Outcome of Execute: Flag is the exit code, or 999 on timeout, and Info is the captured text
    /// or the timeout message; Success holds only when Flag is 0.
    /// </summary>
    public class ProcessReturns
    {
        public Boolean Success
        {
            get { return this.Flag == 0; }
        }

        public int Flag { get; private set; }

        public string Info { get; private set; }

        public ProcessReturns(int flag, string info)
        {
            Flag = flag;
            Info = info;
        }
    }

    public static class StringHelper
    {
        /// <summary>
        /// 转换回车换行
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ConvertToWinNewLine(string str)
        {
            // A bare \r and a bare \n each become \r\n, while existing \r\n pairs are left alone:
            // a\nb\r\nc\rd gives a\r\nb\r\nc\r\nd.
            return System.Text.RegularExpressions.Regex.Replace(str, @"(\r(?!\n)|(?<!\r)\n)", "\r\n");
        }
    }
}
