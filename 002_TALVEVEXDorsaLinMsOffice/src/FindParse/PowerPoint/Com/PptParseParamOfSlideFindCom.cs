/*
 * Reads a text property of a shape on one slide of an open PowerPoint presentation through COM.
 * The key picks the property, SlideNum the slide and TextFrame an optional single shape. Each
 * shape is passed with Find to MsOfficePptFind.GetShapeTextProp, and the first non-empty value
 * becomes the answer. A bad key, too few slides or no match comes back as error info; only a wrong
 * object type throws.
 */
using System;
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using MSPowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com
{
    /// <summary>
    /// 利用Com查找幻灯片中包含Find文字的文本，读取其字体属性
    /// </summary>
    public class PptParseParamOfSlideFindCom : AbstractPptParseParamOfSlideFind
    {
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            MSPowerPoint._Presentation presentation = obj as MSPowerPoint._Presentation;
            if (presentation == null)
            {
                throw new IllegalMarkParamException("PptParseParamOfSlideFindCom", "不是要求的MSPowerPoint._Presentation类型！");
            }
            PptSlideFindEnum propType = PptSlideFindEnum.NotSupport;
            try
            {
                // Parsing ignores case and also accepts numeric text, so "3" gives SlideFontName.
                // Any exception, such as one for an unknown name, becomes NotSupport.
                propType = (PptSlideFindEnum)Enum.Parse(typeof(PptSlideFindEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                propType = PptSlideFindEnum.NotSupport;
            }
            KsAnswerOfString ksAnswer = new KsAnswerOfString();
            if (propType == PptSlideFindEnum.NotSupport)
            {
                ksAnswer.ErrInfo = "不支持的属性类型！";
                return ksAnswer;
            }
            // Slides count from 1, so a SlideNum equal to Count reads the last slide.
            if (presentation.Slides.Count < SlideNum)
            {
                ksAnswer.ErrInfo = "考生幻灯片个数小于指定的参数！";
                return ksAnswer;
            }
            MSPowerPoint.Slide slide = presentation.Slides[SlideNum];
            //TextFrame大于0时只查找该序号的文本框，否则依次查找幻灯片中的全部形状
            for (int i = 1; i <= slide.Shapes.Count; i++)
            {
                if (TextFrame > 0 && i != TextFrame)
                {
                    continue;
                }
                string propValue = MsOfficePptFind.GetShapeTextProp(slide.Shapes[i], Find, propType);
                // A null or empty value lets the scan move on to the next shape.
                if (!string.IsNullOrEmpty(propValue))
                {
                    ksAnswer.KsAnswerTxt = propValue;
                    return ksAnswer;
                }
            }
            ksAnswer.ErrInfo = string.Format("第{0}张幻灯片中未找到'{1}'", SlideNum, Find);
            return ksAnswer;
        }
    }
}
