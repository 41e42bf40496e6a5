/*
 * Marks whole questions end to end: Read turns a mark file into a Quest, AnswerFolder fills a
 * fresh temp folder with answer files under the names the groups expect, and Mark runs Quest.Mark
 * on that folder. The tests check total and per-point scores, file flags for bad answer files,
 * cancellation, and refusal of unknown rule types. They also check the listing of expected files
 * and that answer files are left closed and unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Ionic.Zip;
using SYNETOR.QB.FileOperationItem.Mark;
using SYNETOR.QB.FileOperationItem.Mark.Interface;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.MsOffice.QuestXmlParse;
using TALVEVEX.DorsaLin.Welsavio12Quest;
using Tests.Excel;
using Tests.Ppt;
using Tests.Word;
using Xunit;

namespace Tests.Marking
{
    /// <summary>Marks whole questions the way the marking host does: mark file, OfficeParseQuestScoreXml, QuestOfOffice.Mark.</summary>
    public class QuestTests
    {
        /// <summary>
        /// Three groups, one per office type and all with ParseType 2, hold four points worth 2, 1,
        /// 2 and 1; against the folder AnswerFolder builds, only the font colour point fails, which
        /// gives 5.
        /// </summary>
        const string MarkFile = "<QuestItem QuestCode='Q1'>" +
            "<Group FileName='a.docx' OfficeType='1' ParseType='2'>" +
            "<Point WepType='ParaFind'><MarkRuleGroup Para='1' Find='计算机' PropKey='Points' StdAnswer='14' FullScore='2'/></Point>" +
            "<Point WepType='ParaFind'><MarkRuleGroup Para='1' Find='计算机' PropKey='FontColor' StdAnswer='0000FF' FullScore='1'/></Point></Group>" +
            "<Group FileName='b.xlsx' OfficeType='2' ParseType='2'>" +
            "<Point WepType='ParaFind'><MarkRuleGroup PropKey='FindContent' SheetName='成绩' Row='C4' StdAnswer='170' FullScore='2'/></Point></Group>" +
            "<Group FileName='c.pptx' OfficeType='3' ParseType='2'>" +
            "<Point WepType='Body'><MarkRuleGroup PropKey='SlideThemeFontSchemeName' Define1='Theme1' StdAnswer='Fonts1' FullScore='1'/></Point></Group>" +
            "</QuestItem>";

        static Quest Read(string markFile)
        {
            var doc = new XmlDocument();
            doc.LoadXml(markFile);
            return new OfficeParseQuestScoreXml().ParseXml(doc);
        }

        static string AnswerFolder(bool all = true)
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            // The run has size sz 28 in half-points, 14 pt, matching the first point, and colour
            // FF0000, so the 0000FF colour point scores 0.
            using (var doc = WordprocessingDocument.Create(Path.Combine(dir, "a.docx"), DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                doc.AddMainDocumentPart().Document = new Document("<w:document " + WordDocs.NS + "><w:body><w:p><w:r><w:rPr><w:color w:val='FF0000'/><w:sz w:val='28'/></w:rPr><w:t>计算机</w:t></w:r></w:p></w:body></w:document>");
            }
            if (all)
            {
                // File.Move puts the temp workbook and presentation under the file names the
                // groups give.
                File.Move(ExcelBook.Create(), Path.Combine(dir, "b.xlsx"));
                File.Move(PptDoc.Create(PptDoc.Sp(2, "a")), Path.Combine(dir, "c.pptx"));
            }
            return dir;
        }

        /// <summary>
        /// The same folder is passed for both folder arguments, and a fresh token source is used
        /// when none is given.
        /// </summary>
        static FileOperationMarkResult Mark(Quest quest, string dir, CancellationTokenSource cts = null) =>
            quest.Mark(dir, dir, new FileOperationMarkOption(), new Progress<string>(), cts ?? new CancellationTokenSource());

        [Fact]
        public void MixedQuestionMarkedByOpenXml()
        {
            string dir = AnswerFolder();
            var result = Mark(Read(MarkFile), dir);

            // The packages of earlier groups are released too: no answer file stays open.
            foreach (string file in Directory.GetFiles(dir))
                using (File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
            // 5 is 2 + 0 + 2 + 1 from the four points in mark-file order, as the next check spells
            // out.
            Assert.Equal(5, result.Score);
            Assert.Equal(ReturnCodeEnum.Succeed, result.RcEnu);
            var points = XElement.Parse(result.MarkDetails).Descendants("Point").Select(p => (string)p.Attribute("Score")).ToArray();
            Assert.Equal(new[] { "2", "0", "2", "1" }, points);
            // The formatted details show the candidate's colour FF0000 for the failed point.
            Assert.Contains("考生答案：'FF0000'", ScoreDetailFormat.ScoreDetailFormatString(result.MarkDetails));
        }

        [Fact]
        public void MissingEmptyAndOversizeFilesAreFlagged()
        {
            string dir = AnswerFolder(false);
            // The workbook is made empty and the Word file 11 MiB, while c.pptx is never created,
            // so each group's file has a different fault.
            File.WriteAllBytes(Path.Combine(dir, "b.xlsx"), new byte[0]);
            File.WriteAllBytes(Path.Combine(dir, "a.docx"), new byte[11 * 1024 * 1024]);

            var result = Mark(Read(MarkFile), dir);

            Assert.Equal(ReturnCodeEnum.ExistsSomeNotExistsOfScorePointGroupFile, result.RcEnu);
            Assert.Equal(0, result.Score);
            var flags = XElement.Parse(result.MarkDetails).Elements("File").Select(f => (string)f.Attribute("Flag")).ToArray();
            // Flags come back in group order: oversize Word file, empty workbook, missing
            // presentation.
            Assert.Equal(new[] { FileFlag.SuperLarge, FileFlag.SizeZero, FileFlag.NotExist }, flags);
        }

        [Fact]
        public void WordFileWithBrokenHyperlinkIsMarkedOnARepairedCopy()
        {
            string dir = AnswerFolder();
            string docx = Path.Combine(dir, "a.docx");
            using (var zip = ZipFile.Read(docx))
            {
                // The document's relationships part becomes a single external hyperlink whose
                // target is not a well-formed URI.
                zip.UpdateEntry("word/_rels/document.xml.rels", "<Relationships xmlns='http://schemas.openxmlformats.org/package/2006/relationships'>" +
                    "<Relationship Id='rIdBad' Type='http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink' " +
                    "Target='http://exa mple.com:abc/%%%[' TargetMode='External'/></Relationships>", Encoding.UTF8);
                zip.Save();
            }
            // The bytes are taken after the damage, so the later check proves marking did not
            // write back to the answer file.
            byte[] original = File.ReadAllBytes(docx);

            var result = Mark(Read(MarkFile), dir);

            // Despite the bad link, the question still succeeds with the usual 5.
            Assert.Equal(ReturnCodeEnum.Succeed, result.RcEnu);
            Assert.Equal(5, result.Score);
            Assert.Equal(original, File.ReadAllBytes(docx));
        }

        [Fact]
        public void CancelledMarkingStopsWithCancelCode()
        {
            var cts = new CancellationTokenSource();
            // The token is cancelled before marking starts, so the result carries the cancel code
            // and no score.
            cts.Cancel();
            var result = Mark(Read(MarkFile), AnswerFolder(), cts);
            Assert.Equal(ReturnCodeEnum.CancelMaring, result.RcEnu);
            Assert.Equal(0, result.Score);
        }

        [Fact]
        public void UnknownRuleTypeIsRefused()
        {
            // Only the PowerPoint point's WepType changes; the exception is thrown while reading
            // the mark file, and its Msg names the unknown type.
            var ex = Assert.Throws<IllegalMarkParamException>(() => Read(MarkFile.Replace("WepType='Body'", "WepType='Nothing'")));
            Assert.Contains("Nothing", ex.Msg);
        }

        [Fact]
        public void ExpectedAnswerFilesListedOnce()
        {
            // The extra group names ' A.docx', with a leading space and a capital, and has no
            // points; all three lists must still show a.docx just once.
            var quest = Read(MarkFile.Replace("</QuestItem>", "<Group FileName=' A.docx' OfficeType='1' ParseType='2'/></QuestItem>"));
            var names = new[] { "a.docx", "b.xlsx", "c.pptx" };
            Assert.Equal(names, quest.GetAnswerStateDetermine("", "", "").FileEntries.Select(f => f.FileName));
            Assert.Equal(names, quest.GetAnswerScoringDetermine("", "", "").FileEntries.Select(f => f.FileName));
            Assert.Equal(names, quest.GetMarkDetermineFiles().Select(f => f.FileName));
        }

        [Fact]
        public void ComGroupEndsWhereOfficeIsMissing()
        {
            // ParseType 1 on the Word group moves it off the XML route; marking then throws a
            // ScoringFileErrorException whose message holds the identifier checked below.
            var quest = Read(MarkFile.Replace("OfficeType='1' ParseType='2'", "OfficeType='1' ParseType='1'"));
            var ex = Assert.Throws<ScoringFileErrorException>(() => Mark(quest, AnswerFolder()));
            Assert.Contains("000209FF-0000-0000-C000-000000000046", ex.Message);
        }
    }
}
