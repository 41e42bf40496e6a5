/*
 * Reads one value out of an Office COM object, mostly a Word document, and returns it as a string
 * answer. GetKsAnswer calls GetObjPropertyChain, which first narrows the input according to
 * OpvbKey.PropKey to a chart, a table, a found text range, a style or an item located through
 * Define5. It then walks the dotted chain in Define1 and either converts the result to text or
 * gathers the properties named in Define2 as "name:value|" pairs. GetObjDProperty resolves every
 * chain segment by late-bound reflection. GetKsAnswer matches those pairs back to the requested
 * names and applies the conversion chosen by Define3.
 */
using DocumentFormat.OpenXml;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using TALVEVEX.DorsaLin;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.Log;
using TALVEVEX.DorsaLin.MsOffice.MsOfficeCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace SYNETOR.QB.FileOperationItem.Mark.MsOffice.Common
{
    public class ParseParamOfCommonCom : AbstractParseParamOfCommon
    {
        /// <summary>
        /// Used only by WordTextFind, to record a requested paragraph index beyond the document's
        /// paragraph count.
        /// </summary>
        private TALVEVEX.DorsaLin.Log.ILogger log = TALVEVEX.DorsaLin.Log.LoggerClient.GetLogger("ParseParamOfCommonCom");
        /// <summary>
        /// An entry of Define2 that equals one of these names exactly is skipped by
        /// GetObjPropertyChain, so GetKsAnswer keeps its placeholder for it; only a whole entry is
        /// compared, so a chain such as "Range.Parent" is still read.
        /// </summary>
        private string[] arrFilter = new string[] { "WordOpenXML", "Creator", "Application", "Parent", "Content", "_NewEnum", "ActiveWindow", "Anchor" };

        public ParseParamOfCommonCom()
        {

        }

        /// <summary>
        /// Builds a converter from the first token of Define3, reads the target text through
        /// GetObjPropertyChain, and copies its error and memo into the answer before formatting.
        /// Flags such as NOKEY are tested with Contains on the whole of Define3, so "TOCM|NOKEY"
        /// both converts and drops the names.
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            //根据define3处理结果类型
            Func<string, string> processRes = null;
            string[] arrDef3 = this.Define3.Split('|');
            switch (arrDef3[0])
            {
                case "TOCM":
                    processRes = new Func<string, string>(r =>
                    {
                        // The text must parse as a number, since Convert.ToSingle throws on
                        // anything else; PToCm's result is then rounded to one decimal.
                        return MsOfficeConvert.PToCm(Convert.ToSingle(r)).ToString("f1");
                    });
                    break;
                case "TOCM2":
                    processRes = new Func<string, string>(r =>
                    {
                        return MsOfficeConvert.PToCm(Convert.ToSingle(r)).ToString("f2");
                    });
                    break;
                case "NOEMPTYLINE":
                    processRes = new Func<string, string>(r =>
                    {
                        return r.Replace("\r", "").Replace("\n", "");
                    });
                    break;
                default:
                    processRes = new Func<string, string>(r => r);
                    break;
            }


            KsAnswerOfString mKsAnswer = new KsAnswerOfString();
            //属性链获取值
            string error = string.Empty;
            string memo = string.Empty;
            // Returns an empty string when the target object is not found; error then holds the
            // find method's message, if it set one.
            string key = GetObjPropertyChain(obj, this.Define1, this.Define2, ref memo, ref error);
            mKsAnswer.ErrInfo = error;
            mKsAnswer.Memo = memo;
            //返回一个字符串
            if (!string.IsNullOrEmpty(this.Define2))
            {
                //返回多个需要的属性
                Dictionary<string, string> dictKsAnswerText = this.Define2.Split('|').ToDictionary(s => s, s => "无此属性");
                // Each name in Define2 starts out with the placeholder text, and duplicate names
                // make ToDictionary throw. key has the form "Bold:-1|Size:12|", so its trailing
                // empty segment matches no name.
                foreach(string pp in key.Split('|'))
                {
                    string[] ppVal = pp.Split(':');
                    if (dictKsAnswerText.ContainsKey(ppVal[0]))
                    {
                        // Removing "name:" keeps the rest, so a value that itself holds colons
                        // survives; e.g. "Size:10.5" becomes "10.5".
                        dictKsAnswerText[ppVal[0]] = pp.Replace(ppVal[0] + ":", "");
                    }
                }

                if(this.Define3.Contains("NOKEY"))
                {
                    // With Define2 "Bold|Size|Italic" and key "Bold:-1|Size:12|", this gives
                    // "-1|12|" plus the converted placeholder for Italic; the branch below keeps
                    // the names, as in "Bold:-1|Size:12|Italic:…".
                    mKsAnswer.KsAnswerTxt = string.Join("|", dictKsAnswerText.Select(d => processRes(d.Value)));
                }
                else
                {
                    mKsAnswer.KsAnswerTxt = string.Join("|", dictKsAnswerText.Select(d => d.Key + ":" + processRes(d.Value)));
                }
            }
            else
            {
                // Without Define2 the whole text from the chain is converted as one value.
                mKsAnswer.KsAnswerTxt = processRes(key);
            }
            return mKsAnswer;
        }
        #region 根据一个给出的link返回相关的对象（部分属性根据配置进行调整）


        /// <summary>
        /// Returns the first style whose local name equals find once spaces are removed from both;
        /// the comparison is case-sensitive, and on no match it returns null and sets errMsg.
        /// </summary>
        private Style GetStyle(dynamic doc, string find, out string errMsg)
        {
            errMsg = string.Empty;
            Style ret = null;
            foreach (Style style in doc.Styles)
            {
                string sName = style.NameLocal;
                if (sName.Replace(" ", "").Equals(find.Replace(" ", "")))
                {
                    ret = style;
                    break;
                }
            }
            if(ret == null)
            {
                errMsg = string.Format("找不到名称为{0}的样式", find);
            }
            return ret;
        }
        /// <summary>
        /// ItemFind 专门用于查找表格的方法，谨慎使用
        /// </summary>
        /// <param name="obj">doc类型变量</param>
        /// <param name="find">查找的文字（表格左上角单元格文字）</param>
        /// <param name="count">找到第几个（从1开始）</param>
        /// <returns></returns>
        private object ItemFind(dynamic obj, string find, int count)
        {
            // Uses the dotted path in Define5 and compares against this.Find, not the find
            // parameter. Segments before the first "[?]" are walked directly; that segment names a
            // collection whose elements are each tested by walking the remaining segments, e.g.
            // "Tables[?].Cell(1,1).Range.Text".
            int findCount = 0;
            string strPropertys = this.Define5;
            if (!string.IsNullOrEmpty(strPropertys))
            {
                string[] arrProps = strPropertys.Split('.');
                for (int i = 0; i < arrProps.Count(); i++)
                {
                    if (arrProps[i].Contains("[?]"))
                    {
                        obj = GetObjDProperty(obj, arrProps[i].Replace("[?]", ""));
                        foreach (object o1 in obj)
                        {
                            dynamic curObj = o1;
                            for (int j = i + 1; j < arrProps.Count(); j++)
                            {
                                curObj = GetObjDProperty(curObj, arrProps[j]);
                            }
                            // The element's value loses its spaces and is uppercased before the
                            // test, while Find is only uppercased.
                            if (curObj.ToString().Replace(" ", "").ToUpper().Contains(this.Find.ToUpper())) //去空格
                            {
                                findCount++;
                                // The count-th matching element is returned; a count of 1 or less
                                // returns the first match.
                                if (findCount >= count)
                                {
                                    obj = o1;
                                    return obj;
                                }
                            }
                        }
                        // Only the first "[?]" segment is expanded; if no element matches, the
                        // search ends here with null.
                        return null;
                    }
                    obj = GetObjDProperty(obj, arrProps[i]);
                }
            }
            // An empty Define5, or one without "[?]", yields null.
            return null;
        }
        /// <summary>
        /// chartNum is 1-based and counts inline charts first, then floating ones: with two inline
        /// charts, chartNum 3 selects the first floating chart. Returns null when there are fewer
        /// charts.
        /// </summary>
        private Chart GetChart(dynamic doc, int chartNum)
        {
            Chart c = null;

            // Compares against all shapes, not just charts, so this only rules out numbers that
            // cannot match.
            if (doc.InlineShapes.Count + doc.Shapes.Count >= chartNum)
            {
                int chartCount = 0;
                for (int i = 1; i <= doc.InlineShapes.Count; i++)
                {
                    InlineShape inlineShape = doc.InlineShapes[i];
                    if (inlineShape.Type == WdInlineShapeType.wdInlineShapeChart)
                    {
                        chartCount++;
                        if (chartCount == chartNum)
                        {
                            c = doc.InlineShapes[i].Chart;
                            break;
                        }
                    }
                }
                if (c == null)
                {
                    // chartCount carries over from the inline pass, so floating charts continue
                    // the numbering.
                    for (int i = 1; i <= doc.Shapes.Count; i++)
                    {
                        Microsoft.Office.Interop.Word.Shape shape = doc.Shapes[i];
                        if (shape.Type == MsoShapeType.msoChart)
                        {
                            chartCount++;
                            if (chartCount == chartNum)
                            {
                                c = doc.Shapes[i].Chart;
                                break;
                            }
                        }
                    }
                }
            }
            return c;
        }
        /// <summary>
        /// 根据一个给出的link字符串返回相关的对象（支持多属性，返回结果以|分割）
        /// </summary>
        /// <param name="obj">指定的对象，如工作簿对象、文档对象等</param>
        /// <param name="property">要返回值的对象属性链，可以指定多个属性，以“.”分割， 如.res.str</param>
        /// <returns>返回指定对象的指定属性值</returns>
        private string GetObjPropertyChain(dynamic obj, string property, string showProperties, ref string memo, ref string error)
        {
            //获取指定操作对象

            switch (this.OpvbKey.PropKey)
            {
                // Any other PropKey leaves the incoming object as the target. Only the text, table
                // and style searches set error.
                case "WGetChart":
                    obj = GetChart(obj, this.Count);
                    break;
                case "ItemFind":
                    obj = ItemFind(obj, this.Find, this.Count);
                    break;
                case "WTextFind":
                    obj = WordTextFind(obj, this.Para, this.Find, this.Count, out error);
                    break;
                case "WTableFind":
                    obj = WordTableFind(obj, this.Para, this.Find, this.Count, out error);
                    break;
                case "WStyleFind":
                    obj = GetStyle(obj, this.Find, out error);
                    break;
                default:
                    break;
            }
            // A failed search ends the chain here; GetKsAnswer then sees an empty key.
            if (obj == null)
            {
                return string.Empty;
            }
            //获取相关的属性值
            if (!string.IsNullOrEmpty(property))
            {
                string[] propertys = property.Split('.');
                for (int i = 0; i < propertys.Count(); i++)
                {
                    obj = GetObjDProperty(obj, propertys[i]);
                }
            }
            string ret = string.Empty;
            Type objType = obj.GetType();
            // showProperties must not be null; an empty string selects the plain Convert.ToString
            // branch below.
            string[] showPropertys = showProperties.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            PropertyInfo[] objProps = objType.GetProperties(BindingFlags.Instance | BindingFlags.Public);


            // memo lists the names of the public instance properties of the object's runtime type,
            // one per line.
            foreach (PropertyInfo pi in objProps)
            {
                memo = memo + string.Format("{0}\r\n", pi.Name);
            }

            // A string result is never broken into properties, even when Define2 names some.
            if (showPropertys.Count() > 0 && objType != typeof(string))
            {
                foreach (string sp in showPropertys)
                {
                    if (arrFilter.Contains<string>(sp))
                    {
                        continue;
                    }
                    // Any failure while reading one entry is swallowed, so that entry is simply
                    // absent from the result and GetKsAnswer keeps its placeholder.
                    try
                    {
                        string[] pArr = sp.Split('.');
                        dynamic o = obj;
                        for (int k = 0; k < pArr.Count(); k++)
                        {
                            o = GetObjDProperty(o, pArr[k]);
                        }

                        // Each entry is appended as "entry:value|", with the dotted entry text as
                        // the name; the result keeps a trailing '|'.
                        ret = ret + string.Format("{0}:{1}|", sp, o);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            else
            {
                ret = Convert.ToString(obj);
            }

            return ret;
        }
        /// <summary>
        /// 根据一个给出的link字符串返回相关的属性对象（支持多属性，返回链尾属性的对象）
        /// </summary>
        /// <param name="property">要返回值的对象属性链，可以指定多个属性，以“.”分割， 如.res.str</param>
        /// <returns>返回指定对象的指定属性值</returns>
        private object GetObjDProperty(dynamic obj, string property)
        {
            // Three segment forms: "Name[i]" reads a property and indexes it, "Name(args)" calls a
            // method, and anything else reads a plain property. The index form is tested first.
            Regex reg = new Regex(@"(.+)\[(-?\d+)\]");
            Regex reg2 = new Regex(@"(.+)\((.*)\)");
            if (reg.IsMatch(property))
            {
                Match m = reg.Match(property);

                property = m.Groups[1].ToString();
                int i = Convert.ToInt32(m.Groups[2].ToString());
                Type t = obj.GetType();
                // The property result is indexed late-bound, so what i means, and whether a
                // negative one is accepted, depends on the returned collection; e.g.
                // "Paragraphs[2]".
                object ret = t.InvokeMember(property, BindingFlags.GetProperty, null, obj, null)[i];
                return ret;
            }
            else if (reg2.IsMatch(property))
            {
                Match m = reg2.Match(property);
                property = m.Groups[1].ToString();
                string s = m.Groups[2].ToString();
                Type t = obj.GetType();
                if (string.IsNullOrWhiteSpace(s))
                {
                    // Empty or blank parentheses, as in "Delete()", call the method without
                    // arguments.
                    return t.InvokeMember(property, BindingFlags.InvokeMethod, null, obj, null);
                }
                else
                {
                    // Arguments are split on every comma, including commas inside quotes. A quoted
                    // argument becomes a string with all quotes removed, true or false becomes a
                    // bool, and anything else must parse as an Int32 or Convert throws; e.g.
                    // Cell(1,2) passes two ints.
                    string[] args = s.Split(',');
                    List<object> para = new List<object>();
                    foreach (string arg in args)
                    {
                        if (arg.Contains("\"") || arg.Contains("'"))
                        {
                            para.Add(arg.Replace("\"", "").Replace("'", ""));
                        }
                        else
                        {
                            if (arg == "true" || arg == "false")
                            {
                                para.Add(Convert.ToBoolean(arg));
                            }
                            else
                            {
                                para.Add(Convert.ToInt32(arg));
                            }
                        }
                    }

                    return t.InvokeMember(property, BindingFlags.InvokeMethod, null, obj, para.ToArray());
                }

            }
            else
            {
                Type t = obj.GetType();
                object ret = t.InvokeMember(property, BindingFlags.GetProperty, null, obj, null);

                return ret;
            }
        }

        #endregion

        #region 独立对象的方法操作  

        /// <summary>
        /// 根据给出的表格内容查找第几个包含该内容的表格，或按表格序号取表格
        /// </summary>
        /// <param name="doc">文档对象</param>
        /// <param name="para">表格序号，负数表示按内容查找</param>
        /// <param name="find">查找的表格内容</param>
        /// <param name="pCount">包含该内容的第几个表格</param>
        /// <param name="errMsg">错误信息</param>
        /// <returns>找到的表格</returns>
        private Table WordTableFind(dynamic doc, int para, string find, int pCount, out string errMsg)
        {
            // A negative para searches by content, counting tables that contain find and keeping
            // the pCount-th; otherwise para is used directly as the index into doc.Tables.
            errMsg = string.Empty;
            Table ret = null;
            //获取文档包含的表格最多数量  
            int maxTableCount = ScoringConst.GetWordTableMax();

            int tableAllCount = 0;
            int tableFindCount = 0;


            if (para < 0)
            {
                foreach (Table findTable in doc.Tables)
                {
                    tableAllCount++;
                    if (findTable.Range.Text.Contains(find))
                    {
                        tableFindCount++;
                    }
                    // The loop keeps going after a hit, so ret == null keeps the first table at
                    // which the count reached pCount.
                    if (tableFindCount == pCount && ret == null)
                    {
                        ret = findTable;
                    }
                    // At most the configured number of tables is examined; a match beyond that
                    // limit is reported as not found.
                    if (tableAllCount >= maxTableCount)
                    {
                        break;
                    }
                }
                if (ret == null)
                {
                    errMsg = string.Format("找不到第{0}个包含文本{1}的表格", pCount, find);
                }
            }
            else
            {
                // Only a para larger than the table count is rejected here.
                if (doc.Tables.Count >= para)
                {
                    ret = doc.Tables[para];
                }
                else
                {
                    string s = "表格数{0}小于para:{1}";
                    errMsg = string.Format(s, doc.Tables.Count, para);
                }
            }

            return ret;
        }
        /// <summary>
        /// 在指定段落或全文中查找给出的文字，返回第几个找到的文字范围
        /// </summary>
        /// <param name="doc">文档对象</param>
        /// <param name="para">段索引号</param>
        /// <param name="find">查找的文字</param>
        /// <param name="pCount">第几个，负数表示倒数第几个</param>
        /// <param name="errMsg">错误信息</param>
        /// <returns>找到的文字范围</returns>
        public Range WordTextFind(dynamic doc, int para, string find, int pCount, out string errMsg)
        {
            // Searches a range backwards with Word's Find and returns the match range. A positive
            // pCount counts from the start and a negative one from the end, with the number of
            // matches taken beforehand from a regex count over the range text.
            int paraMax = doc.Paragraphs.Count;
            errMsg = string.Empty;
            if (para > paraMax)
            {
                errMsg = "考生作答文档段落小于指定的段落参数。";
                log.Debug(errMsg);
                return null;
            }
            //获取段落的开始结束位置
            int start = 0, end = 0;
            Range rng;
            // A positive para limits the search to that paragraph; otherwise the range runs from
            // the document start to the end of the last paragraph allowed by the configured
            // maximum.
            if (para > 0)
            {
                start = doc.Paragraphs[para].Range.Start;
                end = doc.Paragraphs[para].Range.End;
            }
            else
            {
                //越过目录查找
                start = doc.Paragraphs[1].Range.Start;
                if (this.Define3.Contains("不包含目录"))
                {
                    int tocCount = doc.TablesOfContents.Count;
                    if (tocCount > 0)
                    {
                        Range tmpRng = doc.TablesOfContents[tocCount].Range;
                        // The range after the last table of contents is used only when that table
                        // starts before 1000 characters per table of contents, that is, near the
                        // front of the document.
                        if (tmpRng.Start < 1000 * tocCount)
                        {
                            start = tmpRng.End;
                        }
                    }
                }

                int paraMaxInSearch = ScoringConst.GetWordParasMax();
                if (paraMax > paraMaxInSearch)
                {
                    end = doc.Paragraphs[paraMaxInSearch].Range.End;
                }
                else
                {
                    end = doc.Paragraphs[paraMax].Range.End;
                }

            }
            //查找所有
            rng = doc.Range(start, end);

            rng.Find.Text = find;
            rng.Find.ClearFormatting();
            // The search runs backwards, which is why the count from the start is converted below.
            rng.Find.Forward = false;

            object missing = System.Reflection.Missing.Value;
            bool isFind = false;

            // 判断原始数据中有多少个这  样的字符 
            Regex r = new Regex(Regex.Escape(find.Replace("\\r", "\r")));
            // Both this count and the Find call turn the two characters "\r" typed in find into a
            // real paragraph mark.
            string curRngTxt = rng.Text;
            if (this.Define3.Contains("忽略文档最后符号"))
            {
                char[] arrSplit = new char[] { ' ', '\u3000', '\r', '\n', '\v', '\a', '\t' };
                // Each Trim removes one character kind, so mixed tails need several passes: "ab
                // \r" loses the '\r' in the first pass and the space in the second. Passes stop
                // when nothing changes, or after 100.
                for (int j = 0; j < 100; j++)
                {
                    string curRngTxt2 = curRngTxt;
                    foreach (char cc in arrSplit)
                    {
                        curRngTxt2 = curRngTxt2.Trim(cc);
                    }
                    if (curRngTxt2.Length == curRngTxt.Length)
                    {
                        break;
                    }
                    curRngTxt = curRngTxt2;
                }
            }
            // This count uses the possibly trimmed text, so marks at the ends are not counted as
            // matches.
            int fCount = r.Matches(curRngTxt).Count;

            if (fCount < Math.Abs(pCount))
            {
                errMsg = string.Format("共找到{0}个,不存在第{1}个", fCount, pCount);
                return null;
            }
            else
            {
                //第几个 重置
                int curCount = 0;
                // Converts a count from the end to one from the start: with 5 matches, -1 becomes
                // 5.
                if (pCount < 0)
                {
                    pCount = fCount + 1 + pCount;
                }
                // The k-th match from the start is the (fCount+1-k)-th one found backwards: with 5
                // matches, pCount 2 gives 4, and pCount 5 gives 1.
                int findMaxCount = fCount + 1 - pCount;
                do
                {
                    curCount = curCount + 1;
                    // With this flag and a positive Para property, no search runs and the
                    // paragraph range itself is returned.
                    if (this.Para > 0 && this.Define3.Contains("指定段落"))
                    {
                        isFind = true;
                    }
                    else
                    {
                        // A literal "\r" typed in the configuration is turned into a real
                        // paragraph mark, for Word's Find and for the regex count above.
                        isFind = rng.Find.Execute(find.Replace("\\r", "\r"), missing, missing, missing,
                        missing, missing, missing, missing,
                        missing, missing, missing, missing,
                        missing, missing, missing);
                    }

                    if (isFind)
                    {
                        // A successful Execute moves rng onto the matched text, so returning rng
                        // returns just that match.
                        if (curCount == findMaxCount)
                        {
                            return rng;
                        }
                        else
                        {
                            if (this.Define3.ToUpper().Contains("具体文字范围FINDPARATEXT"))
                            {
                                // Setting the range to its own bounds leaves the next search
                                // inside the current match.
                                rng.SetRange(rng.Start, rng.End);
                            }
                            else
                            {
                                // Otherwise the range shrinks to the text before the match, so the
                                // next backward search finds the previous occurrence.
                                rng.SetRange(start, rng.Start);
                            }
                        }
                    }
                    else
                    {
                        // Word found fewer matches than the regex count, so the search stops with
                        // this message.
                        errMsg = "未找到要查找的文字'" + find + "'";
                        break;
                    }
                }
                while (curCount < findMaxCount);
                // Reached after a failed Execute; the do-while returns from inside whenever the
                // target match is found.
                return null;
            }
        }
        #endregion


    }
}
