/*
 * Decides whether a candidate's answer text satisfies a standard answer under the operator, value
 * type and formatting options in StringOperatorParams. IsEqualStdAnswer dispatches on the standard
 * answer's runtime type: a single text goes to CompareSingleStdAnswer, and a list goes to
 * CompareStdAnswerList. Both paths first normalise each side with StringUtils.FormatString, so
 * comparisons see the same formatting, then return a CompareResultInfo whose details begin with
 * GetOperDesc's operator label. IsEqualStdAnswerLst handles a list of candidate answers and uses
 * IsEqualsOfList for an order-independent comparison with duplicates counted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.DorsaLinRule.StdAnswer;


namespace TALVEVEX.DorsaLin.CommonUtils
{
    /// <summary>
    /// 字符串比较工具类
    /// </summary>
    public class StringCompareUtils
    {

        /// <summary>
        /// 比较是否相等。科目中有实际的标准答案，默认转化为List形式比较
        /// 只存在值类型的比较；值类型又分为，字符、整数、浮点、布尔、日期类型
        /// </summary>
        /// <param name="operParam"></param>
        /// <param name="ksAnswer"></param>
        /// <param name="stdAnswerObj"></param>
        /// <returns></returns>
        public static CompareResultInfo IsEqualStdAnswer(StringOperatorParams operParam, string ksAnswer, IStdAnswer stdAnswerObj)
        {
            // A missing standard answer is scored as correct, not as an error.
            CompareResultInfo result = new CompareResultInfo();
            if (stdAnswerObj == null)
            {
                result.Result = true;
                result.CompareDetails = " 标准答案类型未定义，判定正确！";
                return result;
            }

            // OfficeStdAnswer is tested first, so its single StdAnswerText is compared as one
            // value even when the rule's type is list-based.
            if (stdAnswerObj is OfficeStdAnswer)
            {
                OfficeStdAnswer answerText = stdAnswerObj as OfficeStdAnswer;
                return CompareSingleStdAnswer(operParam, ksAnswer, answerText.StdAnswerText);
            }
            else if (stdAnswerObj is StringListStdAnswer)
            {
                StringListStdAnswer ansList = stdAnswerObj as StringListStdAnswer;
                return CompareStdAnswerList(operParam, ksAnswer, ansList);
            }

            // Any other standard answer type is scored as wrong and labelled as unknown.
            result.Result = false;
            result.CompareDetails = " 未知的标准答案类型。";
            return result;
        }


        #region 列表比较

        /// <summary>
        /// 标准答案为列表的比较
        /// </summary>
        /// <param name="operParam"></param>
        /// <param name="ksAnswer"></param>
        /// <param name="slsAnswer"></param>
        /// <returns></returns>
        private static CompareResultInfo CompareStdAnswerList(StringOperatorParams operParam, string ksAnswer, StringListStdAnswer slsAnswer)
        {
            CompareResultInfo result = new CompareResultInfo();

            List<string> stdLst = slsAnswer.StdAnswerLst;
            // An empty or missing list accepts any answer. This check comes before the candidate
            // check, so an empty candidate with an empty list still passes.
            if (stdLst == null || stdLst.Count == 0)
            {
                result.Result = true;
                result.CompareDetails = " 标准作答列表为空，比较结果为true。";
                return result;
            }

            // Here both null and the empty string count as "no answer", whereas the single-value
            // path only rejects null.
            if (string.IsNullOrEmpty(ksAnswer))
            {
                result.Result = false;
                result.CompareDetails = " 考生作答为空，比较结果为false。";
                return result;
            }

            //标准描述
            string ksValue = StringUtils.FormatString(operParam, ksAnswer);
            string operDesc = GetOperDesc(operParam.OperType);

            bool judgeResult = false;
            // Lists support only the string value type. For any other value type, judgeResult
            // stays false.
            if (operParam.ValueType == ScoringConst.ValueType_String)//如果结果值为字符型
            {
                //等于，如果一个给定标准答案正确，则通过
                if (operParam.OperType == ScoringConst.Oper_Equal)
                {
                    foreach (string stdAnswerItem in stdLst)
                    {
                        // Equal passes as soon as one item matches. For example, the list
                        // ["A","B"] with the answer "B" passes on the second item.
                        string stdStr = StringUtils.FormatString(operParam, stdAnswerItem);
                        //true和1是否相等,不为0时判定true==1为真
                        if (operParam.IsTrueOrFalseToInt != 0)
                        {
                            // When IsTrueOrFalseToInt is set, StringUtils.IsTrueOrFalseToInt takes
                            // the place of the plain string equality for every item. The loop
                            // stops at the first item it accepts.
                            judgeResult = StringUtils.IsTrueOrFalseToInt(operParam, stdStr, ksValue);
                            if (judgeResult)
                            {
                                break;
                            }

                            continue;
                        }

                        if (stdStr.Equals(ksValue))
                        {
                            judgeResult = true;
                            break;
                        }
                        continue;
                    }
                }
                else if (operParam.OperType == ScoringConst.Compare_NotEqual)
                {
                    //不等于，当一个给定标准答案相等时，返回False
                    bool flag = true;
                    foreach (string stdAnswerItem in stdLst)
                    {
                        string stdStr = StringUtils.FormatString(operParam, stdAnswerItem);
                        if (stdStr.Equals(ksValue))
                        {
                            flag = false;
                            break;
                        }
                    }

                    judgeResult = flag;
                }
                else if (operParam.OperType == ScoringConst.Compare_Contains)
                {
                    //包含：当考生答案包含列表中的一个字符串时，返回true

                    foreach (string stdAnswerItem in stdLst)
                    {
                        // Contains passes when the answer contains at least one item. For example,
                        // "hello world" contains "world". An empty formatted item is contained in
                        // any string, so it always matches.
                        string stdStr = StringUtils.FormatString(operParam, stdAnswerItem);
                        //true和1是否相等
                        if (operParam.IsTrueOrFalseToInt != 0)
                        {
                            judgeResult = StringUtils.IsTrueOrFalseToInt(operParam, stdStr, ksValue);
                            if (judgeResult)
                            {
                                break;
                            }

                            continue;
                        }

                        if (ksValue.Contains(stdStr))
                        {
                            judgeResult = true;
                            break;
                        }
                    }
                }
                else if (operParam.OperType == ScoringConst.Compare_NotContains)
                {
                    //不包含：当考生答案包含列表中的一个字符串时，返回false

                    bool flag = true;

                    // NotContains requires that the answer contain none of the items. "hello
                    // world" against ["xyz","lo"] is false because of "lo".
                    foreach (string stdAnswerItem in stdLst)
                    {
                        string stdStr = StringUtils.FormatString(operParam, stdAnswerItem);
                        if (ksValue.Contains(stdStr))
                        {
                            flag = false;
                            break;
                        }
                    }
                    judgeResult = flag;
                }
                else
                {
                    // An operator such as Greater on strings adds a mismatch note to the
                    // description. The final line sets Result from judgeResult, which is still
                    // false.
                    result.Result = false;
                    operDesc += "和类型不匹配的操作符。";
                }
            }
            else
            {
                result.Result = false;
                operDesc += "列表类型只支持字符串，不支持当前数据类型。";
            }

            // Result is set from judgeResult last, so the earlier assignments to result.Result in
            // the error branches do not decide the outcome.
            result.CompareDetails = operDesc;
            result.Result = judgeResult;
            return result;

        }


        #endregion

        #region 单条记录比较

        /// <summary>
        /// 比较单条记录
        /// </summary>
        /// <param name="operParam"></param>
        /// <param name="ksAnswer"></param>
        /// <param name="stdAnswerText"></param>
        /// <returns></returns>
        private static CompareResultInfo CompareSingleStdAnswer(StringOperatorParams operParam, string ksAnswer, string stdAnswerText)
        {
            CompareResultInfo result = new CompareResultInfo();

            // Only null counts as a missing standard answer here. An empty standard string is
            // still compared, so Contains with "" passes for any answer.
            if (stdAnswerText == null)
            {
                result.Result = true;
                result.CompareDetails = "标准作答为空，比较结果为true。";
                return result;
            }

            if (ksAnswer == null)
            {
                result.Result = false;
                result.CompareDetails = " 考生作答为空，比较结果为false。";
                return result;
            }

            // Both sides are formatted before any parse, so numeric and boolean parsing see the
            // normalised text.
            string ksValue = StringUtils.FormatString(operParam, ksAnswer);
            string stdAnswer = StringUtils.FormatString(operParam, stdAnswerText);

            string operDesc = GetOperDesc(operParam.OperType);

            //实际结果
            bool judgeResult = false;
            if (operParam.ValueType == ScoringConst.ValueType_String)
            {
                //两个都是字符串
                if (operParam.OperType == ScoringConst.Oper_Equal)
                {
                    // string.Equals here is ordinal, so any case-insensitivity has to come from
                    // FormatString.
                    judgeResult = stdAnswer.Equals(ksValue);
                }
                else if (operParam.OperType == ScoringConst.Compare_NotEqual)
                {
                    judgeResult = !stdAnswer.Equals(ksValue);
                }
                else if (operParam.OperType == ScoringConst.Compare_Contains)
                {
                    judgeResult = ksValue.Contains(stdAnswer);
                }
                else if (operParam.OperType == ScoringConst.Compare_NotContains)
                {
                    judgeResult = !ksValue.Contains(stdAnswer);
                }
                else
                {
                    result.Result = false;
                    operDesc += "和类型不匹配的操作符。";
                }

            }
            else if (operParam.ValueType == ScoringConst.ValueType_Int)
            {
                // Between treats the range as half-open, from Begin up to but not including End.
                // With Begin 1 and End 10, 1 passes and 10 fails. BetweenValue reports parse
                // problems through its error text, which is appended to the description.
                if (operParam.OperType == ScoringConst.Compare_Between)
                {
                    if (!int.TryParse(ksValue, out int ksint))
                    {
                        operDesc += " 不是合法的整数类型。";
                    }
                    else
                    {
                        BetweenValue betweenValue = new BetweenValue();
                        string error = string.Empty;
                        if (!betweenValue.ParseValue(stdAnswer, out error))
                        {
                            operDesc += error;
                        }
                        else
                        {
                            judgeResult = ksint >= betweenValue.Begin && ksint < betweenValue.End;
                        }
                    }
                }
                else
                {
                    // Both sides must parse as int. Otherwise the description gains a note and the
                    // result stays false.
                    bool ksSuc = int.TryParse(ksValue, out int ksint);
                    bool stdSuc = int.TryParse(stdAnswer, out int stdint);
                    if (ksSuc && stdSuc)
                    {
                        // Operators without a branch here, such as Contains on an int, leave
                        // judgeResult false with no added note.
                        if (operParam.OperType == ScoringConst.Oper_Equal)
                        {
                            judgeResult = ksint == stdint;
                        }
                        else if (operParam.OperType == ScoringConst.Compare_Grt)
                        {
                            judgeResult = ksint > stdint;
                        }
                        else if (operParam.OperType == ScoringConst.Compare_GrtEqual)
                        {
                            judgeResult = ksint >= stdint;
                        }
                        else if (operParam.OperType == ScoringConst.Compare_Less)
                        {
                            judgeResult = ksint < stdint;
                        }
                        else if (operParam.OperType == ScoringConst.Compare_LessEqual)
                        {
                            judgeResult = ksint <= stdint;
                        }
                        else if (operParam.OperType == ScoringConst.Compare_NotEqual)
                        {
                            judgeResult = ksint != stdint;
                        }
                    }
                    else
                    {
                        operDesc += " 不是合法的整数类型。";
                    }
                }
            }
            else if (operParam.ValueType == ScoringConst.ValueType_Double)//浮点类型
            {
                if (operParam.OperType == ScoringConst.Compare_Between)
                {
                    if (!double.TryParse(ksValue, out double ksDouble))
                    {
                        operDesc += " 不是合法的数值类型。";
                    }
                    else
                    {
                        BetweenValue betweenValue = new BetweenValue();
                        string error = string.Empty;
                        if (!betweenValue.ParseValue(stdAnswer, out error))
                        {
                            operDesc += error;
                        }
                        else
                        {
                            judgeResult = ksDouble >= betweenValue.Begin && ksDouble < betweenValue.End;
                        }
                    }
                }
                else
                {
                    bool ksSuc = double.TryParse(ksValue, out double ksDouble);
                    bool stdSuc = double.TryParse(stdAnswer, out double stdDouble);

                    if (ksSuc && stdSuc)
                    {
                        if (operParam.OperType == ScoringConst.Oper_Equal)
                        {
                            // Equality allows the 0.01 tolerance. For example, 3.005 equals 3.0,
                            // but 3.02 does not. NotEqual uses the same tolerance in reverse.
                            judgeResult = Math.Abs(ksDouble - stdDouble) <= ScoringConst.Precision;
                        }
                        else if (operParam.OperType == ScoringConst.Compare_Grt)
                        {
                            // The ordering operators have no tolerance. This means 3.005 counts as
                            // greater than 3.0 even though it also counts as equal.
                            judgeResult = ksDouble > stdDouble;
                        }
                        else if (operParam.OperType == ScoringConst.Compare_GrtEqual)
                        {
                            judgeResult = ksDouble >= stdDouble;
                        }
                        else if (operParam.OperType == ScoringConst.Compare_Less)
                        {
                            judgeResult = ksDouble < stdDouble;
                        }
                        else if (operParam.OperType == ScoringConst.Compare_LessEqual)
                        {
                            judgeResult = ksDouble <= stdDouble;
                        }
                        else if (operParam.OperType == ScoringConst.Compare_NotEqual)
                        {
                            judgeResult = Math.Abs(ksDouble - stdDouble) > ScoringConst.Precision;
                        }
                    }
                    else
                    {
                        operDesc += "不是合法的数值类型。";
                    }
                }

            }
            else if (operParam.ValueType == ScoringConst.ValueType_Bool)
            {
                //bool类型无非等于和不等于
                bool ksBool = false, stdBool = false;

                // Boolean.TryParse accepts "true" or "false" in any case, ignoring surrounding
                // whitespace. Text such as "1" or "yes" fails, so the answer is scored wrong with
                // a note.
                bool ksConSuccess = Boolean.TryParse(ksValue, out ksBool);
                bool stdConSuccess = Boolean.TryParse(stdAnswer, out stdBool);

                if (ksConSuccess && stdConSuccess)
                {
                    if (operParam.OperType == ScoringConst.Oper_Equal)
                    {
                        judgeResult = ksBool == stdBool;
                    }
                    else if (operParam.OperType == ScoringConst.Compare_NotEqual)
                    {
                        judgeResult = ksBool != stdBool;
                    }
                }
                else
                {
                    operDesc += " 不是合法的bool类型。";
                }
            }

            // An unrecognised value type skips every branch, which leaves the result false with
            // only the operator label as detail.
            result.CompareDetails = operDesc;
            result.Result = judgeResult;

            return result;

        }
        #endregion 单条记录比较



        /// <summary>
        /// 返回比较操作类型描述
        /// </summary>
        /// <param name="operType"></param>
        /// <returns></returns>
        public static string GetOperDesc(int operType)
        {
            // Codes 0 to 8 follow the Compare_* constants. Because Oper_Contains shares code 1
            // with Compare_Grt, it is described as greater-than.
            string defaultError = "{未知操作符}";
            if (operType == 0)
            {
                return "{操作符:等于}";
            }

            if (operType == 1)
            {
                return "{操作符: 大于}";
            }

            if (operType == 2)
            {
                return "{操作符:大于等于}";
            }

            if (operType == 3)
            {
                return "{操作符:小于}";
            }

            if (operType == 4)
            {
                return "{操作符:小于等于}";
            }

            if (operType == 5)
            {
                return "{操作符:不等于}";
            }

            if (operType == 6)
            {
                return "{操作符:包含}";
            }

            if (operType == 7)
            {
                return "{操作符:不包含}";
            }

            if (operType == 8)
            {
                return "{操作符:介于}";
            }

            return defaultError;

        }

        /// <summary>
        /// 判断字符型字符串是否包含
        /// </summary>
        /// <param name="strSrc"></param>
        /// <param name="strDest"></param>
        /// <returns></returns>
        public static bool IsContainsString(string strSrc,string strDest)
        {
            //标准值为空，返回false
            if (string.IsNullOrEmpty(strSrc))
                return false;

            //考生值为空，无需评分，默认True
            if (string.IsNullOrEmpty(strDest))
                return true;

            // Only ASCII spaces are removed, not tabs or full-width spaces, before the substring
            // test. For example, "a b c" contains "bc". The argument checks run first, so two
            // empty strings give false.
            strSrc = strSrc.Replace(" ", "");
            strDest = strDest.Replace(" ", "");
            return strSrc.Contains(strDest);
        }


        /// <summary>
        /// 判断是否匹配上指定的标准答案
        /// </summary>
        /// <param name="operParam"></param>
        /// <param name="ksAnsLst"></param>
        /// <param name="stdAnswerObj"></param>
        /// <returns></returns>
        public static CompareResultInfo IsEqualStdAnswerLst(StringOperatorParams operParam, KsAnswerOfStringList ksAnsLst, IStdAnswer stdAnswerObj)
        {
            // The details start as the operator label, but every path except a list answer
            // compared with Equal replaces them with a fixed message.
            CompareResultInfo result = new CompareResultInfo();
            //标准描述
            string operDesc = GetOperDesc(operParam.OperType);
            result.CompareDetails = operDesc;

            if (stdAnswerObj == null)
            {
                result.Result = true;
                result.CompareDetails = " 标准答案类型未定义，判定正确！";
                return result;
            }

            if (stdAnswerObj is OfficeStdAnswer)
            {
                OfficeStdAnswer answerText = stdAnswerObj as OfficeStdAnswer;
                //不支持
            }
            else if (stdAnswerObj is StringListStdAnswer)
            {
                StringListStdAnswer ansList = stdAnswerObj as StringListStdAnswer;

                // Only Equal is supported for a list answer. Any other operator falls through to
                // the unknown-type result at the end.
                if (operParam.OperType == ScoringConst.Oper_Equal)
                {
                    //首先判定标准个数必须等于真实作答结果个数
                    if (ansList.StdAnswerLst.Count != ksAnsLst.LstResult.Count)
                    {
                        result.Result = false;
                        return result;
                    }

                    //值要相等，个数要相等，不判定顺序
                    bool bRes = IsEqualsOfList<string>(FormatListItem(operParam, ansList.StdAnswerLst), FormatListItem(operParam, ksAnsLst.LstResult));
                    result.Result = bRes;
                    return result;
                }



            }
            else if (stdAnswerObj is KeyPairListStdAnswer)
            {
                //明细不支持
                KeyPairListStdAnswer ansList = stdAnswerObj as KeyPairListStdAnswer;
            }

            // This is reached for OfficeStdAnswer, KeyPairListStdAnswer and any other type, all of
            // which score false.
            result.Result = false;
            result.CompareDetails = " 未知的标准答案类型。";
            return result;

        }

        /// <summary>
        ///格式化数据集合
        /// </summary>
        /// <param name="operParam"></param>
        /// <param name="srcLst"></param>
        /// <returns></returns>
        private static List<string> FormatListItem(StringOperatorParams operParam, List<string> srcLst)
        {
            // The result keeps the source order and duplicates and holds one formatted entry per
            // input item.
            List<string> formattedLst = new List<string>();
            foreach (string item in srcLst)
            {
                formattedLst.Add(StringUtils.FormatString(operParam, item));
            }

            return formattedLst;

        }



        /// <summary>
        /// 判断两个集合的元素及个数是否相同，不判定顺序
        /// </summary>
        /// <param name="list1"></param>
        /// <param name="list2"></param>
        /// <returns></returns>
        public static bool IsEqualsOfList<T>(IEnumerable<T> list1, IEnumerable<T> list2)
        {
            // This counts occurrences in the first sequence, then decrements them for the second.
            // An element the first sequence never had returns false immediately.
            Dictionary<T, int> dict = new Dictionary<T, int>();
            foreach (T value in list1)
            {
                if (dict.ContainsKey(value))
                {
                    dict[value]++;
                }
                else
                {
                    dict.Add(value, 1);
                }
            }

            foreach (T value in list2)
            {
                if (!dict.ContainsKey(value))
                {
                    return false;
                }
                dict[value]--;
            }

            // Any count left above or below zero means the multiplicities differ. For example,
            // ["a","b"] against ["a","a"] leaves a at -1 and b at 1. An extra element in the first
            // sequence is also caught here as a positive count.
            return dict.Values.All(c => c == 0);
        }
    }
}
