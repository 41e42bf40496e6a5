/*
 * Parses the operand of a between comparison into two integer bounds and reports an error text on
 * bad input.
 */
namespace TALVEVEX.DorsaLin.CommonUtils
{
    /// <summary>
    /// 介于运算的取值范围"a-b"，即[Begin, End)
    /// </summary>
    public class BetweenValue
    {
        public int Begin { get; set; }

        public int End { get; set; }

        public bool ParseValue(string value, out string err)
        {
            err = string.Empty;
            // A null value is treated as empty, which gives one part and fails; a value with the
            // separator twice gives three parts and fails as well.
            string[] parts = (value ?? "").Split(new string[] { ScoringConst.BetweenSplitChar }, System.StringSplitOptions.None);
            if (parts.Length != 2 || !int.TryParse(parts[0].Trim(), out int begin) || !int.TryParse(parts[1].Trim(), out int end))
            {
                err = " 介于的取值'" + value + "'格式不正确，应为'开始" + ScoringConst.BetweenSplitChar + "结束'。";
                return false;
            }
            // Begin and End are set only on success, so a failed parse leaves the previous values.
            Begin = begin;
            End = end;
            return true;
        }
    }
}
