/*
 * Tests how the Word scoring-rule parsers read formatting from Open XML documents that are built
 * in memory and then award scores. Most tests build a document with Open from a body fragment, and
 * some add extra parts in the optional callback. Each test then passes a parser, a rule element
 * and the document to Mark, and Check compares the returned answer and score. The cases show that
 * a read value matching StdAnswer earns FullScore, and anything else, including a not-found
 * message, earns 0. The last two tests call PaseSrXml on a parsed rule element directly instead of
 * going through Mark.
 */
using System;
using System.IO;
using System.Xml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using SYNETOR.QB.FileOperationItem.Mark.MsOffice.Common;
using TALVEVEX.DorsaLin.MsOffice.QuestXmlParse.Word;
using TALVEVEX.DorsaLin.ScoringRule;
using Xunit;
using static Tests.Word.WordDocs;

namespace Tests.Word
{
    public class WordXmlTests
    {
        /// <summary>
        /// Item1 is the text read from the document and Item2 is the score awarded, and both must
        /// match exactly.
        /// </summary>
        static void Check(string answer, double score, Tuple<string, double> marked)
        {
            Assert.Equal(answer, marked.Item1);
            Assert.Equal(score, marked.Item2);
        }

        [Fact]
        public void ParaFindReadsFontSizeOfFoundText()
        {
            // The second paragraph's first run carries a color and a size of 28, and its second
            // run has no run properties.
            var doc = Open("<w:p><w:r><w:t>前言</w:t></w:r></w:p><w:p><w:r><w:rPr><w:color w:val='FF0000'/><w:sz w:val='28'/></w:rPr><w:t>计算机</w:t></w:r><w:r><w:t>基础</w:t></w:r></w:p>");
            // Sizes are stored in half-points, so the 28 read from the run becomes 28 / 2 = 14
            // points, which matches StdAnswer and earns the full 2.
            Check("14", 2, Mark(new ParseScoringOfParaFind(), "<R Para='2' Find='计算机' PropKey='Points' StdAnswer='14' FullScore='2'/>", doc));
            // The actual color FF0000 is still returned when it differs from StdAnswer, and the
            // score drops to 0.
            Check("FF0000", 0, Mark(new ParseScoringOfParaFind(), "<R Para='2' Find='计算机' PropKey='FontColor' StdAnswer='0000FF' FullScore='2'/>", doc));
            // A run in the default format has no run properties; a paragraph past the end is not found.
            Check("", 0, Mark(new ParseScoringOfParaFind(), "<R Para='2' Find='基础' PropKey='Points' StdAnswer='14' FullScore='2'/>", doc));
            // Only two paragraphs exist, so Para 9 yields a not-found message that names the
            // search text, and the score is 0.
            Check("全文中没有基础信息", 0, Mark(new ParseScoringOfParaFind(), "<R Para='9' Find='基础' PropKey='FillTextEffect' StdAnswer='无' FullScore='2'/>", doc));
            // A list number in 10.5 points is stored as 21 half-points.
            Check("10.5", 2, Mark(new ParseScoringOfParaFind(), "<R Para='1' PropKey='ParaNumberStyle_PicFontSize' StdAnswer='10.5' FullScore='2'/>", Open("<w:p/>", m =>
                m.AddNewPart<NumberingDefinitionsPart>().Numbering = new Numbering("<w:numbering " + NS + "><w:abstractNum w:abstractNumId='0'><w:lvl w:ilvl='0'><w:rPr><w:sz w:val='21'/></w:rPr></w:lvl></w:abstractNum></w:numbering>"))));
        }

        /// <summary>
        /// One paragraph holds an anchored text box whose text is split over two runs. Its body
        /// properties carry the preset text warp textArchUp, and two tests use this fragment.
        /// </summary>
        const string TextBox = "<w:p><w:r><mc:AlternateContent><mc:Choice Requires='wps'><w:drawing><wp:anchor simplePos='0' relativeHeight='1' behindDoc='0' locked='0' layoutInCell='1' allowOverlap='1'>" +
            "<wp:simplePos x='0' y='0'/><wp:positionH relativeFrom='column'><wp:posOffset>0</wp:posOffset></wp:positionH><wp:positionV relativeFrom='paragraph'><wp:posOffset>0</wp:posOffset></wp:positionV>" +
            "<wp:extent cx='1000' cy='1000'/><wp:wrapNone/><wp:docPr id='2' name='文本框 2'/><a:graphic><a:graphicData uri='http://schemas.microsoft.com/office/word/2010/wordprocessingShape'>" +
            "<wps:wsp><wps:cNvSpPr txBox='1'/><wps:spPr/><wps:txbx><w:txbxContent><w:p><w:r><w:t>第一</w:t></w:r><w:r><w:t>段</w:t></w:r></w:p></w:txbxContent></wps:txbx>" +
            "<wps:bodyPr><a:prstTxWarp prst='textArchUp'><a:avLst/></a:prstTxWarp></wps:bodyPr></wps:wsp></a:graphicData></a:graphic></wp:anchor></w:drawing></mc:Choice></mc:AlternateContent></w:r></w:p>";

        [Fact]
        public void TextFrameFindReadsTextWarp()
        {
            // The box is located by text inside its content, and PresetTextWrap returns the prst
            // value of the warp.
            Check("textArchUp", 1, Mark(new ParseScoringOfTextFrameFind(), "<R Find='第一' PropKey='PresetTextWrap' StdAnswer='textArchUp' FullScore='1'/>", Open(TextBox)));
            // A plain text box has no text warp.
            Check("", 0, Mark(new ParseScoringOfTextFrameFind(), "<R Find='第一' PropKey='PresetTextWrap' StdAnswer='textArchUp' FullScore='1'/>",
                Open(TextBox.Replace("<a:prstTxWarp prst='textArchUp'><a:avLst/></a:prstTxWarp>", ""))));
        }

        [Fact]
        public void PageSetupReadsWatermarkAndTextBox()
        {
            // The header holds a VML shape whose textpath string is the expected text, while the
            // body still contains the text box.
            var doc = Open(TextBox, m => m.AddNewPart<HeaderPart>().Header = new Header("<w:hdr " + NS + "><w:p><w:r><w:pict><v:shape style='position:absolute;rotation:315' fillcolor='silver'>" +
                "<v:textpath style='font-size:1pt' string='机密'/></v:shape></w:pict></w:r></w:p></w:hdr>"));
            // The textpath value is read from the header part, not from the body.
            Check("机密", 1, Mark(new ParseScoringOfPageSetup(), "<R PropKey='textpath' StdAnswer='机密' FullScore='1'/>", doc));
            // Find_TextFrameNum 1 selects the first text box, and its two runs are joined into a
            // single answer string.
            Check("第一段", 1, Mark(new ParseScoringOfPageSetup(), "<R Find_TextFrameNum='1' PropKey='TextBoxContent' StdAnswer='第一段' FullScore='1'/>", doc));
        }

        [Fact]
        public void DocumentFindsTextInDefaultParagraphStyle()
        {
            // The first paragraph uses style id 1, named heading 1. The second has no pStyle, so
            // the default paragraph style a, named Normal, applies to it.
            var doc = Open("<w:p><w:pPr><w:pStyle w:val='1'/></w:pPr><w:r><w:t>第一章</w:t></w:r></w:p><w:p><w:r><w:t>正文内容</w:t></w:r></w:p>", m =>
                m.AddNewPart<StyleDefinitionsPart>().Styles = new Styles("<w:styles " + NS + "><w:style w:type='paragraph' w:default='1' w:styleId='a'><w:name w:val='Normal'/></w:style>" +
                "<w:style w:type='paragraph' w:styleId='1'><w:name w:val='heading 1'/></w:style></w:styles>"));
            // The expected true shows that the built-in name heading 1 is accepted as matching the
            // Find_Result value given here.
            Check("true", 1, Mark(new ParseScoringOfDocument(), "<R Find='第一章' Find_Result='标题 1' PropKey='FindStyleName' StdAnswer='true' FullScore='1'/>", doc));
            // Find matches a prefix of the paragraph text, and the unstyled paragraph is credited
            // with the default style's name.
            Check("true", 1, Mark(new ParseScoringOfDocument(), "<R Find='正文' Find_Result='Normal' PropKey='FindStyleName' StdAnswer='true' FullScore='1'/>", doc));
        }

        [Fact]
        public void DocumentReadsMergeFieldNames()
        {
            // A simple field yields its merge-field name followed by a comma, one entry per field.
            Check("姓名,", 1, Mark(new ParseScoringOfDocument(), "<R PropKey='InSertMERGEFIELD' StdAnswer='姓名,' FullScore='1'/>",
                Open("<w:p><w:fldSimple w:instr=' MERGEFIELD 姓名 '><w:r><w:t>«姓名»</w:t></w:r></w:fldSimple></w:p>")));
            // Two fields in one paragraph, the second with a format switch in a run of its own.
            Check("Name, Id,", 1, Mark(new ParseScoringOfDocument(), "<R PropKey='InSertMERGEFIELD' StdAnswer='Name, Id,' FullScore='1'/>",
                Open("<w:p><w:r><w:instrText xml:space='preserve'> MERGEFIELD Name </w:instrText></w:r><w:r><w:t>«Name»</w:t></w:r>" +
                     "<w:r><w:instrText xml:space='preserve'> MERGEFIELD Id </w:instrText></w:r><w:r><w:instrText xml:space='preserve'> \\* MERGEFORMAT </w:instrText></w:r></w:p>")));
        }

        /// <summary>
        /// An empty paragraph comes before a single one-row, two-column table. The table has double
        /// outside borders of size 12, dotted inside borders of size 4, and a width of 8505 dxa.
        /// </summary>
        const string Table = "<w:p/><w:tbl><w:tblPr><w:tblStyle w:val='TableGrid'/><w:tblW w:w='8505' w:type='dxa'/><w:tblBorders><w:top w:val='double' w:sz='12'/><w:left w:val='double' w:sz='12'/>" +
            "<w:bottom w:val='double' w:sz='12'/><w:right w:val='double' w:sz='12'/><w:insideH w:val='dotted' w:sz='4'/><w:insideV w:val='dotted' w:sz='4'/></w:tblBorders><w:tblLayout w:type='fixed'/></w:tblPr>" +
            "<w:tblGrid><w:gridCol w:w='4000'/><w:gridCol w:w='4505'/></w:tblGrid><w:tr><w:tc><w:p><w:r><w:t>姓名</w:t></w:r></w:p></w:tc><w:tc><w:p><w:r><w:t>成绩</w:t></w:r></w:p></w:tc></w:tr></w:tbl>";

        [Fact]
        public void TableTestReadsBorderLineStyles()
        {
            var doc = Open(Table);
            Check("double", 1, Mark(new ParseScoringOfTableTest(), "<R TableNo='1' PropKey='OutsideLineStyle' StdAnswer='double' FullScore='1'/>", doc));
            // No TableNo is given, and the first table is still read.
            Check("dotted", 1, Mark(new ParseScoringOfTableTest(), "<R PropKey='InsideLineStyle' StdAnswer='dotted' FullScore='1'/>", doc));
            // Only one table exists, so TableNo 2 returns a not-found message with 0.
            Check("未找到指定的表格", 0, Mark(new ParseScoringOfTableTest(), "<R TableNo='2' PropKey='OutsideLineStyle' StdAnswer='double' FullScore='1'/>", doc));
            // The table opens the body, so there is no paragraph before it to look at.
            Check("false", 1, Mark(new ParseScoringOfDocument(), "<R Find='continuous' PropKey='FindSectionType' StdAnswer='false' FullScore='1'/>", Open(Table.Substring("<w:p/>".Length) + "<w:p/>")));
        }

        [Fact]
        public void TableTestRowColReadsWidthAndText()
        {
            var doc = Open(Table);
            // The width of 8505 dxa (twips) becomes 8505 / 1440 × 2.54 ≈ 15.0019 cm, which is
            // shown with two decimals as 15.00 followed by the unit.
            Check("15.00厘米", 1, Mark(new ParseScoringOfTableTestRowCol(), "<R TableNo='1' PropKey='TableWidth' StdAnswer='15.00厘米' FullScore='1'/>", doc));
            // Table 999 does not exist and the text is absent anyway, so the answer is false,
            // which matches StdAnswer for the full score.
            Check("false", 1, Mark(new ParseScoringOfTableTestRowCol(), "<R TableNo='999' Find='李四' Count='1' PropKey='FindTableInnerText' StdAnswer='false' FullScore='1'/>", doc));
        }

        [Fact]
        public void FormatPictureReadsPictureSize()
        {
            // An inline picture has an extent of 1800000 × 900000 EMU, and the descr attribute of
            // its cNvPr gives the name that PictureName looks for.
            var doc = Open("<w:p><w:r><w:drawing><wp:inline><wp:extent cx='1800000' cy='900000'/><wp:docPr id='1' name='图片 1'/><a:graphic><a:graphicData uri='http://schemas.openxmlformats.org/drawingml/2006/picture'>" +
                "<pic:pic><pic:nvPicPr><pic:cNvPr id='1' name='图片 1' descr='校徽'/><pic:cNvPicPr/></pic:nvPicPr><pic:blipFill><a:blip r:embed='rId9'/></pic:blipFill>" +
                "<pic:spPr><a:xfrm><a:off x='0' y='0'/><a:ext cx='1800000' cy='900000'/></a:xfrm><a:prstGeom prst='rect'/></pic:spPr></pic:pic></a:graphicData></a:graphic></wp:inline></w:drawing></w:r></w:p>");
            // With Define1 set to centimetres, 1800000 EMU / 360000 EMU per cm = 5.00.
            Check("5.00", 1, Mark(new ParseScoringOfFormatPicture(), "<R PictureName='校徽' Define1='厘米' PropKey='PicShpPropExtCx' StdAnswer='5.00' FullScore='1'/>", doc));
            Check("1", 1, Mark(new ParseScoringOfFormatPicture(), "<R PropKey='PictureCount' StdAnswer='1' FullScore='1'/>", doc));
        }

        [Fact]
        public void SmartArtReadsTextureImageSize()
        {
            // The diagram data part has an empty point list, and its only content of interest is a
            // 100×80 PNG image part.
            var doc = Open("<w:p/>", m =>
            {
                var data = m.AddNewPart<DiagramDataPart>();
                data.DataModelRoot = new DocumentFormat.OpenXml.Drawing.Diagrams.DataModelRoot("<dgm:dataModel xmlns:dgm='http://schemas.openxmlformats.org/drawingml/2006/diagram'><dgm:ptLst/></dgm:dataModel>");
                using (var bmp = new System.Drawing.Bitmap(100, 80))
                using (var png = new MemoryStream())
                {
                    bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                    // The stream is rewound after Save so that FeedData copies the PNG bytes
                    // instead of starting at the end of the stream.
                    png.Position = 0;
                    data.AddImagePart(ImagePartType.Png).FeedData(png);
                }
            });
            // Each texture image is reported as width*height followed by a semicolon.
            Check("100*80;", 1, Mark(new ParseScoringOfSmartArt(), "<R SmartArtNum='1' PropKey='SmartArtTexture' StdAnswer='100*80;' FullScore='1'/>", doc));
            // Only one diagram part exists, so SmartArtNum 2 returns a not-found message and 0.
            Check("第2个SmartArt不存在！", 0, Mark(new ParseScoringOfSmartArt(), "<R SmartArtNum='2' PropKey='SmartArtTexture' StdAnswer='100*80;' FullScore='1'/>", doc));
        }

        [Fact]
        public void CommonRuleScoresPropertyChainWithoutError()
        {
            var xml = new XmlDocument();
            xml.LoadXml("<R Define1='Length' PropKey='Chain' StdAnswer='5' FullScore='2'/>");
            // The parsed rule is attached to a score point directly, with no document involved.
            var point = new ScorePointDefineOfMsOffice { ScoringRule = new ParseScoringOfCommon().PaseSrXml(xml.DocumentElement) };
            // The expected 2 shows that Define1 Length is applied to the value hello, whose length
            // of 5 matches StdAnswer. The second argument is passed as null.
            Assert.Equal(2, point.GetScore("hello", null));
        }

        [Fact]
        public void ComOnlyRuleTypeIsRefusedForXml()
        {
            var xml = new XmlDocument();
            xml.LoadXml("<R ShapeNum='1' PropKey='ShapeAttr' StdAnswer='1' FullScore='1'/>");
            // The same rule element is refused with NotSupportedException for Shape with ParseType
            // 2 and for TableTest with ParseType 1, while TableTest with the default ParseType
            // parses in the tests above.
            Assert.Throws<NotSupportedException>(() => new ParseScoringOfShape { ParseType = 2 }.PaseSrXml(xml.DocumentElement));
            Assert.Throws<NotSupportedException>(() => new ParseScoringOfTableTest { ParseType = 1 }.PaseSrXml(xml.DocumentElement));
        }
    }
}
