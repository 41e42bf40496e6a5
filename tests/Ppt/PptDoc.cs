/*
 * Writes minimal .pptx packages part by part and scores one rule on them. Build wires up a
 * presentation, one slide master, one layout and a theme, and adds a slide per string with an
 * optional callback for extra slide parts. It writes the presentation part last so it can list
 * every slide. Mark parses the rule with ParseType 2, scores the file by path and fails if the
 * file's bytes changed.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using DocumentFormat.OpenXml.Packaging;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.ScoringRule;
using Xunit;

namespace Tests.Ppt
{
    /// <summary>Builds small .pptx files from slide XML and marks them as QuestOfOffice does for PowerPoint by XML (obj = file path).</summary>
    static class PptDoc
    {
        const string Ns = "xmlns:a='http://schemas.openxmlformats.org/drawingml/2006/main' xmlns:p='http://schemas.openxmlformats.org/presentationml/2006/main' xmlns:r='http://schemas.openxmlformats.org/officeDocument/2006/relationships'";

        /// <summary>A text shape with the given id and text.</summary>
        public static string Sp(int id, string text, string spPr = "<p:spPr/>") =>
            $"<p:sp><p:nvSpPr><p:cNvPr id='{id}' name='S{id}'/><p:cNvSpPr/><p:nvPr/></p:nvSpPr>{spPr}<p:txBody><a:bodyPr/><a:p><a:r><a:rPr lang='en-US' sz='2400'/><a:t>{text}</a:t></a:r></a:p></p:txBody></p:sp>";

        /// <summary>Each slide is the inner XML of p:sld (p:cSld is added when missing); masterTree goes into the shape trees of the master and its layout.</summary>
        public static string Build(string masterTree, Action<SlidePart> addParts, params string[] slides)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pptx");
            using (var doc = PresentationDocument.Create(path, DocumentFormat.OpenXml.PresentationDocumentType.Presentation))
            {
                var pres = doc.AddPresentationPart();
                var master = pres.AddNewPart<SlideMasterPart>("rIdM");
                // The layout is created under the master and then linked back to it, since a
                // layout part needs a relationship to its master.
                var layout = master.AddNewPart<SlideLayoutPart>("rIdL");
                layout.AddPart(master);
                var theme = pres.AddNewPart<ThemePart>("rIdT");
                // The one theme part is related from both the presentation and the master.
                master.AddPart(theme);
                Feed(theme, "<a:theme " + Ns + " name='Theme1'><a:themeElements><a:clrScheme name='C'/><a:fontScheme name='Fonts1'/><a:fmtScheme/></a:themeElements></a:theme>");
                // rIdL in the layout id list matches the relationship id given to the layout part;
                // the master and layout ids sit at or above 2147483648, the range the format
                // requires for them.
                Feed(master, $"<p:sldMaster {Ns}><p:cSld><p:spTree>{masterTree}</p:spTree></p:cSld><p:sldLayoutIdLst><p:sldLayoutId id='2147483649' r:id='rIdL'/></p:sldLayoutIdLst><p:txStyles><p:titleStyle/><p:bodyStyle/><p:otherStyle/></p:txStyles></p:sldMaster>");
                Feed(layout, $"<p:sldLayout {Ns}><p:cSld><p:spTree>{masterTree}</p:spTree></p:cSld></p:sldLayout>");
                var ids = new StringBuilder();
                for (int i = 0; i < slides.Length; i++)
                {
                    var slide = pres.AddNewPart<SlidePart>("rIdS" + i);
                    slide.AddPart(layout);
                    // The callback runs before the slide XML is written, so relationship ids it
                    // creates, such as an image's, exist for the slide markup to refer to.
                    addParts?.Invoke(slide);
                    // Slide strings that already contain p:cSld, for example with a background or
                    // timing, are used as they are; others are wrapped as the shape tree.
                    string body = slides[i].Contains("<p:cSld>") ? slides[i] : "<p:cSld><p:spTree>" + slides[i] + "</p:spTree></p:cSld>";
                    Feed(slide, $"<p:sld {Ns}>{body}</p:sld>");
                    // Slide ids start at 256, the lowest the format allows, and rIdS{i} matches
                    // the part created above.
                    ids.Append($"<p:sldId id='{256 + i}' r:id='rIdS{i}'/>");
                }
                Feed(pres, $"<p:presentation {Ns}><p:sldMasterIdLst><p:sldMasterId id='2147483648' r:id='rIdM'/></p:sldMasterIdLst><p:sldIdLst>{ids}</p:sldIdLst><p:sldSz cx='9144000' cy='6858000'/><p:notesSz cx='6858000' cy='9144000'/></p:presentation>");
            }
            return path;
        }

        public static string Create(params string[] slides) => Build("", null, slides);

        static void Feed(OpenXmlPart part, string xml)
        {
            // FileMode.Create replaces any content the part already had.
            using (var s = part.GetStream(FileMode.Create))
            {
                var b = Encoding.UTF8.GetBytes(xml);
                s.Write(b, 0, b.Length);
            }
        }

        /// <summary>Marks one rule (attributes of a MarkRuleGroup worth 1 point) on the file, which must stay unchanged; returns the score and the details text.</summary>
        public static double Mark(ParseScoringRuleBase parser, string ruleAttrs, string pptx, out string details)
        {
            var xd = new XmlDocument();
            xd.LoadXml("<MarkRuleGroup FullScore='1' " + ruleAttrs + "/>");
            parser.ParseType = 2;
            var point = new ScorePointDefineOfMsOffice { ScoringRule = parser.PaseSrXml(xd.DocumentElement) };
            byte[] before = File.ReadAllBytes(pptx);
            // The file path itself is the object scored, with no second argument.
            double score = point.GetScore(pptx, null);
            details = point.GetScoreDetails();
            Assert.Equal(before, File.ReadAllBytes(pptx));
            return score;
        }
    }
}
