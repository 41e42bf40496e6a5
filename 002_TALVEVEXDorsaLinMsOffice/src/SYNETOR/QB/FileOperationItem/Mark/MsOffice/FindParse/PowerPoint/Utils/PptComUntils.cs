/*
 * Each public method first asks HasAny whether define1 names any of its own section keywords, and
 * emits every section when none is named. Sections are appended as "keyword:values|" and the
 * trailing bar is trimmed. The text-based methods narrow the frame to a matching range with
 * FindRange before reading fonts.
 */
using Microsoft.Office.Core;

namespace SYNETOR.QB.FileOperationItem.Mark.MsOffice.FindParse.PowerPoint.Utils
{
    /// <summary>
    /// 利用Com读取形状、艺术字及文本框样式，按Define1中的关键字（如"形状填充"）取值，以"|"连接；
    /// Define1不含任何关键字时取全部样式
    /// </summary>
    public static class PptComUntils
    {
        /// <summary>
        /// 形状样式：形状填充、形状轮廓、形状效果（shape为Shape或ShapeRange）
        /// </summary>
        public static string FindShapeStyle(dynamic shape, string define1)
        {
            // Example: define1 "形状轮廓形状效果" gives all = false and emits only the outline and effect
            // sections. A null or keyword-free define1 gives all = true, and the short-circuit
            // then keeps define1.Contains from ever running on null.
            bool all = !HasAny(define1, "形状填充", "形状轮廓", "形状效果");
            string str = "";
            if (all || define1.Contains("形状填充"))
            {
                // shape is dynamic, so these members are bound at run time and a missing member
                // throws only when its section is reached.
                str += string.Format("形状填充:{0},{1}|", shape.Fill.Type, shape.Fill.ForeColor.RGB);
            }
            if (all || define1.Contains("形状轮廓"))
            {
                str += string.Format("形状轮廓:{0},{1},{2},{3}|", shape.Line.Visible, shape.Line.ForeColor.RGB, shape.Line.Weight, shape.Line.DashStyle);
            }
            if (all || define1.Contains("形状效果"))
            {
                str += string.Format("形状效果:{0},{1},{2},{3}|", shape.Shadow.Visible, shape.Glow.Radius, shape.SoftEdge.Type, shape.ThreeD.BevelTopType);
            }
            // Trim drops the bar after the last section, e.g. "形状填充:a,b|形状轮廓:c,d,e,f|" becomes
            // "形状填充:a,b|形状轮廓:c,d,e,f".
            return str.Trim('|');
        }

        /// <summary>
        /// 艺术字样式：文本填充、文本轮廓、文本效果，取包含text的文字（text为空时取全部文字）
        /// </summary>
        public static string FindWordArtStyle(TextFrame2 textFrame, string text, string define1)
        {
            Font2 font = FindRange(textFrame, text).Font;
            bool all = !HasAny(define1, "文本填充", "文本轮廓", "文本效果");
            string str = "";
            if (all || define1.Contains("文本填充"))
            {
                str += string.Format("文本填充:{0},{1}|", font.Fill.Type, font.Fill.ForeColor.RGB);
            }
            if (all || define1.Contains("文本轮廓"))
            {
                str += string.Format("文本轮廓:{0},{1},{2}|", font.Line.Visible, font.Line.ForeColor.RGB, font.Line.Weight);
            }
            if (all || define1.Contains("文本效果"))
            {
                str += string.Format("文本效果:{0},{1},{2}|", font.Shadow.Type, font.Glow.Radius, font.Reflection.Type);
            }
            return str.Trim('|');
        }

        /// <summary>
        /// 文本框及字体设置，取包含find的文字（find为空时取全部文字）
        /// </summary>
        public static string FindTextFrameStyle(TextFrame2 textFrame, string find, string define1)
        {
            bool all = !HasAny(define1, "文本框", "字体设置");
            string str = "";
            if (all || define1.Contains("文本框"))
            {
                str += string.Format("文本框:{0},{1}|", textFrame.Orientation, textFrame.VerticalAnchor);
            }
            if (all || define1.Contains("字体设置"))
            {
                // Here the range is looked up only when the font section is wanted; the text frame
                // section reads the whole frame.
                Font2 font = FindRange(textFrame, find).Font;
                str += string.Format("字体设置:{0},{1},{2},{3}|", font.Name, font.Size, font.Bold, font.Fill.ForeColor.RGB);
            }
            return str.Trim('|');
        }

        private static TextRange2 FindRange(TextFrame2 textFrame, string text)
        {
            // Find starts at the beginning of the text, without matching case or whole words. An
            // empty text or no match falls back to the frame's whole text range.
            TextRange2 range = string.IsNullOrEmpty(text) ? null : textFrame.TextRange.Find(text, 0, MsoTriState.msoFalse, MsoTriState.msoFalse);
            return range ?? textFrame.TextRange;
        }

        /// <summary>
        /// Returns true when define1 contains any key as a substring; a null define1 returns false,
        /// which the callers treat as "all sections".
        /// </summary>
        private static bool HasAny(string define1, params string[] keys)
        {
            foreach (string key in keys)
            {
                if (define1 != null && define1.Contains(key))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
