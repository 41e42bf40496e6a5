/*
 * Maps an integer parse mode to a new parameter object for one kind of Word lookup. Each call
 * returns a fresh instance typed as the matching abstract class from WordParseParam, so callers
 * can set properties on it without knowing which implementation they got. Every method is static
 * and keeps no state. A mode equal to MsOfficeConst.ParseType_COM selects the COM variant, and any
 * other value takes the other branch. Some lookup kinds have only one variant, and for those the
 * missing branch throws NotSupportedException, so callers must pass a mode that the kind supports.
 */
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.OpenXml;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;
using System;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word
{
    public   class ParseTypeFactory
    {
        /// <summary>
        /// Only the value 1 (ParseType_COM) selects the COM variant. The value 2 (ParseType_XML)
        /// and any other number, such as 0 or -1, fall to the else branch. Every method below makes
        /// the same test.
        /// </summary>
        public static AbstractWordParseParamOfParaFind GetParserOfParaFindByType(int parseType)
        {
            if (parseType == MsOfficeCommon.MsOfficeConst.ParseType_COM)
            {
                return new WordParseParamOfParaFindCom();
            }
            else
            {
                // Reached for every mode that is not 1, including invalid ones, so a bad mode
                // silently yields the XML-side parameter object rather than an error.
                return new WordParseParamOfParaFindXml();
            }
        }
        public static AbstractWordParseParamOfTextFrameFind GetParserOfTextFrameFindByType(int parseType)
        {
            if (parseType == MsOfficeCommon.MsOfficeConst.ParseType_COM)
            {
                return new WordParseParamOfTextFrameFindCom();
            }
            else
            {
                return new WordParseParamOfTextFrameFindXml();
            }
        }
        public static AbstractWordParseParamOfPageSetup GetParserOfPageSetupByType(int parseType)
        {
            if (parseType == MsOfficeCommon.MsOfficeConst.ParseType_COM)
            {
                return new WordParseParamOfPageSetupCom();
            }
            else
            {
                return new WordParseParamOfPageSetupXml();
            }
        }

        public static AbstractWordParseParamOfDocument GetParserOfDocumentByType(int parseType)
        {
            if (parseType == MsOfficeCommon.MsOfficeConst.ParseType_COM)
            {
                return new WordParseParamOfDocumentCom();
            }
            else
            {
                return new WordParseParamOfDocumentXml();
            }
        }

        /// <summary>
        /// COM-only: any mode other than 1 throws NotSupportedException instead of returning null,
        /// so the unsupported combination fails at the factory call.
        /// </summary>
        public static AbstractWordParseParamOfFormatParaGraph GetParserOfFormatParaGraphByType(int parseType)
        {
            if (parseType == MsOfficeCommon.MsOfficeConst.ParseType_COM)
            {
                return new WordParseParamOfFormatParaGraphCom();
            }
            else
            {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// COM-only. The COM branch returns WordParseParamOfPageFormatSetting, whose name has no
        /// Com suffix, and any other mode throws.
        /// </summary>
        public static AbstractWordParseParamOfPageFromatSetting GetParserOfFormatSettingByType(int parseType)
        {
            if (parseType == MsOfficeCommon.MsOfficeConst.ParseType_COM)
            {
                return new WordParseParamOfPageFormatSetting();
            }
            else
            {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// COM-only. Note that GetParserOfTableTestRowColByType below, unlike this method, has both
        /// variants.
        /// </summary>
        public static AbstractWordParseParamOfTableSelectRowCol GetParserOfTableSelectRowColByType(int parseType)
        {
            if (parseType == MsOfficeCommon.MsOfficeConst.ParseType_COM)
            {
                return new WordParseParamOfTableSelectRowColCom();
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Supports both modes: mode 1 gives the COM variant, and every other value gives
        /// WordParseParamOfTableTestRowColXml.
        /// </summary>
        public static AbstractWordParseParamOfTableTestRowCol GetParserOfTableTestRowColByType(int parseType)
        {
            if (parseType == MsOfficeCommon.MsOfficeConst.ParseType_COM)
            {
                return new WordParseParamOfTableTestRowColCom();
            }
            else
            {
                return new WordParseParamOfTableTestRowColXml();
            }
        }

        public static AbstractWordParseParamOfSmartArt GetParserOfSmartArtByType(int parseType)
        {
            if (parseType == MsOfficeCommon.MsOfficeConst.ParseType_COM)
            {
                return new WordParseParamOfSmartArtCom();
            }
            else
            {
                return new WordParseParamOfSmartArtXml();
            }
        }
        /// <summary>
        /// The non-COM branch returns WordParseParamOfPictureXml, which is still exposed through
        /// AbstractWordParseParamOfFormatPicture.
        /// </summary>
        public static AbstractWordParseParamOfFormatPicture GetParserOfFormatPictureByType(int parseType)
        {
            if (parseType == MsOfficeCommon.MsOfficeConst.ParseType_COM)
            {
                return new WordParseParamOfFormatPictureCom();
            }
            else
            {
                return new WordParseParamOfPictureXml();
            }
        }
        /// <summary>
        /// Takes the same branches as GetParserOfChartByType: mode 1 gives a new
        /// WordParseParamOfChartCom, and any other mode throws NotSupportedException.
        /// </summary>
        public static AbstractWordParseParamOfChart GetParserOChartByType(int parseType)
        {
            if (parseType == MsOfficeCommon.MsOfficeConst.ParseType_COM)
            {
                return new WordParseParamOfChartCom();
            }
            else
            {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// COM-only. Any mode other than 1 throws NotSupportedException.
        /// </summary>
        public static AbstractWordParseParamOfShape GetParserOfShapeByType(int parseType)
        {
            if (parseType == MsOfficeCommon.MsOfficeConst.ParseType_COM)
            {
                return new WordParseParamOfShapeCom();
            }
            else
            {
                throw new NotSupportedException();
            }
        }
        public static AbstractWordParseParamOfChart GetParserOfChartByType(int parseType)
        {
            if (parseType == MsOfficeCommon.MsOfficeConst.ParseType_COM)
            {
                return new WordParseParamOfChartCom();
            }
            else
            {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// The reverse of the COM-only methods: mode 1 throws NotSupportedException, and every
        /// other value gets WordParseParamOfTableTestXml.
        /// </summary>
        public static AbstractWordParseParamOfTableTest GetParserOfTableTestByType(int parseType)
        {
            if (parseType == MsOfficeCommon.MsOfficeConst.ParseType_COM)
            {
                throw new NotSupportedException();
            }
            else
            {
                return new WordParseParamOfTableTestXml();
            }
        }
    }
}
