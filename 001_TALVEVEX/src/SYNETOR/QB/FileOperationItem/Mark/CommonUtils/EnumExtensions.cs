/*
 * Turns enum values into display text taken from their DescriptionAttribute, read by reflection.
 * GetDescription goes through GetAttribute and falls back to the member name when no attribute is
 * present. GetFlagsDescription joins the descriptions of every member set in a flags value and
 * leaves out members that have none.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SYNETOR.QB.FileOperationItem.Mark.CommonUtils
{
    public static class EnumExtensions
    {
        //静态扩展方法只能在静态类中定义，使得它可以在代码中以对象方式  
        //使用：对象.Method(.)方式，直接获取枚举的字符串值  
        //如：worktype.GetDescription();//结果：中文  
        public static string GetDescription(this Enum value)
        {
            string description = string.Empty;
            // GetAttribute looks up the field named by value.ToString(), so this works for a
            // single named member, e.g. KSOfficeVersion.Unknown gives the text of its attribute.
            DescriptionAttribute attribute = value.GetAttribute<DescriptionAttribute>();
            if (attribute != null)
            {
                description = attribute.Description;
            }
            else
            {
                description = value.ToString();
            }

            return description;
        }

        /// <summary>
        /// 获取FLAGS枚举的所有中文名称
        /// </summary>
        /// <param name="value">枚举</param>
        /// <param name="delimiter">中文名称的分割符号</param>
        /// <returns></returns>
        public static string GetFlagsDescription(this Enum value, string delimiter = ",")
        {
            Type type = value.GetType();
            Array enumValues = Enum.GetValues(type);
            List<Enum> hitValues = new List<Enum>();
            foreach (var enumValue in enumValues)
            {
                // HasFlag tests whether (value & member) == member, so a member whose value is 0
                // always counts as set; for value 3, members 1, 2 and 3 all match.
                bool flag = value.HasFlag((Enum)enumValue);
                if (flag)
                {
                    hitValues.Add((Enum)enumValue);
                }
            }

            var names = new List<string>();
            foreach (Enum hitValue in hitValues)
            {
                var name = Enum.GetName(type, hitValue);
                if (name != null)
                {
                    var field = type.GetField(name);
                    if (field != null)
                    {
                        // A member without a DescriptionAttribute adds nothing, so a value with no
                        // described flags yields an empty string.
                        DescriptionAttribute attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                        if (attribute != null)
                        {
                            names.Add(attribute.Description);
                        }
                    }
                }
            }

            return string.Join(delimiter, names.ToArray());
        }

        //获取枚举类型的Description特性  
        //通过反射实现  
        //c#中的反射是一个很有用的功能，它允许程序在运行阶段访问已知的元数据特性  
        //而实际上，之所以可以自定义Attribute，是因为这个功能是通过反射实现的  
        public static T GetAttribute<T>(this Enum value) where T : Attribute
        {
            // value.ToString() must be a single member name for its field to be found.
            var field = value.GetType().GetField(value.ToString());
            return (T) Attribute.GetCustomAttribute(field, typeof (T));
        }

    }
}
