/*
 * Answers one table question about a chosen slide of a PowerPoint file read through the Open XML
 * SDK. GetKsAnswer checks the file name, parses the property key into a PptTableEnum case and
 * opens the package read-only. It then finds the slide from the 1-based SlideNum. Only MergeCells
 * is actually read: it takes the TableNum-th table on the slide, the Row-th row and the Col-th
 * cell, and reports whether that cell starts a horizontal merge. Any other supported key only gets
 * a description saying the property is not parsed yet.
 */
using System;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using DocumentFormat.OpenXml;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.Log;
using Ionic.Zip;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using DocumentFormat.OpenXml.Drawing.Diagrams;
using DocumentFormat.OpenXml.Drawing;
using SYNETOR.QB.FileOperationItem.Mark.Interface;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.OpenXml
{
    /// <summary>
    /// 文档中对象操作分析参数类（以下简称参数类）
    /// *** 二级Key ： PptTableEnum
    /// 不同参数类由其负责生成，然后传递给标记类，由标记类完成标记。
    /// </summary>
    public class PptParseParamOfTableXml : AbstractPptParseParamOfTable
    {
        ILogger log = LoggerClient.GetLogger("PptParseParamOfTableXml");

        /// <summary>
        /// obj must be the candidate's file path as a string; scoringResourcePath is not used. An
        /// empty path throws, and most other failures return an answer with ErrInfo or an empty
        /// answer.
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            string filNam = obj as string;
            if (string.IsNullOrEmpty(filNam))
            {
                log.Debug("考生目标文件为空", new object[0]);
                throw new IllegalMarkParamException("PptParseParamOfTableXml", "目标文件为空！");
            }
            PptTableEnum actionType = PptTableEnum.NotSupport;
            try
            {
                // Parsing ignores case. Any parse failure, including a null key, becomes
                // NotSupport.
                actionType = (PptTableEnum)Enum.Parse(typeof(PptTableEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                actionType = PptTableEnum.NotSupport;
            }
            var ksanswer = new KsAnswerOfString();
            if (actionType == PptTableEnum.NotSupport)
            {
                ksanswer.ErrInfo = "不支持的属性类型！";
                return ksanswer;
            }
            using (PresentationDocument pptDoc = PresentationDocument.Open(filNam, false))
            {
                PresentationPart presentationPart = pptDoc.PresentationPart;
                // A package without a presentation part gives back an empty answer with no
                // ErrInfo.
                if (presentationPart == null || presentationPart.Presentation == null)
                {
                    return ksanswer;
                }
                //文档无问题，分离文档各个组成部分。
                var pptPrst = presentationPart.Presentation;//采用对象属性主要为了便于检查那些属性考生有错误。
                SlidePart slidePart = null;
                // When the presentation has no slide id list, nothing is looked up and an empty
                // answer is returned.
                if (pptPrst.SlideIdList != null)
                {
                    var slideLst = pptPrst.SlideIdList.ChildElements;
                    int slideNumInPptFil = slideLst.Count;
                    if (this.SlideNum > slideNumInPptFil)
                    {
                        ksanswer.ErrInfo = "SlideNum个数'" + this.SlideNum + "'大于考生作答幻灯片数量'" + slideNumInPptFil + "'。";

                        log.Debug(ksanswer.ErrInfo, new object[0]);
                        return ksanswer;
                    }
                    // SlideNum is 1-based and is only checked against the upper bound above.
                    var sldeID = slideLst[this.SlideNum - 1] as SlideId;
                    var rId = sldeID.RelationshipId;
                    System.String relationshipId = rId;
                    slidePart = (SlidePart)presentationPart.GetPartById(relationshipId);
                    if (actionType == PptTableEnum.MergeCells)
                    {
                        // TableNum counts a:tbl elements anywhere on the slide, in document order,
                        // and is 1-based like Row and Col.
                        if (slidePart.Slide.Descendants<Table>().Count() >= TableNum)
                        {
                            var tb = slidePart.Slide.Descendants<Table>().ElementAt(TableNum - 1);
                            if (tb.Descendants<TableRow>().Count() >= this.Row)
                            {
                                var trow = tb.Descendants<TableRow>().ElementAt(this.Row - 1);
                                // Columns are counted as tc elements within the row, which
                                // includes continuation cells of an existing merge. If Col is too
                                // large, no answer text and no ErrInfo are set; only the
                                // description below is filled.
                                if (trow.Descendants<TableCell>().Count() >= this.Col)
                                {

                                    var tcell = trow.Descendants<TableCell>().ElementAt(this.Col - 1);
                                    //GridSpan:
                                    //表示此单元格相对于表格中其他单元格需合并的格数。仅当对多个单元格进行合并时才会出现此属性，
                                    //否则该属性的 Xml Tag(XML 标记)会被跳过。
                                    if (tcell.GridSpan != null)
                                    {
                                        // gridSpan is the number of columns the cell spans. For
                                        // example, Row 1, Col 2 with gridSpan 3 gives
                                        // "合并第1行的2-4列".
                                        int mergeCellCount = Col + ((int)tcell.GridSpan - 1);
                                        ksanswer.KsAnswerTxt = string.Format("合并第{0}行的{1}-{2}列", Row, Col, mergeCellCount);
                                    }
                                    else
                                    {
                                        // A cell with no gridSpan, including a cell covered by a
                                        // merge from its left, is reported as not merged.
                                        ksanswer.KsAnswerTxt = "未合并";
                                    }

                                }
                            }
                            else
                            {
                                ksanswer.ErrInfo = string.Format("表格{0}，第{1}行第{2}列不存在！", TableNum, Row, Col);
                            }
                        }
                        else
                        {
                            ksanswer.ErrInfo = string.Format("未找到第{0}个表格！", TableNum);
                        }
                        // The description is set whether or not the table, row and cell were
                        // found.
                        ksanswer.KsAnswerDescription = string.Format("表格{0}，第{1}行第{2}列合并！", TableNum, Row, Col);
                    }
                    else
                    {
                        // Supported keys other than MergeCells get only this description, with no
                        // answer text and no error.
                        ksanswer.KsAnswerDescription = "目前尚未对【" + actionType.ToString() + "】属性进行解析。";
                    }
                }
            }
            // Every path that does not throw ends here except the slide-count error, so the answer
            // may be empty.
            return ksanswer;


        }
    }
}
