using System.Xml;
using SYNETOR.QB.FileOperationItem.Mark;
using TALVEVEX.DorsaLin.MsOffice.QuestXmlParse;

namespace WELSAVIO.Base.Util
{
    public class MarkUtil
    {
        /// <summary>
        /// The full score of a question's mark file: the sum of its score points' full scores,
        /// counted as the result XML counts them. Word, Excel and PowerPoint questions share the
        /// mark file format, so every fileOperationType is read the same way.
        /// </summary>
        public static double ParseMarkFileFullScore(string markFile, string fileOperationType)
        {
            var doc = new XmlDocument();
            doc.Load(markFile);
            var quest = new OfficeParseQuestScoreXml().ParseXml(doc);
            var scoreDetail = new ScoreDetailByXml();
            double fullScore = 0;
            foreach (var group in quest.SpGroupLst)
            {
                foreach (var scorePoint in group.ScorePointDefineLst)
                {
                    fullScore += scoreDetail.GetFullScore(scorePoint.GetScoringRule());
                }
            }
            return fullScore;
        }
    }
}
