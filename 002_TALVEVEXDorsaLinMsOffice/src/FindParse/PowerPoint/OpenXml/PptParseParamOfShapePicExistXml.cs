/*
 * Answers questions about pictures in a candidate's PowerPoint package, chosen by matching
 * OpvbKey.PropKey against PptShapePicExistEnum. The package is opened read-only with the Open XML
 * SDK. Picture size and background removal are read from the PicFrame-th picture (1-based,
 * document order) on slide SlideNum. Master picture style and recolor are read from the
 * PicFrame-th picture on the slide master used by the first slide's layout. Each answer is
 * "true"/"false" text or, for size, "height*width"; failures set ErrInfo.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.Log;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using DocumentFormat.OpenXml.Presentation;
using DocumentFormat.OpenXml.Office2010.Drawing;
using System.Drawing;
using Picture = DocumentFormat.OpenXml.Presentation.Picture;
using HslColor = DocumentFormat.OpenXml.Drawing.HslColor;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.OpenXml
{
    /// <summary>
    /// title:PPT解析参数，PPT图片形状对象，xml格式
    /// describe:PPT解析参数，PPT图片形状对象
    /// </summary>
    [Description("XMl例")]
    public class PptParseParamOfShapePicExistXml : AbstractPptParseParamOfShapePicExist
    {
        private ILogger log = LoggerClient.GetLogger("PptParseParamOfShapePicExistXml");
        /// <summary>
        /// 解析Xml文档
        /// </summary>(xml格式)，获取到关键属性后，返回
        /// <param name="obj">扣分对象（文件的完整目录）</param>
        /// <returns></returns>
        public override IKsAnswer GetKsAnswer(object obj,string scoringResourcePath)
        {
            // A non-string obj becomes null and is rejected by the empty check below.
            string strPptPackageFileName = obj as string;

            if (string.IsNullOrEmpty(strPptPackageFileName))
            {
                log.Debug("考生目标文件为空");
                throw new IllegalMarkParamException("PptParseParamOfShapePicExistXml", "目标文件为空！");
            }
            PptShapePicExistEnum proType = PptShapePicExistEnum.NotSupport;

            try
            {
                // Case-insensitive parse; unknown or missing keys become NotSupport and return an
                // ErrInfo answer.
                proType = (PptShapePicExistEnum)Enum.Parse(typeof(PptShapePicExistEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception ex)
            {
                proType = PptShapePicExistEnum.NotSupport;
            }

            //声明分值对象
            var ksAnswer = new KsAnswerOfString();
            if (proType == PptShapePicExistEnum.NotSupport)
            {
                ksAnswer.ErrInfo = "不支持的属性类型！";
                return ksAnswer;
            }
            var returnVal = new KsAnswerOfString();

            // SlideNum must be at least 1 for every key, including the master keys that never use
            // it, because it indexes the slide list as SlideNum - 1.
            if (SlideNum < 1)
            {
                returnVal.ErrInfo = "SlideNum参数为'" + SlideNum.ToString()+"',设置错误!";
                log.Debug(returnVal.ErrInfo); 
                 return returnVal;
            }

            // Opened read-only; the using block closes the package on every return inside it.
            using (PresentationDocument presentationDoc = PresentationDocument.Open(strPptPackageFileName, false))
            {
                PresentationPart presentationDocPart = presentationDoc.PresentationPart;
                if (presentationDocPart != null && presentationDocPart.Presentation != null)
                {
                    // These two keys read a picture on the slide chosen by SlideNum.
                    if (proType == PptShapePicExistEnum.PicSize || proType == PptShapePicExistEnum.IsPicBackgroundRemoval)
                    {
                        DocumentFormat.OpenXml.Presentation.Presentation presentation = presentationDocPart.Presentation;
                        if (presentation.SlideIdList != null)
                        {
                            // Slides are listed in presentation order; a SlideNum past the end is
                            // rejected with an ErrInfo giving both numbers.
                            OpenXmlElementList slideIds = presentation.SlideIdList.ChildElements;
                            //判断用户作答幻灯片数量与题目要求的图片编号大小
                            if (SlideNum > slideIds.Count)
                            {
                                returnVal.ErrInfo = "SlideNum个数'" + SlideNum.ToString() + "'大于考生作答幻灯片数量'" + slideIds.Count.ToString() + "'。";
                                log.Debug(returnVal.ErrInfo); 
                                return returnVal;
                            }
                            //获取一张幻灯片，获取到对应的id
                            string relId = (slideIds[SlideNum - 1] as SlideId).RelationshipId;
                            // The relationship id resolves the slide part through the presentation
                            // part, which owns slide relationships.
                            SlidePart slidePart = presentationDocPart.GetPartById(relId) as SlidePart;
                            if (slidePart != null && slidePart.Slide != null)
                            {
                                //遍历图片
                                int indexPicFrame = 0;
                                // Pictures are counted in document order across the whole slide,
                                // so a picture inside a group still counts.
                                foreach (var r in slidePart.Slide.Descendants<Picture>())
                                {
                                    indexPicFrame++;
                                    //查找是否是题目要求的图片元素
                                    if (indexPicFrame == this.PicFrame)
                                    {
                                        if (proType == PptShapePicExistEnum.PicSize)
                                        {
                                            //图片rId，如：rId2
                                            string rId = r.BlipFill.Blip.Embed.Value;
                                            // The blip's embed id is resolved against the slide
                                            // part, which owns the image relationship.
                                            ImagePart imagePart = (ImagePart)slidePart.GetPartById(rId);
                                            // Example: a 600-pixel-high, 800-pixel-wide image
                                            // gives the answer "600*800", height first.
                                            Image img=Image.FromStream(imagePart.GetStream());
                                            //高度*宽度
                                            returnVal.KsAnswerTxt = img.Size.Height.ToString() + "*" + img.Size.Width.ToString();
                                            returnVal.KsAnswerDescription = "图片高度和宽度为:'" + returnVal.KsAnswerTxt + "'";
                                        }
                                        else if (proType == PptShapePicExistEnum.IsPicBackgroundRemoval)
                                        {
                                            //检查是否图片进行背景删除操作
                                            BackgroundRemoval bgr = r.Descendants<BackgroundRemoval>().FirstOrDefault();
                                            // Any background-removal element inside the picture
                                            // counts as removed, whatever its content.
                                            returnVal.KsAnswerTxt = bgr != null ? "true" : "false";
                                        }
                                        return returnVal;
                                    }
                                }
                            }
                        }
                        // Reached when PicFrame is below 1 or larger than the number of pictures,
                        // or when there is no slide list or slide part.
                        returnVal.ErrInfo = "从考生作答中未得到要求的图片信息!";
                    }
                    else if (proType == PptShapePicExistEnum.MasterPicStyle || proType == PptShapePicExistEnum.MasterPicRecolor)
                    {
                        // The master keys always start from the first slide and ignore SlideNum
                        // beyond the earlier check.
                        DocumentFormat.OpenXml.Presentation.Presentation presentation = presentationDocPart.Presentation;
                        OpenXmlElementList slideIds = presentation.SlideIdList.ChildElements;
                        //获取一张幻灯片，获取到对应的id
                        string relId = (slideIds[0] as SlideId).RelationshipId;
                        // Master lookup goes slide, then its layout, then that layout's master, so
                        // only the master behind the first slide is examined.
                        SlidePart slidePart = presentationDocPart.GetPartById(relId) as SlidePart;
                        SlideMasterPart slideMasterPart = slidePart.SlideLayoutPart.SlideMasterPart;
                        SlideMaster slideMaster = slideMasterPart.SlideMaster;
                        //遍历图片
                        int indexPicFrame = 0;
                        // Pictures placed on the master itself are counted in document order, and
                        // PicFrame selects one of them.
                        foreach (var r in slideMaster.Descendants<Picture>())
                        {
                            indexPicFrame++;
                            if (indexPicFrame == this.PicFrame)
                            {
                                if (proType == PptShapePicExistEnum.MasterPicStyle)
                                {
                                    //是否在幻灯片母版中对图片使用形状样式,
                                    //r.ShapeProperties节点中要求特效的节点路径如下:
                                    //<a:effectLst>
                                    //  <a:outerShdw blurRad="254000" dist="279400" dir="5400000" sx="102000" sy="102000" rotWithShape="0">
                                    //<a:srgbClr val="000000">
                                    //    <a:alpha val="15000" />
                                    //  </a:srgbClr>
                                    //</a:outerShdw>
                                    //</a:effectLst>
                                    if (r.ShapeProperties.Descendants<EffectList>().FirstOrDefault() != null)
                                    {
                                        // Any effect list in the picture's shape properties counts
                                        // as a style, even an empty one.
                                        returnVal.KsAnswerTxt = "true";
                                    }
                                    else
                                    {
                                        returnVal.KsAnswerTxt = "false";
                                    }
                                    return returnVal;
                                }
                                else if (proType == PptShapePicExistEnum.MasterPicRecolor)
                                {
                                    // Recolor is recognised only as a duotone effect on the
                                    // picture's blip.
                                    if (r.BlipFill.Blip.Descendants<Duotone>().FirstOrDefault() != null)
                                    {
                                        Duotone duotone = r.BlipFill.Blip.Descendants<Duotone>().FirstOrDefault();
                                        // The duotone must hold at least one colour element of any
                                        // of these six kinds; a duotone without colours answers
                                        // "false".
                                        if (duotone.Descendants<PresetColor>().FirstOrDefault() != null
                                            || duotone.Descendants<SystemColor>().FirstOrDefault() != null
                                            || duotone.Descendants<SchemeColor>().FirstOrDefault() != null
                                            || duotone.Descendants<HslColor>().FirstOrDefault() != null
                                            || duotone.Descendants<RgbColorModelHex>().FirstOrDefault() != null
                                            || duotone.Descendants<RgbColorModelPercentage>().FirstOrDefault() != null)
                                        {
                                            returnVal.KsAnswerTxt = "true";
                                            return returnVal;
                                        }
                                    }
                                    // No duotone, or one without colour elements, answers "false".
                                    returnVal.KsAnswerTxt = "false";
                                    return returnVal;
                                }
                                break;
                            }
                        }
                        // Reached when the master has fewer pictures than PicFrame, or PicFrame is
                        // below 1.
                        returnVal.ErrInfo = "未找到母版中的图片";
                    }
                }
            }
            // Keys without a branch, and the error paths above, return here; only the ErrInfo set
            // earlier distinguishes them.
            return returnVal;
        }
    }
}
