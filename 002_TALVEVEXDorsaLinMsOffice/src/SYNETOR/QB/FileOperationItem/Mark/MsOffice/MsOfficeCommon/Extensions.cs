/*
 * Adds an extension on any enum value that returns the text of its Description attribute, or the
 * value's name when it has none.
 */
using System;
using System.ComponentModel;

namespace SYNETOR.QB.FileOperationItem.Mark.MsOffice.MsOfficeCommon
{
    public static class Extensions
    {
        public static string GetEnumDescription(this Enum enumValue)
        {
            var enumType = enumValue.GetType();
            // The member is looked up by the ToString name, so a combined flags value such as "A,
            // B" matches no member and its name string is returned.
            var memberInfos = enumType.GetMember(enumValue.ToString());
            if (memberInfos != null && memberInfos.Length > 0)
            {
                var attributes = memberInfos[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes != null && attributes.Length > 0)
                    return ((DescriptionAttribute)attributes[0]).Description;
            }
            return enumValue.ToString();
        }
    }
}
