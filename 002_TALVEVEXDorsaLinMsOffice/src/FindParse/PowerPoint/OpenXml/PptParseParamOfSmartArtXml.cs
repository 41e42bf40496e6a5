/*
 * Reads a PowerPoint file through the Open XML SDK and answers one SmartArt-related question about
 * a chosen slide. The question is picked by parsing the property key into a PptSmartArtEnum case.
 * GetKsAnswer checks the file name and key, opens the package read-only and resolves the slide
 * from the 1-based SlideNum through the slide id list. It then runs one branch: hyperlink lookup
 * on diagram points matched by Find, the build sequence of the slide's graphic animation, image
 * lists or counts for the SmartArtNum-th diagram part, or a node's type or hierarchy branch found
 * by exact text. Image branches call GetZipImage, which reads the same file again as a zip archive
 * to measure each picture. Results go into a KsAnswerOfString as answer text, error info or a
 * description.
 */
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using DocumentFormat.OpenXml;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.Log;
using Ionic.Zip;
using System.Drawing;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using DocumentFormat.OpenXml.Drawing.Diagrams;
using DocumentFormat.OpenXml.Drawing;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.OpenXml
{
    /// <summary>
    /// 文档中对象操作分析参数类（以下简称参数类）
    /// *** 二级Key ： PptSmartArtEnum
    /// 不同参数类由其负责生成，然后传递给标记类，由标记类完成标记。
    /// </summary>
    public class PptParseParamOfSmartArtXml : AbstractPptParseParamOfSmartArt
    {
        /// <summary>
        /// Logger for this class; in this file it is only written to when the target file name is
        /// empty.
        /// </summary>
        ILogger log = LoggerClient.GetLogger("PptParseParamOfSmartArtXml");

        /// <summary>
        /// obj must be the candidate's file path as a string; scoringResourcePath is not read here.
        /// An empty path throws, while an unknown key or a missing slide returns an answer carrying
        /// ErrInfo instead of throwing.
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            string filNam = obj as string;
            if (string.IsNullOrEmpty(filNam))
            {
                log.Debug("考生目标文件为空", new object[0]);
                throw new IllegalMarkParamException("PptParseParamOfSmartArtXml", "目标文件为空！");
            }
            // Enum.Parse ignores case here. A null or unrecognised key throws, and the catch maps
            // that to NotSupport so the check below reports it.
            PptSmartArtEnum actionType = PptSmartArtEnum.NotSupport;
            try
            {
                actionType = (PptSmartArtEnum)Enum.Parse(typeof(PptSmartArtEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                actionType = PptSmartArtEnum.NotSupport;
            }
            var ksanswer = new KsAnswerOfString();
            if (actionType == PptSmartArtEnum.NotSupport)
            {
                ksanswer.ErrInfo = "不支持的属性类型！";
                return ksanswer;
            }
            // The package is opened read-only and disposed at the end of this block, so every
            // branch must finish its reads inside it.
            using (PresentationDocument pptDoc = PresentationDocument.Open(filNam, false))
            {
                PresentationPart presentationPart = pptDoc.PresentationPart;
                if (presentationPart == null)
                {
                    ksanswer.ErrInfo = "打开文件‘" + filNam + "’出错";
                    return ksanswer;
                }
                var pptPrst = presentationPart.Presentation;
                // Slide order follows the children of the slide id list. Only the upper bound of
                // SlideNum is checked before it is used as a 1-based index.
                var slideLst = pptPrst.SlideIdList.ChildElements;
                int slideNumInPptFil = slideLst.Count;
                if (this.SlideNum > slideNumInPptFil)
                {
                    ksanswer.ErrInfo = "未在文件中找到指定的幻灯片！";
                    return ksanswer;
                }
                // SlideNum is 1-based, so slide 3 is child index 2. Its relationship id is then
                // resolved to the slide part.
                SlideId sldeID = slideLst[this.SlideNum - 1] as SlideId;
                var RelationshipId = sldeID.RelationshipId;
                var slidePart = presentationPart.GetPartById((System.String)RelationshipId) as SlidePart;
                // Both hyperlink keys search every diagram data part of the slide and every point
                // in it. The first point that has a click hyperlink and whose trimmed text
                // contains Find decides the answer for the whole slide.
                if (actionType == PptSmartArtEnum.SmartArthlinkClick || actionType == PptSmartArtEnum.SmartArthlinkClickUri)
                {
                    //Find是指的字符包含的字符串
                    var diagramDataParts = slidePart.DiagramDataParts;
                    if (diagramDataParts.Count() > 0)
                    {
                        foreach (DiagramDataPart item in diagramDataParts)
                        {
                            if (item.DataModelRoot.PointList != null)
                            {
                                // The point count is read once and each point is addressed by
                                // index.
                                var pointcount = item.DataModelRoot.PointList.ChildElements.Count;
                                for (int i = 0; i < pointcount; i++)
                                {
                                    // Points without a hlinkClick element are skipped, even when
                                    // their text matches.
                                    if (item.DataModelRoot.PointList.ChildElements[i].Descendants<HyperlinkOnClick>().FirstOrDefault() != null)
                                    {
                                        var mstr = item.DataModelRoot.PointList.ChildElements[i].InnerText;
                                        // The point text and Find are both lower-cased
                                        // before Contains, so the match ignores case.
                                        if (!string.IsNullOrEmpty(mstr) && mstr.Trim().ToLower().Contains(this.Find.ToLower()))
                                        {
                                            if (actionType == PptSmartArtEnum.SmartArthlinkClick)
                                            {
                                                // Returns the hyperlink's action attribute, empty for
                                                // a web link, which has none.
                                                ksanswer.KsAnswerTxt = item.DataModelRoot.PointList.ChildElements[i].Descendants<HyperlinkOnClick>().FirstOrDefault().Action?.Value ?? "";
                                            }
                                            else if (actionType == PptSmartArtEnum.SmartArthlinkClickUri)
                                            {
                                                // Returns the target the relationship id points to (a
                                                // web address or a part), looked up through the data
                                                // part that owns the point.
                                                var rId = item.DataModelRoot.PointList.ChildElements[i].Descendants<HyperlinkOnClick>().FirstOrDefault().Id.Value.ToString();
                                                // Web targets are stored as hyperlink relationships
                                                // on the data part. When none has this id, the id is
                                                // resolved as an internal part and that part's Uri
                                                // is returned instead.
                                                ksanswer.KsAnswerTxt = (item.HyperlinkRelationships.FirstOrDefault(h => h.Id == rId)?.Uri ?? item.GetPartById(rId).Uri).ToString();
                                            }
                                            return ksanswer;
                                        }
                                    }
                                }

                            }
                        }
                    }
                    // Reached when the slide has no diagram data parts or no point matched,
                    // whichever part was searched.
                    ksanswer.ErrInfo = "未找到指定的链接";
                    return ksanswer;
                }
                // Reads only the first bldGraphic inside the slide's first timing element. With no
                // timing or no bldGraphic, the answer text stays empty and no ErrInfo is set.
                if (actionType == PptSmartArtEnum.SmartArtEffectOptions_Sequence_Xml)
                {
                    string str = "";
                    if (slidePart.Slide.Descendants<Timing>().FirstOrDefault() != null && slidePart.Slide.Descendants<Timing>().FirstOrDefault().Descendants<BuildGraphics>().FirstOrDefault() != null)
                    {
                        var pGShapeAnimation = slidePart.Slide.Descendants<Timing>().FirstOrDefault().Descendants<BuildGraphics>().FirstOrDefault();
                        // A bldAsOne child means the graphic is animated as one object, and this
                        // check takes priority over any sub-element build setting.
                        if (pGShapeAnimation.BuildAsOne != null)
                        {
                            str = "作为一个对象";
                        }
                        else if (pGShapeAnimation.BuildSubElement.BuildDiagram != null)
                        {
                            var type = pGShapeAnimation.BuildSubElement.BuildDiagram.Build;
                            // With no build attribute on the diagram build, the answer is "整批发送".
                            // A value that matches none of the three cases below leaves the text
                            // empty.
                            if (type == null)
                            {
                                str = "整批发送";
                            }
                            else
                            {
                                // The build value is turned into a string and compared by exact,
                                // case-sensitive match against three fixed names.
                                switch (type.Value.ToString())
                                {
                                    case "lvlAtOnce":
                                        str = "一次级别";
                                        break;
                                    case "lvlOne":
                                        str = "逐个级别";
                                        break;
                                    case "one":
                                        str = "逐个";
                                        break;
                                }
                            }
                        }
                    }
                    ksanswer.KsAnswerTxt = str;
                    return ksanswer;
                }
                // SmartArtNum is a 1-based index into the slide's persisted layout parts. Any
                // exception while reading the part, its images or the zip entries is turned into
                // the ErrInfo below, which includes an index that is too large.
                if (actionType == PptSmartArtEnum.SmartArtTexture)
                {
                    try
                    {
                        string str = "";
                        DiagramPersistLayoutPart daigpart = slidePart.DiagramPersistLayoutParts.ElementAt(SmartArtNum - 1);
                        int picCount = 1;
                        // The comparison with "All" is case-sensitive. With any other Define1 only
                        // the first image is read, and a part with no images throws into the
                        // catch.
                        if (this.Define1.Equals("All"))
                        {
                            picCount = daigpart.ImageParts.Count();
                        }
                        for (int i = 0; i < picCount; i++)
                        {
                            ImagePart partImage = daigpart.ImageParts.ElementAt(i);
                            // Each image adds "width*height length;". For example, two pictures
                            // give "640*480 52341;800*600 90000;".
                            str += this.GetZipImage(partImage, filNam) + ";";
                        }
                        ksanswer.KsAnswerTxt = str;

                    }
                    catch
                    {
                        ksanswer.ErrInfo = string.Format("没有设置第{0}张幻灯片第{1}个SmartArt填充纹理", SlideNum, SmartArtNum);
                    }
                    return ksanswer;
                }
                // Counts the image parts under the SmartArtNum-th persisted layout part. If there
                // is no such SmartArt, the answer is "0" rather than an error.
                if (actionType == PptSmartArtEnum.SmartArtPicNum)
                {
                    if ((slidePart.DiagramPersistLayoutParts.Count() >= SmartArtNum))
                    {
                        DiagramPersistLayoutPart daigpart = slidePart.DiagramPersistLayoutParts.ElementAt(SmartArtNum - 1);
                        ksanswer.KsAnswerTxt = daigpart.ImageParts.Count().ToString();
                    }
                    else
                    {
                        ksanswer.KsAnswerTxt = "0";
                    }
                    // The description is set in both cases, so it is present even when the count
                    // falls back to "0".
                    ksanswer.KsAnswerDescription = string.Format("第{0}张幻灯片，第{1}个SmartArt中图片数量", SlideNum, SmartArtNum);
                    return ksanswer;
                }
                // Lists every image under the SmartArtNum-th diagram data part, ignoring Define1.
                // A missing SmartArt sets ErrInfo, and the answer text is still set, to an empty
                // string.
                if (actionType == PptSmartArtEnum.SmartArtBgTexture)
                {
                    string str = "";
                    if ((slidePart.DiagramDataParts.Count() >= SmartArtNum))
                    {
                        DiagramDataPart diagData = slidePart.DiagramDataParts.ElementAt(SmartArtNum - 1);
                        int imgCount = diagData.ImageParts.Count();
                        for (int i = 0; i < imgCount; i++)
                        {
                            ImagePart partImage = diagData.ImageParts.ElementAt(i);
                            str += this.GetZipImage(partImage, filNam) + ";";
                        }
                    }
                    else
                    {
                        ksanswer.ErrInfo = string.Format("第{0}张幻灯片中不存在第{1}个SmartArt", SlideNum, SmartArtNum);
                    }
                    ksanswer.KsAnswerTxt = str;
                    return ksanswer;
                }
                // Both node keys find the first point, across all data parts of the slide, whose
                // trimmed text equals Find, ignoring case. Unlike the hyperlink search, a partial
                // match is not enough.
                if (actionType == PptSmartArtEnum.SmartArtNodeIsAssistantByText ||
                    actionType == PptSmartArtEnum.SmartArtNodeLayoutByText)
                {
                    var diagramDataParts = slidePart.DiagramDataParts;
                    if (diagramDataParts.Count() > 0)
                    {
                        foreach (DiagramDataPart item in diagramDataParts)
                        {
                            if (item.DataModelRoot.PointList != null)
                            {
                                var pointcount = item.DataModelRoot.PointList.ChildElements.Count;
                                for (int i = 0; i < pointcount; i++)
                                {
                                    // Only points that contain at least one a:t element are
                                    // tested. This skips points that carry no text.
                                    if (item.DataModelRoot.PointList.ChildElements[i].Descendants<DocumentFormat.OpenXml.Drawing.Text>().FirstOrDefault() != null)
                                    {
                                        var mstr = item.DataModelRoot.PointList.ChildElements[i].InnerText;
                                        if (!string.IsNullOrEmpty(mstr) && Find.Equals(mstr.Trim(), StringComparison.OrdinalIgnoreCase))
                                        {
                                            // A matching child that is not a dgm:pt element falls
                                            // to the branch that sets "找到的节点未设置类型！".
                                            var point = item.DataModelRoot.PointList.ChildElements[i] as DocumentFormat.OpenXml.Drawing.Diagrams.Point;
                                            if (point != null)
                                            {
                                                if (actionType == PptSmartArtEnum.SmartArtNodeIsAssistantByText)
                                                {
                                                    if (point.Type != null)
                                                    {
                                                        // Returns the point's type attribute as text. A node
                                                        // with no type attribute gets ErrInfo instead.
                                                        ksanswer.KsAnswerTxt = point.Type.ToString();
                                                    }
                                                    else
                                                    {
                                                        ksanswer.ErrInfo = "找到节点，但是未设置类型！";
                                                    }

                                                    return ksanswer;
                                                }
                                                else if (actionType == PptSmartArtEnum.SmartArtNodeLayoutByText)
                                                {
                                                    // The node's modelId links it to its layout
                                                    // settings. The property set whose presAssocID
                                                    // equals that id holds the node's hierarchy branch,
                                                    // if one is set.
                                                    var modelid = point.ModelId.Value;
                                                    var propertySets = item.DataModelRoot.PointList.Descendants<PropertySet>();
                                                    foreach (var itemps in propertySets)
                                                    {
                                                        if (itemps != null && itemps.PresentationElementId != null && modelid.Equals(itemps.PresentationElementId.Value))
                                                        {
                                                            var hiBr = itemps.Descendants<HierarchyBranch>().FirstOrDefault();
                                                            if (hiBr != null)
                                                            {
                                                                // A hierBranch element with an empty or missing
                                                                // value is reported as "standard".
                                                                if (!string.IsNullOrEmpty((string)hiBr.Val))
                                                                {
                                                                    ksanswer.KsAnswerTxt = hiBr.Val.Value.ToString();
                                                                }
                                                                else
                                                                {
                                                                    ksanswer.KsAnswerTxt = "standard";
                                                                }
                                                                return ksanswer;
                                                            }
                                                            // The first property set linked to the node decides
                                                            // the result. If it has no hierBranch, the search
                                                            // stops and falls through to the error below.
                                                            break;
                                                        }
                                                    }
                                                    ksanswer.ErrInfo = "未找到指定节点的布局";
                                                    return ksanswer;
                                                }
                                            }
                                            else
                                            {
                                                // Sets ErrInfo and returns at once. Later data parts
                                                // are not searched for another match.
                                                ksanswer.ErrInfo = "找到的节点未设置类型！";
                                            }
                                            return ksanswer;
                                        }
                                    }
                                }

                            }
                        }
                    }
                    ksanswer.ErrInfo = "未找到指定的节点";
                    return ksanswer;

                }
            }
            // Reached only when the key parsed to a case that none of the branches above handles.
            // The answer is then returned with no text and no error.
            return ksanswer;


        }

        ///你想要提取图片的zip文件，然后你需要提取的图片在压缩包内部的地址
        private string GetZipImage(ImagePart img, string fileFullName)
        {
            // Returns "" for a null image. Otherwise it returns "width*height length", where
            // length is the byte size of the extracted entry, for example "640*480 52341".
            string str = "";
            if (img != null)
            {
                // Part URIs start with a slash but zip entry names do not. For example,
                // "/ppt/media/image1.png" becomes "ppt/media/image1.png".
                var uristr = img.Uri.OriginalString.TrimStart(new char[] { '/' });

                using (ZipFile myzipFile = ZipFile.Read(fileFullName))
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        ZipEntry imageEntry = myzipFile[uristr];
                        // The stream is filled and rewound before Image.FromStream, and must stay
                        // open while the image is in use, hence the nested usings.
                        imageEntry.Extract(stream);
                        // Extract leaves the stream position at the end of the data. Without this
                        // rewind the image would be decoded from an empty read.
                        stream.Position = 0;
                        using (Image _img = Image.FromStream(stream))
                        {
                            var weight = _img.Width.ToString();
                            var height = _img.Height.ToString();
                            var len = stream.Length.ToString();
                            str = string.Format("{0}*{1} {2}", weight, height, len);
                        }
                    }
                }
            }
            return str;
        }
    }
}
