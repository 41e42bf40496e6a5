/*
 * Reads one value from an open PowerPoint presentation through COM and wraps its text in a string
 * answer object for marking. GetKsAnswer parses the configured property key into a
 * PptParsePropsEnum and dispatches to one of five lookups: a shape found by text or shape type, a
 * shape found by placeholder type, an animation effect in a main sequence, the presentation or a
 * design/layout itself, or a slide. The Find setting decides whether the lookup searches a slide
 * master or custom layout, chosen by Define5 and Define6, or the slide numbered SlideNum. Each
 * lookup locates one COM object and passes it to ComReflectionUtils.GetPropertyByProps with the
 * property chain from Define8 and its parameters from Define7, storing the result's text in
 * KsAnswerTxt. Many failures are reported through ErrInfo, while the design/layout searches that
 * find nothing return an answer with neither field set.
 */
using System.Collections.Generic;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.Log;
using SYNETOR.QB.FileOperationItem.Mark.CommonUtils;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using SYNETOR.QB.FileOperationItem.Mark.MsOffice.FindParse.PowerPoint.PptParseParam;
using Microsoft.Office.Core;
using MSPowerPoint = Microsoft.Office.Interop.PowerPoint;
using Sp = TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
namespace SYNETOR.QB.FileOperationItem.Mark.MsOffice.FindParse.PowerPoint.Com
{
    /// <summary>
    /// 使用Com方式读取PPT的属性。
    /// </summary>
    public class PptParseParamOfParsePropsCom : AbstractPptParseParamOfParseProps
    {
        /// <summary>
        /// Used to write debug lines comparing the requested slide number with the number of slides
        /// the presentation actually has.
        /// </summary>
        ILogger log = LoggerClient.GetLogger("PptParseParamOfParsePropsCom");
        /// <summary>
        /// Find values "0" and "1" both send the shape, placeholder, effect and presentation
        /// lookups to the design/layout search; any other Find value, including "2", makes them use
        /// the slide at SlideNum.
        /// </summary>
        private const string FINDTYPE_MASTER = "0";
        private const string FINDTYPE_MASTERLAYOUT = "1";
        private const string FINDTYPE_SLIDE = "2";

        /// <summary>
        /// 获取幻灯片属性求值的答案。
        /// </summary>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            // The cast uses "as" so that a wrong object type is reported as a marking parameter
            // exception rather than an InvalidCastException.
            MSPowerPoint._Presentation objPres = obj as MSPowerPoint._Presentation;
            if (objPres == null)
            {
                throw new IllegalMarkParamException("PptParseParamOfParsePropsCom", "不是要求的MSPowerPoint._Presentation类型！");
            }
            Sp.PptParsePropsEnum propsEnum = Sp.PptParsePropsEnum.NotSupport;

            try
            {
                // Parsing ignores case, and Enum.Parse also accepts numeric strings; a key that is
                // neither a member name nor a number, or is null, ends in the catch and becomes
                // NotSupport.
                propsEnum = (Sp.PptParsePropsEnum)System.Enum.Parse(typeof(Sp.PptParsePropsEnum), this.OpvbKey.PropKey, true);
            }
            catch (System.Exception )
            {
                propsEnum = Sp.PptParsePropsEnum.NotSupport;
            }

            // This object is returned only for NotSupport, carrying an error, or for a parsed
            // member that none of the branches below handles, in which case it carries neither
            // text nor error.
            KsAnswerOfString ksAnwer = new KsAnswerOfString();
            if (propsEnum == Sp.PptParsePropsEnum.NotSupport)
            {
                ksAnwer.ErrInfo = "不支持的属性类型！";
                return ksAnwer;
            }
            if (propsEnum == Sp.PptParsePropsEnum.PptShapePropValsByTextOrType)
            {
                if (FINDTYPE_MASTER.Equals(this.Find) || FINDTYPE_MASTERLAYOUT.Equals(this.Find))
                {
                    // Define5 names the design and Define6 the custom layout; a blank Define6
                    // targets the design's slide master itself.
                    return GetSlideMasterCustomLayoutShapePropValsByTextOrType(objPres, this.Define5, this.Define6);
                }
                else
                {

                    return GetSlideShapePropValsByTextOrType(objPres);

                }
            }
            if (propsEnum == Sp.PptParsePropsEnum.PptShapePropValsByPlaceholderFormatType)
            {
                if (FINDTYPE_MASTER.Equals(this.Find) || FINDTYPE_MASTERLAYOUT.Equals(this.Find))
                {
                    return GetSlideMasterCustomLayoutShapePropValsByPlaceholderFormatType(objPres, this.Define5, this.Define6);
                }
                else
                {

                    return GetSlideShapePropValsByPlaceholderFormatType(objPres);

                }
            }

            if (propsEnum == Sp.PptParsePropsEnum.EffectPropValuesOfPpt)
            {
                return GetEffectPropValsOfPpt(objPres);
            }

            if (propsEnum == Sp.PptParsePropsEnum.PresentationPropValuesOfPpt)
            {
                if (FINDTYPE_MASTER.Equals(this.Find) || FINDTYPE_MASTERLAYOUT.Equals(this.Find))
                {
                    // Define8 goes in as the property chain and Define7 as its parameters, the
                    // same pairing every other lookup uses.
                    return GetPresentationPropValsOfPptSlideMasterCustomLayout(objPres, this.Define5, this.Define6, this.Define8, this.Define7);
                }
                else
                {
                    return GetPresentationPropValsOfPpt(objPres, this.Define8, this.Define7);
                }
            }

            if (propsEnum == Sp.PptParsePropsEnum.PptSlidePropValuesOfPpt)
            {
                return GetPptSlidePropValsOfPpt(objPres);
            }
            return ksAnwer;
        }



        #region Shape属性值的求值(通过文字或Shape的类型定位)

        /// <summary>
        /// 获取PPT幻灯片母版的属性求值答案
        /// (通过文字或Shape的类型定位)
        /// </summary>
        /// <param name="objPres">MSPowerPoint._Presentation当前应用演示文稿对象。</param>
        /// <param name="findDesignName">要找的幻灯片母版的名称</param>
        /// <param name="findLayoutName">幻灯片母版下的要找的幻灯片布局母版的名称。</param>
        private IKsAnswer GetSlideMasterCustomLayoutShapePropValsByTextOrType(
                             MSPowerPoint._Presentation objPres, 
                             string findDesignName, 
                             string findLayoutName)
        {
            // Returned only when no design and layout pair matches, so it has neither answer text
            // nor ErrInfo.
            KsAnswerOfString ksAnwer = new KsAnswerOfString();
            int designCount = objPres.Designs.Count;
            for (int i = 1; i <= designCount; i++)
            {
                // Spaces are removed from the design name but not from the search text, and
                // Contains is case-sensitive: a design named "Office Theme" becomes "OfficeTheme",
                // which "Theme" or "OfficeTheme" matches but "Office Theme" does not.
                string designName = objPres.Designs[i].Name.Replace(" ", "");
                if (designName.Contains(findDesignName))
                {
                    if (string.IsNullOrWhiteSpace(findLayoutName))
                    {
                        // Define1 is the text to find, Define2 the match operation, Define3 the
                        // shape type, Define7 the property parameters, Define8 the property chain
                        // and Count the rank of the wanted match.
                        return GetShapePropValueByTextOrTypeOfParams(objPres.Designs[i].SlideMaster.Shapes, Define1, Define2, Define3, Define7, Define8,Count);
                    }
                    int layoutCount = objPres.Designs[i].SlideMaster.CustomLayouts.Count;
                    foreach (MSPowerPoint.CustomLayout item in objPres.Designs[i].SlideMaster.CustomLayouts)
                    {
                        // Layout names must match exactly apart from case; if a design matches but
                        // none of its layouts do, the outer loop continues so a later matching
                        // design can still supply the layout.
                        if (findLayoutName.Equals(item.Name, System.StringComparison.OrdinalIgnoreCase))
                        {
                            return GetShapePropValueByTextOrTypeOfParams(item.Shapes, Define1, Define2, Define3, Define7, Define8, Count);
                        }
                    }
                }
            }
            return ksAnwer;
        }


        /// <summary>
        /// 查找指定的Shape 属性求值的答案。
        /// (通过文字或Shape的类型定位)
        /// </summary>
        private IKsAnswer GetSlideShapePropValsByTextOrType(MSPowerPoint._Presentation objPres)
        {
            int slideCount = objPres.Slides.Count;
            KsAnswerOfString ksAnwer = new KsAnswerOfString();
            // SlideNum counts from 1 like the Slides collection, so the check below rejects it
            // when it exceeds the slide count, e.g. SlideNum 4 with 3 slides gives the error
            // answer.
            this.log.Debug("考生作答指定的第" + SlideNum.ToString() + "个幻灯片,考生作答的幻灯片数量为：'" + slideCount.ToString() + "'");
            if (slideCount < SlideNum)
            {
                ksAnwer.ErrInfo = "考生幻灯片个数小于指定的参数！";
                return ksAnwer;
            }
            MSPowerPoint.Slide pptSild = objPres.Slides[SlideNum];
            return GetShapePropValueByTextOrTypeOfParams(pptSild.Shapes, Define1, Define2, Define3, Define7, Define8, Count);

        }

        /// <summary>
        /// 在获取的shapes中查找求值的答案
        /// (通过文字或Shape的类型定位)
        /// </summary>
        /// <param name="findText">要在Shape中查找的文字。</param>
        /// <param name="strOperType">操作的类型，'0'表示包含操作；'1'表示相等操作。</param>
        /// <param name="shpIndex">要求操作的第几个Shape</param>
        /// <param name="strParams">要检测的属性的参数配置。</param>
        /// <param name="strPropNames">要检测的属性，可以是属性链。如:“TextFrame.TextRange.Text”</param>
        private IKsAnswer GetShapePropValueByTextOrTypeOfParams(MSPowerPoint.Shapes shapes,
                                                                string findText,
                                                                string strOperType,
                                                                string strShapeType,
                                                                string strParams,
                                                                string strPropNames,
                                                                int shpIndex)
        {
            KsAnswerOfString ksAnwer = new KsAnswerOfString();


            string errMsg = "";
            // The helper signals failure with a non-empty errMsg and a null shape; checking errMsg
            // first keeps a null shape from reaching GetPropertyByProps.
            MSPowerPoint.Shape pptShape = GetShapePropValueByTextOrType(shapes, findText, strOperType, strShapeType, shpIndex, out errMsg);
            if (!string.IsNullOrEmpty(errMsg))
            {
                ksAnwer.ErrInfo = errMsg;
                return ksAnwer;
            }
            // GetPropertyByProps walks the property chain on the shape, and the result is stored
            // as text via ToString.
            ksAnwer.KsAnswerTxt = ComReflectionUtils.GetPropertyByProps(pptShape, strPropNames, strParams).ToString();

            return ksAnwer;
        }


        /// <summary>
        /// 查找指定的Shape
        /// (通过文字或Shape的类型定位)
        /// </summary>
        /// <returns>查找到的Shape</returns>
        private MSPowerPoint.Shape GetShapePropValueByTextOrType(
            MSPowerPoint.Shapes shapes,
            string findText,
            string strOperType,
            string strShapeType,
            int shpIndex,
            out string errMsg)
        {
            // writeShapeIndex counts only shapes that pass the test, so shpIndex is the 1-based
            // rank among matches, not the position in the collection.
            errMsg = "";
            int writeShapeIndex = 0;
            // A non-blank findText takes precedence, and strShapeType is then ignored entirely.
            if (!string.IsNullOrWhiteSpace(findText))
            {
                foreach (MSPowerPoint.Shape shp in shapes)
                {
                    // HasTextFrame and HasText are checked before TextRange is read. Operation "0"
                    // is a substring test and "1" an equality test on trimmed text; any other
                    // operation never matches. Example: findText "Hello", operation "0", shpIndex
                    // 2 over shapes with texts "Hello", none, "Hello world" returns the third
                    // shape.
                    if (shp.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue
                        && shp.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue
                        && ((strOperType == "0" && shp.TextFrame.TextRange.Text.Contains(findText))
                        || (strOperType == "1" && shp.TextFrame.TextRange.Text.Trim() == findText)))
                    {
                        writeShapeIndex++;
                        if (writeShapeIndex == shpIndex)
                        {
                            return shp;
                        }
                    }
                }
            }
            else
            {
                if (string.IsNullOrEmpty(strShapeType))
                {
                    errMsg = "给定的查找类型参数不正确！";
                    return null;
                }

                // The type accepts a member name such as "msoPicture" in any case, or a number; a
                // value that parses as neither makes Enum.Parse throw out of this method.
                MsoShapeType shpType = (Microsoft.Office.Core.MsoShapeType)System.Enum.Parse(typeof(Microsoft.Office.Core.MsoShapeType), strShapeType, true);
                foreach (MSPowerPoint.Shape shp in shapes)
                {
                    // Placeholders report msoPlaceholder as their Type, so their ContainedType is
                    // also compared, letting a placeholder holding a picture count as msoPicture.
                    if (shpType == shp.Type
                        || (shp.Type == MsoShapeType.msoPlaceholder
                            && shpType == shp.PlaceholderFormat.ContainedType))
                    {
                        writeShapeIndex++;
                        if (writeShapeIndex == shpIndex)
                        {
                            return shp;
                        }
                    }
                }

            }
            // Reached when the loop ends before reaching rank shpIndex, which includes any
            // shpIndex of 0 or less.
            errMsg = "未找到指定的Shape";
            return null;
        }
        #endregion
        #region Shape属性值的求(通过占位符的类型定位)
        /// <summary>
        /// 在幻灯片母版或幻灯片布局母版中查找Shape的属性值
        /// </summary>
        /// <param name="findDesignName">要找的幻灯片母版的名称</param>
        /// <param name="findLayoutName">幻灯片母版下的要找的幻灯片布局母版的名称。</param>
        private IKsAnswer GetSlideMasterCustomLayoutShapePropValsByPlaceholderFormatType(
            MSPowerPoint._Presentation objPres, 
            string findDesignName, 
            string findLayoutName)
        {
            // Returned only when nothing matches; the design and layout selection follows the same
            // rules as the text or type lookup above.
            KsAnswerOfString ksAnwer = new KsAnswerOfString();
            
            int designCount = objPres.Designs.Count;
            for (int i=1; i <= designCount; i++)
            {
                string designName = objPres.Designs[i].Name.Replace(" ", "");
                if (designName.Contains(findDesignName))
                {
                    if (string.IsNullOrWhiteSpace(findLayoutName))
                    {
                        // Define1 holds the placeholder types, Define7 the property parameters,
                        // Define8 the property chain and Count the rank among matching
                        // placeholders.
                        return GetShapePropValueByPlaceholderFormatTypeOfParams(objPres.Designs[i].SlideMaster.Shapes, Define1,  Define7, Define8,Count);
                    }
                    int layoutCount = objPres.Designs[i].SlideMaster.CustomLayouts.Count;
                    foreach (MSPowerPoint.CustomLayout item in objPres.Designs[i].SlideMaster.CustomLayouts)
                    {
                        if (findLayoutName.Equals(item.Name, System.StringComparison.OrdinalIgnoreCase))
                        {
                            return GetShapePropValueByPlaceholderFormatTypeOfParams(item.Shapes, Define1, Define7, Define8,Count);
                        }
                    }
                }
            }

            return ksAnwer;

        }
        /// <summary>
        /// 在PPT的幻灯片中查找Shape的属性值
        /// </summary>
        private IKsAnswer GetSlideShapePropValsByPlaceholderFormatType(MSPowerPoint._Presentation objPres)
        {
            int slideCount = objPres.Slides.Count;
            KsAnswerOfString ksAnwer = new KsAnswerOfString();
            this.log.Debug("考生作答指定的第" + SlideNum.ToString() + "个幻灯片,考生作答的幻灯片数量为：'" + slideCount.ToString() + "'");
            if (slideCount < SlideNum)
            {
                ksAnwer.ErrInfo = "考生幻灯片个数小于指定的参数！";
                return ksAnwer;
            }
            MSPowerPoint.Slide pptSild = objPres.Slides[SlideNum];
            return GetShapePropValueByPlaceholderFormatTypeOfParams(pptSild.Shapes, Define1, Define7, Define8,Count);

        }
        /// <summary>
        /// 在Shape集合中查找Shape对象，并得到其属性的值。
        /// </summary>
        /// <param name="ppPlaceholderType">要查找的占位符类型，多个以“|”分隔。</param>
        private IKsAnswer GetShapePropValueByPlaceholderFormatTypeOfParams(MSPowerPoint.Shapes shapes, 
                                                                           string ppPlaceholderType,
                                                                     string strParams, string strPropNames, int shpIndex)
        {
            KsAnswerOfString ksAnwer = new KsAnswerOfString();

            // Placeholders holds only placeholder shapes and is indexed from 1, so the rank below
            // is counted among placeholders alone.
            MSPowerPoint.Placeholders shaPls = shapes.Placeholders;
            int shapeCount = shaPls.Count;
            // With no placeholders the loop below does not run, and the answer ends with the
            // not-found message set after the loop.
            if (shapeCount <= 0)
            {
                ksAnwer.ErrInfo = "指定的幻灯片中未查找到Placeholder";
            }

            int shapeIndex = 0;
            //获取试题中给定的类型。
            List<MSPowerPoint.PpPlaceholderType> lstPpType = ParsePpTypeByString(ppPlaceholderType);
            for (int i = 1; i <= shapeCount; i++)
            {
                MSPowerPoint.Shape shp = shaPls[i];
                if (IsFound(lstPpType, shp.PlaceholderFormat.Type))
                {
                    shapeIndex++;
                    if (shapeIndex == shpIndex)
                    {
                        // Returns as soon as the shpIndex-th matching placeholder is reached;
                        // later placeholders are not examined.
                        ksAnwer.KsAnswerTxt = ComReflectionUtils.GetPropertyByProps(shp, strPropNames, strParams).ToString();
                       
                        return ksAnwer;
                    }
                }
            }
            ksAnwer.ErrInfo = "根据参数未找到指定的Placeholders";
            return ksAnwer;
        }

        /// <summary>
        /// 判定是否已经找到对应的Placeholders类型。
        /// </summary>
        /// <param name="lstPpType">给定的要查找的Placeholders类型。</param>
        /// <param name="GivenPpType">查找到占位符的类型。</param>
        private bool IsFound(List<MSPowerPoint.PpPlaceholderType> lstPpType, MSPowerPoint.PpPlaceholderType GivenPpType)
        {
            // A plain linear scan; duplicate entries in the list change nothing.
            foreach (var item in lstPpType)
            {
                if (item == GivenPpType)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 将字符串解析为ppt的占位符类型的集合。
        /// </summary>
        private List<MSPowerPoint.PpPlaceholderType> ParsePpTypeByString(string strParam)
        {
            // RemoveEmptyEntries drops the empty pieces produced by "a||b" or a trailing "|", so
            // they add no type to the list.
            List<string> lstTxt = new List<string>(strParam.Split(new string[] { "|" }, System.StringSplitOptions.RemoveEmptyEntries));
            List<MSPowerPoint.PpPlaceholderType> lstPlaceHolderType = new List<MSPowerPoint.PpPlaceholderType>();
            foreach (var item in lstTxt)
            {
                MSPowerPoint.PpPlaceholderType ppHolderType = MSPowerPoint.PpPlaceholderType.ppPlaceholderMixed;
                try
                {
                    // An entry that does not parse becomes ppPlaceholderMixed instead of throwing,
                    // so it can only match placeholders whose type reports that value.
                    ppHolderType = (MSPowerPoint.PpPlaceholderType)System.Enum.Parse(typeof(MSPowerPoint.PpPlaceholderType), item, true);
                }
                catch (System.Exception)
                {
                    ppHolderType = MSPowerPoint.PpPlaceholderType.ppPlaceholderMixed;
                }
                lstPlaceHolderType.Add(ppHolderType);
            }
            return lstPlaceHolderType;
        }
        #endregion
        #region 动画
        /// <summary>
        /// 获取Pptx的动画的属性值答案。
        /// </summary>
        private IKsAnswer GetEffectPropValsOfPpt(MSPowerPoint._Presentation objPres)
        {
            KsAnswerOfString ksAnwer = new KsAnswerOfString();

            int eftCount = 0;

            // Define5 and Define6 choose the design and layout the same way as in the shape
            // lookups, but only when Find is "0" or "1".
            string findDesignName = Define5;
            string findLayoutName = Define6;
            MSPowerPoint.Sequence mainSeq = null;

            if (FINDTYPE_MASTER.Equals(this.Find) || FINDTYPE_MASTERLAYOUT.Equals(this.Find))
            {
                int designCount = objPres.Designs.Count;
                for (int i = 1; i <= designCount; i++)
                {
                    string designName = objPres.Designs[i].Name.Replace(" ", "");
                    if (designName.Contains(findDesignName))
                    {
                        if (string.IsNullOrWhiteSpace(findLayoutName))
                        {
                            // With a blank layout name the slide master's main sequence is used
                            // and the break ends the design loop at the first matching design.
                            mainSeq = objPres.Designs[i].SlideMaster.TimeLine.MainSequence;
                            break;
                        }
                        int layoutCount = objPres.Designs[i].SlideMaster.CustomLayouts.Count;
                        foreach (MSPowerPoint.CustomLayout item in objPres.Designs[i].SlideMaster.CustomLayouts)
                        {
                            if (findLayoutName.Equals(item.Name, System.StringComparison.OrdinalIgnoreCase))
                            {
                                mainSeq = item.TimeLine.MainSequence;
                                // This break leaves only the layout loop; the design loop keeps
                                // going, so a later matching design with a matching layout
                                // replaces mainSeq.
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                int slideCount = objPres.Slides.Count;

                // Same bound check as the shape lookups: SlideNum larger than the slide count
                // gives an error answer.
                if (slideCount < SlideNum)
                {
                    ksAnwer.ErrInfo = "考生幻灯片个数小于指定的参数！";
                    return ksAnwer;
                }
                MSPowerPoint.Slide pptSild = objPres.Slides[SlideNum];
                mainSeq = pptSild.TimeLine.MainSequence;
            }

            // Define1 is effect text, Define2 the match operation, Define3 the target shape type,
            // Define4 a direct effect position, Count the rank among matches, Define8 the property
            // chain and Define7 its parameters.
            string strText = Define1;
            string strOperType = Define2;
            string strShapeType = Define3;
            string strEftInedx = Define4;
            int matchCount = Count;
            string strPropNames = Define8;
            string strParams = Define7;

            // mainSeq stays null when Find is "0" or "1" and no design or layout matched.
            if (mainSeq == null)
            {
                ksAnwer.ErrInfo = "参数设置不正确，或者根据参数未查找到指定的动画";
                return ksAnwer;
            }

            int eftsCount = mainSeq.Count;
            for (int i = 1; i <= eftsCount; i++)
            {
                // Four exclusive modes chosen by which settings are non-blank, in this priority:
                // text and shape type together, text only, shape type only, then effect position.
                // Count is the rank in the first three modes; the position mode ignores it.
                if (!string.IsNullOrWhiteSpace(strText) && !string.IsNullOrWhiteSpace(strShapeType))
                {
                    // The effect's DisplayName is tested with the same operations as shape text:
                    // "0" substring, "1" equality after trimming.
                    string eftText = (mainSeq[i]).DisplayName;
                    if ((strOperType == "0" && eftText.Contains(strText))
                        || (strOperType == "1" && eftText.Trim() == strText))
                    {
                        // The type is checked against the effect's target shape, with the
                        // placeholder ContainedType fallback. Example: text "Title", operation
                        // "0", type "msoTextBox", Count 2 picks the second effect whose display
                        // name contains "Title" and whose shape is a text box.
                        MsoShapeType shpType = (Microsoft.Office.Core.MsoShapeType)System.Enum.Parse(typeof(Microsoft.Office.Core.MsoShapeType), strShapeType, true);
                        if (mainSeq[i].Shape.Type == shpType || (mainSeq[i].Shape.Type == MsoShapeType.msoPlaceholder && mainSeq[i].Shape.PlaceholderFormat.ContainedType == shpType))
                        {
                            eftCount++;
                            if (eftCount == matchCount)
                            {
                                ksAnwer.KsAnswerTxt = ComReflectionUtils.GetPropertyByProps(mainSeq[i], strPropNames, strParams).ToString();
                                return ksAnwer;
                            }
                        }
                    }
                }
                else if (!string.IsNullOrWhiteSpace(strText))
                {
                    string eftText = (mainSeq[i]).DisplayName;
                    if ((strOperType == "0" && eftText.Contains(strText))
                        || (strOperType == "1" && eftText.Trim() == strText))
                    {
                        eftCount++;
                        if (eftCount == matchCount)
                        {
                            ksAnwer.KsAnswerTxt = ComReflectionUtils.GetPropertyByProps(mainSeq[i], strPropNames, strParams).ToString();
                            return ksAnwer;
                        }
                    }
                }
                else if (!string.IsNullOrWhiteSpace(strShapeType))
                {
                    // The type string is parsed again on each iteration; as in the shape lookup,
                    // an unparsable value throws.
                    MsoShapeType shpType = (Microsoft.Office.Core.MsoShapeType)System.Enum.Parse(typeof(Microsoft.Office.Core.MsoShapeType), strShapeType, true);
                    if (mainSeq[i].Shape.Type == shpType || (mainSeq[i].Shape.Type == MsoShapeType.msoPlaceholder && mainSeq[i].Shape.PlaceholderFormat.ContainedType == shpType))
                    {
                        eftCount++;
                        if (eftCount == matchCount)
                        {
                            ksAnwer.KsAnswerTxt = ComReflectionUtils.GetPropertyByProps(mainSeq[i], strPropNames, strParams).ToString();
                            return ksAnwer;
                        }
                    }
                }
                else if (!string.IsNullOrWhiteSpace(strEftInedx))
                {
                    // Define4 is converted on each iteration and compared with the 1-based loop
                    // position, so "3" reads the third effect of the main sequence; a value of 0,
                    // a negative one or one above the effect count falls through to the error.
                    int iIndex = System.Convert.ToInt32(strEftInedx);
                    if (iIndex == i)
                    {
                        ksAnwer.KsAnswerTxt = ComReflectionUtils.GetPropertyByProps(mainSeq[i], strPropNames, strParams).ToString();
                        return ksAnwer;
                    }
                }
            }
            // Reached when all four settings are blank or when no effect reaches the requested
            // rank or position.
            ksAnwer.ErrInfo = "参数设置不正确，或者根据参数未查找到指定的动画";
            return ksAnwer;
        }
        #endregion
        #region _Presentation

        /// <summary>
        /// 获得演示文稿对应的属性的求值答案
        /// </summary>
        private IKsAnswer GetPresentationPropValsOfPpt(MSPowerPoint._Presentation objPres, string strPropNames, string strParams)
        {
            KsAnswerOfString ksAnwer = new KsAnswerOfString();

            // The property chain is evaluated on the presentation object itself.
            ksAnwer.KsAnswerTxt = ComReflectionUtils.GetPropertyByProps(objPres, strPropNames, strParams).ToString();

            return ksAnwer;
        }
        /// <summary>
        ///  获得演示文稿幻灯片母版和幻灯片布局母版对应的属性的求值答案
        /// </summary>
        /// <param name="findDesignName">要找的幻灯片母版的名称</param>
        /// <param name="findLayoutName">幻灯片母版下的要找的幻灯片布局母版的名称。</param>
        private IKsAnswer GetPresentationPropValsOfPptSlideMasterCustomLayout(
            MSPowerPoint._Presentation objPres,
            string findDesignName, 
            string findLayoutName,
            string strPropNames,
            string strParams)
        {
            // Returned only when nothing matches, so it has neither answer text nor ErrInfo.
            KsAnswerOfString ksAnwer = new KsAnswerOfString();
            int designCount = objPres.Designs.Count;
            for (int i=1; i <= designCount; i++)
            {
                string designName = objPres.Designs[i].Name.Replace(" ", "");
                if (designName.Contains(findDesignName))
                {
                    if (string.IsNullOrWhiteSpace(findLayoutName))
                    {
                        // With a blank layout name the chain is read from the Design object
                        // itself, not its slide master, so it must start at Design members.
                        ksAnwer.KsAnswerTxt = ComReflectionUtils.GetPropertyByProps(objPres.Designs[i], strPropNames, strParams).ToString();
                        return ksAnwer;
                    }
                    int layoutCount = objPres.Designs[i].SlideMaster.CustomLayouts.Count;
                    foreach (MSPowerPoint.CustomLayout item in objPres.Designs[i].SlideMaster.CustomLayouts)
                    {
                        if (findLayoutName.Equals(item.Name, System.StringComparison.OrdinalIgnoreCase))
                        {
                            // With a layout name the chain is read from the matching CustomLayout;
                            // layout names are compared ignoring case.
                            ksAnwer.KsAnswerTxt = ComReflectionUtils.GetPropertyByProps(item, strPropNames, strParams).ToString();
                            return ksAnwer;
                        }
                    }
                }
            }

            return ksAnwer;
        }

        #endregion


        /// <summary>
        /// 获取幻灯片的属性的求值页。
        /// </summary>
        /// <returns>幻灯片属性值的求值页。</returns>
        private IKsAnswer GetPptSlidePropValsOfPpt(MSPowerPoint._Presentation objPres)
        {
            int slideCount = objPres.Slides.Count;
            KsAnswerOfString ksAnwer = new KsAnswerOfString();
            this.log.Debug("考生作答指定的第" + SlideNum.ToString() + "个幻灯片,考生作答的幻灯片数量为：'" + slideCount.ToString() + "'");
            // SlideNum counts from 1; larger than the slide count gives the error answer before
            // Slides is indexed.
            if (slideCount < SlideNum)
            {
                ksAnwer.ErrInfo = "考生幻灯片个数小于指定的参数！";
                return ksAnwer;
            }
            MSPowerPoint.Slide pptSild = objPres.Slides[SlideNum];
            string strPropNames = Define8;
            string strParams = Define7;
            // The property chain from Define8 is evaluated on the Slide object, with the Define7
            // parameters.
            ksAnwer.KsAnswerTxt = ComReflectionUtils.GetPropertyByProps(pptSild, strPropNames, strParams).ToString();
            return ksAnwer;
        }
    }
}
