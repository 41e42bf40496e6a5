/*
 * Tests the scoring rules by parsing MarkRuleGroup XML with a parser whose candidate answer comes
 * from the element's Answer attribute rather than from a document, so a point can be scored with
 * null arguments. A theory covers comparison operators, value types, case sensitivity and list
 * answers. The other tests cover an answer that carries an error, And and Or groups, score-detail
 * XML rendered as text, and a scoring message saved to XML and loaded back.
 */
using System.Xml;
using System.Xml.Linq;
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.API;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.DorsaLinRule.BaseClass;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.ScoringRule;
using Xunit;

namespace Tests.Core
{
    /// <summary>Reads the answer from the rule element's Answer attribute, standing for a document.</summary>
    class FixedAnswerParser : ParseScoringRuleBase
    {
        /// <summary>
        /// Built once per rule element; GetKsAnswer ignores its object and path arguments and
        /// returns the stored Answer text.
        /// </summary>
        class Param : AbstractFindParseParam
        {
            public string Answer;
            public override IKsAnswer GetKsAnswer(object obj, string path) => new KsAnswerOfString { KsAnswerTxt = Answer };
        }

        /// <summary>
        /// OpvbKey receives whatever SetStdAnswer returns for the same element, so the standard
        /// answer is read the way the base parser reads it.
        /// </summary>
        protected override IFindParseParam ParseFindParam(XmlElement xe) => new Param { Answer = xe.GetAttribute("Answer"), OpvbKey = SetStdAnswer(xe) };

        public static ScorePointDefineOfMsOffice Point(string markRuleGroup)
        {
            var doc = new XmlDocument();
            doc.LoadXml(markRuleGroup);
            // Wraps the rule parsed from the root element in a scoring point, so tests go through
            // the point's GetScore and details.
            return new ScorePointDefineOfMsOffice { ScoringRule = new FixedAnswerParser().PaseSrXml(doc.DocumentElement) };
        }
    }

    public class RuleTests
    {
        /// <summary>
        /// Each theory row becomes a single rule worth 2, so a match scores 2 and a miss scores 0.
        /// </summary>
        static double Score(string attrs) => FixedAnswerParser.Point("<MarkRuleGroup FullScore='2' " + attrs + "/>").GetScore(null, null);

        [Theory]
        [InlineData("Answer='Hello World' StdAnswer='HelloWorld'", 2)]               // equal, blanks ignored
        [InlineData("Answer='hello' StdAnswer='Hello'", 0)]                          // case sensitive by default
        [InlineData("Answer='hello' StdAnswer='Hello' CaseSensitive='false'", 2)]
        [InlineData("Answer='abc' StdAnswer='abd' OperType='5'", 2)]                 // not equal
        [InlineData("Answer='a big cat' StdAnswer='big' OperType='6'", 2)]           // contains
        [InlineData("Answer='a big cat' StdAnswer='dog' OperType='7'", 2)]           // not contains
        [InlineData("Answer='12' StdAnswer='10' OperType='1' ValueType='1'", 2)]     // int greater
        [InlineData("Answer='10' StdAnswer='10' OperType='3' ValueType='1'", 0)]     // int less
        [InlineData("Answer='20' StdAnswer='10-20' OperType='8' ValueType='1'", 0)]  // between excludes the end
        [InlineData("Answer='10' StdAnswer='10-20' OperType='8' ValueType='1'", 2)]
        [InlineData("Answer='3.145' StdAnswer='3.15' ValueType='2'", 2)]             // double within precision
        [InlineData("Answer='x' StdAnswer='1' ValueType='2'", 0)]                    // not a number
        [InlineData("Answer='True' StdAnswer='true' ValueType='3'", 2)]              // bool
        [InlineData("Answer='B' StdAnswer='A,B' StdAnswerType='1'", 2)]              // list: any item equal
        [InlineData("Answer='C' StdAnswer='A,B' StdAnswerType='1' OperType='5'", 2)] // list: none equal
        [InlineData("Answer='anything'", 2)]                                         // no standard answer
        public void RuleComparesAnswerWithStandard(string attrs, double expected)
        {
            Assert.Equal(expected, Score(attrs));
        }

        [Fact]
        public void AnswerErrorScoresZeroAndIsReported()
        {
            var point = FixedAnswerParser.Point("<MarkRuleGroup FullScore='2' StdAnswer='a'/>");
            var rule = (ScoringRuleBase)point.GetScoringRule();
            // The answer text equals the standard answer, yet the ErrInfo alone makes the rule
            // fail, and that message has to appear in the details.
            Assert.False(rule.IsMatchRule(new KsAnswerOfString { KsAnswerTxt = "a", ErrInfo = "第3段不存在" }));
            Assert.Contains("第3段不存在", rule.GetScoringDetails());
        }

        [Fact]
        public void AndOrGroupsScoreAndFullScore()
        {
            // And: one of the two rules fails, so the group scores 0 against the 3 set on the
            // group. Or: the full score is the largest rule, 5; the rules worth 1 and 4 match and
            // the one worth 5 does not, and the point scores 4.
            var and = FixedAnswerParser.Point("<MarkRuleGroup LogicOper='And' FullScore='3'><R Answer='a' StdAnswer='a'/><R Answer='b' StdAnswer='x'/></MarkRuleGroup>");
            var or = FixedAnswerParser.Point("<MarkRuleGroup LogicOper='Or'><R Answer='a' StdAnswer='a' FullScore='1'/><R Answer='b' StdAnswer='b' FullScore='4'/><R Answer='c' StdAnswer='x' FullScore='5'/></MarkRuleGroup>");
            var sdx = new ScoreDetailByXml();
            Assert.Equal(3, sdx.GetFullScore(and.GetScoringRule()));
            Assert.Equal(0, and.GetScore(null, null));
            Assert.Equal(5, sdx.GetFullScore(or.GetScoringRule()));
            Assert.Equal(4, or.GetScore(null, null));
            // The And group's details name the candidate answer of the failing rule.
            Assert.Contains("考生答案：'b'", and.GetScoreDetails());
        }

        [Fact]
        public void ResultXmlTurnsIntoText()
        {
            // Builds three file nodes: a.docx with a detail scoring 2, b.xlsx flagged NotExist
            // with its message, and c.pptx with a detail scoring 0; ModifyScore then sets 2 on the
            // root.
            var sdx = new ScoreDetailByXml();
            XElement root = sdx.XeFile();
            var point = FixedAnswerParser.Point("<MarkRuleGroup FullScore='2' Answer='a' StdAnswer='a'/>");
            XElement file = sdx.CreateFileNode(root, "a.docx", 2);
            sdx.SetPrimaryNodeAttrVal(sdx.CreatePrimaryNode(file, point, 1), "细节一", "Normal", point.GetScore(null, null));
            sdx.ModifyFileFlag(sdx.CreateFileNode(root, "b.xlsx"), "作答文件'b.xlsx'不存在", FileFlag.NotExist);
            sdx.SetPrimaryNodeAttrVal(sdx.CreatePrimaryNode(sdx.CreateFileNode(root, "c.pptx"), point, 1), "细节二", "Normal", 0);
            sdx.ModifyScore(root, 2);

            // The text gets a first line before the XML. a.docx, created with 2, reports its parse
            // type as XML, while c.pptx was created without one and shows empty quotes. Input that
            // is not XML comes back unchanged.
            string text = ScoreDetailFormat.ScoreDetailFormatString("总分\n" + root);
            Assert.Contains("开始评分文件：'a.docx',解析方式：'XML'", text);
            Assert.Contains("细节一", text);
            Assert.Contains("【正确】---得分为：2", text);
            Assert.Contains("作答文件'b.xlsx'不存在", text);
            Assert.Contains("开始评分文件：'c.pptx',解析方式：''", text);
            Assert.Equal("not xml", ScoreDetailFormat.ScoreDetailFormatString("not xml"));
        }

        [Fact]
        public void ScoringMessageRoundTripsThroughXml()
        {
            // The whitespace-only middle entry is dropped and the markup characters survive
            // escaping, so two entries come back intact.
            string xml = WELSAVIO12MKScoringMessage.SaveToXMLWithEntries("第一条 <a&b>", " ", "第二条");
            Assert.Equal(new[] { "第一条 <a&b>", "第二条" }, WELSAVIO12MKScoringMessage.LoadFromXML(xml).Entries);
        }
    }
}
