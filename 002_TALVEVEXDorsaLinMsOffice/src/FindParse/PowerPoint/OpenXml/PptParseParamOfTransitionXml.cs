/*
 * Reads one property from a slide of a PowerPoint file and returns it as a KsAnswerOfString.
 * GetKsAnswer maps the inherited property key to a PptTransitionEnum value, opens the package
 * read-only and takes the slide at the 1-based SlideNum. It then fills the answer for one of three
 * keys: the size of a picture fill, the kind of gradient fill, or the ShowWhenStopped flag of an
 * audio node. Apart from an empty file name, which throws, problems are reported through ErrInfo
 * and never as exceptions.
 */
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Packaging;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using PPt = DocumentFormat.OpenXml.Presentation;
using OPptParamEnum  = TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey.PptTransitionEnum;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.OpenXml
{
    public class PptParseParamOfTransitionXml : PptParseParam.AbstractPptParseParamOfTransition
    {
        /// <summary>
        /// Logger used for debug traces of rejected input.
        /// </summary>
        private Log.ILogger log = Log.LoggerClient.GetLogger("PptParseParamOfTransitionXml");
        /// <summary>
        /// Relationship type that the fill's target part must have before its bytes are read as an
        /// image.
        /// </summary>
        private const string imageRelationshipType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image";        
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            // The caller passes the path of the answer file as an untyped object; anything that is
            // not a string becomes null here and is rejected below.
            var fileFullName = obj as string;
            #region 异常判断
            if (string.IsNullOrEmpty(fileFullName))
            {
                log.Debug("考生目标文件为空");
                throw new SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData.IllegalMarkParamException("PptParseParamOfTransitionXml", "目标文件为空！");
            }

            var opptEnum = OPptParamEnum.NotSupport;
            try
            {
                // The match is case-insensitive, so "presettexture" also selects PresetTexture; an
                // unknown or null key throws and is mapped to NotSupport.
                opptEnum = (OPptParamEnum)Enum.Parse(typeof(OPptParamEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                opptEnum = OPptParamEnum.NotSupport;
            }
            var ksAnswerOfString = new KsAnswerOfString();
            if (opptEnum == OPptParamEnum.NotSupport)
            {
                ksAnswerOfString.ErrInfo = "不支持的属性类型！";
                return ksAnswerOfString;
            }
            #endregion

            // The package is opened read-only, and the answer is returned from inside the using
            // block so it is disposed on every path.
            using (var presentationDocument = PresentationDocument.Open(fileFullName, false))
            {
                #region 获取 幻灯片 部件
                var presentationPart = presentationDocument.PresentationPart;
                if (presentationPart != null && presentationPart.Presentation != null)
                {
                    SlidePart slidePart = null;
                    var presentation = presentationPart.Presentation;

                    if (presentation.SlideIdList != null)
                    {
                        var slideIds = presentation.SlideIdList.ChildElements;
                        // SlideNum is 1-based, so with 3 slides a SlideNum of 4 is rejected here,
                        // while 3 selects index 2 below.
                        if (SlideNum > slideIds.Count)
                        {
                            ksAnswerOfString.ErrInfo = "SlideNum个数'" + SlideNum + "'大于考生作答幻灯片数量'" + slideIds.Count + "'。";
                            log.Debug(ksAnswerOfString.ErrInfo);
                            return ksAnswerOfString;
                        }
                        var relId = ((PPt.SlideId)(slideIds[(SlideNum - 1)])).RelationshipId;
                        slidePart = (SlidePart)presentationPart.GetPartById(relId);
                    #endregion

                        #region 解析属性
                        if (opptEnum == OPptParamEnum.PresetTexture)
                        {
                            // Only the first BlipFill anywhere in the slide is examined, whether
                            // it belongs to the background or to a shape.
                            var blipFill = slidePart.Slide.Descendants<BlipFill>().FirstOrDefault();
                            if (blipFill != null && blipFill.Blip != null && blipFill.Blip.Embed != null && blipFill.Blip.Embed.HasValue)
                            {
                                #region
                                // The Embed value is a relationship id of the slide part, so the
                                // matching child part is the fill's target.
                                var idPartPair = slidePart.Parts.FirstOrDefault(p => p.RelationshipId == blipFill.Blip.Embed.Value);
                                if (idPartPair != null && idPartPair.OpenXmlPart.RelationshipType == imageRelationshipType)
                                {
                                    //获取幻灯片中图片大小
                                    var ExtensionUri = idPartPair.OpenXmlPart.Uri.OriginalString.TrimStart('/');
                                    // The image bytes are read from the file as a plain zip
                                    // archive, separately from the OpenXml package that is still
                                    // open.
                                    using (var zip = Ionic.Zip.ZipFile.Read(fileFullName))
                                    {
                                        using (MemoryStream memStream = new MemoryStream())
                                        {
                                            zip[ExtensionUri].Extract(memStream);
                                            // Rewinds the stream after extraction so the image
                                            // decoder reads from the first byte.
                                            memStream.Position = 0;
                                            using (System.Drawing.Image ig = System.Drawing.Image.FromStream((Stream)(memStream)))
                                            {
                                                var widthStr = ig.Width.ToString();
                                                var heightStr = ig.Height.ToString();
                                                var fileLengthStr = memStream.Length.ToString();
                                                // For an 800 by 600 image of 12345 bytes the answer
                                                // is "800*600 12345".
                                                ksAnswerOfString.KsAnswerTxt = string.Format("{0}*{1} {2}", widthStr, heightStr, fileLengthStr);
                                            }
                                        }
                                    }
                                }
                                #endregion
                            }
                            else
                            {
                                ksAnswerOfString.ErrInfo = "没有设置背景或背景设置错误";
                            }
                        }
                        else if (opptEnum == OPptParamEnum.GradientPath)
                        {
                            #region
                            var background = slidePart.Slide.Descendants<GradientFill>().FirstOrDefault();
                            if (background != null)
                            {
                                var shadeToTitle = slidePart.Slide.Descendants<PPt.BackgroundProperties>().FirstOrDefault();
                                // ShadeToTitle takes priority over the fill type; the bool's
                                // string form is "True" when set.
                                if (shadeToTitle != null && shadeToTitle.ShadeToTitle != null && shadeToTitle.ShadeToTitle.Value.ToString() == "True")
                                {
                                    ksAnswerOfString.KsAnswerTxt = "ShadeToTitle";
                                }
                                else
                                {
                                    var pathGte = background.Descendants<PathGradientFill>().FirstOrDefault();
                                    var linearGte = background.Descendants<LinearGradientFill>().FirstOrDefault();
                                    // A path gradient reports its path value; a linear one reports
                                    // "Linear". If neither is found, no answer text or error is
                                    // set.
                                    if (pathGte != null && pathGte.Path != null)
                                    {
                                        ksAnswerOfString.KsAnswerTxt = pathGte.Path.Value.ToString();
                                    }
                                    else if (linearGte != null)
                                    {
                                        ksAnswerOfString.KsAnswerTxt = "Linear";
                                    }
                                }
                            }
                            else
                            {
                                ksAnswerOfString.ErrInfo = "没有设置背景或背景设置错误";
                            }
                            #endregion
                        }
                        else if (opptEnum == OPptParamEnum.Play_ShowWhenStopped)
                        {
                            #region
                            if (slidePart.Slide.Timing == null)
                            {
                                ksAnswerOfString.ErrInfo = "未找到音视频文件";
                                return ksAnswerOfString;
                            }
                            // Define1 selects which Audio node to read, counted from 1 in document
                            // order; when it is empty the first is used.
                            var tempDefine1Str = string.IsNullOrEmpty(Define1) ? "1" : Define1;
                            var tempDefine1 = Convert.ToInt32(tempDefine1Str);
                            var currentDefine1 = 0;
                            // Nodes are counted as they are met, so Define1 "3" stops at the third
                            // Audio element under the slide's timing tree.
                            foreach (PPt.Audio aduio in slidePart.Slide.Timing.Descendants<PPt.Audio>())
                            {
                                currentDefine1++;
                                if (currentDefine1 == tempDefine1)
                                {
                                    if (aduio.CommonMediaNode.ShowWhenStopped != null)
                                    {
                                        ksAnswerOfString.KsAnswerTxt = aduio.CommonMediaNode.ShowWhenStopped.Value == true ? "true" : "false";
                                    }
                                    else
                                    {
                                        // When the attribute is absent, the flag is reported as
                                        // true.
                                        ksAnswerOfString.KsAnswerTxt = "true";
                                    }
                                    return ksAnswerOfString;
                                }
                            }

                            // Reached only when fewer Audio nodes exist than the requested
                            // position.
                            ksAnswerOfString.ErrInfo = "未找到指定的音视频文件";
                            #endregion
                        }
                        else
                        {
                            // Keys that parse to a valid enum value but have no branch here get
                            // only a description, not an answer text.
                            ksAnswerOfString.KsAnswerDescription = "目前尚未对【" + opptEnum + "】属性进行解析。";
                        }
                        #endregion
                    }
                }
                // Also reached with no answer text and no error when the presentation part or its
                // slide id list is missing.
                return ksAnswerOfString;
            }
        }
    }


}
