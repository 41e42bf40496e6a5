/*
 * Reads one picture-related property from a Word main document part and returns it as a string
 * answer for scoring. GetKsAnswer turns the inherited property key into a WordPictureEnu value,
 * returns an error answer for an unknown key, and otherwise runs one branch per property. Several
 * branches walk the DrawingML pictures in the body and pick the ones whose non-visual name, or
 * description, contains Pic_Name. Define1 switches units and chooses which OLE attributes are
 * reported. When nothing matches, the boolean-style answers stay "false" and the name answer stays
 * empty.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.Linq;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using DocumentFormat.OpenXml.Vml.Office;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Drawing.Pictures;
using DocumentFormat.OpenXml.Vml;
using DocumentFormat.OpenXml.Office2010.Drawing;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using Paragraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;
using Picture = DocumentFormat.OpenXml.Drawing.Pictures.Picture;
using NonVisualDrawingProperties = DocumentFormat.OpenXml.Drawing.Pictures.NonVisualDrawingProperties;
using Shape = DocumentFormat.OpenXml.Vml.Shape;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.OpenXml
{
    public class WordParseParamOfPictureXml : AbstractWordParseParamOfFormatPicture
    {
        /// <summary>
        /// Expects obj to be the MainDocumentPart; any other type throws IllegalMarkParamException
        /// instead of returning an error answer. scoringResourcePath is not read in this method.
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            KsAnswerOfString ksAnswerOfString = new KsAnswerOfString();
            MainDocumentPart opvbTarget = obj as MainDocumentPart;
            if (opvbTarget == null)
                throw new IllegalMarkParamException("WordParseParamOfDocumentXml", "不是要求的WordprocessingDocument(OpenXml)类型");

            WordPictureEnu wordPictureEnu;
            try
            {
                // Parsing ignores case. A key that matches no member makes Enum.Parse throw, and
                // that is turned into NotSupport, so both cases give the same error answer.
                wordPictureEnu = (WordPictureEnu)Enum.Parse(typeof(WordPictureEnu), OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                wordPictureEnu = WordPictureEnu.NotSupport;
            }
            if (wordPictureEnu == WordPictureEnu.NotSupport)
            {
                ksAnswerOfString.ErrInfo = "不支持的属性类型！";
                return ksAnswerOfString;
            }

            Document document = opvbTarget.Document;
            string sPicName = "";
            // Searches paragraphs in document order, and within each one only its direct child
            // runs (local name "r"), for the first picture whose name contains Pic_Name ignoring
            // case. The sPicName checks stop both outer loops once a name is found.
            if (wordPictureEnu == WordPictureEnu.PictureName)
            {
                Body body = document.Body;
                int paracount = body.Descendants<Paragraph>().Count();
                for (int i = 0; i < paracount; i++)
                {
                    // Each paragraph is looked up again by index on every access. Descendants
                    // walks the whole body, so paragraphs nested inside tables are visited as
                    // well.
                    int runcount = body.Descendants<Paragraph>().ElementAtOrDefault(i).ChildElements.Count;
                    if (!string.IsNullOrEmpty(sPicName))
                        break;
                    for (int j = 0; j < runcount; j++)
                    {
                        if (!string.IsNullOrEmpty(sPicName))
                            break;
                        if (body.Descendants<Paragraph>().ElementAtOrDefault(i).ChildElements[j].LocalName == "r")
                        {
                            int piccount = body.Descendants<Paragraph>().ElementAtOrDefault(i).ChildElements[j].Descendants<Picture>().Count();
                            if (piccount > 0)
                            {
                                for (int k = 0; k < piccount; k++)
                                {
                                    Picture pic = body.Descendants<Paragraph>().ElementAtOrDefault(i).ChildElements[j].Descendants<Picture>().ElementAt(k);
                                    // Example: with Pic_Name "logo", a picture named "Company LOGO
                                    // 2" matches, and its name is returned exactly as stored, not
                                    // lowercased.
                                    if (pic.NonVisualPictureProperties.NonVisualDrawingProperties.Name.ToString().ToLower().Contains(Pic_Name.ToLower()))
                                    {
                                        sPicName = (string)pic.NonVisualPictureProperties.NonVisualDrawingProperties.Name;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                ksAnswerOfString.KsAnswerTxt = sPicName;
            }
            else if (wordPictureEnu == WordPictureEnu.IsPictureExist || wordPictureEnu == WordPictureEnu.PicShpPropExtCx || wordPictureEnu == WordPictureEnu.PicShpPropExtCy)
            {
                // Unlike the name search, this match is case-sensitive and also accepts Pic_Name
                // inside the description. The first matching picture decides the answer and
                // returns at once, so later pictures are never examined.
                ksAnswerOfString.KsAnswerTxt = "false";

                foreach (Picture picture in document.Body.Descendants<Picture>())
                {
                    NonVisualDrawingProperties nonVisualDrawingProperties = picture.NonVisualPictureProperties.Descendants<NonVisualDrawingProperties>().FirstOrDefault();
                    if (nonVisualDrawingProperties != null
                        && nonVisualDrawingProperties.Name != null
                        && ((nonVisualDrawingProperties.Name.Value.Contains(Pic_Name)
                        || (nonVisualDrawingProperties.Description != null && nonVisualDrawingProperties.Description.Value.Contains(Pic_Name)))))
                    {
                        if (wordPictureEnu == WordPictureEnu.IsPictureExist)
                        {
                            ksAnswerOfString.KsAnswerTxt = "true";
                        }
                        else if (wordPictureEnu == WordPictureEnu.PicShpPropExtCx)
                        {
                            // Extents are in EMUs. Dividing by 360000, the EMUs in a centimetre,
                            // gives centimetres when Define1 asks for 厘米: Cx 1800000 gives "5.00".
                            // Otherwise the raw EMU count is returned.
                            if (Define1.Contains("厘米"))
                                ksAnswerOfString.KsAnswerTxt = ((long)picture.ShapeProperties.Transform2D.Extents.Cx / 360000d).ToString("0.00");
                            else
                                ksAnswerOfString.KsAnswerTxt = picture.ShapeProperties.Transform2D.Extents.Cx.ToString();
                        }
                        else if (wordPictureEnu == WordPictureEnu.PicShpPropExtCy)
                        {
                            if (Define1.Contains("厘米"))
                                ksAnswerOfString.KsAnswerTxt = ((long)picture.ShapeProperties.Transform2D.Extents.Cy / 360000d).ToString("0.00");
                            else
                                ksAnswerOfString.KsAnswerTxt = picture.ShapeProperties.Transform2D.Extents.Cy.ToString();
                        }
                        return ksAnswerOfString;
                    }
                }
            }
            else if (wordPictureEnu == WordPictureEnu.EmbeddedObjectAttr)
            {
                // Builds a pipe-separated attribute string across all embedded objects that
                // contain an OleObject element. Define1 chooses both the filter and which
                // attributes are appended.
                string res = "";
                foreach (EmbeddedObject pic in document.Body.Descendants<EmbeddedObject>())
                {
                    OleObject oleObject = pic.Descendants<OleObject>().FirstOrDefault();
                    if (oleObject != null)
                    {
                        // Without a ProgId filter in Define1, each object's Type is reported. With
                        // one, the text after "ProgId：" up to the first '|' is a case-insensitive
                        // substring filter: Define1 "ProgId：Excel|UpdateMode" keeps only objects
                        // whose ProgId contains "EXCEL".
                        if (!Define1.Contains("ProgId："))
                        {
                            res += string.Format("ProgId：{0}", oleObject.Type);
                        }
                        else
                        {
                            string d1 = Define1.Replace("ProgId：", "");
                            if (d1.IndexOf('|') != -1)
                            {
                                d1 = d1.Substring(0, d1.IndexOf('|'));
                            }
                            if (!oleObject.ProgId.ToString().ToUpper().Contains(d1.ToUpper()))
                            {
                                continue;
                            }
                        }

                        // A missing UpdateMode still adds its label, followed by an empty value.
                        if (Define1.Contains("UpdateMode"))
                        {
                            res += string.Format("UpdateMode：{0}|", oleObject.UpdateMode != null ? oleObject.UpdateMode.Value.ToString() : "");
                        }
                        if (Define1.Contains("大小"))
                        {
                            Shape shape = pic.Descendants<Shape>().FirstOrDefault();
                            if (shape != null)
                            {
                                // The size is the raw VML style string of the first Shape in the
                                // object; it is not parsed into numbers.
                                res += string.Format("大小：{0}|", shape.Style.ToString());
                            }
                        }
                    }
                }
                // Trimming removes the leading and trailing pipes left by the appended segments.
                ksAnswerOfString.KsAnswerTxt = res.Trim('|');
            }
            else if (wordPictureEnu == WordPictureEnu.IsPictureArtEffect)
            {
                // A picture counts as having an artistic effect when its first blip extension
                // contains an ImageProperties element. Only pictures matched by Pic_Name are
                // considered, and the first hit ends the loop.
                ksAnswerOfString.KsAnswerTxt = "false";
                foreach (Picture picture in document.Body.Descendants<Picture>())
                {
                    NonVisualDrawingProperties nonVisualDrawingProperties = picture.NonVisualPictureProperties.Descendants<NonVisualDrawingProperties>().FirstOrDefault();
                    if (nonVisualDrawingProperties != null
                        && nonVisualDrawingProperties.Name != null
                        && ((nonVisualDrawingProperties.Name.Value.Contains(Pic_Name)
                        || (nonVisualDrawingProperties.Description != null && nonVisualDrawingProperties.Description.Value.Contains(Pic_Name)))))
                    {
                        var blip = picture.Descendants<BlipExtension>().FirstOrDefault();
                        if (blip != null && blip.Descendants<ImageProperties>().Count() > 0)
                        {
                            ksAnswerOfString.KsAnswerTxt = "true";
                            break;
                        }
                    }
                }
            }
            else if (wordPictureEnu == WordPictureEnu.PictureCount)
            {
                // Counts every pic:pic element in the body, regardless of Pic_Name.
                ksAnswerOfString.KsAnswerTxt = document.Body.Descendants<Picture>().Count().ToString();
            }
            else if (wordPictureEnu == WordPictureEnu.PictureStyleFlag)
            {
                // Reports "true" when the shape properties of any matching picture contain an
                // EffectList. The loop keeps going after a hit, but the answer can only change
                // from "false" to "true".
                ksAnswerOfString.KsAnswerTxt = "false";
                foreach (Picture picture in document.Body.Descendants<Picture>())
                {
                    NonVisualDrawingProperties nonVisualDrawingProperties = picture.NonVisualPictureProperties.Descendants<NonVisualDrawingProperties>().FirstOrDefault();
                    if (nonVisualDrawingProperties != null
                        && nonVisualDrawingProperties.Name != null
                        && ((nonVisualDrawingProperties.Name.Value.Contains(Pic_Name)
                        || (nonVisualDrawingProperties.Description != null && nonVisualDrawingProperties.Description.Value.Contains(Pic_Name)))))
                    {
                        EffectList effectList = picture.ShapeProperties.Descendants<EffectList>().FirstOrDefault();
                        if (effectList != null)
                        {
                            ksAnswerOfString.KsAnswerTxt = "true";
                        }
                    }
                }
            }
            return ksAnswerOfString;
        }
    }
}
