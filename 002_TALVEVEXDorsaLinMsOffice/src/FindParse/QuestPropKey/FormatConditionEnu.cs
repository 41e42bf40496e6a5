/*
 * Declares FormatConditionEnu with NotSupport = 0 as its default and the rest numbered by
 * declaration order.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
    public enum FormatConditionEnu
    {
        NotSupport = 0,
        /// <summary>
        /// 格式化指定条件的公式
        /// </summary>
        FormatConditionsFormula,
        /// <summary>
        /// 格式化指定条件的颜色属性
        /// </summary>
        FormatConditionsInteriorColor,
        FormatConditionsInteriorTintAndShade,
        FormatConditionsColor,
        FormatConditionsBold,
        FormatConditionsRank,
        /// <summary>
        /// 格式化指定条件的范围
        /// </summary>
        FormatConditionsRange,
        /// <summary>
        /// FormatConditionsBarFillType is 8 and FormatConditionsColorScaleType 9, so
        /// IsFormatConditionsFormula after them is 10; ExcelParaFindEnum declares the same two
        /// formula names with its own numbers.
        /// </summary>
        FormatConditionsBarFillType,
        FormatConditionsColorScaleType,
        /// <summary>
        /// 格式化公式是否成立
        /// </summary>
        IsFormatConditionsFormula,
        FormatConditionsBarColor,
        FormatConditionsIconSetType,
        FormatConditionsIconSetIcon,
        FormatConditionsIconSetValue,
        FormatConditionsBorderColor,
        /// <summary>
        /// 格式化条件单元格值
        /// </summary>
        FormatConditionsShowValue,
        FormatConditionsAttr
    }
}
