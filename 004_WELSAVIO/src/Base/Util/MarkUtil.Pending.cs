using System;

namespace WELSAVIO.Base.Util
{
    /// <summary>
    /// Holds the place of MarkUtil.cs until the marking engine builds OfficeParseQuestScoreXml;
    /// then MarkUtil.cs comes into the build and this file goes.
    /// </summary>
    public class MarkUtil
    {
        public static double ParseMarkFileFullScore(string markFile, string fileOperationType)
        {
            throw new NotSupportedException("marking engine not in the build yet");
        }
    }
}
