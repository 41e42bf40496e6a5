/*
 * Declares a parser that turns one XML element into an IScorePointDefine.
 */
using TALVEVEX.DorsaLin.Welsavio12Quest;
using System.Xml;

namespace TALVEVEX.DorsaLin.XmlParse
{
    public interface IXmlParserScorePointDefine
    {
        IScorePointDefine ParseXml(XmlElement xe);
    }
}
