/*
 * Static string helpers for comparing a source string with an answer. FormatString normalises a
 * string according to StringOperatorParams. It relies on ReplaceSpecialCharToUpper to remove
 * configured words regardless of case. IsEqualOfNumberic and IsTrueOrFalseToInt compare two
 * strings, and the remaining methods test, convert or extract text. The only shared state is
 * PuncLst, which is public and static, so changing it affects every later FormatString call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;


namespace TALVEVEX.DorsaLin.CommonUtils
{
    /// <summary>
    /// 字符串工具类
    /// </summary>
    public class StringUtils
    {
        #region 常用标点集合

        /// <summary>
        /// Removed by FormatString when IgnorePunctuations is set: semicolon, apostrophe and
        /// backslash.
        /// </summary>
        public static List<string> PuncLst = new List<string>() { ";", "'", "\\" };
        #endregion

        #region 公共函数

        public static string FormatString(StringOperatorParams operParam,
           string strSrc)
        {
            // Null params or an empty source return the source untouched, so none of the steps
            // below run.
            if (operParam == null || string.IsNullOrEmpty(strSrc)) return strSrc;

            //1、忽略所有空格
            if (operParam.IgnoreAllBlanks)
            {
                // Only spaces and tabs are removed; line breaks stay.
                strSrc = strSrc.Replace(" ", "").Replace("\t", "");
            }

            //2、忽略标点
            if (operParam.IgnorePunctuations)
            {
                //1）忽略常用标点
                foreach (string str in PuncLst)
                {
                    strSrc = strSrc.Replace(str, "");
                }
            }
            // This step runs whether or not IgnorePunctuations is set. Each single character of
            // IgnorePuncStrings is removed, so ',.' removes every comma and period.
            if (!string.IsNullOrEmpty(operParam.IgnorePuncStrings)) //分解单个字符串
            {
                for (int i = 0; i < operParam.IgnorePuncStrings.Length; i++)
                {
                    strSrc = strSrc.Replace(operParam.IgnorePuncStrings.Substring(i, 1), "");
                }
            }
            //2）忽略部分单词字符串
            if (!string.IsNullOrEmpty(operParam.IgnorePuncWordStrings))
            {
                // Words are separated by '####'. Each occurrence is first uppercased in place and
                // then removed in uppercase. For example, 'Hello World' with 'world' becomes
                // 'Hello WORLD' and then 'Hello '.
                string[] puncWords = operParam.IgnorePuncWordStrings.Split(new string[] { "####" }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < puncWords.Count(); i++)
                {
                    strSrc = ReplaceSpecialCharToUpper(strSrc, puncWords[i]);
                    puncWords[i] = puncWords[i].ToUpper();
                    strSrc = strSrc.Replace(puncWords[i], "");
                }
            }
            //3、忽略大小写
            if (!operParam.CaseSensitive)
            {
                if (!operParam.IgnoreQuotesCase)
                {
                    strSrc = strSrc.ToLower();
                }
                else
                {
                    // Odd-indexed pieces lie between quotes; they keep their case and are
                    // re-wrapped in quotes. For example, 'A "B" C' becomes 'a "B" c'. An
                    // unbalanced 'A "B' becomes 'a "B"', because the last piece is re-wrapped too.
                    string[] strArr = strSrc.Split('\"');
                    strSrc = "";
                    for (int i = 0; i < strArr.Length; i++)
                    {
                        if (i % 2 == 1)
                        {//引号内的字符串
                            strSrc += "\"" + strArr[i] + "\"";
                        }
                        else
                        {
                            strSrc += strArr[i].ToLower();
                        }
                    }
                }

            }
            return strSrc;
        }

 

        public static int SetFindParam(string strSrc)
        {
            if (string.IsNullOrEmpty(strSrc)) return 0;
            // Empty or null gives 0; non-numeric text makes Convert.ToInt32 throw.
            return Convert.ToInt32(strSrc);
        }
        /// <summary>
        /// 是否为数字
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool IsNumberic(string input)
        {
            double resultDouble = 0;
            // Uses the current culture with the default float styles, so input such as ' 12 ',
            // '1e3' or '1,000' also counts as a number.
            return double.TryParse(input, out resultDouble);
        }


        public static bool IsInteger(string input)
        {
            int resultDouble = 0;
            return int.TryParse(input, out resultDouble);
        }


        /// <summary>
        /// 是否全部为字母
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool IsAlpha(string input)
        {
            // Only ASCII letters match. An empty string returns false, and a null input makes
            // IsMatch throw.
            string RegularStr = "^[A-Za-z]+$";
            Regex regex = new Regex(RegularStr);
            return regex.IsMatch(input);
        }

        /// <summary>
        /// 功能：特殊字符不敏感替换如：大小写字符
        /// </summary>
        /// <param name="repstr">要替换的字符串</param>
        /// <param name="str">目标字符串</param>
        /// <returns></returns>
        public static string ReplaceSpecialCharToUpper(string repstr, string str)
        {
            int num = 0;
            int len = 0;
            // Positions found in the uppercased copy are applied to the original string, which
            // assumes uppercasing keeps the length. For example, repstr 'abcABCabc' with str 'abc'
            // gives 'ABCABCABC'.
            string srcstr = repstr.ToUpper();
            str = str.ToUpper();
            while (srcstr.IndexOf(str, len) != -1)
            {
                len = srcstr.IndexOf(str, len);
                repstr = repstr.Substring(0, len) + str.ToUpper() + repstr.Substring(len + str.Length);
                num++;
                // Moves past the current match, since srcstr never changes and the same match
                // would be found again.
                len += +str.Length;
            }
            return repstr;
        }

        /// <summary>
        /// 比较两个字符串：两个字符串都为数字时比较其差值，否则按常规比较
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <returns></returns>
        public static bool IsEqualOfNumberic(string s1, string s2)
        {

            // Two empty or null strings are equal, while exactly one empty string is unequal.
            if (string.IsNullOrEmpty(s1) && string.IsNullOrEmpty(s2)) return true;
            if (string.IsNullOrEmpty(s1) || string.IsNullOrEmpty(s2)) return false;

            double i1;
            bool flag1 = double.TryParse(s1.Trim(), out i1);
            double i2;
            bool flag2 = double.TryParse(s2.Trim(), out i2);
            // Both strings must parse as numbers: '1.005' and '1.01' differ by 0.005 and match,
            // while '1' and '1.02' do not. Non-numeric strings return false even when identical.
            return (flag1 && flag2 && Math.Abs(i1 - i2) <= 0.01);
        }

        public static string SubTextByFlag(List<string> srcListText, string beginFlag, string endFlag)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string srcText in srcListText)
            {
                if (string.IsNullOrEmpty(srcText)) continue;
                bool found = false;
                // Only '\r\n' splits lines, so text using bare '\n' is treated as one line; empty
                // lines are dropped.
                string[] lines = srcText.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string l in lines)
                {
                    // Each line is stripped of spaces and lowercased before the test, but the flag
                    // is only lowercased, so a flag containing a space never matches. found
                    // restarts for each text in the list.
                    if (!found && !string.IsNullOrEmpty(l) && l.Replace(" ", "").ToLower().Contains(beginFlag.ToLower()))
                    {
                        found = true;
                        continue;
                    }

                    if (found)
                    {
                        // An empty endFlag returns just the first line after the begin line.
                        if (string.IsNullOrEmpty(endFlag))
                        {
                            sb.Append(l);
                            return sb.ToString();
                        }
                        if (found && !string.IsNullOrEmpty(l) && l.Replace(" ", "").ToLower().Contains(endFlag.ToLower()))
                        {
                            return sb.ToString();
                        }
                        // Lines are joined without separators. For example, lines
                        // 'START','x','y','END' with flags 'start' and 'end' give 'xy'. Text that
                        // runs out without an end line keeps what was collected.
                        sb.Append(l);
                    }
                }
            }

            return sb.ToString();
        }

        public static string XmlDocument2String(XDocument doc)
        {
            if (doc == null) throw new ArgumentNullException("doc");

            var sb = new StringBuilder();
            using (var sw = new System.IO.StringWriter(sb))
            {
                doc.Save(sw);
            }
            return sb.ToString();
        }

        ///  <summary> 
        ///  正则判断是否为TRUE和FALSE
        ///  </summary> 
        ///  <param name="operParam">比较参数，含是否扩展匹配true/false与整数值对应0false，非0true</param>
        ///  <param name="strSrc">匹配内容</param> 
        ///  <param name="strAnswer">作答内容</param> 
        ///  <returns> 匹配成功返回 true，失败返回 false </returns> 
        public static bool IsTrueOrFalseToInt(StringOperatorParams operParam, string strSrc, string strAnswer)
        {
            // Tries direct matches first. Equal needs a case-insensitive exact match, and Include
            // needs the answer to appear anywhere in the source, ignoring case. Failing those, it
            // falls back to the regex extension, and Equal anchors that regex with ^ and $.
            bool falg = false;
            string regexA = "";
            string regexB = "";
            if (operParam.OperType == OperTypeEnum.Equal)
            {
                if (strSrc.Equals(strAnswer, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                regexA = "^";
                regexB = "$";
            }
            else if (operParam.OperType == OperTypeEnum.Include)
            {
                if (strSrc.ToUpper().Contains(strAnswer.ToUpper()))
                {
                    return true;
                }
                regexA = ""; 
                regexB = "";
            }


            strSrc = strSrc.ToUpper();
            string Astr = "";
            // These characters are escaped so the uppercased source can be used as a regex
            // pattern. The TRUE/FALSE groups are inserted afterwards, so their own parentheses
            // stay active.
            string[] regexReplaceList = { "（", "*", "+", "?", "|", "{", "[", "(", ")", "^", "$", ".", "#", "=" };
            for (int i = 0; i < regexReplaceList.Length; i++)
			{
                strSrc = strSrc.Replace(regexReplaceList[i], "\\" + regexReplaceList[i]);
                Astr = strAnswer.Replace(regexReplaceList[i], "\\" + regexReplaceList[i]);
			}
            strAnswer = strAnswer.ToUpper();

            // When the extension is off, any case not matched directly returns false.
            if (operParam.IsTrueOrFalseToInt == 1)//是否开启正则匹配扩展
            {
                //先正则判断是否等于如：(TRUE|-?\d+)
                string reg = "(?i)" + regexA + strSrc.Replace("TRUE", "((-|\\+)?\\d+|TRUE)").Replace("FALSE", "((-|\\+)?[0]+|FALSE)") + regexB;
                Regex rg = new Regex(reg);
                falg = rg.IsMatch(strAnswer);
                if (falg)
                {//非绝对等于
                    // Second pass where TRUE accepts only zeros. If the answer matches it, the
                    // answer is rejected, so '0' for 'TRUE' fails while '1' passes.
                    reg = "(?i)" + regexA + strSrc.Replace("TRUE", "((-|\\+)?[0]+|TRUE)") + regexB;//后判断0的情况
                    rg = new Regex(reg);
                    Astr = Astr.Replace(".", @"\.").ToUpper();
                    if (strSrc != Astr)
                    {
                        falg = !rg.IsMatch(strAnswer);
                    }                    
                }
            }

            return falg;
        }
        

        #endregion
    }
}
