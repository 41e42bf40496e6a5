/*
 * Reads formatting properties from a Word shape through late-bound COM and turns the ones a
 * request string names into one pipe-separated text for the picture-format search parameters.
 * ShapeAttr checks the request for Chinese keyword substrings, group by group: reflection, soft
 * edge, bevel and 3-D, shape type, shadow, picture effects and outline. It appends one segment per
 * match, in that fixed order. Nothing is stored between calls, so the result depends only on the
 * shape and the request.
 */
using System;
using System.Linq;
using SYNETOR.QB.FileOperationItem.Mark;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using TALVEVEX.DorsaLin.MsOffice.FindParse.Word.WordParseParam;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.Word.Com
{
    /// <summary>
    /// 图片格式COM查找参数对象
    /// </summary>
    public partial class WordParseParamOfFormatPictureCom: AbstractWordParseParamOfFormatPicture
    {
        /// <summary>
        /// Returns "" when no keyword matches. Because matching is by substring, one request can
        /// select several groups at once. For example, "映像大小柔化边缘" yields both the reflection size
        /// and the soft-edge radius, since "大小" is tested inside both groups. Every property read
        /// goes through dynamic dispatch, so a missing or failing property shows up only at run
        /// time.
        /// </summary>
        private String ShapeAttr(dynamic s, string attr)
        {
            // Each segment ends in '|'; the trailing separator is removed only at the return.
            string rtnStr = "";
            if (attr.Contains("映像"))
            {
                if (attr.Contains("预设"))
                {
                    // Reflection values carry no label, so callers can tell them apart only by
                    // their fixed order: preset, transparency, size, blur, offset.
                    MsoReflectionType type = s.Reflection.Type;
                    rtnStr += string.Format("{0}|", type.ToString());
                }

                if (attr.Contains("透明度"))
                {
                    float val = s.Reflection.Transparency;
                    // "{0:0.00}" rounds to two decimals using the current culture's decimal
                    // separator, e.g. a transparency of 0.5 becomes "0.50".
                    rtnStr += string.Format("{0}|", String.Format("{0:0.00}", val));
                }
                if (attr.Contains("大小"))
                {
                    float val = s.Reflection.Size;
                    rtnStr += string.Format("{0}|", String.Format("{0:0.00}", val));
                }
                if (attr.Contains("模糊"))
                {
                    float val = s.Reflection.Blur;
                    rtnStr += string.Format("{0}|", String.Format("{0:0.00}", val));
                }
                if (attr.Contains("距离"))
                {
                    float val = s.Reflection.Offset;
                    rtnStr += string.Format("{0}|", String.Format("{0:0.00}", val));
                }
            }
            if (attr.Contains("柔化边缘"))
            {
                if (attr.Contains("大小"))
                {
                    float val = s.SoftEdge.Radius;
                    rtnStr += string.Format("{0}|", String.Format("{0:0.00}", val));
                }
            }

            // ToUpper has no effect on the Chinese keywords. Every check inside this block runs
            // only when "棱台" is also present, so depth, contour and material requests need that
            // word too.
            if (attr.ToUpper().Contains("棱台"))
            {
                if (attr.ToUpper().Contains("顶部棱台"))
                {
                    if (attr.ToUpper().Contains("类型"))
                    {
                        MsoBevelType depth = s.ThreeD.BevelTopType;
                        rtnStr += string.Format("顶部棱台类型:{0}|", depth.ToString());
                    }
                    if (attr.ToUpper().Contains("宽度"))
                    {
                        float val = s.ThreeD.BevelTopInset;
                        // Bevel and 3-D numbers use the default float ToString, so unlike the
                        // reflection values they are not padded to two decimals, e.g. 6 prints as
                        // "6".
                        rtnStr += string.Format("顶部棱台宽度:{0}|", val.ToString());
                    }
                    if (attr.ToUpper().Contains("高度"))
                    {
                        float val = s.ThreeD.BevelTopDepth;
                        rtnStr += string.Format("顶部棱台高度:{0}|", val.ToString());
                    }
                }

                if (attr.ToUpper().Contains("底部棱台"))
                {
                    if (attr.ToUpper().Contains("类型"))
                    {
                        MsoBevelType bottomType = s.ThreeD.BevelBottomType;
                        rtnStr += string.Format("底部棱台类型:{0}|", bottomType.ToString());
                    }
                    if (attr.ToUpper().Contains("宽度"))
                    {
                        float val = s.ThreeD.BevelBottomInset;
                        rtnStr += string.Format("底部棱台宽度:{0}|", val.ToString());
                    }
                    if (attr.ToUpper().Contains("高度"))
                    {
                        float val = s.ThreeD.BevelBottomDepth;
                        rtnStr += string.Format("底部棱台高度:{0}|", val.ToString());
                    }
                }

                if (attr.ToUpper().Contains("深度"))
                {
                    // Requiring "棱台深度" means "深度" on its own selects nothing.
                    if (attr.ToUpper().Contains("棱台深度"))
                    {
                        float val = s.ThreeD.Depth;
                        rtnStr += string.Format("深度:{0}|", val.ToString());
                    }
                }

                if (attr.ToUpper().Contains("曲面图"))
                {
                    if (attr.ToUpper().Contains("曲面图大小"))
                    {
                        float val = s.ThreeD.ContourWidth;
                        rtnStr += string.Format("曲面图大小:{0}|", val.ToString());
                    }
                    if (attr.ToUpper().Contains("曲面图颜色"))
                    {
                        // The contour colour is emitted as the raw integer RGB value, with no
                        // formatting.
                        int val = s.ThreeD.ContourColor.RGB;
                        rtnStr += string.Format("曲面图颜色:{0}|", val);
                    }
                    
                        
                }

                if (attr.ToUpper().Contains("材料"))
                {
                    MsoPresetMaterial val = s.ThreeD.PresetMaterial;
                    rtnStr += string.Format("材料:{0}|", val.ToString());
                    
                }

            }

            //形状种类
            if (attr.ToUpper().Contains("AutoShapeType".ToUpper()))
            {
                // Upper-casing both sides makes this key case-insensitive, so "autoshapetype"
                // matches as well.
                MsoAutoShapeType val = s.AutoShapeType;
                rtnStr += string.Format("{0}|", val.ToString());
            }

            if (attr.Contains("阴影"))
            {
                
                // Shadow text collects in a local buffer and joins the result once, at the end of
                // the group. Its labels use a full-width colon, unlike the ASCII colon used by the
                // other labelled groups.
                string doc = "";
                    
                if (attr.Contains("阴影样式"))
                {
                    MsoShadowStyle val = s.Shadow.Style;
                    MsoShadowType val2 = s.Shadow.Type;
                    // Plain assignment works here because doc is still empty at this point; style
                    // and type share one segment, separated by a space.
                    doc = "阴影-预设样式：" + val.ToString() + " "+val2.ToString()+"|";
                }
                // ToUpper lets a lower-case "阴影-x" match too; the same holds for "-y" below.
                if (attr.ToUpper().Contains("阴影-X"))
                {
                    float val = s.Shadow.OffsetX;
                    doc += "阴影-X：" + val + "|";
                }
                if (attr.ToUpper().Contains("阴影-Y"))
                {
                    float val = s.Shadow.OffsetY;
                    doc += "阴影-Y：" + val + "|";
                }
                if (attr.Contains("阴影-模糊"))
                {
                    float val = s.Shadow.Blur;
                    doc += "阴影-模糊：" + val + "|";
                }
                if (attr.Contains("阴影-透明度"))
                {
                    float val = s.Shadow.Transparency;
                    doc += "阴影-透明度：" + val + "|";
                }
                rtnStr += doc;
                   
            }
            
            
            if (attr.Contains("图片格式"))
            {

                // Every effect on the picture fill is listed, each parameter as "Name:Value", in
                // the order the collections enumerate them; no sub-key narrows this group.
                foreach (var item in s.Fill.PictureEffects)
                {
                    PictureEffect formatPicture = (PictureEffect)item;
                    foreach (var par in formatPicture.EffectParameters)
                    {
                        EffectParameter parameter = (EffectParameter)par;
                        rtnStr +=  string.Format("{0}:{1}|", parameter.Name,parameter.Value);
                    }
                }
                   
   
            }
            
            if (attr.Contains("形状轮廓"))
            {
                // The prefix is added even when no border sub-key matches, so the result can
                // contain "形状边框：" with nothing after it.
                rtnStr += "形状边框：";
                
                // Only msoFalse counts as hidden, and then "无线条|" is all that follows the prefix.
                // Any other tri-state value, mixed included, goes on to the detailed border keys.
                if (s.Line.Visible == MsoTriState.msoFalse)
                    rtnStr += "无线条|";
                else
                {
                    if (attr.ToUpper().Contains("形状边框类型"))
                    {
                        rtnStr += string.Format("类型:{0}|", ((MsoLineStyle)s.Line.Style).ToString());
                    }
                    if (attr.ToUpper().Contains("形状边框短划线类型"))
                    {
                        rtnStr += string.Format("短划线类型:{0}|", ((MsoLineDashStyle)s.Line.DashStyle).ToString());
                    }
                    if (attr.ToUpper().Contains("形状边框宽度"))
                    {
                        float val = s.Line.Weight;
                        rtnStr += string.Format("宽度:{0}|", val.ToString());
                    }
                    if (attr.ToUpper().Contains("形状边框透明度"))
                    {
                        float val = s.Line.Transparency;
                        rtnStr += string.Format("透明度:{0}|", val.ToString());
                    }
                    if (attr.ToUpper().Contains("形状边框颜色"))
                    {
                        int val = s.Line.ForeColor.RGB;
                        rtnStr += string.Format("颜色:{0}|", val);
                    }
                }
            }


            // Trim strips every leading and trailing '|', so "a|b|" returns "a|b" while the inner
            // separators stay.
            return rtnStr.Trim(new char[]{'|'});
        }
        
    }
}
