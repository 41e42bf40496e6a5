/*
 * Turns an XML scoring document into a QuestOfOffice. The root node's quest code is copied onto
 * the quest. Each element child of the root becomes a score point group holding file name, office
 * type, parse type and password. Each element child of a group becomes a score point definition.
 * For each definition, a parser chosen by office type, score point type and parse type reads its
 * rule-group element into a scoring rule.
 */
using System.Collections.Generic;
using System.Xml;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.MsOffice.QuestXmlParse;
using TALVEVEX.DorsaLin.MsOffice.ScoringRule;
using TALVEVEX.DorsaLin.Welsavio12Quest;
using TALVEVEX.DorsaLin.DorsaLinRule;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;

namespace SYNETOR.QB.FileOperationItem.Mark.MsOffice.Ext
{
    /// <summary>
    /// xml解析
    /// </summary>
    public class OfficeParseQuestScoreXml
    {
        /// <summary>
        /// If the root node is not found, the quest comes back with a null code and an empty group
        /// list rather than an error.
        /// </summary>
        public Quest ParseXml(XmlDocument xmlDoc, int isDecrypt = 0)
        {
            var quest = new QuestOfOffice();
            var rootElement = xmlDoc.SelectSingleNode(XmlScoringResource.RootNodeName);

            var questCode = ((XmlElement)rootElement)?.GetAttribute(XmlScoringResource.QuestCode);
            quest.QuestCode = questCode;

            var childNodes = rootElement?.ChildNodes;
            List<ScorePointGroup> spGroupLst = new List<ScorePointGroup>();
            if (childNodes != null)
                foreach (XmlNode node in childNodes)
                {
                    var scorePointGroup = new ScorePointGroup();
                    var tempNode = node as XmlElement;
                    // Non-element children of the root, such as text or comments, are skipped and
                    // produce no group.
                    if (tempNode != null)
                    {
                        var fileName = tempNode.GetAttribute(XmlScoringResource.FileName);
                        // The office and parse types pass through SetFindParam before being
                        // stored, and these stored values are the ones later used to pick the
                        // parser.
                        var questType = tempNode.GetAttribute(XmlScoringResource.OfficeType).SetFindParam();
                        var parseType = tempNode.GetAttribute(XmlScoringResource.ParseType).SetFindParam();
                        scorePointGroup.FileName = fileName;
                        scorePointGroup.QuestType = questType;
                        scorePointGroup.ParseType = parseType;
                        scorePointGroup.PassWord = tempNode.GetAttribute(XmlScoringResource.PassWord);
                        var scorePointChName = tempNode.ChildNodes;
                        List<IScorePointDefine> scorePointDefinesLst = new List<IScorePointDefine>();
                        foreach (var sptchL in scorePointChName)
                        {
                            var sptcEle = sptchL as XmlElement;
                            if (sptcEle != null)
                            {
                                sptcEle.GetAttribute(XmlScoringResource.IsSingleMarkRule).SetFindParam();
                                var spName = sptcEle.GetAttribute(XmlScoringResource.WepName);
                                var spType = sptcEle.GetAttribute(XmlScoringResource.WepType);

                                var scorePointDefine = new ScorePointDefineOfMsOffice
                                {
                                    ScorePointName = spName,
                                    ScorePointType = spType
                                };
                                // Stays null unless a MarkRuleGroup child is parsed. A null value
                                // after the loop throws, so every definition returned carries a
                                // rule and no partial quest is produced.
                                IScoringRule scoringRule = null;
                                foreach (XmlNode tempNodeItem in sptcEle.ChildNodes)
                                {
                                    var tempNodeItemTmp = tempNodeItem as XmlElement;
                                    // The element name match ignores case. If several rule-group
                                    // elements exist, each is parsed and the last one wins.
                                    if (tempNodeItemTmp != null && tempNodeItem.Name.Equals(XmlScoringResource.MarkRuleGroup, System.StringComparison.OrdinalIgnoreCase))
                                    {

                                        // The parser is looked up once per rule-group element,
                                        // using the group's types together with this definition's
                                        // own type.
                                        var parserOfScoringRuleBase = MsOfficeXmlSimpleFactory.GetParserByType(questType, spType,
                                            parseType);
                                        if (parserOfScoringRuleBase == null)
                                        {
                                            // A null parser means the type combination is
                                            // unsupported, and the whole parse aborts.
                                            throw new IllegalMarkParamException("OfficeParseQuestScoreXml", $"暂不支持题型'{spType}'的解析");
                                        }
                                        scoringRule = parserOfScoringRuleBase.PaseSrXml(tempNodeItemTmp);
                                    }
                                }
                                //赋值
                                scorePointDefine.ScoringRule = scoringRule ?? throw new IllegalMarkParamException("OfficeParseQuestScoreXml", "解析评分规则对象为空");
                                scorePointDefinesLst.Add(scorePointDefine);
                            }
                        }
                        scorePointGroup.ScorePointDefineLst = scorePointDefinesLst;
                        // A group is added even when it has no definition elements, leaving it
                        // with an empty list.
                        spGroupLst.Add(scorePointGroup);
                    }
                }

            quest.SpGroupLst = spGroupLst;

            return quest;
        }
    }
}
