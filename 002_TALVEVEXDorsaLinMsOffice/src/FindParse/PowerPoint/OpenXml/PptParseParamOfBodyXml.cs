/*
 * Reads one property of a candidate's PowerPoint package (.pptx), chosen by matching
 * OpvbKey.PropKey against PptBodyEnum, and returns it as a string answer. Depending on the key, it
 * checks whether a file named by Find sits in the package's folder, or reads theme names from the
 * raw zip entries, or opens the package with the Open XML SDK to inspect one slide (SlideNum) or
 * the slide masters. GetThemeNotRepeatNums reads the theme name out of one theme XML part for the
 * zip-based path. An unsupported key produces an ErrInfo answer instead of an exception, but a
 * null or empty path throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using System.Xml;
using TALVEVEX.DorsaLin.Log;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using Ionic.Zip;
using System.IO;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using DocumentFormat.OpenXml.Presentation;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.OpenXml
{
    /// <summary>
    /// title:PPT解析参数，PptParseParamOfBodyXml对象
    /// describe:PPT解析参数，PptParseParamOfBodyXml对象
    /// </summary>
    [Description("XMl例")]
    public class PptParseParamOfBodyXml : AbstractPptParseParamOfBody
    {
        private ILogger log = LoggerClient.GetLogger("PptParseParamOfBodyXml");
        /// <summary>
        /// 解析Xml文档
        /// </summary>(xml格式)，获取到关键属性后，返回
        /// <param name="obj">扣分对象（文件的完整目录）</param>
        /// <returns></returns>
        public override IKsAnswer GetKsAnswer(object obj,string scoringResourcePath)
        {
            // A non-string obj becomes null here and is rejected below just like an empty path.
            string strPptPackageFileName = obj as string;

            if (string.IsNullOrEmpty(strPptPackageFileName))
            {
                log.Debug("考生目标文件为空");
                throw new IllegalMarkParamException("PptParseParamOfBodyXml", "目标文件为空！");
            }
            PptBodyEnum proType = PptBodyEnum.NotSupport;

            try
            {
                // Parsing ignores case, so "isexistfile" selects IsExistFile; a null, empty or
                // unknown key makes Parse throw, which is turned into NotSupport.
                proType = (PptBodyEnum)Enum.Parse(typeof(PptBodyEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception ex)
            {
                proType = PptBodyEnum.NotSupport;
            }

            //声明分值对象
            var ksAnswer = new KsAnswerOfString();
            // Unsupported keys return early with only ErrInfo set and an empty answer text, so
            // callers can tell them apart from a real "false".
            if (proType == PptBodyEnum.NotSupport)
            {
                ksAnswer.ErrInfo = "不支持的属性类型！";
                return ksAnswer;
            }

            //声明扣分对象
            var returnVal = new KsAnswerOfString();

            if (proType == PptBodyEnum.IsExistFile)
            {
                // Find is taken relative to the folder holding the package, e.g.
                // "D:\\exam\\a.pptx" with Find "b.txt" checks "D:\\exam\\b.txt"; the package
                // itself is not opened.
                string findFullName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(strPptPackageFileName), this.Find);
                if (File.Exists(findFullName))
                {
                    ksAnswer.KsAnswerTxt = "true";
                    ksAnswer.KsAnswerDescription = "文件存在。";
                }
                else
                {
                    ksAnswer.KsAnswerTxt = "false";
                    ksAnswer.KsAnswerDescription = "文件不存在。";
                }

                return ksAnswer;
            }

            #region PptBodyEnum.ThemeNotRepeatNums和PptBodyEnum.ThemeNottRepeatNames处理过程

            // This branch reads the zip directly with DotNetZip rather than through the Open XML
            // SDK, and scans every entry whose name starts with the theme folder prefix.
            if (proType == PptBodyEnum.ThemeNotRepeatNums || proType == PptBodyEnum.ThemeNottRepeatNames)
            {
                //PPT主题文件相对路径：ppt/theme/theme1.xml（或者theme2.xml）
                string tfolder = "ppt/theme/theme";
                string prefix = ".xml";
                List<string> ls = new List<string>();

                using (ZipFile zipFile = ZipFile.Read(strPptPackageFileName))
                {
                    foreach (string strFile in zipFile.EntryFileNames)
                    {
                        // Entries shorter than the folder prefix are skipped first so the
                        // Substring call cannot run past the end of the name.
                        if (string.IsNullOrEmpty(strFile) || strFile.Length < tfolder.Length)
                        {
                            continue;
                        }
                        // The prefix comparison ignores case, so "PPT/Theme/Theme1.xml" also
                        // matches.
                        if (!tfolder.Equals(strFile.Substring(0, tfolder.Length), StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        // The name must also end with ".xml"; this excludes e.g. relationship
                        // files under the theme folder whose names end in ".rels".
                        if (!prefix.Equals(strFile.Substring(strFile.Length - prefix.Length), StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        //找到后，提取到内存流
                        using (MemoryStream stream = new MemoryStream())
                        {
                            //从文档包中提取文件流
                            zipFile[strFile].Extract(stream);

                            //创建XML操作对象
                            XmlDocument xdoc = new XmlDocument();
                            //定位到文件开始位置
                            stream.Position = 0;
                            //加载配置文件
                            xdoc.Load(stream);

                            var theme = GetThemeNotRepeatNums(xdoc);
                            // Theme names equal to Find (ignoring case) are left out; duplicates
                            // are dropped with an exact, case-sensitive match, so "Office" and
                            // "office" would both be kept.
                            if (theme != null && !theme.Equals(this.Find, StringComparison.OrdinalIgnoreCase) && !ls.Contains(theme))
                            {
                                ls.Add(theme);
                            }
                        }
                    }
                }

                // Example: theme1 and theme2 both named "Retro", theme3 named "Ion", Find "Ion"
                // gives a count of "1" and names "Retro".
                if (proType == PptBodyEnum.ThemeNotRepeatNums)
                {
                    returnVal.KsAnswerTxt = ls.Count.ToString();
                }
                else if (proType == PptBodyEnum.ThemeNottRepeatNames)
                {
                    // Names are joined with ";" in the order the zip lists its entries, with no
                    // trailing separator.
                    returnVal.KsAnswerTxt = string.Join(";", ls);
                }
                return returnVal;
            }
            #endregion

            #region PptBodyEnum.HasBackgroundPr和PptBodyEnum.HideWhileNotPlaying处理过程

            // These two keys look at a single slide; SlideNum is 1-based, so 1 selects the first
            // entry of the slide id list.
            if (proType == PptBodyEnum.HasBackgroundPr || proType == PptBodyEnum.HideWhileNotPlaying)
            {
                //打开ppt文档以只读方式打开
                using (PresentationDocument doc = PresentationDocument.Open(strPptPackageFileName, false))
                {
                    //获取PowerPoint文档包
                    PresentationPart presentationDocPart = doc.PresentationPart;
                    if (presentationDocPart != null && presentationDocPart.Presentation != null)
                    {
                        // The slide id list holds references in presentation order; each SlideId's
                        // relationship id leads to the actual slide part.
                        OpenXmlElementList slides = presentationDocPart.Presentation.SlideIdList.ChildElements;
                        int count = slides.Count();
                        //slides编号从1开始,添加读取超过总数,返回
                        if (this.SlideNum > count)
                        {
                            // Asking for slide 5 of a 3-slide file ends here with an ErrInfo
                            // naming both numbers.
                            ksAnswer.ErrInfo = "幻灯片总数为:" + count.ToString() + ",题目要求在第" + this.SlideNum.ToString() + "个幻灯片中查找";
                            return ksAnswer;
                        }

                        //获取一张幻灯片，获取到对应的id
                        string relId = (slides[this.SlideNum - 1] as SlideId).RelationshipId;

                        // The relationship id is resolved against the presentation part, which
                        // owns the slide relationships.
                        SlidePart slidePart = (SlidePart)presentationDocPart.GetPartById(relId);
                        // Any background properties element anywhere in the slide counts as a set
                        // background; when none exists the code falls through to the "false"
                        // answer below.
                        if (proType == PptBodyEnum.HasBackgroundPr)
                        {
                            //检查slide是否存在背景获取属性
                            if (slidePart.Slide.Descendants<DocumentFormat.OpenXml.Presentation.BackgroundProperties>().FirstOrDefault() != null)
                            {
                                ksAnswer.KsAnswerTxt = "true";
                                return ksAnswer;
                            }
                        }
                        else if (proType == PptBodyEnum.HideWhileNotPlaying)
                        {
                            //获取该slide中的视频
                            var media = slidePart.Slide.Descendants<CommonMediaNode>().FirstOrDefault();
                            if (media != null)
                            {
                                // Only the first media node of the slide is checked; the answer
                                // depends solely on whether ShowWhenStopped is present at all, not
                                // on its value.
                                ksAnswer.KsAnswerTxt = media.ShowWhenStopped == null ? "视频未播放时不隐藏" : "视频未播放时隐藏";
                            }
                            else
                            {
                                ksAnswer.ErrInfo = string.Format("幻灯片 {0} 中无视频", this.SlideNum.ToString());
                            }
                            return ksAnswer;
                        }
                    }
                }
                // Reached when the background check finds nothing or when the package has no
                // presentation part, so both cases answer "false".
                ksAnswer.KsAnswerTxt = "false";
                return ksAnswer;


            }
            #endregion

            #region PptBodyEnum.SlideThemeFontSchemeName

            // Walks the slide masters in package order and stops at the first whose theme name
            // equals Define1.
            if (proType == PptBodyEnum.SlideThemeFontSchemeName)
            {
                //打开ppt文档以只读方式打开
                using (PresentationDocument presDoc = PresentationDocument.Open(strPptPackageFileName, false))
                {
                    //获取PowerPoint文档包
                    PresentationPart presentationDocPart = presDoc.PresentationPart;
                    if (presentationDocPart != null && presentationDocPart.Presentation != null)
                    {
                        foreach (var slideMasterPart in presentationDocPart.SlideMasterParts)
                        {
                            // SlideMaster.SlideMasterPart leads back to the same master part, so
                            // this is that master's own theme.
                            string theme = slideMasterPart.SlideMaster.SlideMasterPart.ThemePart.Theme.Name;
                            // The comparison is exact and case-sensitive, unlike the theme-name
                            // filter in the zip branch.
                            if (this.Define1.Equals(theme))
                            {
                                // The answer is the font scheme's name attribute of the matching
                                // theme, not the font names themselves.
                                returnVal.KsAnswerTxt = slideMasterPart.SlideMaster.SlideMasterPart.ThemePart.Theme.ThemeElements.FontScheme.Name.Value;
                                return returnVal;
                            }
                        }
                    }
                }
                // Reached when no master's theme matches Define1, or when the package has no
                // presentation part.
                returnVal.ErrInfo = "未找到指定主题‘"+this.Define1+"’下的主题字体";
                return returnVal;
            }
            #endregion

            // Any other key that parsed successfully but has no branch above ends here with an
            // empty answer and no ErrInfo.
            return returnVal;
        }

        /// <summary>
        /// Returns the name attribute of a theme part's root element, or null when the root is not
        /// a DrawingML theme element.
        /// </summary>
        private string GetThemeNotRepeatNums(XmlDocument xmlDoc)
        {
            //XML文件格式如：<a:theme xmlns:a="http://schemas.openxmlformats.org/drawingml/2006/main" name="Office 2013 - 2022 主题">
            //上边的Pptx主题XML文件，theme元素只有一个属性，即name，记录的主题的名称
            string nodePath = "a:theme"; //主题节点路径
            string attrName = "name";   //主题属性名称
            //XmlNamespaceManager，用于处理xml文档中的命名空间
            XmlNamespaceManager mgr = new XmlNamespaceManager(xmlDoc.NameTable);
            // The prefix "a" must be bound to the DrawingML main namespace, otherwise the XPath
            // below cannot match the namespaced theme element.
            mgr.AddNamespace("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
            // Evaluated from the document node, "a:theme" matches only the root element, not
            // nested theme elements.
            XmlNode node = xmlDoc.SelectSingleNode(nodePath, mgr);
            if (node == null)
            {
                return null;
            }
            return ((XmlElement)node).GetAttribute(attrName);
        }
    }
}
