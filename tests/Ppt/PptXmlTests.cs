/*
 * Checks one PowerPoint rule per parser through the Open XML route. Each test builds a
 * presentation with PptDoc and marks a single rule worth 1 point. AssertMark requires both the
 * score and the candidate answer quoted in the details. Several tests share Animated, one slide
 * whose timing and build list feed the animation, text effect and chart rules.
 */
using System.Drawing;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using SYNETOR.QB.FileOperationItem.Mark.MsOffice.QuestXmlParse.Ppt;
using TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Ppt;
using Xunit;
using static Tests.Ppt.PptDoc;

namespace Tests.Ppt
{
    /// <summary>One rule per PowerPoint rule type read by Open XML, marked on a presentation built here.</summary>
    public class PptXmlTests
    {
        /// <summary>
        /// {0} receives the shape tree; the timing fades shape 3 in and sets shape 2 in a par that
        /// iterates by letter (type lt), and the build list builds shape 2 by paragraph and graphic
        /// 4 by series.
        /// </summary>
        const string Anim = "<p:cSld><p:spTree>{0}</p:spTree></p:cSld><p:timing><p:tnLst><p:par><p:cTn id='1'><p:childTnLst>"
            + "<p:animEffect transition='in' filter='fade'><p:cBhvr><p:cTn id='2'/><p:tgtEl><p:spTgt spid='3'/></p:tgtEl></p:cBhvr></p:animEffect>"
            + "<p:par><p:cTn id='3'><p:iterate type='lt'><p:tmPct val='10000'/></p:iterate><p:childTnLst><p:set><p:cBhvr><p:cTn id='4'/><p:tgtEl><p:spTgt spid='2'/></p:tgtEl></p:cBhvr></p:set></p:childTnLst></p:cTn></p:par>"
            + "</p:childTnLst></p:cTn></p:par></p:tnLst><p:bldLst><p:bldP spid='2' grpId='0' build='p'/><p:bldGraphic spid='4' grpId='0'><p:bldSub><a:bldChart bld='series'/></p:bldSub></p:bldGraphic></p:bldLst></p:timing>";

        /// <summary>
        /// Shape 2 holds Hello and shape 3 World; each access builds a new file.
        /// </summary>
        static string Animated => Create(string.Format(Anim, Sp(2, "Hello") + Sp(3, "World")));

        static void AssertMark(double expected, string answer, double score, string details)
        {
            // The candidate answer must appear quoted after 考生答案： in the details, whatever the
            // score.
            Assert.True(details.Contains("考生答案：'" + answer + "'"), details);
            Assert.Equal(expected, score);
        }

        [Fact]
        public void Body_ThemeFontScheme()
        {
            // PptDoc's theme is named Theme1 with font scheme Fonts1, which Define1 and StdAnswer
            // refer to.
            double score = Mark(new ParseScoringOfPptBody(), "PropKey='SlideThemeFontSchemeName' Define1='Theme1' StdAnswer='Fonts1'", Create(Sp(2, "a")), out string details);
            AssertMark(1, "Fonts1", score, details);
        }

        [Fact]
        public void Table_MergeCells()
        {
            string cell = "<a:tc{0}><a:txBody><a:bodyPr/><a:p/></a:txBody></a:tc>";
            // A one-row, two-column table whose first cell spans both columns by gridSpan 2 and
            // whose second is marked hMerge, the stored form of merging row 1, columns 1 to 2.
            string table = "<p:graphicFrame><p:nvGraphicFramePr><p:cNvPr id='4' name='T'/><p:cNvGraphicFramePr/><p:nvPr/></p:nvGraphicFramePr><p:xfrm/><a:graphic><a:graphicData uri='http://schemas.openxmlformats.org/drawingml/2006/table'><a:tbl><a:tblGrid><a:gridCol w='9'/><a:gridCol w='9'/></a:tblGrid>"
                + "<a:tr h='9'>" + string.Format(cell, " gridSpan='2'") + string.Format(cell, " hMerge='1'") + "</a:tr></a:tbl></a:graphicData></a:graphic></p:graphicFrame>";
            double score = Mark(new ParseScoringOfPptTable(), "PropKey='MergeCells' SlideNum='1' TableNo='1' Row='1' Col='1' StdAnswer='合并第1行的1-2列'", Create(table), out string details);
            AssertMark(1, "合并第1行的1-2列", score, details);
        }

        [Fact]
        public void Chart_AnimationSequence_AndSlideWithoutTiming()
        {
            const string rule = "PropKey='ChartAnimationEffectOptions_Sequence' SlideNum='1' ChartNum='1' StdAnswer='series'";
            // Animated's bldChart with bld='series' gives the answer; a slide with no timing
            // yields a message as the answer and 0.
            AssertMark(1, "series", Mark(new ParseScoringOfPptChart(), rule, Animated, out string details), details);
            AssertMark(0, "考生未设置动画效果选项！", Mark(new ParseScoringOfPptChart(), rule, Create(Sp(2, "a")), out details), details);
        }

        /// <summary>
        /// Adds a diagram data part to the single slide holding the given points; with a link, an
        /// external hyperlink relationship rIdH is created first so node runs can point at it.
        /// </summary>
        static string SmartArt(string point, string link = null) => Build("", s =>
        {
            var data = s.AddNewPart<DiagramDataPart>();
            if (link != null) data.AddHyperlinkRelationship(new System.Uri(link), true, "rIdH");
            using (var w = new StreamWriter(data.GetStream()))
                w.Write("<dgm:dataModel xmlns:dgm='http://schemas.openxmlformats.org/drawingml/2006/diagram' xmlns:a='http://schemas.openxmlformats.org/drawingml/2006/main' xmlns:r='http://schemas.openxmlformats.org/officeDocument/2006/relationships'><dgm:ptLst>" + point + "</dgm:ptLst></dgm:dataModel>");
        }, Sp(2, "a"));

        [Fact]
        public void SmartArt_AssistantNode()
        {
            string path = SmartArt("<dgm:pt modelId='{1}' type='asst'><dgm:t><a:bodyPr/><a:p><a:r><a:t>Helper</a:t></a:r></a:p></dgm:t></dgm:pt>");
            // Find is lower case while the node reads Helper, so matching ignores case; type asst
            // on the point is the expected answer.
            double score = Mark(new ParseScoringOfPptSmartArt(), "PropKey='SmartArtNodeIsAssistantByText' SlideNum='1' Find='helper' StdAnswer='asst'", path, out string details);
            AssertMark(1, "asst", score, details);
        }

        [Fact]
        public void SmartArt_WebHyperlinkOfNode()
        {
            // The run's hlinkClick refers to rIdH, the relationship added by SmartArt.
            string path = SmartArt("<dgm:pt modelId='{1}'><dgm:t><a:bodyPr/><a:p><a:r><a:rPr><a:hlinkClick r:id='rIdH'/></a:rPr><a:t>Site</a:t></a:r></a:p></dgm:t></dgm:pt>", "http://example.com/a");
            double score = Mark(new ParseScoringOfPptSmartArt(), "PropKey='SmartArthlinkClickUri' SlideNum='1' Find='site' StdAnswer='http://example.com/a'", path, out string details);
            AssertMark(1, "http://example.com/a", score, details);
            // Find matches the node text in any case, and a web link has no action.
            AssertMark(1, "http://example.com/a", Mark(new ParseScoringOfPptSmartArt(), "PropKey='SmartArthlinkClickUri' SlideNum='1' Find='Site' StdAnswer='http://example.com/a'", path, out details), details);
            AssertMark(1, "", Mark(new ParseScoringOfPptSmartArt(), "PropKey='SmartArthlinkClick' SlideNum='1' Find='site' StdAnswer=''", path, out details), details);
        }

        [Fact]
        public void AnimationSetting_FadeTextType()
        {
            // Define1 Hello picks shape 2, the target of the iterated set whose type lt is the
            // expected answer.
            double score = Mark(new ParseScoringOfPptAnimationSetting(), "PropKey='AnimEffect_FadeTextType' SlideNum='1' Define1='Hello' StdAnswer='lt'", Animated, out string details);
            AssertMark(1, "lt", score, details);
        }

        [Fact]
        public void Transition_GradientPath()
        {
            // A background gradient with path circle, expected as Circle.
            string slide = "<p:cSld><p:bg><p:bgPr><a:gradFill><a:gsLst><a:gs pos='0'><a:srgbClr val='FF0000'/></a:gs></a:gsLst><a:path path='circle'/></a:gradFill><a:effectLst/></p:bgPr></p:bg><p:spTree/></p:cSld>";
            double score = Mark(new ParseScoringOfPptTransition(), "PropKey='GradientPath' SlideNum='1' StdAnswer='Circle'", Create(slide), out string details);
            AssertMark(1, "Circle", score, details);
        }

        [Fact]
        public void SlideMasterEffect_Rotation()
        {
            string master = "<p:sp><p:nvSpPr><p:cNvPr id='7' name='W'/><p:cNvSpPr/><p:nvPr userDrawn='1'/></p:nvSpPr><p:spPr><a:xfrm rot='5400000'/></p:spPr></p:sp>";
            // rot is in 60000ths of a degree, so 5400000 is 90.
            double score = Mark(new ParseScoringOfPptSlideMasterEffect(), "PropKey='EffectRotation' ShapeNum='1' StdAnswer='90'", Build(master, null, Sp(2, "a")), out string details);
            AssertMark(1, "90", score, details);
            // An unrotated shape writes no rot.
            score = Mark(new ParseScoringOfPptSlideMasterEffect(), "PropKey='EffectRotation' ShapeNum='1' StdAnswer='0'", Build(master.Replace(" rot='5400000'", ""), null, Sp(2, "a")), out details);
            AssertMark(1, "0", score, details);
        }

        [Fact]
        public void SlideMasterEffect_OutlineOfLayoutParagraphWithoutLevel()
        {
            // A title placeholder in the master and layout whose paragraph has alignment but no
            // lvl, and whose run outline is filled FF0000.
            string title = "<p:sp><p:nvSpPr><p:cNvPr id='2' name='T'/><p:cNvSpPr/><p:nvPr><p:ph type='title'/></p:nvPr></p:nvSpPr><p:spPr/><p:txBody><a:bodyPr/>"
                + "<a:p><a:pPr algn='ctr'/><a:r><a:rPr><a:ln><a:solidFill><a:srgbClr val='FF0000'/></a:solidFill></a:ln></a:rPr><a:t>Title</a:t></a:r></a:p></p:txBody></p:sp>";
            double score = Mark(new ParseScoringOfPptSlideMasterEffect(), "PropKey='OutLineSolidColor' Define1='title' StdAnswer='FF0000|'", Build(title, null, Sp(3, "a")), out string details);
            AssertMark(1, "FF0000|", score, details);
        }

        [Fact]
        public void ShapePicExist_PicSize()
        {
            string path = Build("", s =>
            {
                // The embedded PNG is 3 pixels wide and 2 high; the expected answer is '2*3'.
                using (var bmp = new Bitmap(3, 2))
                using (var stream = s.AddImagePart(ImagePartType.Png, "rIdImg").GetStream())
                    bmp.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            }, "<p:pic><p:nvPicPr><p:cNvPr id='5' name='P'/><p:cNvPicPr/><p:nvPr/></p:nvPicPr><p:blipFill><a:blip r:embed='rIdImg'/></p:blipFill><p:spPr/></p:pic>");
            double score = Mark(new ParseScoringOfPptShapePicExist(), "PropKey='PicSize' SlideNum='1' PicFrame='1' StdAnswer='2*3'", path, out string details);
            AssertMark(1, "2*3", score, details);
        }

        [Fact]
        public void TextEffect_ParagraphBuild()
        {
            // Hell is only the start of Hello, which still finds shape 2; its bldP with build='p'
            // gives Paragraph.
            double score = Mark(new ParseScoringOfPptTextEffect(), "PropKey='ShapeAnimEffect_Options' SlideNum='1' TextCharactor='Hell' StdAnswer='Paragraph'", Animated, out string details);
            AssertMark(1, "Paragraph", score, details);
        }

        [Fact]
        public void SlideFind_PartFontSize()
        {
            // world is lower case and only part of the shape text; the run's sz 2400 in hundredths
            // of a point gives 24.
            double score = Mark(new ParseScoringOfPptSlideFind(), "PropKey='SlidePartFontSize' SlideNum='1' TextCharactor='world' StdAnswer='24'", Create(Sp(2, "Hello World")), out string details);
            AssertMark(1, "24", score, details);
        }

        [Fact]
        public void ParseAllProps_XmlReaderGivesEmptyAnswer()
        {
            // The props rule type reads nothing by XML, so the answer is empty and the score 0
            // even with StdAnswer x.
            double score = Mark(new ParseScoringOfPptParseProps(), "PropKey='PptSlidePropValuesOfPpt' SlideNum='1' StdAnswer='x'", Create(Sp(2, "a")), out string details);
            AssertMark(0, "", score, details);
        }
    }
}
