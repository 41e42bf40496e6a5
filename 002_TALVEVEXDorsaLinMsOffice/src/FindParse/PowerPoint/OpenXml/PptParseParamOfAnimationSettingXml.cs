/*
 * Reads one animation setting from a student's PowerPoint file with the Open XML SDK and returns
 * it as a string answer. GetKsAnswer first turns OpvbKey.PropKey into a PptAnimationSettingEnum
 * value. It then opens the file read-only and picks the slide by the 1-based SlideNum. From there
 * it branches on the key: the build-by-level effect of a graphic frame, the filter of the first
 * animate-effect element, or the fade iterate settings of a shape whose text contains Define1.
 * GetShapeText supplies that shape text. Most lookup failures are reported through ErrInfo on the
 * returned answer, while an empty file path throws.
 */
using System;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using TALVEVEX.DorsaLin.Log;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using DocumentFormat.OpenXml.Presentation;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using System.Text;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml;
using Text = DocumentFormat.OpenXml.Drawing.Text;
using Paragraph = DocumentFormat.OpenXml.Drawing.Paragraph;
using BuildDiagram = DocumentFormat.OpenXml.Drawing.BuildDiagram;
using Shape = DocumentFormat.OpenXml.Presentation.Shape;
using GraphicFrame = DocumentFormat.OpenXml.Presentation.GraphicFrame;
using NonVisualDrawingProperties = DocumentFormat.OpenXml.Presentation.NonVisualDrawingProperties;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.OpenXml
{
    /// <summary>
    /// Open XML implementation that the factory returns for any parse type other than 1.
    /// </summary>
    public class PptParseParamOfAnimationSettingXml : AbstractPptParseParamOfAnimationSetting
	{
        /// <summary>
        /// 获取KS答案
        /// </summary>
        /// <returns></returns>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            // 考生目标文件
            var ksWorkFilePath = obj as string;
            // obj must be a non-empty path string; a null or a non-string object becomes null
            // through the as cast and takes this throwing branch.
            if (string.IsNullOrEmpty(ksWorkFilePath))
            {
                log.Debug("考生目标文件为空");
                throw new IllegalMarkParamException("PptParseParamOfAnimationSettingXml", "目标文件为空！");
            }

            // The parse ignores case. An unknown or null key makes Enum.Parse throw, and the catch
            // maps that to NotSupport, so an unsupported key returns an answer with ErrInfo before
            // any file is opened.
            var propKey = PptAnimationSettingEnum.NotSupport;
            try
            {
                propKey = (PptAnimationSettingEnum) Enum.Parse(typeof (PptAnimationSettingEnum), OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                propKey = PptAnimationSettingEnum.NotSupport;
            }

            var ksAnswer = new KsAnswerOfString();
            if (propKey == PptAnimationSettingEnum.NotSupport)
            {
                ksAnswer.ErrInfo = "不支持的属性类型！";
                return ksAnswer;
            }

            // The document is opened read-only, and the using block disposes it on every return
            // path inside, including the early returns.
            using (var presentationDoc = PresentationDocument.Open(ksWorkFilePath, false))
            {
                var presentationPart = presentationDoc.PresentationPart;
                // Without a presentation part the method falls through and returns an answer with
                // no text and no error.
                if (presentationPart != null && presentationPart.Presentation != null)
                {
                    string effectType = "";
                    BuildGraphics build = new BuildGraphics();
                    SlidePart slidePart = null;
                    var presentation = presentationPart.Presentation;
                    if (presentation.SlideIdList != null)
                    {
                        var slideIds = presentation.SlideIdList.ChildElements;
                        // SlideNum counts from 1, so with 4 slides a SlideNum of 5 returns this
                        // message while 4 selects slideIds[3].
                        if (this.SlideNum > slideIds.Count)
                        {
                            ksAnswer.ErrInfo = string.Format("SlideNum个数'{0}'大于考生作答幻灯片数量'{1}'。", SlideNum, slideIds.Count);
                            log.Debug(ksAnswer.ErrInfo);
                            return ksAnswer;
                        }

                        var slideId = slideIds[SlideNum - 1] as SlideId;
                        string relId = slideId.RelationshipId;
                        slidePart = (SlidePart)presentationPart.GetPartById(relId);

                        // The build-by-level branch takes the TextFrame-th graphic frame, counting
                        // from 1, and reads the Id of its first non-visual drawing properties. If
                        // TextFrame exceeds the frame count, shapeId stays empty and no build
                        // entry can match.
                        if (propKey == PptAnimationSettingEnum.AnimBuildByLevelEffect)
                        {
                            var shapeId = "";
                            if (slidePart.Slide.Descendants<GraphicFrame>().FirstOrDefault() != null)
                            {
                                var textboxCount = slidePart.Slide.Descendants<GraphicFrame>().Count();
                                if (TextFrame <= textboxCount)
                                {
                                    var shape = slidePart.Slide.Descendants<GraphicFrame>().ElementAt(TextFrame - 1);
                                    if (shape.Descendants<NonVisualDrawingProperties>().FirstOrDefault() != null)
                                    {
                                        shapeId = (string)shape.Descendants<NonVisualDrawingProperties>().ElementAt(0).Id;
                                    }
                                }
                            }
                            // The loop scans the BuildGraphics entries under the first Timing
                            // element for one whose ShapeId equals shapeId. flag records whether
                            // the loop stopped on a match, because build still holds the last
                            // entry examined even when nothing matched.
                            if (slidePart.Slide.Descendants<Timing>().FirstOrDefault() != null && slidePart.Slide.Descendants<Timing>().FirstOrDefault().Descendants<BuildGraphics>().FirstOrDefault() != null)
                            {
                                var count = slidePart.Slide.Descendants<Timing>().FirstOrDefault().Descendants<BuildGraphics>().Count();
                                int flag = 0;
                                if (count > 0)
                                {
                                    for (int i = 0; i < count; i++)
                                    {
                                        build = slidePart.Slide.Descendants<Timing>().FirstOrDefault().Descendants<BuildGraphics>().ElementAtOrDefault(i);
                                        if (build.ShapeId.Value.Equals(shapeId))
                                        {
                                            flag = 1;
                                            break;
                                        }
                                    }

                                    // The match maps as follows: a BuildAsOne child gives "AsOne";
                                    // a BuildDiagram whose Build string is "lvlAtOnce" gives
                                    // "AtOnce" and "one" gives "one"; a BuildDiagram with no Build
                                    // attribute gives "All". Any other case leaves effectType
                                    // empty.
                                    if (flag == 1)
                                    {
                                        BuildAsOne buildAsOne = new BuildAsOne();
                                        buildAsOne = build.BuildAsOne;
                                        if (buildAsOne != null)
                                        {
                                            effectType = "AsOne";
                                        }
                                        else
                                        {
                                            if (build.Descendants<BuildDiagram>().FirstOrDefault() != null)
                                            {
                                                if (build.Descendants<BuildDiagram>().FirstOrDefault().Build != null)
                                                {
                                                    if (build.Descendants<BuildDiagram>().FirstOrDefault().Build.Value.ToString().Equals("lvlAtOnce"))
                                                    {
                                                        effectType = "AtOnce";
                                                    }
                                                    else if (build.Descendants<BuildDiagram>().FirstOrDefault().Build.Value.ToString().Equals("one"))
                                                    {
                                                        effectType = "one";
                                                    }
                                                }
                                                else
                                                {
                                                    effectType = "All";
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                        else if (propKey == PptAnimationSettingEnum.AnimEffectFilter)
                        {
                            // Reads the Filter of the first AnimateEffect anywhere in the slide,
                            // whatever shape it targets or where it sits in the sequence.
                            if (slidePart.Slide.Descendants<AnimateEffect>().FirstOrDefault() != null)
                            {
                                effectType = slidePart.Slide.Descendants<AnimateEffect>().First().Filter.ToString();
                            }
                        }
                        else if (propKey == PptAnimationSettingEnum.AnimEffect_FadeDelayTimePerc || propKey == PptAnimationSettingEnum.AnimEffect_FadeTextType)
                        {
                            //获取幻灯片的动画设置
                            Timing timing = slidePart.Slide.Descendants<Timing>().FirstOrDefault();
                            // With no Timing element, this branch skips both searches and ends
                            // with the not-found ErrInfo.
                            if (timing != null)
                            {
                                // The first shape whose collected text contains Define1 supplies
                                // the id. The search is by text, not by position, so when several
                                // shapes contain it the earliest in document order wins.
                                string shapeId = null;
                                foreach (Shape shape in slidePart.Slide.Descendants<Shape>())
                                {
                                    //从动画定制文件中获取shapeId  需要根据文本内容
                                    string shapeText = GetShapeText(shape);
                                    if (!string.IsNullOrEmpty(shapeText) && shapeText.Contains(Define1))
                                    {
                                        shapeId = shape.NonVisualShapeProperties.NonVisualDrawingProperties.Id.Value.ToString();
                                        break;
                                    }
                                }
                                // For each Iterate, its parent's first ShapeTarget gives the
                                // animated shape id, and that id is compared with the id found by
                                // text.
                                foreach (Iterate iter in timing.Descendants<Iterate>())
                                {
                                    if (iter != null)
                                    {
                                        ShapeTarget sp = iter.Parent.Descendants<ShapeTarget>().FirstOrDefault();
                                        string tempShapeId = sp.ShapeId.Value; //文本框的ShapeId
                                        if (!string.IsNullOrEmpty(shapeId) && shapeId.Equals(tempShapeId))
                                        {
                                            if (propKey == PptAnimationSettingEnum.AnimEffect_FadeDelayTimePerc)
                                            {
                                                // The answer is the iterate's time percentage, read
                                                // as a string.
                                                ksAnswer.KsAnswerTxt = iter.TimePercentage.Val.ToString();
                                            }
                                            else if (propKey == PptAnimationSettingEnum.AnimEffect_FadeTextType)
                                            {
                                                ksAnswer.KsAnswerTxt = iter.Type.ToString();
                                            }
                                            // The method returns on the first matching iterate, so
                                            // the ErrInfo below is set only when nothing matched.
                                            return ksAnswer;
                                        }
                                    }
                                }
                            }
                            // Execution goes on to the next line, so this branch also ends with
                            // KsAnswerTxt set to the still-empty effectType.
                            ksAnswer.ErrInfo = "根据参数没有找到动画设置";
                        }
                        // For the build-by-level and filter branches, an empty string here means
                        // nothing matched; no ErrInfo is set in that case.
                        ksAnswer.KsAnswerTxt = effectType;
                    }
                    else
                    {
                        // Reached when the presentation has no slide id list; the message names
                        // the parsed property key.
                        ksAnswer.KsAnswerDescription = string.Format("目前尚未对【{0}】属性进行解析。", propKey);
                    }
                }
            }
            return ksAnswer;
        }

        /// <summary>
        /// For each paragraph, joins the text of all its runs and appends that with a trailing line
        /// break, skipping paragraphs with no text. For example, paragraphs "Ab", "" and "Cd" give
        /// "Ab", newline, "Cd", newline, and a shape without text gives an empty string.
        /// </summary>
        private string GetShapeText(Shape shp)
        {
            StringBuilder texts = new StringBuilder();
            foreach (Paragraph para in shp.Descendants<Paragraph>())
            {
                StringBuilder paraTexts = new StringBuilder();
                foreach (Text text in para.Descendants<Text>())
                {
                    paraTexts.Append(text.Text);
                }
                if (paraTexts.Length > 0)
                {
                    texts.AppendLine(paraTexts.ToString());
                }
            }
            return texts.ToString();
        }

        /// <summary>
        /// Logger shared by every call on this instance; it is used for the empty-path and
        /// slide-count messages.
        /// </summary>
        private ILogger log = LoggerClient.GetLogger("PptParseParamOfAnimationSettingXml");
	}
}
