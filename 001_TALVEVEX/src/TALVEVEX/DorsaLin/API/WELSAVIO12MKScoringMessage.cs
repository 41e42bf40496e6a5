using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
namespace TALVEVEX.DorsaLin.API
{
    /// <summary>
    /// Holds a list of message strings and converts it to and from XML. The XML has root
    /// MKScoringMessage, one Entries element, and one Entry/Content pair per string. AddEntries
    /// drops null, empty and whitespace-only strings, both when a message is built from strings and
    /// when one is loaded from XML. SaveToXML writes each string into a CDATA section, and
    /// LoadFromXML reads the Content text back.
    /// </summary>
    public class WELSAVIO12MKScoringMessage
    {
        /// <summary>
        /// Public list: adding to it directly bypasses the blank-entry filter in AddEntries.
        /// </summary>
        public List<string> Entries = new List<string>();

        public WELSAVIO12MKScoringMessage()
        {

        }

        public WELSAVIO12MKScoringMessage(params string[] entries)
            : this()
        {
            // A null array (for example, a call passing a single null) skips AddEntries, whose
            // foreach would throw on it.
            if (entries != null)
            {
                AddEntries(entries);
            }
        }

        public void AddEntries(params string[] entries)
        {
            foreach (var entry in entries)
            {
                if (!String.IsNullOrWhiteSpace(entry))
                {
                    Entries.Add(entry);
                }
            }
        }

        /// <summary>
        /// 从xml中导入内容
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static WELSAVIO12MKScoringMessage LoadFromXML(string xml)
        {
            WELSAVIO12MKScoringMessage cGMSG = new WELSAVIO12MKScoringMessage();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // The path is relative to the document node, so only a document whose root element is
            // MKScoringMessage yields entries. Any other root gives an empty message, and
            // malformed text makes LoadXml throw.
            XmlNodeList xmlNodeList = doc.SelectNodes("MKScoringMessage/Entries/Entry/Content");
            foreach (var item in xmlNodeList)
            {
                XmlNode xmlNode = (XmlNode)item;
                // InnerText returns the CDATA text unescaped. Blank contents are dropped here by
                // AddEntries.
                cGMSG.AddEntries(xmlNode.InnerText);
            }
            return cGMSG;
        }

        /// <summary>
        /// 转换数据部件成XML字符串
        /// </summary>
        /// <param name="obj">数据部件对象</param>
        /// <returns>xml字符串</returns>
        public static string SaveToXML(WELSAVIO12MKScoringMessage obj)
        {
            XmlDocument objDOM = new XmlDocument();
            objDOM.CreateXmlDeclaration("1.0", "UTF-16", string.Empty);
            XmlNode objRoot = objDOM.CreateElement("MKScoringMessage");

            objDOM.AppendChild(objRoot);

            // <summary> 
            //条目
            //</summary> 
            XmlNode Entries = objDOM.CreateElement("Entries");
            objRoot.AppendChild(Entries);

            foreach (var item in obj.Entries)
            {
                XmlNode Entry = objDOM.CreateElement("Entry");
                XmlNode Content = objDOM.CreateElement("Content");
                // CDATA lets entries containing '<' or '&' be stored without entity escaping.
                Content.AppendChild(objDOM.CreateCDataSection(item));
                Entry.AppendChild(Content);

                Entries.AppendChild(Entry);
            }

            StringBuilder sb = new StringBuilder();
            using (StringWriter sw = new StringWriter(sb))
            {
                objDOM.Save(sw);
                return sb.ToString();
            }

        }

        /// <summary>
        /// 替换xml的部份转义字符
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        private static string ReplaceXmlltgt(string src)
        {
            // Only &lt; and &gt; are turned back into < and >. Other entities such as &amp; are
            // left alone, and null or empty input is returned as is.
            if (string.IsNullOrEmpty(src)) return src;
            return src.Replace("&lt;", "<").Replace("&gt;", ">");
        }

        #region static helper method

        /// <summary>
        /// 转换数据部件成XML字符串
        /// </summary>
        /// <param name="entires">条目</param>
        /// <returns>xml字符串</returns>
        public static string SaveToXMLWithEntries(params string[] entires)
        {
            // Blank entries are dropped by the constructor, and a null array gives an empty
            // Entries element.
            return SaveToXML(new WELSAVIO12MKScoringMessage(entires));
        }

        public static string SaveToXMLWithEmpty()
        {
            // Produces a document whose Entries element has no children.
            return SaveToXML(new WELSAVIO12MKScoringMessage(new string[] { }));
        }
        #endregion
    }
}
