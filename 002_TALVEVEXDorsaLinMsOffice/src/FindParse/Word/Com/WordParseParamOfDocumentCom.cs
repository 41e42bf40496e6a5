/*
 * Scores a Word document opened through COM against the inherited parameters (OpvbKey.PropKey,
 * Find, PageIndex, Para, Count) and returns a KsAnswerOfString. GetKsAnswer picks one of three
 * checks from the property key: finding text on a page, finding text in a span of paragraphs, or
 * listing content control titles. The page search walks paragraphs through FindTextOfAllDoc. The
 * span check builds a range in GetRange and then compares normalized text in IsContains.
 * GetContentControl and GetDocShapes walk nested shapes and groups recursively down to a fixed
 * depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALVEVEX.DorsaLin.DorsaLinRule;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System.Text.RegularExpressions;
using System.IO;
using TALVEVEX.DorsaLin.Log;
using Microsoft.Office.Core;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    /// <summary>
    /// word文档中查找相关内容操作类
    /// </summary>
    public class WordParseParamOfDocumentCom : AbstractWordParseParamOfDocument
    {
        private ILogger log = LoggerClient.GetLogger("WordParseParamOfDocumentCom");

        private const string PAGENUM = "PageNum";

        /// <summary>
        /// The answer text is "true" or "false" for the two search checks and a "|"-joined title
        /// list for content controls. An unsupported key sets only ErrInfo.
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            Microsoft.Office.Interop.Word._Document doc = obj as Microsoft.Office.Interop.Word._Document;
            if (doc == null)
            {
                throw new IllegalMarkParamException("WordParseParamOfDocumentCom", "不是要求的MSWord._Document类型");
            }
            WordDocumentEnum propEnum = WordDocumentEnum.NotSupport;
            try
            {
                // The parse ignores case. Any failure, such as an unknown or null key, becomes
                // NotSupport instead of throwing, so it ends in the ErrInfo branch.
                propEnum = (WordDocumentEnum)Enum.Parse(typeof(WordDocumentEnum), OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                propEnum = WordDocumentEnum.NotSupport;
            }
            KsAnswerOfString ksResult = new KsAnswerOfString();
            if (propEnum == WordDocumentEnum.PageFind)
            {
                // 在第PageIndex页（-1为任意页）查找文字
                object findText = Find;
                string msg;
                // Find is copied into an object because Range.Find.Execute takes its arguments by
                // ref.
                ksResult.KsAnswerTxt = FindTextOfAllDoc(doc, ref findText, PageIndex, out msg) ? "true" : "false";
                ksResult.KsAnswerDescription = msg;
            }
            else if (propEnum == WordDocumentEnum.ParaTitleFind || propEnum == WordDocumentEnum.ParaTitleOnlyFind)
            {
                // 在指定段落范围（Para小于0为全文）中查找文字，忽略空格、大小写，Find中以#分隔的各部分都须存在
                Microsoft.Office.Interop.Word.Range range = GetRange(doc, ref ksResult);
                // GetRange returns null after it has already set ErrInfo. In that case KsAnswerTxt
                // is left unset.
                if (range != null)
                {
                    ksResult.KsAnswerTxt = IsContains(range.Text, Find) ? "true" : "false";
                }
            }
            else if (propEnum == WordDocumentEnum.SdtAliasLst)
            {
                // 文档及文本框中内容控件的标题
                List<Microsoft.Office.Interop.Word.ContentControl> ctls = new List<Microsoft.Office.Interop.Word.ContentControl>();
                // The document is used as dynamic to reach ContentControls. Top-level controls
                // come first and text-frame controls are appended after them, so two controls
                // titled A and B give "A|B" in that order.
                foreach (Microsoft.Office.Interop.Word.ContentControl ctl in ((dynamic)doc).ContentControls)
                {
                    ctls.Add(ctl);
                }
                ksResult.KsAnswerTxt = string.Join("|", GetContentControl(doc.Shapes, ctls).Select(c => c.Title));
            }
            else
            {
                ksResult.ErrInfo = "不支持的属性类型！";
            }
            return ksResult;
        }

        private bool IsExistFile(string paramFilePath, string paramFileName)
        {
            if(string.IsNullOrEmpty(paramFilePath) || string.IsNullOrEmpty(paramFileName))
            {
                return false;
            }
            return System.IO.File.Exists(System.IO.Path.Combine(paramFilePath, paramFileName));
        }
        private bool FindTextOfAllDoc( Microsoft.Office.Interop.Word._Document doc , ref object findText, int givenPageIndex, out string msg)
        {
            object MissingValue = System.Reflection.Missing.Value;
            #region 遍历查找
            int parasCnt = doc.Paragraphs.Count;
            int parasMax = ScoringConst.GetWordParasMax();
            
            // With a positive page, at most 100 paragraphs per page are scanned: page 3 caps the
            // scan at 300 unless the configured maximum is lower. A page of -1 uses only the
            // configured maximum.
            if (givenPageIndex > 0)
            {
                int tmpParasMax = givenPageIndex * 100;
                if (parasMax > tmpParasMax)
                {
                    parasMax = tmpParasMax;
                }
            }
            if (parasCnt > parasMax)
            {
                parasCnt = parasMax;
            }
            
            for (int paraIndex = 1; paraIndex <= parasCnt; paraIndex++)
            {
                Microsoft.Office.Interop.Word.Range r = doc.Paragraphs[paraIndex].Range;
                // Clearing formatting keeps leftover format criteria from narrowing the plain text
                // search.
                r.Find.ClearFormatting();

                // Only the search text is passed. Every other Execute argument is Missing, so
                // Word's current defaults apply.
                if (r.Find.Execute(ref findText, ref MissingValue, ref MissingValue, ref MissingValue,
                       ref MissingValue, ref MissingValue, ref MissingValue, ref MissingValue, ref MissingValue,
                       ref MissingValue, ref MissingValue, ref MissingValue, ref MissingValue, ref MissingValue,
                       ref MissingValue))
                {
                    // A successful Find.Execute on a Range moves the range onto the match, so this
                    // reads the page where the found text ends.
                    int pageIndex = (int)r.Information[Microsoft.Office.Interop.Word.WdInformation.wdActiveEndPageNumber];
                    // When the match is on another page, the loop goes on to the next paragraph,
                    // so only the first match in each paragraph is ever checked.
                    if (givenPageIndex == -1 || pageIndex == givenPageIndex)
                    {
                        msg = "找到'" + findText.ToString() + "'";
                        return true;
                    }
                }
            }
            #endregion
            msg = "在页(" + givenPageIndex.ToString() + ")中未找到'" + findText.ToString() + "'.";
            return false;
        }
        /// <summary>
        /// The range is chosen by Para: beyond the paragraph count gives null, negative gives the
        /// whole document, and otherwise Para through Count.
        /// </summary>
        private Microsoft.Office.Interop.Word.Range GetRange( Microsoft.Office.Interop.Word._Document doc , ref KsAnswerOfString ksResult)
        {
            Microsoft.Office.Interop.Word.Range rangeOfSection = null;
            int parasCnt = doc.Paragraphs.Count;
            
            if (this.Para > parasCnt)
            {
                ksResult.ErrInfo = "指定的段落参数大于考生作答的段落数。";
                log.Debug(ksResult.ErrInfo + " 考生作答段落数量为:'" + parasCnt.ToString() + "'");
                return null;
            }
            else if (this.Para < 0)
            {
                int parasMax = ScoringConst.GetWordParasMax();

                // For example, 500 paragraphs with a maximum of 300 gives a range from the start
                // of paragraph 1 to the end of paragraph 300.
                if (parasCnt > parasMax)
                {
                    int idxBegin = doc.Paragraphs[1].Range.Start;
                    int idxEnd = doc.Paragraphs[parasMax].Range.End;
                    rangeOfSection = doc.Range(idxBegin, idxEnd);
                }
                else
                {
                    // Passing Missing for both start and end makes Word return the whole main
                    // text.
                    rangeOfSection = doc.Range(System.Type.Missing, System.Type.Missing);
                }
            }
            else
            {
                int idxBegin = doc.Paragraphs[this.Para].Range.Start;
                // The end paragraph is Count, clamped to the document: Para 2 and Count 10 in a
                // six-paragraph document cover paragraphs 2 through 6.
                int idxEnd = doc.Paragraphs[Math.Min(Count, parasCnt)].Range.End;
                rangeOfSection = doc.Range(idxBegin, idxEnd);
            }
            return rangeOfSection;
        }
        /// <summary>
        /// Only the first table of contents is read. Define1 chooses between field codes and field
        /// results, and if Define1 lacks "目录域" an empty string comes back.
        /// </summary>
        private string GeTableOfContentsAttr(Microsoft.Office.Interop.Word._Document doc)
        {
            string str = "";
            int cnt = doc.TablesOfContents.Count;
            if(cnt <= 0)
            {
                str = "未设置过目录";
            }
            else if (this.Define1.Contains("目录域"))
            {
                string resultStr = "";
                if(this.Define1.Contains("目录域代码"))
                {
                    foreach (Microsoft.Office.Interop.Word.Field field in doc.TablesOfContents[1].Range.Fields)
                    {
                        // Line breaks and spaces are removed and tabs become a literal "\t" so
                        // they stay visible in the "|"-joined list.
                        resultStr += field.Code.Text.Replace("\r","").Replace("\n","").Replace("\t","\\t").Replace(" ", "") + "|";
                    }
                }
                else if(this.Define1.Contains("目录域结果"))
                {
                    foreach (Microsoft.Office.Interop.Word.Field field in doc.TablesOfContents[1].Range.Fields)
                    {
                        resultStr += field.Result.Text.Replace("\r", "").Replace("\n", "").Replace("\t", "\\t").Replace(" ", "") + "|";
                    }
                }
                if(string.IsNullOrEmpty(this.Find))
                {
                    str += resultStr.Trim(new char[] { '|' });
                }
                else
                {
                    // The pattern and the text are both upper-cased with spaces removed. The
                    // result is "True" when the number of matches reaches Count: with Count 2,
                    // three matches gives "True".
                    Regex rgx = new Regex(this.Find.ToUpper().Replace("\r\n", "").Replace(" ", ""));
                    str += (rgx.Matches(resultStr.ToUpper()).Count >= this.Count).ToString();
                }
            }
            return str;
        }

        /// <summary>
        /// 忽略特定字符，如跳格符和叉号
        /// </summary>
        private string ReplaceContentStr(string str)
        {
            // The removed characters are the vertical tab, the 0x07 mark Word puts at the end of
            // table cells, the ASCII space and the full-width space.
            string[] ignoreKeys = new string[] { "\v", "\x07", " " , "　" };
            foreach (string key in ignoreKeys)
            {
                str = str.Replace(key, "");
            }
            // Tabs become spaces here. IsContains then strips those spaces as well.
            str = str.Replace("\t", " ");
            return str;
        }

        /// <summary>
        /// 是否包含字符串
        /// </summary>
        private bool IsContains(string str1, string str2)
        {
            // Both sides are normalized in the same way. Text "Hello World" with Find
            // "hello#WORLD" gives "HELLOWORLD", which contains both "HELLO" and "WORLD", so the
            // result is true. An empty part, as in "a##b", always matches.
            str1 = ReplaceContentStr(str1).Replace(" ","").ToUpper();
            str2 = ReplaceContentStr(str2).Replace(" ","").ToUpper();
            bool flag = true;
            foreach (string str in str2.Split('#'))
            {
                if (!str1.Contains(str))
                {
                    flag = false;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// 程序递归实现获取(超文本-Visio隐藏对象)Shape对象的内容控件的集合
        /// </summary>
        /// <param name="shapes">形状的集合</param>
        /// <param name="ctls">Shape对象的内容控件的集合</param>
        /// <returns></returns>
        private List<Microsoft.Office.Interop.Word.ContentControl> GetContentControl(dynamic shapes, List<Microsoft.Office.Interop.Word.ContentControl> ctls,int cnt = 0)
        {
            // Recursion stops below depth 10. COM shape collections are 1-based, hence the loop
            // from 1 to Count.
            if (cnt < 10)
            {
                for (int i = 1; i <= shapes.Count; i++)
                {
                    // In Office COM, -1 is msoTrue. Shapes anchored inside the text frame are
                    // searched through its ShapeRange.
                    if ((shapes[i].TextFrame.TextRange.HasText == -1))
                    {
                        foreach (Microsoft.Office.Interop.Word.ContentControl ctl in shapes[i].TextFrame.TextRange.ContentControls)
                        {
                            ctls.Add(ctl);
                        }
                        GetContentControl(shapes[i].TextFrame.TextRange.ShapeRange, ctls, cnt + 1);
                    }
                    // A group's members are searched one level deeper through GroupItems.
                    if ((Microsoft.Office.Core.MsoShapeType)shapes[i].Type == Microsoft.Office.Core.MsoShapeType.msoGroup)
                    {
                        GetContentControl(shapes[i].GroupItems, ctls, cnt + 1);
                    }
                }
            }
            return ctls;
        }

        /// <summary>
        /// 程序递归实现获取(超文本-Visio隐藏对象)文档对象的形状对象的集合
        /// </summary>
        /// <param name="shapes">文档中的所有形状</param>
        /// <param name="s">形状对象的集合</param>
        /// <param name="findType">对象类型，如:mso,FlowChart等</param>
        /// <returns></returns>
        private List<Microsoft.Office.Interop.Word.Shape> GetDocShapes(dynamic shapes, List<Microsoft.Office.Interop.Word.Shape> s,string findType,int cnt = 0)
        {
            if (cnt < 10)
            {
                for (int i = 1; i <= shapes.Count; i++)
                {
                    // A filter containing "mso" keeps only shapes whose MsoShapeType name appears
                    // in it, while any other filter keeps all shapes. Group members are gathered
                    // with an empty filter, so every member is added. For example, "msoTextBox"
                    // skips a group unless the filter also names msoGroup.
                    if ((findType.Contains("mso") && findType.Contains(((Microsoft.Office.Core.MsoShapeType)shapes[i].Type).ToString())) || !findType.Contains("mso"))
                        if ((Microsoft.Office.Core.MsoShapeType)shapes[i].Type == Microsoft.Office.Core.MsoShapeType.msoGroup)
                        {
                            GetDocShapes(shapes[i].GroupItems, s, "", cnt + 1);
                        }
                        else
                        {
                            s.Add(shapes[i]);
                        }
                }
            }
            
            return s;
        }

    }
}
