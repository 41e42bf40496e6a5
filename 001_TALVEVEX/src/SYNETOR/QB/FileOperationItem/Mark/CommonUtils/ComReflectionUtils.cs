/*
 * Walks a chain of members on a late-bound object by reflection, reading a property, calling a
 * method or indexing a collection at each level and handing the result to the next level as its
 * object. A path such as "Pages|Item()|Shapes[]" is split on "|" into levels, and a parameter
 * string is split the same way, so each level takes the parameter at its own position. For each
 * level, JudgeMethodProp picks the kind of access from the "()" or "[]" marker in the name. Method
 * arguments are parsed from text, with an optional type prefix before a colon.
 */
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SYNETOR.QB.FileOperationItem.Mark.CommonUtils
{
    public class ComReflectionUtils
    {
        /// <summary>
        /// Separates path levels, and also the per-level entries of the parameter string, so both
        /// strings must list their levels in the same order.
        /// </summary>
        public const string PROPS_SPLITTER = "|";
        /// <summary>
        /// Separates method arguments within one level, and the two indices of a "[]" access.
        /// </summary>
        public const string PARAMS_SPLITTER = ",";
        /// <summary>
        /// Separates an optional type prefix from the value in one argument, as in "int:5".
        /// </summary>
        public const string PARAMDATATYPE_SPLITTER = ":";
        /// <summary>
        /// Matched as a substring, not as a whole word, so any prefix containing these letters
        /// counts as int.
        /// </summary>
        public const string INTNAME = "int";
        public const string STRINGNAME = "string";
        /// <summary>
        /// Both markers are removed from the member name with Replace before the reflection call,
        /// so "Item()" is invoked as "Item".
        /// </summary>
        const string FLAG_CURVE = "()";
        const string FLAG_SQUARE = "[]";

        /// <summary>
        /// Passing arguments with BindingFlags.GetProperty reads a parameterized (indexed) property
        /// rather than a plain one.
        /// </summary>
        public static dynamic GetProperty(dynamic obj, string sProperty, dynamic oValue)
        {
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, new object[] { oValue });
        }
        public static dynamic GetProperty(dynamic obj, string sProperty, dynamic[] oParam)
        {
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, oParam);
        }
        public static dynamic GetProperty(dynamic obj, string sProperty, dynamic oValue1, dynamic oValue2)
        {
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, new object[] { oValue1, oValue2 });

        }

        /// <summary>
        /// A null argument array reads a property that takes no arguments.
        /// </summary>
        public static dynamic GetProperty(dynamic obj, string sProperty)
        {
            return obj.GetType().InvokeMember(sProperty, BindingFlags.GetProperty, null, obj, null);
        }
        /// <summary>
        /// 根据属性列表递归返回属性值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="lstDescendProps">属性链</param>
        /// <returns>属性值</returns>
        private static dynamic GetPropertyByPropNames(dynamic obj, List<string> lstDescendProps)
        {
            // Splitting the path with RemoveEmptyEntries can still leave this list empty: a path
            // of "|" alone is not whitespace but yields no names, so it lands here and throws.
            if (lstDescendProps == null || lstDescendProps.Count == 0)
            {
                throw (new Exception("属性参数错误!"));
            }
            dynamic rtnObj;

            if (lstDescendProps.Count == 1)
            {
                // The last name is read directly; any earlier name is read and the remaining names
                // are resolved on its value, so "A|B|C" resolves as ((obj.A).B).C.
                rtnObj = ComReflectionUtils.GetProperty(obj, lstDescendProps[0]);
            }
            else
            {
                //递归获取属性值,把列表里第一个元素取出作为该级属性，递归剩余属性
                rtnObj = ComReflectionUtils.GetPropertyByPropNames(ComReflectionUtils.GetProperty(obj, lstDescendProps[0]), lstDescendProps.Skip(1).ToList());
            }

            return rtnObj;
        }
        /// <summary>
        /// 根据表示属性的字符串递归返回属性值
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="strProps"></param>
        /// <returns></returns>
        public static dynamic GetPropertyByProps(dynamic obj, string strProps)
        {
            dynamic rtnObj;

            // Blank input returns a message string instead of throwing, so callers must expect a
            // string result on this path.
            if (string.IsNullOrWhiteSpace(strProps))
            {
                rtnObj = "传入参数为空(属性值层级列表)";
            }
            else
            {
                List<string> lstProp = new List<string>(strProps.Split(new string[] { PROPS_SPLITTER }, StringSplitOptions.RemoveEmptyEntries));

                rtnObj = ComReflectionUtils.GetPropertyByPropNames(obj, lstProp);
            }


            return rtnObj;
        }
        /// <summary>
        /// 根据属性链 参数链返回对象
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="strProps"></param>
        /// <param name="strParams"></param>
        /// <returns></returns>
        public static dynamic GetPropertyByProps(dynamic obj, string strProps, string strParams)
        {
            dynamic rtnObj;
            // With no parameters the plain property path is used, and names are read exactly as
            // written, without any "()" or "[]" handling.
            if (string.IsNullOrWhiteSpace(strParams))
            {
                return ComReflectionUtils.GetPropertyByProps(obj, strProps);
            }
            else
            {
                if (string.IsNullOrWhiteSpace(strProps) || string.IsNullOrWhiteSpace(strParams))
                {
                    rtnObj = "传入参数为空(属性对象链Or调用参数)";
                }
                else
                {
                    List<string> lstProp = new List<string>(strProps.Split(new string[] { PROPS_SPLITTER }, StringSplitOptions.RemoveEmptyEntries));
                    // StringSplitOptions.None keeps empty entries so positions stay aligned with
                    // the path: "|int:1|2,3" gives "", "int:1" and "2,3" for three levels.
                    List<string> lstParams = new List<string>(strParams.Split(new string[] { PROPS_SPLITTER }, StringSplitOptions.None));
                    rtnObj = ComReflectionUtils.GetPropertyByPropParams(obj, lstProp, lstParams);
                }
                return rtnObj;
            }
        }

        /// <summary>
        /// 根据属性列表递归返回属性值
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="lstDescendProps"></param>
        /// <returns></returns>
        private static dynamic GetPropertyByPropParams(dynamic obj, List<string> lstDescendProps, List<string> lstParams)
        {
            // The parameter list must have at least as many entries as the path has names, since
            // each level reads lstParams[0] before both lists are shortened by one.
            if (lstDescendProps == null || lstDescendProps.Count == 0)
            {
                throw (new Exception("属性参数错误!"));
            }

            dynamic rtnObj;

            if (lstDescendProps.Count == 1)
            {

                // Worked example: path "Pages|Item()|Shapes[]" with parameters "|int:1|2,3" reads
                // Pages, calls Item(1), then reads Shapes and returns Shapes[2][3].
                rtnObj = ComReflectionUtils.JudgeMethodProp(obj, lstDescendProps[0], lstParams[0]);

            }
            else
            {
                //递归获取属性值,把列表里第一个元素取出作为该级属性，递归剩余属性
                rtnObj = ComReflectionUtils.GetPropertyByPropParams(ComReflectionUtils.JudgeMethodProp(obj, lstDescendProps[0], lstParams[0]), lstDescendProps.Skip(1).ToList(), lstParams.Skip(1).ToList());
            }

            return rtnObj;
        }
        /// <summary>
        /// 根据参数列表组合成参数数组
        /// </summary>
        /// <param name="strParam"></param>
        /// <returns></returns>
        public static object[] BuildObjParamByLstParam(string strParam)
        {
            // Empty text gives no parameters; without a comma the whole text is one parameter;
            // with commas empty pieces are dropped, so "a,,b" yields two arguments.
            if (strParam.Length == 0)
            {
                return new object[0];
            }
            // A single argument skips splitting; note that "" already returned an empty array
            // above, so a method level with an empty parameter entry is called with no arguments.
            int indexSplitter = strParam.IndexOf(PARAMS_SPLITTER);
            if (indexSplitter == -1)
            {
                return new object[] { ComReflectionUtils.ParseOneParam(strParam) };
            }
            List<string> lstStr = new List<string>(strParam.Split(new string[] { PARAMS_SPLITTER }, StringSplitOptions.RemoveEmptyEntries));

            object[] objs = new object[lstStr.Count];
            int indexObjs = 0;
            foreach (string str in lstStr)
            {

                objs[indexObjs++] = ParseOneParam(str);
            }

            return objs;
        }

        /// <summary>
        /// 解析单个参数
        /// </summary>
        /// <param name="strParam"></param>
        /// <returns></returns>
        private static object ParseOneParam(string strParam)
        {
            // Without a colon the text is passed through as a string, so "abc" stays "abc".
            int indexDtSplitter = strParam.IndexOf(PARAMDATATYPE_SPLITTER);
            object rtnVal;

            if (indexDtSplitter == -1)
            {
                rtnVal = strParam;
            }
            else
            {
                // The int type is recognised only in the text before the first colon, so a value
                // such as "string:print" stays a string.
                if (strParam.Substring(0, indexDtSplitter).Contains(INTNAME))
                {
                    // Convert.ToInt32 throws on text that is not a number, such as "int:x";
                    // "int:42" gives 42.
                    rtnVal = Convert.ToInt32(strParam.Substring(indexDtSplitter + 1));
                }
                else if (strParam.Contains(STRINGNAME))
                {
                    rtnVal = Convert.ToString(strParam.Substring(indexDtSplitter + 1));
                }
                else if (strParam.Contains("object"))
                {
                    rtnVal = (object)strParam.Substring(indexDtSplitter + 1);
                }
                else
                {
                    // Values with a colon but no recognised type, such as "bool:true", are passed
                    // on whole, colon included.
                    rtnVal = strParam;
                }

            }
            return rtnVal;

        }




        /// <summary>
        /// 根据属性和参数组装属性启用不同的反射方法
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="propMethodName"></param>
        /// <param name="paramVal"></param>
        /// <returns></returns>
        private static dynamic JudgeMethodProp(dynamic obj, string propMethodName, string paramVal)
        {
            dynamic rtnVal;

            // The "()" check comes first, so a name carrying both markers is treated as a method
            // call.
            if (propMethodName.IndexOf(FLAG_CURVE) != -1)
            {
                rtnVal = ComReflectionUtils.InvokeMethod(obj, propMethodName.Replace(FLAG_CURVE, ""), ComReflectionUtils.BuildObjParamByLstParam(paramVal));
            }
            else if (propMethodName.IndexOf(FLAG_SQUARE) != -1)
            {
                // The "[]" form first reads the property without arguments, then indexes its value
                // through the dynamic indexer.
                dynamic arrObj = ComReflectionUtils.GetProperty(obj, propMethodName.Replace(FLAG_SQUARE, ""));
                int indexSplitter = paramVal.IndexOf(PARAMS_SPLITTER);
                if (indexSplitter == -1)
                {
                    // The index is converted with Convert.ToInt16, so it must be numeric text
                    // within the short range; "3" gives element 3.
                    rtnVal = arrObj[Convert.ToInt16(paramVal)];
                }
                else
                {
                    // Empty pieces are dropped, so "2,,3" still gives two indices, while "2,"
                    // gives one and "1,2,3" gives three; both of the latter are rejected below.
                    List<string> lstIndex = new List<string>(paramVal.Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries));
                    if (lstIndex.Count != 2)
                    {
                        throw new IllegalMarkParamException("", "参数错误，只支持最大2位参数！");
                    }
                    // The two indices are applied one after the other, reading the element at the
                    // first index and then indexing that element with the second.
                    rtnVal = arrObj[Convert.ToInt16(lstIndex[0])][Convert.ToInt16(lstIndex[1])];
                }


            }
            else
            {
                // A name without a marker is read as a property, and the parameter entry for this
                // level is not used.
                rtnVal = ComReflectionUtils.GetProperty(obj, propMethodName);
            }
            return rtnVal;

        }

        /// <summary>
        /// BindingFlags.InvokeMethod calls the named method with the parsed argument array;
        /// reflection picks the overload that matches those argument types.
        /// </summary>
        private static dynamic InvokeMethod(dynamic obj, string sProperty, dynamic[] oParam)
        {
            return obj.GetType().InvokeMember(sProperty, BindingFlags.InvokeMethod, null, obj, oParam);
        }
        private static dynamic InvokeMethod(dynamic obj, string sProperty, dynamic oValue)
        {
            return obj.GetType().InvokeMember(sProperty, BindingFlags.InvokeMethod, null, obj, new object[] { (dynamic)oValue });
        }
    }
}
