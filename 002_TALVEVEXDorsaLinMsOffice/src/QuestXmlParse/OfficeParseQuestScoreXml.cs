/*
 * Turns a scoring XML document into a QuestOfOffice. The quest holds score-point groups, and each
 * group holds score-point definitions that carry one parsed scoring rule apiece. The root's child
 * elements become groups and their child elements become score points. The group's OfficeType and
 * ParseType, together with each point's WepType, choose a parser through MsOfficeXmlSimpleFactory.
 * An unsupported type or a missing rule throws, and no partial quest is returned.
 */
using TALVEVEX.DorsaLin.Welsavio12Quest;
using TALVEVEX.DorsaLin.DorsaLinRule;
using System;
using System.Collections.Generic;
using System.Xml;
using SYNETOR.QB.FileOperationItem.Mark;
using MsOfficeCommon=TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.ScoringRule;
using TALVEVEX.DorsaLin.MsOffice.QuestItem;
using TALVEVEX.DorsaLin.CommonUtils;

namespace TALVEVEX.DorsaLin.MsOffice.QuestXmlParse
{
    public class OfficeParseQuestScoreXml
    {
        /// <summary>
        /// Requires the root element named by XmlScoringResource.RootNodeName. If it is absent,
        /// SelectSingleNode returns null and the cast below fails before any parsing starts.
        /// </summary>
        public Quest ParseXml(XmlDocument xmlDoc, int isDecrypt = 0)
        {
            QuestOfOffice quest = new QuestOfOffice();
            XmlNode rootNode = xmlDoc.SelectSingleNode(XmlScoringResource.RootNodeName);
            string questCode = ((XmlElement)rootNode).GetAttribute(XmlScoringResource.QuestCode);

            quest.QuestCode = questCode;
            XmlNodeList nodeList = rootNode.ChildNodes;
            List<ScorePointGroup> groupLst = new List<ScorePointGroup>();
            foreach (XmlNode node in nodeList)
            {
                ScorePointGroup group = new ScorePointGroup();
                XmlElement node2 = node as XmlElement;
                // Non-element children such as text or comments are skipped here and at each level
                // below.
                if (node2 == null) continue;
                string fileName = node2.GetAttribute(XmlScoringResource.FileName);
                // GetAttribute returns an empty string for a missing attribute. These two values
                // are reused for every score point in the group.
                int questType = StringUtils.SetFindParam(node2.GetAttribute(XmlScoringResource.OfficeType));
                int parseType = StringUtils.SetFindParam(node2.GetAttribute(XmlScoringResource.ParseType));
                group.FileName = fileName;
                group.QuestType = questType;
                group.ParseType = parseType;
                group.PassWord = node2.GetAttribute(XmlScoringResource.PassWord);

                XmlNodeList spNodeList = node2.ChildNodes;
                List<IScorePointDefine> spLst = new List<IScorePointDefine>();
                foreach (XmlNode spNode in spNodeList)
                {
                    XmlElement spNode2 = spNode as XmlElement;
                    if (spNode2 == null) continue;
                    int isSingleMarkRule = StringUtils.SetFindParam(spNode2.GetAttribute(XmlScoringResource.IsSingleMarkRule));
                    //====答案类型
                    string ansType = spNode2.GetAttribute(XmlScoringResource.WepName);
                    string srType = spNode2.GetAttribute(XmlScoringResource.WepType);

                    ScorePointDefineOfMsOffice spDefine = new ScorePointDefineOfMsOffice();


                    IScoringRule scoringRule = null;
                    // Only children named MarkRuleGroup, compared ignoring case, are parsed. A new
                    // parser is made for each one, and if there are several, the last rule
                    // replaces the earlier ones.
                    foreach (XmlNode ruleNode in spNode2.ChildNodes)
                    {
                        XmlElement ruleNode2 = ruleNode as XmlElement;
                        if (ruleNode2 == null) continue;
                        if (!ruleNode.Name.Equals(XmlScoringResource.MarkRuleGroup, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        //获取评分规则解析器
                        ParseScoringRuleBase parser = MsOfficeXmlSimpleFactory.GetParserByType(questType, srType, parseType);
                        if (parser == null)
                            throw new IllegalMarkParamException("OfficeParseQuestScoreXml", "暂不支持题型'" + srType + "'的解析");
                        scoringRule = parser.PaseSrXml(ruleNode2);
                    }
                    // Also thrown when a score point has no MarkRuleGroup child, so every point
                    // must have one.
                    if (scoringRule == null)
                        throw new IllegalMarkParamException("OfficeParseQuestScoreXml", "解析评分规则对象为空");
                    spDefine.ScoringRule = scoringRule;
                    spLst.Add(spDefine);
                }
                group.ScorePointDefineLst = spLst;
                groupLst.Add(group);
            }
            quest.SpGroupLst = groupLst;
            return quest;
        }
    }

}
