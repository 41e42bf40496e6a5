using System.Diagnostics;
using WELSAVIO.Base.Util;

namespace SYNETOR.CBT.Core.EnvironmentDetection.TestTool
{
    /// <summary>
    /// What a test tool is started with: the question's resource folder and the candidate's
    /// document folder.
    /// </summary>
    public class CBTTestToolParameter
    {
        public string ResPath { get; private set; }
        public string DocPath { get; private set; }

        public void SetSingleResPath(string path) => ResPath = path;

        public void SetSingleDocPath(string path) => DocPath = path;
    }

    /// <summary>
    /// Starts one application for the candidate. The program is the setting named after the tool
    /// class, else the tool's default program name (looked up on the PATH); a program that is not
    /// installed fails as Process.Start fails for it.
    /// </summary>
    public abstract class CBTTestTool
    {
        private readonly string _defaultProgram;
        private string _resPath;
        private string _docPath;

        protected CBTTestTool(string defaultProgram)
        {
            _defaultProgram = defaultProgram;
        }

        public void UpdateResPath(CBTTestToolParameter parameter) => _resPath = parameter.ResPath;

        public void UpdateDocPath(CBTTestToolParameter parameter) => _docPath = parameter.DocPath;

        /// <summary>
        /// The program runs in the document folder if one was taken, else in the resource folder.
        /// </summary>
        public Process Start(CBTTestToolParameter parameter)
        {
            var program = AppConfig.Get(GetType().Name, _defaultProgram);
            return Process.Start(new ProcessStartInfo(program)
            {
                UseShellExecute = false,
                WorkingDirectory = string.IsNullOrEmpty(_docPath) ? _resPath ?? "" : _docPath
            });
        }
    }

    public class CBTTestTool_MSOfficeWord2010 : CBTTestTool
    {
        public CBTTestTool_MSOfficeWord2010() : base("WINWORD.EXE") { }
    }

    public class CBTTestTool_MSOfficeExcel2010 : CBTTestTool
    {
        public CBTTestTool_MSOfficeExcel2010() : base("EXCEL.EXE") { }
    }

    public class CBTTestTool_MSOfficePowerPoint2010 : CBTTestTool
    {
        public CBTTestTool_MSOfficePowerPoint2010() : base("POWERPNT.EXE") { }
    }

    public class CBTTestTool_NEEAMSIESimulator : CBTTestTool
    {
        public CBTTestTool_NEEAMSIESimulator() : base("IESimulator.exe") { }
    }

    public class CBTTestTool_NEEAMSOfficeOESimulator : CBTTestTool
    {
        public CBTTestTool_NEEAMSOfficeOESimulator() : base("OESimulator.exe") { }
    }

    public class CBTTestTool_KSWPSWriter2013 : CBTTestTool
    {
        public CBTTestTool_KSWPSWriter2013() : base("wps.exe") { }
    }

    public class CBTTestTool_KSWPSSpreadsheets2013 : CBTTestTool
    {
        public CBTTestTool_KSWPSSpreadsheets2013() : base("et.exe") { }
    }

    public class CBTTestTool_KSWPSPresentition2013 : CBTTestTool
    {
        public CBTTestTool_KSWPSPresentition2013() : base("wpp.exe") { }
    }
}
