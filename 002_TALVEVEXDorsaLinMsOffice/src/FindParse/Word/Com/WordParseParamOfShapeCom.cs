/*
 * Reads shape properties from an open Word document and returns them as a string answer for a
 * scoring rule. GetKsAnswer checks the document type and the property key, then gathers shapes.
 * With a size range in Define2 it takes inline and floating shapes whose unscaled size fits, found
 * through GetShapesBySize and FindShapeBySize; otherwise it takes every floating shape. It then
 * returns either the shape count or attribute text built by GetShapeAttr, called directly or
 * through GetRes, as "label:value" pieces joined by '|'. Size filtering converts each floating
 * shape to inline and back, so the document is edited while the answer is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;
using Word = Microsoft.Office.Interop.Word;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    /// <summary>
    /// 题目参数
    /// </summary>
    public class WordParseParamOfShapeCom : AbstractWordParseParamOfShape
    {
        private TALVEVEX.DorsaLin.Log.ILogger log = Log.LoggerClient.GetLogger("WordParseParamOfShapeCom");
        #region IKeyExcuteRuleVisioCom 成员

        #region IKeyExcuteRuleVisioCom 成员

        /// <summary>
        /// Only a document of the wrong type throws; an unsupported key or a missing shape is
        /// reported through ErrInfo on the returned answer instead.
        /// </summary>
        public override TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer.IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {

            Microsoft.Office.Interop.Word._Document doc = obj as Microsoft.Office.Interop.Word._Document;

            if (doc == null)
            {
                throw new IllegalMarkParamException("WordParseParamOfShapeCom", "不是要求的MSWord._Document类型");
            }
            // The key starts as NotSupport so that a PropKey that fails to parse, including a null
            // one, ends in the same error answer as an unsupported key.
            TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey.WordShapeEnu key = MsOffice.FindParse.QuestPropKey.WordShapeEnu.NotSupport;
            try
            {
                // The parse ignores case, so for example "shapeattr" and "ShapeAttr" give the same
                // member.
                key = (TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey.WordShapeEnu)Enum.Parse(typeof(TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey.WordShapeEnu),
                   this.OpvbKey.PropKey, true);
            }
            catch
            {
                key = MsOffice.FindParse.QuestPropKey.WordShapeEnu.NotSupport;
            }

            KsAnswerOfString ksa = new KsAnswerOfString();
            if (key == MsOffice.FindParse.QuestPropKey.WordShapeEnu.NotSupport)
            {
                ksa.ErrInfo = "不支持的属性类型！";
                return ksa;
            }
            #region 获取shap对象列表

            List<object> shaps = new List<object>();
            // A non-empty Define2 filters by size and includes inline shapes, while the default
            // path takes only doc.Shapes, so ShapeNum can point at different shapes depending on
            // Define2.
            if (!string.IsNullOrEmpty(this.Define2))
            {
                shaps = GetShapesBySize(doc, this.Define2);
            }
            else
            {
                #region 获取内联shape
                foreach (var shap in doc.Shapes)
                {
                    shaps.Add(shap);
                }
                #endregion
            }

            #endregion

            int n = shaps.Count;
            // ShapeNum is 1-based and 0 means all shapes, so a document with 2 shapes accepts
            // ShapeNum 0, 1 or 2; 3 gives the error answer.
            if (n < this.ShapeNum)
            {
                ksa.ErrInfo = "文档中没有第'" + this.ShapeNum.ToString() + "'个Shape!";
                return ksa;
            }

            #region 解析答案路径

            if (key == TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey.WordShapeEnu.ShapeAttr)
            {
                // The exact text "图形数量" asks for the number of gathered shapes instead of an
                // attribute.
                if (this.Define3.Equals("图形数量"))
                {
                    ksa.KsAnswerTxt = shaps.Count.ToString();
                }
                else
                {
                    //如果图形序号中未提供指定的图形序号，则返回文档中所有图形的属性
                    if (this.ShapeNum == 0)
                    {
                        foreach (var shap in shaps)
                        {
                            // The pieces returned by GetShapeAttr come back with their outer '|'
                            // trimmed, so the texts of consecutive shapes are appended with
                            // nothing between them.
                            ksa.KsAnswerTxt += GetShapeAttr(shap, this.Define3);
                        }
                    }
                    else
                    {
                        // ShapeNum 1 reads shaps[0]; the count check above keeps this index in
                        // range.
                        ksa.KsAnswerTxt += GetShapeAttr(shaps[ShapeNum - 1], this.Define3);
                    }
                }
            }
            else
            {
                // This branch walks doc.Shapes by 1-based index and ignores the size-filtered
                // list. With ShapeNum 0 it covers 1 to Count; with ShapeNum 2 and 5 shapes, i and
                // j are both 2, so only that shape is read; if ShapeNum exceeds Count, j is less
                // than i and the loop does not run.
                int i = 1;
                int j = doc.Shapes.Count;
                if (ShapeNum > 0)
                {
                    i = ShapeNum;
                    j = Math.Min(ShapeNum, j);
                }
                for (int s = i; s <= j; s++)
                {
                    Microsoft.Office.Interop.Word.ShapeRange shs = doc.Shapes.Range(s);

                    //如果该shape是组合图形，则分解为组合图形集合,也就是把组合图形中的子图形读出加入集合
                    if (shs.Type == Microsoft.Office.Core.MsoShapeType.msoGroup)
                    {
                        // A group is read member by member, so each child shape adds its own
                        // '|'-terminated piece instead of the group as a whole.
                        for (int g = 1; g <= shs.GroupItems.Count; g++)
                        {
                            Microsoft.Office.Interop.Word.ShapeRange shtemp = shs.GroupItems.Range(g);

                            bool isret = false;
                            // The loop stops early only when GetRes sets isret; otherwise the
                            // pieces of all shapes build up in ksa.
                            ksa = GetRes(key, shtemp, ksa, ref isret, null);
                            if (isret)
                            {
                                return ksa;
                            }
                        }
                    }
                    else
                    {
                        bool isret = false;
                        ksa = GetRes(key, shs, ksa, ref isret, doc);
                        if (isret)
                        {
                            return ksa;
                        }
                    }
                }
            }
            // Removes the trailing '|' left by GetRes, and turns a null answer into an empty
            // string when no attribute was read.
            ksa.KsAnswerTxt = ksa.KsAnswerTxt == null ? "" : ksa.KsAnswerTxt.TrimEnd(new char[] { '|' });
            return ksa;
            #endregion
        }

        /// <summary>
        /// 内部方法用于查找word中图形是否符合指定范围大小的图形
        /// </summary>
        /// <param name="s"></param>
        /// <param name="yuanShapeSize"></param>
        /// <returns></returns>
        private bool FindShapeBySize(dynamic s, string yuanShapeSize)
        {
            bool res = false;
            try
            {
                // Expects a width part and a height part separated by '、', each holding a minimum
                // and a maximum; for example "宽:2-3、高:4-5" gives sizeW ["2","3"] and sizeH
                // ["4","5"].
                string[] sizeW = yuanShapeSize.Split(new char[] { '、' })[0].Split(new string[] { "宽", ":", "：", "、", "-" }, StringSplitOptions.RemoveEmptyEntries);
                string[] sizeH = yuanShapeSize.Split(new char[] { '、' })[1].Split(new string[] { "高", ":", "：", "、", "-" }, StringSplitOptions.RemoveEmptyEntries);

                // Width and Height are in points; multiplying by 0.03527 gives centimetres, the
                // unit of the range.
                double w = s.Width * 0.03527;
                double h = s.Height * 0.03527;

                // Dividing by the scale percentage gives the unscaled size: 85.05 pt is about 3.00
                // cm, and at ScaleWidth 150 that becomes 2.00 after rounding to two decimals.
                double sw = Convert.ToDouble((w / (s.ScaleWidth / 100)).ToString("0.00"));
                double sh = Convert.ToDouble((h / (s.ScaleHeight / 100)).ToString("0.00"));

                // Both bounds are inclusive, and width and height must both fit.
                if (Convert.ToDouble(sizeW[0]) <= sw && Convert.ToDouble(sizeW[1]) >= sw
                    && Convert.ToDouble(sizeH[0]) <= sh && Convert.ToDouble(sizeH[1]) >= sh)
                {
                    res = true;
                }
            }
            catch { }
            // A missing height part, a bound that is not a number or a property that cannot be
            // read falls into the empty catch, so the shape simply does not match.
            return res;
        }

        /// <summary>
        /// 内部方法用于查找word中图形的属性
        /// </summary>
        /// <param name="s"></param>
        /// <param name="attr"></param>
        /// <returns></returns>
        private string GetShapeAttr(dynamic s, string attr)
        {
            string res = "";

            // The attr text is searched for keywords, so one Define3 value can ask for several
            // pieces; the hyperlink pieces are read only when the shape has a hyperlink.
            if (attr.Contains("Hyperlink") && s.Hyperlink != null)
            {
                // A failure while reading one hyperlink field keeps the pieces already appended
                // and skips the rest.
                try
                {
                    if (attr.Contains("HyperlinkName"))
                    {
                        res += string.Format("图形超链接名称:{0}|", s.Hyperlink.Name.ToString());
                    }
                    if (attr.Contains("HyperlinkAddress"))
                    {
                        res += string.Format("图形超链接地址:{0}|", s.Hyperlink.Address.ToString());
                    }
                    if (attr.Contains("ScreenTip"))
                    {
                        res += string.Format("屏幕提示文字:{0}|", s.Hyperlink.ScreenTip.ToString());
                    }
                }
                catch { }
            }
            if (attr.Contains("环绕方式"))
            {
                // "嵌入型" is the answer whenever WrapFormat cannot be read; otherwise the WdWrapType
                // member name is used.
                string huanrao = "嵌入型";
                try
                {
                    huanrao = ((WdWrapType)s.WrapFormat.Type).ToString();
                }
                catch { }
                res += string.Format("环绕方式:{0}|", huanrao);
            }
            // Trims '|' at both ends, so a single piece comes back as plain "label:value".
            return res.Trim(new char[] { '|' });
        }
        /// <summary>
        /// 读取单个图形（或组合中的子图形）的属性，结果以"|"追加到答案中；isret为true时直接返回该答案
        /// </summary>
        private KsAnswerOfString GetRes(TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey.WordShapeEnu key, ShapeRange shape, KsAnswerOfString ksa, ref bool isret, object doc)
        {
            // Every call appends its piece followed by '|', and GetKsAnswer trims the last '|' at
            // the end.
            ksa.KsAnswerTxt += GetShapeAttr(shape, this.Define3) + "|";
            return ksa;
        }

        /// <summary>
        /// 根据图形大小,查找文档中符合大小的图形;
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        private List<object> GetShapesBySize(Microsoft.Office.Interop.Word._Document doc, string size)
        {
            List<object> shaps = new List<object>();

            #region 获取符合size的内联图形对象
            // Inline shapes come first in the result, in the order the collection yields them.
            foreach (InlineShape shap in doc.InlineShapes)
            {
                if (string.IsNullOrEmpty(size) || FindShapeBySize(shap, size))
                {
                    shaps.Add(shap);
                }
            }
            #endregion

            #region 获取符合size的浮动图形对象
            // Floating shapes are visited from the highest index down, so they follow the inline
            // shapes in reverse index order, and ShapeNum counts in that order.
            for (int s = doc.Shapes.Count; s > 0; s--)
            {
                var shapeRange = doc.Shapes.Range(s);
                // Wrap type, anchoring and position are saved here because converting to inline
                // and back loses them; they are set again below.
                var s1 = shapeRange.WrapFormat.Type;
                var rh = shapeRange.RelativeHorizontalPosition;
                var rv = shapeRange.RelativeVerticalPosition;
                var left = shapeRange.Left;
                var top = shapeRange.Top;
                // The size test runs on the inline form, so floating and inline shapes are
                // measured through the same Width, Height and Scale properties. Shapes that
                // cannot be made inline are skipped.
                InlineShape s2;
                try
                {
                    s2 = shapeRange.ConvertToInlineShape();
                }
                catch
                {
                    continue;
                }
                bool isSs = string.IsNullOrEmpty(size) || FindShapeBySize(s2, size);
                // The shape is always converted back, whether or not it matched, and the new Shape
                // object is the one kept, not the original range.
                var s3 = s2.ConvertToShape();
                s3.WrapFormat.Type = s1;
                s3.RelativeHorizontalPosition = rh;
                s3.RelativeVerticalPosition = rv;
                s3.Left = left;
                s3.Top = top;

                // The floating shape is added only after its layout has been restored, so the
                // result holds it in its original position.
                if (isSs)
                {
                    shaps.Add(s3);
                }

            }

            #endregion

            return shaps;
        }



        #endregion

        #endregion
    }
}
