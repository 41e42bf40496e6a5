/*
 * Reports the texture images used by one SmartArt diagram in a Word document as pixel dimensions.
 * GetKsAnswer picks the diagram data part by the 1-based SmartArtNum and takes either its first
 * image part or, when Define1 is "All", every image part. GetZipImage turns each image into a
 * "width*height" string. With Find empty, the sizes are joined into one answer; otherwise the
 * answer is the number of images whose size string contains Find.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System;
using System.Linq;
using DocumentFormat.OpenXml.Office2013.Drawing;
using System.IO;
using System.Drawing;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.OpenXml
{

    public class WordParseParamOfSmartArtXml : AbstractWordParseParamOfSmartArt
    {

        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            KsAnswerOfString ksAnswerOfString = new KsAnswerOfString();
            MainDocumentPart opvbTarget = obj as MainDocumentPart;
            if (opvbTarget == null)
                throw new IllegalMarkParamException("WordParseParamOfSmartArtXml", "不是要求的WordprocessingDocument(OpenXml)类型");

            // Property keys are parsed ignoring case, and unknown keys become NotSupport.
            // SmartArtTexture is the only property handled; any other supported key returns an
            // empty answer.
            WordSmartArtEnum wordSmartArtEnum;
            try
            {
                wordSmartArtEnum = (WordSmartArtEnum)Enum.Parse(typeof(WordSmartArtEnum), OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                wordSmartArtEnum = WordSmartArtEnum.NotSupport;
            }
            if (wordSmartArtEnum == WordSmartArtEnum.NotSupport)
            {
                ksAnswerOfString.ErrInfo = "不支持的属性类型！";
                return ksAnswerOfString;
            }

            Document document = opvbTarget.Document;
            if (wordSmartArtEnum == WordSmartArtEnum.SmartArtTexture)
            {
                // SmartArtNum is 1-based, so with two diagram parts a value of 2 selects the
                // second one through index 1.
                if(opvbTarget.DiagramDataParts.Count() >= SmartArtNum)
                {
                    DiagramDataPart diagramDataPart = opvbTarget.DiagramDataParts.ElementAt(SmartArtNum-1);
                    try
                    {
                        // Only the first image part is checked unless Define1 is exactly "All".
                        int count = 1;
                        if (Define1.Equals("All"))
                        {
                            count = diagramDataPart.ImageParts.Count();
                        }
                        if (string.IsNullOrWhiteSpace(Find))
                        {
                            string ss = "";
                            for (int i = 0; i < count; i++)
                            {
                                ImagePart imagePart = diagramDataPart.ImageParts.ElementAt(i);
                                // Each size is followed by ';', so two 128×128 textures give
                                // "128*128;128*128;".
                                ss += GetZipImage(imagePart) + ";";
                            }
                            ksAnswerOfString.KsAnswerTxt = ss;
                        }
                        else
                        {
                            var f1 = 0;
                            for (int i = 0; i < count; i++)
                            {
                                ImagePart imagePart = diagramDataPart.ImageParts.ElementAt(i);
                                // This is a substring match on the size string, so Find "128"
                                // counts both 128*64 and 64*128.
                                if (GetZipImage(imagePart).Contains(Find))
                                    f1++;
                            }
                            ksAnswerOfString.KsAnswerTxt = f1.ToString();
                        }
                    }
                    catch
                    {
                        // Any failure is reported as no texture having been set, including a
                        // diagram with no image parts, where ElementAt throws.
                        ksAnswerOfString.ErrInfo = string.Format("没有设置第{0}个SmartArt填充纹理", SmartArtNum);
                    }
                }
                else
                    ksAnswerOfString.ErrInfo = string.Format("第{0}个SmartArt不存在！", SmartArtNum);
            }

            return ksAnswerOfString;
        }

        /// <summary>
        /// Decodes the image with System.Drawing to read its pixel width and height; a null part
        /// gives an empty string. The stream and the image are both disposed after reading.
        /// </summary>
        private string GetZipImage(ImagePart img)
        {
            string res = "";
            if (img != null)
            {
                using (Stream stream = img.GetStream())
                {
                    using (var i = Image.FromStream(stream))
                    {
                        var width = i.Width.ToString();
                        var height = i.Height.ToString();
                        res = string.Format("{0}*{1}", width, height);
                    }
                }
            }

            return res;
        }
    }

}
