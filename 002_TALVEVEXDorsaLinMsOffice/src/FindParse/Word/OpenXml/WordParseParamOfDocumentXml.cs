/*
 * Answers one grading question about a Word document opened with the Open XML SDK, and returns the
 * answer as text on a KsAnswerOfString. GetKsAnswer turns the inherited property key into a
 * WordDocumentEnum value. Each branch then reads one area of the package: body paragraphs and
 * field instructions, mail-merge settings, headers and footers, footnotes, hyperlink
 * relationships, styles, content controls, the theme or the core properties. Many branches test
 * what they read against the inherited Find and Find_Result strings. Several paragraph walks are
 * capped through GetWordParasMax. The style branch resolves display names through GetStyleName1,
 * GetDefaultStyleName and GetStyleName.
 */
using System;
using System.Linq;
using System.Text;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml.Drawing.Wordprocessing;
using DocumentFormat.OpenXml.Vml;
using DocumentFormat.OpenXml;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.CommonUtils;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using OfficeMath = DocumentFormat.OpenXml.Math.OfficeMath;
using Theme = DocumentFormat.OpenXml.Drawing.Theme;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.OpenXml
{
    /// <summary>
    /// Checker for Word documents. The caller must pass the MainDocumentPart as the object
    /// argument. The inherited property key chooses which branch of GetKsAnswer runs.
    /// </summary>
    public class WordParseParamOfDocumentXml : AbstractWordParseParamOfDocument
    {
        /// <summary>
        /// 数据处理封装
        /// </summary>
        /// <returns></returns>
        public override IKsAnswer GetKsAnswer(Object obj, String scoringResourcePath)
        {
            // Every branch writes into this one answer object. A branch reports a problem in one
            // of three ways: through ErrInfo, through KsAnswerDescription, or by leaving
            // KsAnswerTxt unset. Only a wrong argument type throws at this point.
            KsAnswerOfString ksAnswerOfString = new KsAnswerOfString();

            // The argument is typed as Object, so the "as" cast gives null for any other type.
            // That case raises IllegalMarkParamException instead of returning an answer.
            MainDocumentPart docPart = obj as MainDocumentPart;
            if (docPart == null)
            {
                throw new IllegalMarkParamException("WordParseParamOfDocumentXml", "不是要求的WordprocessingDocument(OpenXml)类型");
            }

            WordDocumentEnum propEnum = WordDocumentEnum.NotSupport;
            try
            {
                // The key is parsed with ignoreCase set to true, so "getallfieldcode" selects
                // GetAllFieldCode. A null, empty or unknown key makes Enum.Parse throw, and the
                // catch turns that into NotSupport.
                propEnum = (WordDocumentEnum)Enum.Parse(typeof(WordDocumentEnum), OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                propEnum = WordDocumentEnum.NotSupport;
            }

            // An unsupported key returns at once. ErrInfo is set and no answer text is written.
            if (WordDocumentEnum.NotSupport == propEnum)
            {
                ksAnswerOfString.ErrInfo = "不支持的属性类型！";
                return ksAnswerOfString;
            }

            // Most branches below read from this Document. The header, footer and settings
            // branches reach other parts through docPart or doc.MainDocumentPart.
            Document doc = docPart.Document;
            string mystr = "";
            // Looks for the field instruction of an embedded or linked Excel workbook. It scans
            // the instrText elements of each run for ".xlsx" and works in two stages, driven by
            // the flags declared below.
            if (propEnum == WordDocumentEnum.InSertExcel)
            {
                Body paras = doc.Body;
                // A body with no paragraphs throws NotImplementedException with a message about
                // the paragraph range. The branch does not return an empty answer in that case.
                int WordPara = paras.Descendants<Paragraph>().Count();
                if (WordPara < 1)
                {
                    throw new System.NotImplementedException("定义的段落编号不在文档范围之内...");
                }

                // The walk is capped by GetWordParasMax, so paragraphs past the limit are never
                // searched.
                WordPara = GetWordParasMax(WordPara);

                string strTemp = "";
                // isGotInsert means ".xlsx" was seen. isAddInsert means the instruction is
                // complete. Once both are true, the paragraph loop and the run loop stop.
                bool isGotInsert = false;
                bool isAddInsert = false;
                for (int i = 0; i < WordPara; i++)
                {
                    if (isGotInsert && isAddInsert)
                    {
                        break;
                    }
                    // i always stays below the capped paragraph count, so ElementAtOrDefault
                    // returns a real paragraph here. The descendant sequence is enumerated again
                    // on every pass.
                    Paragraph para = paras.Descendants<Paragraph>().ElementAtOrDefault(i);
                    var runs = para.Descendants<Run>();
                    int int_runs = runs.Count();
                    // Descendants returns a sequence and not null, so in practice only the zero
                    // count skips a paragraph.
                    if (runs == null || int_runs == 0)
                    {
                        continue;
                    }
                    else
                    {
                        for (int j = 0; j < int_runs; j++)
                        { 
                            // Second stage: the instruction was cut after a bare ".xlsx". Every
                            // instrText in the following runs is appended, and the instruction
                            // counts as complete after the first run that has one.
                            if (isGotInsert && !isAddInsert)
                            {
                                Run row = runs.ToList()[j];
                                int ct_child = row.ChildElements.Count();
                                for (int k = 0; k < ct_child; k++)
                                {
                                    if (row.ChildElements[k].LocalName.Equals("instrText"))
                                    {
                                        strTemp += row.ChildElements[k].InnerText;
                                        isAddInsert = true;
                                    }
                                }
                            }
                            else if (!isGotInsert && !isAddInsert)
                            {
                                // First stage: look for an instrText that mentions ".xlsx".
                                Run row = runs.ToList()[j];
                                int ct_child = row.ChildElements.Count();
                                for (int k = 0; k < ct_child; k++)
                                {
                                    if (row.ChildElements[k].LocalName.Equals("instrText"))
                                    {
                                        string str = row.ChildElements[k].InnerText;
                                        // An instrText that is exactly ".xlsx" means the
                                        // instruction is split across runs. It is kept, and the
                                        // rest is taken from the next instrText.
                                        if (str.Equals(".xlsx"))
                                        {
                                            strTemp = str;
                                            isGotInsert = true;
                                        }
                                        else if (str.Contains(".xlsx") && str.Length > ".xlsx".Length)
                                        {
                                            // An instrText that contains ".xlsx" and something
                                            // more is taken whole, and the search ends. For
                                            // example, "LINK Excel.Sheet.12 book.xlsx Sheet1" is
                                            // returned as it stands.
                                            strTemp = str;
                                            isGotInsert = true;
                                            isAddInsert = true;
                                        }
                                    }
                                }
                            }
                            else if (isGotInsert && isAddInsert)
                            {
                                // Both flags are set, so the remaining runs of this paragraph are
                                // skipped.
                                break;
                            }
                        }
                    }

                }

                // If no instruction mentions ".xlsx", the answer is the empty string.
                mystr = strTemp;
                ksAnswerOfString.KsAnswerTxt = mystr;
            }
            else if (propEnum == WordDocumentEnum.MailMergeFile)
            {
                // Builds the answer from the mail-merge data source file name followed by the
                // merge query. Example: a connect string of "Provider=X;Data
                // Source=D:\dir\list.xlsx;Mode=Read" gives "list.xlsx". A query of "SELECT * FROM
                // `Sheet1$`" is then appended, giving "list.xlsxSELECT * FROM `Sheet1$`".
                string mystr1 = "";
                string Mm = "\\";
                string Ds = "Data Source";
                if (docPart.DocumentSettingsPart.Settings != null)
                {
                    if (docPart.DocumentSettingsPart.Settings.Descendants<MailMerge>().FirstOrDefault() != null)
                    {
                        // A mail merge with no connect string puts a message in the answer text
                        // itself, not in ErrInfo.
                        if (docPart.DocumentSettingsPart.Settings.Descendants<MailMerge>().FirstOrDefault().ConnectString == null)
                        {
                            mystr1 = "没有按照题目要求设置数据源";
                        }
                        else
                        {
                            // Only the first MailMerge element in the settings is read.
                            string connStr = docPart.DocumentSettingsPart.Settings.Descendants<MailMerge>().FirstOrDefault().ConnectString.Val.Value.ToString();
                            int index = connStr.IndexOf(Ds);
                            string location;
                            // The file name is cut out in three steps: skip past "Data Source" and
                            // one more character, the '='; cut at the next ';'; keep what follows
                            // the last backslash. If any of these markers is missing, the
                            // file-name part stays empty and only the query is returned.
                            if (index > -1)
                            {
                                connStr = connStr.Substring(index + Ds.Length + 1);
                                int index1 = connStr.IndexOf(";");
                                if (index1 > -1)
                                {
                                    connStr = connStr.Substring(0, index1);
                                    int index2 = connStr.LastIndexOf(Mm);
                                    if (index2 > -1)
                                    {
                                        mystr1 = connStr.Substring(index2 + Mm.Length);
                                    }
                                }
                            }
                            // The query is appended even when no file name was found.
                            location = docPart.DocumentSettingsPart.Settings.Descendants<MailMerge>().FirstOrDefault().Query.Val.Value.ToString();
                            mystr1 = mystr1 + location;
                        }
                    }
                }
                ksAnswerOfString.KsAnswerTxt = mystr1;
            }
            else if (propEnum == WordDocumentEnum.InSertMERGEFIELD)
            {
                // Collects merge field names from the first paragraph that has a MERGEFIELD. There
                // are two sources. Simple fields carry the instruction as an attribute. Complex
                // fields carry it in instrText elements spread over runs.
                string strTemp = string.Empty;
                Body paras = doc.Body;
                int WordPara = paras.Descendants<Paragraph>().Count();
                WordPara = GetWordParasMax(WordPara);
                bool isGotInsert = false;
                string strTemp1 = string.Empty;
                for (int i = 0; i < WordPara; i++)
                {
                    // The first paragraph that yields a MERGEFIELD ends the search, so later
                    // paragraphs add nothing.
                    if (isGotInsert)
                    {
                        break;
                    }
                    Paragraph para = paras.Descendants<Paragraph>().ElementAtOrDefault(i);
                    // Simple fields are checked first. When one holds a MERGEFIELD, the
                    // complex-field scan of that paragraph is skipped, so only that one name is
                    // returned.
                    var sf = para.Descendants<SimpleField>();
                    int int_sf = sf.Count();
                    if (sf != null && int_sf != 0)
                    {
                        for (int j = 0; j < int_sf; j++)
                        {
                            SimpleField sfRun = sf.ToList()[j];
                            if (sfRun.Instruction != null)
                            {
                                string sf_temp = sfRun.Instruction.Value.ToString().Trim();
                                if (sf_temp.Contains("MERGEFIELD"))
                                {
                                    isGotInsert = true;
                                    // The trimmed instruction starts with "MERGEFIELD", so
                                    // cutting that many characters leaves the field name with its
                                    // leading space, e.g. " MERGEFIELD 姓名 " gives " 姓名". A comma is
                                    // added after each name.
                                    strTemp1 = strTemp1 + sf_temp.Substring("MERGEFIELD".Length, sf_temp.Length - "MERGEFIELD".Length) + ",";
                                    break;
                                }
                            }
                        }
                    }
                    // Complex fields: every MERGEFIELD instruction in this paragraph's runs adds
                    // its name. The scan does not stop at the first match.
                    if (!isGotInsert)
                    {
                        var runs = para.Descendants<Run>();
                        int int_runs = runs.Count();
                        if (runs != null && int_runs != 0)
                        {
                            for (int j = 0; j < int_runs; j++)
                            {
                                Run row = runs.ToList()[j];
                                foreach (var f in row.ChildElements)
                                {
                                    string str = f.LocalName.ToString();
                                    if (str.Equals("instrText"))
                                    {
                                        strTemp = f.InnerText.Trim();
                                        // After the first MERGEFIELD is seen, a later instrText
                                        // is appended as it stands unless it is a switch such as
                                        // "\* MERGEFORMAT" or another MERGEFIELD, whose name is
                                        // added once below.
                                        if (isGotInsert && !strTemp.Contains("MERGEFIELD") && !strTemp.StartsWith("\\"))
                                        {
                                            strTemp1 = strTemp1 + strTemp;
                                        }
                                        // The first ten characters are cut off, which removes the
                                        // keyword when the trimmed text begins with it. Example:
                                        // instrTexts " MERGEFIELD 姓名 ", " \* MERGEFORMAT " and "
                                        // MERGEFIELD 班级 " build " 姓名, 班级,". After the final trim
                                        // this is "姓名, 班级,".
                                        if (strTemp.Contains("MERGEFIELD"))
                                        {
                                            isGotInsert = true;
                                            strTemp1 = strTemp1 + strTemp.Substring("MERGEFIELD".Length, strTemp.Length - "MERGEFIELD".Length) + ",";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Both arms give the same trimmed list. It is empty when no MERGEFIELD was found.
                if (isGotInsert)
                {
                    ksAnswerOfString.KsAnswerTxt = strTemp1.Trim();
                }
                else
                {
                    ksAnswerOfString.KsAnswerTxt = strTemp1.Trim();
                }
            }
            else if (propEnum == WordDocumentEnum.GetAllFieldCode)
            {
                // FieldCode is the instrText element. The text of every field instruction in the
                // body is joined in document order, with no separator.
                StringBuilder strBuilder = new StringBuilder();
                foreach (FieldCode fieldCode in doc.Body.Descendants<FieldCode>())
                {
                    strBuilder.Append(fieldCode.Text);
                }

                ksAnswerOfString.KsAnswerTxt = strBuilder.ToString();
            }
            else if (propEnum == WordDocumentEnum.FindFieldCodeCount)
            {
                // Counts how often Find occurs in the joined field instructions. Spaces and case
                // are ignored on both sides.
                string strBuilder = "";
                foreach (FieldCode fieldCode in doc.Body.Descendants<FieldCode>())
                {
                    strBuilder += fieldCode.Text;
                }
                // The joined text is normalised in the same way as Find on the next line.
                strBuilder = strBuilder.Replace(" ", "").ToUpper();
                Find = Find.Replace(" ", "").ToUpper();
                // Splitting on Find gives one more piece than there are occurrences. Example:
                // codes " PAGE " and " NUMPAGES " join to "PAGENUMPAGES". With Find "page", the
                // split gives "", "NUM" and "S", so the count is 2.
                int count = strBuilder.Split(new string[] { Find }, StringSplitOptions.None).Count() - 1;
                ksAnswerOfString.KsAnswerTxt = count.ToString();
                // Find was overwritten above, so the description shows the normalised form without
                // spaces and in upper case.
                ksAnswerOfString.KsAnswerDescription = String.Format("有{0}个域包含域代码'{1}'", count, Find);
            }
            else if (propEnum == WordDocumentEnum.GetOfficeMath)
            {
                // Joins the text of chosen equations. Equations are numbered from 1 in document
                // order, and each number is padded to three digits.
                StringBuilder strBuilder = new StringBuilder();
                int cicle = 1;
                foreach (OfficeMath omath in doc.Body.Descendants<OfficeMath>())
                {
                    // An empty or blank Find selects every equation. Otherwise Find lists the
                    // wanted numbers: with "001,003", the first and third equations are joined
                    // with no separator.
                    if (String.IsNullOrWhiteSpace(Find) || Find.Contains(cicle.ToString().PadLeft(3, '0')))
                    {
                        strBuilder.Append(omath.InnerText);
                    }

                    cicle++;
                }

                ksAnswerOfString.KsAnswerTxt = strBuilder.ToString();
            }
            else if (propEnum == WordDocumentEnum.GetAllHeaderFieldCode)
            {
                // Field instruction text from every header part of the main part is appended,
                // header by header, in the order HeaderParts lists them.
                StringBuilder strBuilder = new StringBuilder();
                foreach(HeaderPart headerPart in doc.MainDocumentPart.HeaderParts)
                {
                    foreach(FieldCode fieldCode in headerPart.Header.Descendants<FieldCode>())
                    {
                        strBuilder.Append(fieldCode.Text);
                    }
                }
                ksAnswerOfString.KsAnswerTxt = strBuilder.ToString();
            }
            else if (propEnum == WordDocumentEnum.GetAllHeaderInnerText)
            {
                // The plain text of each header part is appended with no separator between
                // headers.
                StringBuilder strBuilder = new StringBuilder();
                foreach (var headerPart in doc.MainDocumentPart.HeaderParts)
                {
                    strBuilder.Append(headerPart.Header.InnerText);
                }
                ksAnswerOfString.KsAnswerTxt = strBuilder.ToString();
            }
            else if (propEnum == WordDocumentEnum.PageNumberAtMarginPosition)
            {
                // Reports how floating objects in headers are positioned horizontally. For each
                // positionH that has an align child, it writes the reference frame and the
                // alignment, such as "margin_right".
                StringBuilder strBuilder = new StringBuilder();
                foreach (var headerPart in doc.MainDocumentPart.HeaderParts)
                {
                    foreach (HorizontalPosition hPostion in headerPart.Header.Descendants<HorizontalPosition>())
                    {
                        var hAlign = hPostion.Descendants<HorizontalAlignment>().FirstOrDefault();
                        if (hAlign != null)
                        {
                            // Positions given as an offset have no align child and add nothing.
                            strBuilder.Append((string)hPostion.RelativeFrom + "_" + hAlign.Text);
                        }
                    }
                }
                ksAnswerOfString.KsAnswerTxt = strBuilder.ToString();
            }
            else if (propEnum == WordDocumentEnum.GetAllFooterFieldCode)
            {
                StringBuilder strBuilder = new StringBuilder();
                foreach (FooterPart footerPart in doc.MainDocumentPart.FooterParts)
                {
                    foreach (FieldCode fieldCode in footerPart.Footer.Descendants<FieldCode>())
                    {
                        strBuilder.Append(fieldCode.Text);
                    }
                }
                ksAnswerOfString.KsAnswerTxt = strBuilder.ToString();
            }
            else if (propEnum == WordDocumentEnum.GetAllFooterInnerText)
            {
                StringBuilder strBuilder = new StringBuilder();
                foreach (FooterPart footerPart in doc.MainDocumentPart.FooterParts)
                {
                    strBuilder.Append(footerPart.Footer.InnerText);
                }
                ksAnswerOfString.KsAnswerTxt = strBuilder.ToString();
            }
            else if (propEnum == WordDocumentEnum.GetHeaderFirstJustification)
            {
                // Returns the first justification value found in any header paragraph, such as
                // "center". Header parts are visited in the order HeaderParts lists them, and
                // paragraphs in document order. The first non-blank value returns at once.
                StringBuilder strBuilder = new StringBuilder();
                foreach (HeaderPart headerPart in doc.MainDocumentPart.HeaderParts)
                {
                    foreach (Paragraph hParagraph in headerPart.Header.Descendants<Paragraph>())
                    {
                        if ((hParagraph.ParagraphProperties != null) && (hParagraph.ParagraphProperties.Justification != null))
                        {
                            if (!String.IsNullOrWhiteSpace((string)hParagraph.ParagraphProperties.Justification.Val))
                            {
                                ksAnswerOfString.KsAnswerTxt = (string)hParagraph.ParagraphProperties.Justification.Val;
                                return ksAnswerOfString;
                            }
                        }
                    }
                }
                // This point is reached only when no header paragraph states a justification.
                ksAnswerOfString.ErrInfo = "未找到GetHeaderFirstJustification";
            }
            else if (propEnum == WordDocumentEnum.PageFind)
            {
            }
            else if (propEnum == WordDocumentEnum.CoverFindAllAndNot)
            {

                // Checks whether Find occurs on the cover, taken as the paragraphs before the
                // first rendered page break. The search for the break is capped by
                // GetWordParasMax.
                int paraCount1 = docPart.Document.Body.Descendants<Paragraph>().Count();
                int R1 = 0; //开始段落号计数
                int R2 = GetWordParasMax(paraCount1); //结束段落号计数
                string AllStr = "";//第一页内容
                int breakPage = 0;
                int istrue = 0;
                int countn = R1;
                for (int i = R1; i < R2; i++)
                {
                    // LastRenderedPageBreak marks where Word began a new page at its last layout.
                    // The paragraph that holds it becomes the end of the cover, and that paragraph
                    // is not part of the cover.
                    if (docPart.Document.Body.Descendants<Paragraph>().ElementAtOrDefault(i).Descendants<LastRenderedPageBreak>().FirstOrDefault() != null)
                    {
                        breakPage = i;
                        istrue = 1;
                        break;
                    }
                }
                // With no rendered page break, only a description is set, and the answer text
                // stays unset.
                if (istrue == 0)
                {
                    ksAnswerOfString.KsAnswerDescription = "未按要求将封面单独占用一页";
                    return ksAnswerOfString;
                }
                // Example: if the break is in paragraph 5, paragraphs 0 to 4 are read. If it is in
                // paragraph 0, nothing is read, and the test passes only for an empty Find.
                for (int i = countn; i < breakPage; i++)
                {
                    int count = docPart.Document.Body.Descendants<Paragraph>().ElementAtOrDefault(i).ChildElements.Count;
                    for (int j = 0; j < count; j++)
                    {
                        // Only runs that are direct children of the paragraph are read, so runs
                        // nested inside hyperlinks or other wrappers add no text.
                        if (docPart.Document.Body.Descendants<Paragraph>().ElementAtOrDefault(i).ChildElements.GetItem(j).LocalName.Equals("r"))
                        {
                            OpenXmlElement R = docPart.Document.Body.Descendants<Paragraph>().ElementAtOrDefault(i).ChildElements.GetItem(j);
                            AllStr += R.InnerText;
                        }
                    }
                }
                // The test is an ordinal, case-sensitive substring match on the joined run text.
                if (AllStr.Contains(Find))
                {
                    ksAnswerOfString.KsAnswerTxt = "true";
                }
                else
                {
                    ksAnswerOfString.KsAnswerTxt = "false";
                }
            }
            else if (propEnum == WordDocumentEnum.FindSectionType)
            {
                // Checks the section break that belongs to the first table. Tables are looked for
                // only among the direct children of the body, not inside other tables or content
                // controls.
                int isGetTable = 0;
                // Body enumerates its child elements, so this is the number of top-level blocks:
                // paragraphs, tables and the final sectPr.
                int ct1 = docPart.Document.Body.Count();
                int R1 = 0; //开始段落号计数
                int R2 = ct1; //结束段落号计数
                int isReal = 0;
                int y = R1;
                for (int i = R1; i < R2; i++)
                {
                    // y keeps the index of the first top-level table.
                    if (docPart.Document.Body.ElementAtOrDefault(i).LocalName.Equals("tbl"))
                    {
                        y = i;
                       
                        isReal = 1;
                        break;
                    }
                }
                // With no top-level table, only a description is set, and the answer text stays
                // unset.
                if (isReal == 0)
                {
                    if (isGetTable == 0)
                    {
                        ksAnswerOfString.KsAnswerDescription = "未设置过图表";
                        return ksAnswerOfString;
                    }
                }
                if (isReal == 1)
                {
                    isReal = 0;
                    // A section break that belongs to the table is looked for in the paragraph
                    // right after it, then right before it, then two after, then two before. The
                    // first paragraph whose section type equals Find decides the result. A place
                    // before the start or past the end of the body holds nothing and is passed over.
                    if (docPart.Document.Body.ElementAtOrDefault(y + 1).LocalName.Equals("p"))
                    {
                        OpenXmlElement pp = docPart.Document.Body.ElementAtOrDefault(y + 1);
                        if (pp.Descendants<SectionType>().FirstOrDefault() != null)
                        {
                            // The section type is compared with Find as the string that
                            // Val.Value.ToString() gives for the enum value, using a
                            // case-sensitive match.
                            if (pp.Descendants<SectionType>().FirstOrDefault().Val.Value.ToString().Equals(Find))
                            {
                                isReal = 1;
                            }
                        }
                    }
                    if (isReal == 0)
                    {
                        if (docPart.Document.Body.ElementAtOrDefault(y - 1)?.LocalName == "p")
                        {
                            OpenXmlElement pp = docPart.Document.Body.ElementAtOrDefault(y - 1);
                            if (pp.Descendants<SectionType>().FirstOrDefault() != null)
                            {
                                if (pp.Descendants<SectionType>().FirstOrDefault().Val.Value.ToString().Equals(Find))
                                {
                                    isReal = 1;
                                }
                            }
                        }
                    }
                    if (isReal == 0)
                    {
                        if (docPart.Document.Body.ElementAtOrDefault(y + 2)?.LocalName == "p")
                        {
                            OpenXmlElement pp = docPart.Document.Body.ElementAtOrDefault(y + 2);
                            if (pp.Descendants<SectionType>().FirstOrDefault() != null)
                            {
                                if (pp.Descendants<SectionType>().FirstOrDefault().Val.Value.ToString().Equals(Find))
                                {
                                    isReal = 1;
                                }
                            }
                        }
                        if (isReal == 0)
                        {
                            if (docPart.Document.Body.ElementAtOrDefault(y - 2)?.LocalName == "p")
                            {
                                OpenXmlElement pp = docPart.Document.Body.ElementAtOrDefault(y - 2);
                                if (pp.Descendants<SectionType>().FirstOrDefault() != null)
                                {
                                    if (pp.Descendants<SectionType>().FirstOrDefault().Val.Value.ToString().Equals(Find))
                                    {
                                        isReal = 1;
                                    }
                                }
                            }
                        }
                    }
                }
                // The answer is "true" only when one of the four nearby paragraphs has a section
                // type equal to Find.
                if(isReal==1)
                {
                    ksAnswerOfString.KsAnswerTxt = "true";
                }
                else
                {
                    ksAnswerOfString.KsAnswerTxt = "false";
                }
            }
            else if (propEnum == WordDocumentEnum.FindStyleName)
            {
                // Find_Result is the display name of the style that is wanted, and Find is text
                // that must appear in a paragraph with that style. The answer is "true" for the
                // first paragraph, within the GetWordParasMax cap, that meets both.
                string NameStyle = Find_Result;
                int count = docPart.Document.Body.Descendants<Paragraph>().Count();
                int i = 0;
                int IsTrue = 0;
                for (int MaxParaCount = GetWordParasMax(count); i < MaxParaCount; i++)
                {
                    string StyleName = "";
                    string FatherName = "";
                    string ParaStr = "";
                    //获取段落上的样式名称
                    Paragraph P = docPart.Document.Body.Descendants<Paragraph>().ElementAtOrDefault(i);
                    // A paragraph with a pStyle is resolved through the style that has that id. A
                    // paragraph without one is treated as having the document's default paragraph
                    // style.
                    if (P.Descendants<ParagraphStyleId>().FirstOrDefault() != null)
                    {
                        StyleName = (P.Descendants<ParagraphStyleId>().FirstOrDefault()).Val.Value.ToString();
                        FatherName = GetStyleName1(StyleName, docPart);
                    }
                    else
                    {
                        // "Paragraph" must match the text that GetDefaultStyleName compares
                        // against the style type value.
                        FatherName = GetDefaultStyleName("Paragraph", docPart);
                    }
                    // Example: with Find_Result "标题 1", a paragraph whose pStyle points to a style
                    // named "heading 1" matches, because GetStyleName turns that name into "标题 1".
                    if (FatherName == NameStyle)//段落的样式名称
                    {
                        ParaStr = P.InnerText;
                        // IndexOf with a string argument uses a culture-sensitive, case-sensitive
                        // comparison against the paragraph's full inner text.
                        if (ParaStr.IndexOf(Find) > -1)
                        {
                            IsTrue = 1;
                            break;
                        }
                    }
                }
                if (IsTrue == 1)
                {
                    ksAnswerOfString.KsAnswerTxt = "true";
                }
                else
                {
                    ksAnswerOfString.KsAnswerTxt = "false";
                }
                return ksAnswerOfString;
            }
            else if (propEnum == WordDocumentEnum.FindHyperlinkAddress)
            {
                // Without any w:hyperlink elements, the check falls back to field-based links. A
                // paragraph passes when one of its Text elements contains Find and one of its
                // field instructions contains Find_Result. Both tests ignore case.
                if (docPart.Document.Body.Descendants<Hyperlink>().FirstOrDefault() == null)
                {
                    foreach (var p in doc.Body.Descendants<Paragraph>())
                    {
                        foreach (var t in p.Descendants<Text>())
                        {
                            // The comparison lowers both sides with ToLower, so it follows the
                            // current culture's case rules.
                            if (t.Text.ToLower().Contains(Find.ToLower()))
                            {
                                foreach (var f in p.Descendants<FieldCode>())
                                {
                                    if (f.Text.ToLower().Contains(Find_Result.ToLower()))
                                    {
                                        ksAnswerOfString.KsAnswerTxt = "true";
                                        return ksAnswerOfString;
                                    }
                                }
                            }
                        }
                    }
                    ksAnswerOfString.KsAnswerTxt = "false";
                    return ksAnswerOfString;
                }
                // Otherwise a hyperlink passes when the target of its relationship contains
                // Find_Result and its visible text contains Find. Both tests ignore case. The loop
                // stops at the first pass.
                int count = docPart.Document.Body.Descendants<Hyperlink>().Count();
                int i = 0;
                int IsTrue = 0;
                Hyperlink HLink = new Hyperlink();
                for (int MaxLinkCount = i; i < count; i++)
                {
                    string id = "";
                    string address = "";
                    string linktext = "";
                    HLink = docPart.Document.Body.Descendants<Hyperlink>().ElementAtOrDefault(i);
                    // Links that only point at an anchor inside the document have no relationship
                    // id and are skipped.
                    if (HLink.Id != null)
                    {
                        id = HLink.Id.Value.ToString();
                        // The relationship id is resolved against the main part, where the
                        // external target of the link is stored.
                        DocumentFormat.OpenXml.Packaging.ReferenceRelationship relation = docPart.GetReferenceRelationship(id);
                        //获取超链接地址
                        address = relation.Uri.OriginalString;
                        // OriginalString keeps the target as it was written in the relationship,
                        // not a normalised URI.
                        if (!string.IsNullOrEmpty(address) && address.ToLower().Contains(Find_Result.ToLower()))
                        {
                            linktext = HLink.InnerText;
                            if (!string.IsNullOrEmpty(linktext) && linktext.ToLower().IndexOf(Find.ToLower()) > -1)
                            {
                                IsTrue = 1;
                                break;
                            }
                        }
                    }
                }
                if (IsTrue == 1)
                {
                    ksAnswerOfString.KsAnswerTxt = "true";
                }
                else
                {
                    ksAnswerOfString.KsAnswerTxt = "false";
                }
            }
            else if (propEnum == WordDocumentEnum.FindFootnoteReference)
            {
                // With no footnote reference in the body, only a description is set, and the
                // answer text stays unset.
                if (docPart.Document.Body.Descendants<FootnoteReference>().FirstOrDefault() == null)
                {
                    ksAnswerOfString.KsAnswerDescription = "文档内未设置过脚注，而题目要求设置。";
                    return ksAnswerOfString;
                }
                int count = docPart.Document.Body.Descendants<FootnoteReference>().Count();
                int C1 = 0; //开始计数
                int C2 = count;  //结束计数
                int IsTrue = 0;  //是否为"真"
                Paragraph para = new Paragraph();
                int runCount = 0;
                // The outer loops stop through the IsTrue checks at their tops. The break further
                // down only leaves the run loop.
                for (int i = C1; i < C2; i++)
                {
                    if (IsTrue == 1)
                    {
                        break;
                    }
                    string id = "";
                    string id2 = "";
                    string innertext = "";
                    string str = "";
                    FootnoteReference fr = docPart.Document.Body.Descendants<FootnoteReference>().ElementAtOrDefault(i);
                    if (fr.Id != null)
                    {
                        id = fr.Id.Value.ToString();
                        // This counts every child of the footnotes part, separator entries
                        // included. A footnote is chosen only by its id being equal to the
                        // reference's id.
                        int Footnotecount = docPart.FootnotesPart.Footnotes.Count();
                        for (int j = 0; j < Footnotecount; j++)
                        {
                            if (IsTrue == 1)
                            {
                                break;
                            }
                            DocumentFormat.OpenXml.Wordprocessing.Footnote footno = (DocumentFormat.OpenXml.Wordprocessing.Footnote)docPart.FootnotesPart.Footnotes.ElementAtOrDefault(j);
                            if (footno.Id != null)
                            {
                                id2 = footno.Id.Value.ToString();
                                // Ids are compared as strings, so "3" matches "3".
                                if (id == id2)
                                {
                                    innertext = footno.InnerText;
                                    // Find_Result must occur in the footnote's own text, ignoring
                                    // case.
                                    if (innertext.ToLower().IndexOf(Find_Result.ToLower()) > -1)
                                    {
                                        // The reference sits in a run, and that run sits in the
                                        // paragraph. The grandparent is the paragraph whose text
                                        // before the note mark is checked.
                                        para = (Paragraph)fr.Parent.Parent;
                                        if (para != null)
                                        {
                                            runCount = para.Descendants<Run>().Count();
                                            for (int k = 0; k < runCount; k++)
                                            {
                                                Run run = para.Descendants<Run>().ElementAtOrDefault(k);
                                                // A run with no inner text, such as the run that
                                                // holds the reference mark, marks the point where
                                                // the preceding run texts are tested for Find.
                                                if (run.InnerText == "")
                                                {
                                                    if (k != 0)
                                                    {
                                                        for (int l = 0; l < k; l++)
                                                        {
                                                            run = para.Descendants<Run>().ElementAtOrDefault(l);
                                                            str += run.InnerText.ToString();
                                                        }
                                                        // str is not cleared between empty runs, so each
                                                        // later test sees the earlier text again. Example:
                                                        // runs "计算机" and then the mark give "计算机", which
                                                        // passes for Find "计算机".
                                                        if (str.ToLower().IndexOf(Find.ToLower()) > -1)
                                                        {
                                                            IsTrue = 1;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (IsTrue == 1)
                {
                    ksAnswerOfString.KsAnswerTxt = "true";
                }
                else
                {
                    ksAnswerOfString.KsAnswerTxt = "false";
                }
            }
            else if (propEnum == WordDocumentEnum.DocumentTheme)
            {
                // Returns the name attribute of the theme, as Word stores it in the theme part.
                Theme pt = docPart.ThemePart.Theme;
                ksAnswerOfString.KsAnswerTxt = pt.Name.ToString();
            }
            else if (propEnum == WordDocumentEnum.PackageProperties)
            {
                // Joins the creator, title and subject from the package's core properties as
                // "作者：…|标题：…|主题：…". A property that is not set adds nothing after its label.
                ksAnswerOfString.KsAnswerTxt = "作者：" + docPart.OpenXmlPackage.PackageProperties.Creator;
                ksAnswerOfString.KsAnswerTxt = ksAnswerOfString.KsAnswerTxt + "|标题：" + docPart.OpenXmlPackage.PackageProperties.Title;
                ksAnswerOfString.KsAnswerTxt = ksAnswerOfString.KsAnswerTxt + "|主题：" + docPart.OpenXmlPackage.PackageProperties.Subject;
            }
            else if (propEnum == WordDocumentEnum.SdtBlockAbstract)
            {
                // Only the first block-level content control in the body is searched. A cell
                // passes when its first alias is "摘要", and the answer is the label followed by
                // that cell's text.
                if (doc.Body.Descendants<SdtBlock>().Count() != 0)
                {
                    foreach (TableCell tableCell in doc.Body.Descendants<SdtBlock>().First().SdtContentBlock.Descendants<TableCell>())
                    {
                        // If no cell has that alias, the answer text stays unset.
                        if (tableCell.Descendants<SdtAlias>().Count() > 0 && (string)tableCell.Descendants<SdtAlias>().First().Val == "摘要")
                        {
                            ksAnswerOfString.KsAnswerTxt = "摘要：" + tableCell.InnerText;
                            break;
                        }
                    }
                }
                else
                {
                    ksAnswerOfString.KsAnswerTxt = "未设置封面";
                }
            }
            else if (propEnum == WordDocumentEnum.SdtBlockText)
            {
                // Lists the text of every non-empty table cell inside the first block-level
                // content control, in document order.
                if (doc.Body.Descendants<SdtBlock>().Count() != 0)
                {
                    foreach (TableCell tableCell in doc.Body.Descendants<SdtBlock>().First().SdtContentBlock.Descendants<TableCell>())
                    {
                        if (!String.IsNullOrEmpty(tableCell.InnerText))
                        {
                            // Each cell's text is followed by "|", so two cells give "A|B|".
                            ksAnswerOfString.KsAnswerTxt += tableCell.InnerText + "|";
                        }
                    }
                }
                else
                {
                    ksAnswerOfString.KsAnswerTxt = "未设置封面";
                }
            }
            else if (propEnum == WordDocumentEnum.SdtAliasLst)
            {
                // The presence of a block-level content control is only the gate. The aliases
                // themselves come from every content control in the body.
                if (doc.Body.Descendants<SdtBlock>().Count() != 0)
                {
                    // Each alias value is followed by "|", in document order.
                    foreach (SdtAlias alias in doc.Body.Descendants<SdtAlias>())
                    {
                        ksAnswerOfString.KsAnswerTxt += (string)alias.Val + "|";
                    }
                }
                else
                {
                    ksAnswerOfString.KsAnswerTxt = "未设置封面";
                }
            }
            else if (propEnum == WordDocumentEnum.StyleLockStylesPart)
            {
                // Answers whether the settings hold a styleLockQFSet element.
                var part = docPart.DocumentSettingsPart.Settings;
                if (part != null)
                {
                    // bool.ToString gives "True" or "False" with a capital letter, unlike the
                    // lower-case "true" and "false" used by the other branches.
                    ksAnswerOfString.KsAnswerTxt = (part.Descendants<StyleLockStylesPart>().Count() > 0).ToString();
                }
                ksAnswerOfString.KsAnswerDescription = "阻止快速样式集";
            }
            else
            {
                // Handles ParaTitleFind, ParaTitleOnlyFind and ParaTitleNotFont, and any other
                // enum value that has no branch of its own. A value that none of the inner tests
                // names leaves the answer text unset.
                Body paras = doc.Body;
                int WordPara = paras.Descendants<Paragraph>().Count();
                WordPara = GetWordParasMax(WordPara); 

                for (int i = 0; i < WordPara; i++)
                {
                    // strTemp is rebuilt for each paragraph from the trimmed text of its Text
                    // elements. A miss never resets the answer, so one paragraph that passes is
                    // enough for "true".
                    string strTemp = "";
                    if (paras.Descendants<Paragraph>().ElementAtOrDefault(i).Descendants<TextBox>() != null)
                    {
                        // The text is rebuilt from Text elements one by one, each trimmed, so
                        // spaces between runs are dropped.
                        int count = paras.Descendants<Paragraph>().ElementAtOrDefault(i).Descendants<Text>().Count();
                       
                        for (int j = 0; j < count; j++)
                        {
                            strTemp += paras.Descendants<Paragraph>().ElementAtOrDefault(i).Descendants<Text>().ElementAtOrDefault(j).Text.ToString().Trim();
                        }
                        if (strTemp != "")
                        {
                            // All remaining spaces are removed. Find is not changed, so a Find
                            // that contains spaces can never equal this text.
                            strTemp = strTemp.Replace(" ", "");
                        }
                        if (propEnum == WordDocumentEnum.ParaTitleFind)
                        {
                            // ParaTitleFind needs the whole paragraph text to equal Find, ignoring
                            // case.
                            if (strTemp.ToLower().Equals(Find.ToLower(), StringComparison.OrdinalIgnoreCase))
                            {
                                ksAnswerOfString.KsAnswerTxt = "true";
                            }
                        }
                        else if (propEnum == WordDocumentEnum.ParaTitleOnlyFind)
                        {
                            // ParaTitleOnlyFind needs Find to occur in the paragraph text. The
                            // match is case-sensitive and uses the culture-sensitive IndexOf.
                            if (strTemp.IndexOf(Find) > -1)
                            {
                                ksAnswerOfString.KsAnswerTxt = "true";
                            }
                        }
                        else if (propEnum == WordDocumentEnum.ParaTitleNotFont)
                        {
                            // ParaTitleNotFont passes for a paragraph that contains Find and whose
                            // paragraph-mark East Asian font is used by no other paragraph's mark.
                            // Example: a title mark in "黑体" while every other mark is in "宋体"
                            // gives "true". One other mark in "黑体" is enough to fail.
                            int isgoten1Font = 0;
                            ParagraphProperties pP = new ParagraphProperties();
                            string fontNames = "";
                            if (strTemp.ToLower().Contains(Find.ToLower()))
                            {
                                pP = paras.Descendants<Paragraph>().ElementAtOrDefault(i).ParagraphProperties;
                                if (pP != null && pP.ParagraphMarkRunProperties != null)
                                {
                                    // The font is read only from the run properties of the
                                    // paragraph mark, not from the runs that hold the text.
                                    if (pP.ParagraphMarkRunProperties.Descendants<RunFonts>().FirstOrDefault() != null && pP.ParagraphMarkRunProperties.Descendants<RunFonts>().FirstOrDefault().EastAsia != null)
                                    {
                                        fontNames = pP.ParagraphMarkRunProperties.Descendants<RunFonts>().FirstOrDefault().EastAsia.Value;

                                        isgoten1Font = 1; 
                                       
                                    }
                                }
                            }
                            // The scan below compares against every other paragraph within the
                            // cap. It steps over paragraph i itself, and stops when i is the last
                            // paragraph.
                            int cc = i;
                            for (int j = 0; j < WordPara; j++)
                            {
                                if (j == cc)
                                {
                                    j += 1;
                                    if (j >= WordPara)
                                    {
                                        break;
                                    }
                                }
                                pP = paras.Descendants<Paragraph>().ElementAtOrDefault(j).ParagraphProperties;
                                if (pP != null && pP.ParagraphMarkRunProperties != null)
                                {
                                    if (pP.ParagraphMarkRunProperties.Descendants<RunFonts>().FirstOrDefault() != null)
                                    {
                                        if (pP.ParagraphMarkRunProperties.Descendants<RunFonts>().FirstOrDefault().EastAsia != null)
                                        {
                                            string fontNames1 = pP.ParagraphMarkRunProperties.Descendants<RunFonts>().FirstOrDefault().EastAsia.Value;
                                            // Paragraphs whose mark states no East Asian font are
                                            // ignored in this comparison.
                                            if (fontNames1 == fontNames)
                                            {
                                                isgoten1Font = 0; 
                                               
                                            }
                                        }
                                    }
                                }
                            }
                            // The flag was set only when paragraph i contained Find and had a mark
                            // font. After that it is cleared by any other paragraph with the same
                            // font.
                            if (isgoten1Font == 1)
                            {
                                ksAnswerOfString.KsAnswerTxt = "true";
                            }
                        }

                    }
                }

            }

            return ksAnswerOfString;
        }
        #region 私有方法-
        /// <summary>
        /// 获取段落默认样式名称
        /// </summary>
        /// <param name="StyleType">样式类型</param>
        /// <param name="dpart">文档主体</param>
        /// <returns></returns>
        private string GetDefaultStyleName (string StyleType, MainDocumentPart dpart)
        {
            // Returns the translated name of the default style of the given type, or an empty
            // string when there are no styles or none of that type has the default attribute.
            string style1 = "";
            int countp;
            string showname = "";
            //获取默认样式
            Styles sts = dpart.StyleDefinitionsPart.Styles;
            // Only direct Style children of the styles part are considered.
            int count= sts.Elements<Style>().Count();
            if (count == 0)
            {
                return string.Empty;
            }
            Style st = null;
            for (countp = 0; countp < count; countp++)
            {
                st = sts.Elements<Style>().ElementAtOrDefault(countp);//获取指定样式
                // The style is chosen by matching its type to StyleType. When several flagged styles
                // match, the last one wins.
                if (st.Type != null && st.Type.Value.ToString().Equals(StyleType))//判断是不是指定类型
                {
                    // Only the presence of the default attribute is checked, not its value. A
                    // style of the right type with that attribute counts even if the value is
                    // false.
                    if (st.Default != null)
                    {
                        style1 = st.StyleName.Val.ToString();
                        // The name goes through GetStyleName, so a default named "heading 1" is
                        // reported as "标题 1".
                        showname = GetStyleName (style1);                        
                    }
                }
            }
            // showname keeps the name from the last matching style, and stays empty if none
            // matched.
            return showname;
        }
        /// <summary>
        /// 获取段落样式父级样式名称
        /// </summary>
        /// <param name="StyleName"></param>
        /// <param name="dpart"></param>
        /// <returns></returns>
        private string GetStyleName1(string StyleName, MainDocumentPart dpart)
        {
            // Takes a style id from a pStyle and returns the translated name of the style with
            // that id. The style's basedOn chain is not followed.
            string style1 = "";
            int countp;
            int IsGetName = 0;
            string showname = "";
            Styles sts = dpart.StyleDefinitionsPart.Styles;
            int count = sts.Elements<Style>().Count();
            if (count == 0)
            {
                return string.Empty;
            }
            Style st = null;
            for (countp = 0; countp < count; countp++)
            {
                st = sts.Elements<Style>().ElementAtOrDefault(countp);//获取指定样式
                // Ids are matched exactly, with case. The first style with an equal id is used.
                if (((string)st.StyleId.ToString()).Equals(StyleName))
                {
                    IsGetName = 1;
                    style1 = st.StyleName.Val.ToString();                   
                    break;
                }
            }
            // An id that names no style gives an empty string, which cannot equal a non-empty
            // style name in FindStyleName.
            if(IsGetName==1)
            {
                showname = GetStyleName(style1);
            }           
            return showname;
        }
        /// <summary>
        /// 样式名称
        /// </summary>
        /// <param name="styleName"></param>
        /// <returns></returns>
        private string GetStyleName(string styleName)
        {
            // Maps Word's built-in English style names for TOC levels 1–9 and heading levels 1–9
            // to their Chinese display names, such as "heading 2" to "标题 2".
            string showName = styleName;
            switch (styleName)
            {
                case "toc 1":
                    showName = "目录 1";
                    break;
                case "toc 2":
                    showName = "目录 2";
                    break;
                case "toc 3":
                    showName = "目录 3";
                    break;
                case "toc 4":
                    showName = "目录 4";
                    break;
                case "toc 5":
                    showName = "目录 5";
                    break;
                case "toc 6":
                    showName = "目录 6";
                    break;
                case "toc 7":
                    showName = "目录 7";
                    break;
                case "toc 8":
                    showName = "目录 8";
                    break;
                case "toc 9":
                    showName = "目录 9";
                    break;
                case "heading 1":
                    showName = "标题 1";
                    break;
                case "heading 2":
                    showName = "标题 2";
                    break;
                case "heading 3":
                    showName = "标题 3";
                    break;
                case "heading 4":
                    showName = "标题 4";
                    break;
                case "heading 5":
                    showName = "标题 5";
                    break;
                case "heading 6":
                    showName = "标题 6";
                    break;
                case "heading 7":
                    showName = "标题 7";
                    break;
                case "heading 8":
                    showName = "标题 8";
                    break;
                case "heading 9":
                    showName = "标题 9";
                    break;
                // Every other name is returned unchanged. The match is case-sensitive, so "Heading
                // 1" or "Normal" passes through as written.
                default:
                    break;
            }
            return showName;
        }
        /// <summary>
        /// Caps a paragraph count at the limit from ScoringConst. If the limit were 200, a body of
        /// 350 paragraphs gives 200 and a body of 120 gives 120.
        /// </summary>
        private int GetWordParasMax(int ParaCount)
        { 
            // The limit is read again on every call, not cached.
            int maxWordParas = ScoringConst.GetWordParasMax();
            if (ParaCount > maxWordParas)
            {
               return ParaCount = maxWordParas;
            }
            return ParaCount;
        }
        #endregion
    }
}
