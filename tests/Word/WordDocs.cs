using System;
using System.IO;
using System.Xml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.ScoringRule;

namespace Tests.Word
{
    /// <summary>Builds Word answer files with the Open XML SDK and marks them as QuestOfOffice does for parse type XML.</summary>
    static class WordDocs
    {
        public const string NS = "xmlns:w='http://schemas.openxmlformats.org/wordprocessingml/2006/main' xmlns:w14='http://schemas.microsoft.com/office/word/2010/wordml' " +
            "xmlns:wp='http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing' xmlns:a='http://schemas.openxmlformats.org/drawingml/2006/main' " +
            "xmlns:pic='http://schemas.openxmlformats.org/drawingml/2006/picture' xmlns:r='http://schemas.openxmlformats.org/officeDocument/2006/relationships' " +
            "xmlns:mc='http://schemas.openxmlformats.org/markup-compatibility/2006' xmlns:wps='http://schemas.microsoft.com/office/word/2010/wordprocessingShape' xmlns:v='urn:schemas-microsoft-com:vml'";

        /// <summary>Saves a .docx with the given body, reopens it read-only and returns its main part, the object marking by XML receives.</summary>
        public static MainDocumentPart Open(string body, Action<MainDocumentPart> more = null)
        {
            var stream = new MemoryStream();
            using (var doc = WordprocessingDocument.Create(stream, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                var main = doc.AddMainDocumentPart();
                main.Document = new Document("<w:document " + NS + "><w:body>" + body + "</w:body></w:document>");
                more?.Invoke(main);
            }
            stream.Position = 0;
            return WordprocessingDocument.Open(stream, false).MainDocumentPart;
        }

        /// <summary>Parses the rule (parse type XML), reads the candidate's answer and scores it.</summary>
        public static Tuple<string, double> Mark(ParseScoringRuleBase parser, string markRuleGroup, MainDocumentPart doc)
        {
            parser.ParseType = 2;
            var xml = new XmlDocument();
            xml.LoadXml(markRuleGroup);
            var point = new ScorePointDefineOfMsOffice { ScoringRule = parser.PaseSrXml(xml.DocumentElement) };
            string answer = point.ScoringRule.FindParseParam.GetKsAnswer(doc, null).GetKsAnswerInfo();
            return Tuple.Create(answer, point.GetScore(doc, null));
        }
    }
}
