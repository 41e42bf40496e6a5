/*
 * Answers text-effect questions for a chosen slide of a PowerPoint file read through the Open XML
 * SDK; ShapeAnimEffect_Options is the only key answered. GetKsAnswer checks the file, parses the
 * key and resolves the slide from the 1-based SlideNum. GetShpeAnimEffOpts asks GetShpIDByFind for
 * the id of the first shape whose text contains TextCharactor. It then looks for the bldP entry
 * with that shape id in the slide's first timing element and reports its build type. GetShapeText
 * supplies the per-paragraph text used in that search.
 */
using System;
using System.Linq;
using System.Text;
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

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.OpenXml
{
    /// <summary>
    /// 文档中对象操作分析参数类（以下简称参数类）
    /// *** 二级Key ： PptTextEffectEnum
    /// 不同参数类由其负责生成，然后传递给标记类，由标记类完成标记。
    /// </summary>
    public class PptParseParamOfTextEffectXml : AbstractPptParseParamOfTextEffect
    {
        ILogger log = LoggerClient.GetLogger("PptParseParamOfTextEffectXml");

        /// <summary>
        /// obj must be the path of the file to read; scoringResourcePath is not used. An empty path
        /// throws, and other failures come back as ErrInfo on the answer.
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            string filNam = obj as string;
            if (string.IsNullOrEmpty(filNam))
            {
                log.Debug("考生目标文件为空", new object[0]);
                throw new IllegalMarkParamException("PptParseParamOfSmartArtXml", "目标文件为空！");
            }
            PptTextEffectEnum actionType = PptTextEffectEnum.NotSupport;
            try
            {
                // Parsing ignores case. Any failure, including a null key, maps to NotSupport.
                actionType = (PptTextEffectEnum)Enum.Parse(typeof(PptTextEffectEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                actionType = PptTextEffectEnum.NotSupport;
            }
            var ksanswer = new KsAnswerOfString();
            if (actionType == PptTextEffectEnum.NotSupport)
            {
                ksanswer.ErrInfo = "不支持的属性类型！";
                return ksanswer;
            }
            using (PresentationDocument pptDoc = PresentationDocument.Open(filNam, false))
            {
                PresentationPart presentationPart = pptDoc.PresentationPart;
                if (presentationPart == null)
                {
                    ksanswer.ErrInfo = "打开文件‘" + filNam + "’出错";
                    return ksanswer;
                }
                var pptPrst = presentationPart.Presentation;
                // Slides are taken in slide id list order, and SlideNum is used as a 1-based index
                // after an upper-bound check only.
                var slideLst = pptPrst.SlideIdList.ChildElements;
                int slideNumInPptFil = slideLst.Count;
                if (this.SlideNum > slideNumInPptFil)
                {
                    ksanswer.ErrInfo = "未在文件中找到指定的幻灯片！";
                    return ksanswer;
                }
                SlideId sldeID = slideLst[this.SlideNum - 1] as SlideId;
                var RelationshipId = sldeID.RelationshipId;
                var slidePart = presentationPart.GetPartById((System.String)RelationshipId) as SlidePart;
                // Any other parsed key skips this branch and returns the empty answer below.
                if (actionType == PptTextEffectEnum.ShapeAnimEffect_Options)
                {
                    return GetShpeAnimEffOpts(slidePart);
                }

            }
            return ksanswer;


        }
        /// <summary>
        /// Returns the build setting of the first bldP whose spid equals the found shape id. "整批发送"
        /// is used when the build attribute is absent; otherwise the answer is the build value
        /// turned into text. No match, or no shape with the search text, sets ErrInfo.
        /// </summary>
        private IKsAnswer GetShpeAnimEffOpts(SlidePart slidePart)
        {
            var ksanswer = new KsAnswerOfString();
            var shpID = GetShpIDByFind(slidePart);
            // A non-empty shape id means GetShpIDByFind saw a timing element, so the first timing
            // element is not null on this path.
            if (!string.IsNullOrEmpty(shpID) && slidePart.Slide.Descendants<Timing>().FirstOrDefault().Descendants<BuildParagraph>() != null)
            {
                var Paragraphsa = slidePart.Slide.Descendants<Timing>().FirstOrDefault().Descendants<BuildParagraph>();
                foreach (var itm in Paragraphsa)
                {
                    // spid is stored as text and compared exactly with the cNvPr id string.
                    if (shpID.Equals((string)itm.ShapeId))
                    {
                        if (itm.Build == null)
                        {
                            ksanswer.KsAnswerTxt = "整批发送";
                        }
                        else
                        {
                            ksanswer.KsAnswerTxt = itm.Build.Value.ToString();
                        }
                        return ksanswer;
                    }
                }
            }
            ksanswer.ErrInfo = "根据条件未找到考生设置的动画";
            return ksanswer;
        }
        /// <summary>
        /// Returns an empty string when the slide has no timing element, so slides without
        /// animations never match. Otherwise it returns the id of the first p:sp, in document
        /// order, whose text contains TextCharactor.
        /// </summary>
        private string GetShpIDByFind(SlidePart slidePart)
        {
            var timingth = slidePart.Slide.Descendants<Timing>().FirstOrDefault();
            string shpid = string.Empty;
            if (timingth != null)
            {
                foreach (var shape in slidePart.Slide.Descendants<DocumentFormat.OpenXml.Presentation.Shape>())
                {
                    var mstr = GetShapeText(shape);
                    // Contains is ordinal and case-sensitive here, unlike the case-insensitive
                    // matching in the SmartArt parser.
                    if (!string.IsNullOrEmpty(mstr) && mstr.Contains(this.TextCharactor))
                    {
                        // The cNvPr id is the same number that bldP refers to through its spid
                        // attribute.
                        shpid = shape.NonVisualShapeProperties.NonVisualDrawingProperties.Id.Value.ToString();
                        break;
                    }
                }
            }
            return shpid;

        }
        /// <summary>
        /// Joins the a:t runs of each paragraph and ends each non-empty paragraph with a line
        /// break. For example, paragraphs "Hello" and "World" give "Hello", newline, "World",
        /// newline, so a search for "Hello World" does not match across them.
        /// </summary>
        private string GetShapeText(DocumentFormat.OpenXml.Presentation.Shape shp)
        {
            StringBuilder str = new StringBuilder();
            foreach (var Paragraph in shp.Descendants<Paragraph>())
            {
                StringBuilder psb = new StringBuilder();
                foreach (var item in Paragraph.Descendants<DocumentFormat.OpenXml.Drawing.Text>())
                {
                    psb.Append(item.Text);
                }
                if (psb.Length > 0)
                {
                    str.AppendLine(psb.ToString());
                }
            }
            return str.ToString();
        }
    }
}
