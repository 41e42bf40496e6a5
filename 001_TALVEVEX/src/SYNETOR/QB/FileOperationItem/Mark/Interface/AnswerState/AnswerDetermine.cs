/*
 * Holds the list of examinee files needed to judge answer state and the list used for scoring. The
 * converter fills the scoring list from the state list, so both hold the same DetermineFileEntry
 * items.
 */
using System.Collections.Generic;

namespace SYNETOR.QB.FileOperationItem.Mark.Interface.AnswerState
{
    /// <summary>
    /// 作答状态判定所需的考生文件列表
    /// </summary>
    public class WELSAVIO12MKAnswerStateDetermine
    {
        public List<DetermineFileEntry> FileEntries { get; } = new List<DetermineFileEntry>();

        public void AddFileEntry(string fileName)
        {
            FileEntries.Add(new DetermineFileEntry() { FileName = fileName });
        }
    }

    /// <summary>
    /// 评分判定所需的考生文件列表
    /// </summary>
    public class WELSAVIO12MKAnswerScoringDetermine
    {
        public List<DetermineFileEntry> FileEntries { get; } = new List<DetermineFileEntry>();
    }

    public class ScoringStateConvertor
    {
        public static WELSAVIO12MKAnswerScoringDetermine ConvertStateToScoringDetermine(WELSAVIO12MKAnswerStateDetermine stateDetermine)
        {
            var scoringDetermine = new WELSAVIO12MKAnswerScoringDetermine();
            // AddRange copies references, so both lists share the same entry objects, and renaming
            // a file through one list shows in the other.
            scoringDetermine.FileEntries.AddRange(stateDetermine.FileEntries);
            return scoringDetermine;
        }
    }
}
