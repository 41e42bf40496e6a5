/*
 * A command-line tool that marks one answer folder against one question's mark file and prints the
 * outcome. It loads the XML and parses it into a marking question, then picks the resource folder.
 * It runs Mark with default options, console progress and a fresh cancellation source, then prints
 * the score, the return code and the formatted details. It exits with 2 when there are too few
 * arguments, 1 on any exception and 0 otherwise.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using SYNETOR.QB.FileOperationItem.Mark;
using SYNETOR.QB.FileOperationItem.Mark.Interface;
using TALVEVEX.DorsaLin.MsOffice.QuestXmlParse;

namespace Mark
{
    /// <summary>
    /// Does the marking host's part: reads a question's mark file, marks the answer folder, prints the result.
    /// </summary>
    class Program
    {
        class ConsoleProgress : IProgress<string>
        {
            public void Report(string value) => Console.WriteLine(value);
        }

        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Mark <mark-file.xml> <answer-folder> [<resource-folder>]");
                return 2;
            }
            try
            {
                var markFile = new XmlDocument();
                markFile.Load(args[0]);
                var quest = new OfficeParseQuestScoreXml().ParseXml(markFile);
                // Without a third argument, resources are taken from the mark file's own folder.
                // For marks/q1.xml this is the full path of marks.
                string resourceFolder = args.Length > 2 ? args[2] : Path.GetDirectoryName(Path.GetFullPath(args[0]));
                FileOperationMarkResult result = quest.Mark(args[1], resourceFolder, new FileOperationMarkOption(), new ConsoleProgress(), new CancellationTokenSource());
                Console.WriteLine("Score: " + result.Score);
                Console.WriteLine("Return code: " + result.RcEnu);
                Console.WriteLine(ScoreDetailFormat.ScoreDetailFormatString(result.MarkDetails));
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Marking failed: " + ex.GetType().Name + ": " + ex.Message);
                return 1;
            }
        }
    }
}
