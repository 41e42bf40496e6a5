/*
 * Static factory that picks a parser implementation for each PowerPoint parameter kind from an
 * integer parse type. The value 1 selects the COM-based class in the Com namespace, and every
 * other value, including 0 and negatives, selects the Open XML class. Custom shows and shapes have
 * no Open XML class here, so any type other than 1 throws NotSupportedException for them. Each
 * call returns a new instance, so parameters set on one parser are not shared with another.
 */
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint
{
    public class PptParseTypeFactory
    {
        /// <summary>
        /// The parser is returned as the abstract type, so callers can fill SlideNum, TextFrame and
        /// Find without knowing which backend reads the file.
        /// </summary>
        public static AbstractPptParseParamOfSlideFind GetParserOfPptSlideFindByType(int parseType)
        {
            if (parseType == 1)
            {
                return new Com.PptParseParamOfSlideFindCom();
            }

            return new OpenXml.PptParseParamOfSlideFindXml();
        }

        public static AbstractPptParseParamOfBody GetParserOfPptBodyByType(int parseType)
        {
            if (parseType == 1)
            {
                return new Com.PptParseParamOfBodyCom();
            }

            return new OpenXml.PptParseParamOfBodyXml();
        }

        public static AbstractPptParseParamOfTransition GetParserOfPptTransitionByType(int parseType)
        {
            if (parseType == 1)
            {
                return new Com.PptParseParamOfTransitionCom();
            }

            return new OpenXml.PptParseParamOfTransitionXml();
        }

        public static AbstractPptParseParamOfTable GetParserOfPptTableByType(int parseType)
        {
            if (parseType == 1)
            {
                return new Com.PptParseParamOfTableCom();
            }

            return new OpenXml.PptParseParamOfTableXml();
        }

        public static AbstractPptParseParamOfSmartArt GetParserOfPptSmartArtByType(int parseType)
        {
            if (parseType == 1)
            {
                return new Com.PptParseParamOfSmartArtCom();
            }

            return new OpenXml.PptParseParamOfSmartArtXml();
        }

        /// <summary>
        /// Only the COM backend exists here; for example, parseType 2 throws NotSupportedException
        /// rather than returning null.
        /// </summary>
        public static AbstractPptParseParamOfCustShow GetParserOfPptCustShowByType(int parseType)
        {
            if (parseType == 1)
            {
                return new Com.PptParseParamOfCustShowCom();
            }

            throw new System.NotSupportedException();
        }

        /// <summary>
        /// parseType 1 gives the COM parser. Any other value gives
        /// PptParseParamOfAnimationSettingXml, which reads the file through the Open XML SDK.
        /// </summary>
        public static AbstractPptParseParamOfAnimationSetting GetParserOfPptAnimationSettingByType(int parseType)
        {
            if (parseType == 1)
            {
                return new Com.PptParseParamOfAnimationSettingCom();
            }

            return new OpenXml.PptParseParamOfAnimationSettingXml();
        }

        public static AbstractPptParseParamOfSlideMasterEffect GetParserOfPptSlideMasterEffectByType(int parseType)
        {
            if (parseType == 1)
            {
                return new Com.PptParseParamOfSlideMasterEffectCom();
            }

            return new OpenXml.PptParseParamOfSlideMasterEffectXml();
        }

        public static AbstractPptParseParamOfShapePicExist GetParserOfPptShapePicExistByType(int parseType)
        {
            if (parseType == 1)
            {
                return new Com.PptParseParamOfShapePicExistCom();
            }

            return new OpenXml.PptParseParamOfShapePicExistXml();
        }

        public static AbstractPptParseParamOfTextEffect GetParserOfPptTextEffectByType(int parseType)
        {
            if (parseType == 1)
            {
                return new Com.PptParseParamOfTextEffectCom();
            }

            return new OpenXml.PptParseParamOfTextEffectXml();
        }

        public static AbstractPptParseParamOfChart GetParserOfPptChartByType(int parseType)
        {
            if (parseType == 1)
            {
                return new Com.PptParseParamOfChartCom();
            }

            return new OpenXml.PptParseParamOfChartXml();
        }

        public static AbstractPptParseParamOfShape GetParserOfPptShapeByType(int parseType)
        {
            if (parseType == 1)
            {
                return new Com.PptParseParamOfShapeCom();
            }

            // As with custom shows, any parseType other than 1 throws NotSupportedException.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Returns a parser from a different namespace than the other methods, but it follows the
        /// same rule: 1 means COM and anything else means Open XML.
        /// </summary>
        public static SYNETOR.QB.FileOperationItem.Mark.MsOffice.FindParse.PowerPoint.PptParseParam.AbstractPptParseParamOfParseProps GetParserOfParsePropsByType(int parseType)
        {
            if (parseType == 1)
            {
                return new SYNETOR.QB.FileOperationItem.Mark.MsOffice.FindParse.PowerPoint.Com.PptParseParamOfParsePropsCom();
            }

            return new SYNETOR.QB.FileOperationItem.Mark.MsOffice.FindParse.PowerPoint.OpenXml.PptParseParamOfParsePropsXml();
        }
    }
}
