/*
 * Reads slide-show settings from a PowerPoint presentation through COM interop and returns one of
 * them, chosen by the property key, as the text of a string answer. GetKsAnswer first checks that
 * the passed object is a presentation. It then turns the key into a PptCustShowEnum and runs an
 * if-chain with one branch per handled value. Named custom shows are matched against CustShowName
 * to report whether the show exists, how many slides it has, its slide IDs or its slide positions.
 * The other branches read SlideShowSettings fields directly.
 */
using SYNETOR.QB.FileOperationItem.Mark.Interface.CommonData;
using TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey;
using TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.PptParseParam;
using TALVEVEX.DorsaLin.DorsaLinRule.KsAnswer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MSPowerPoint = Microsoft.Office.Interop.PowerPoint;
using Office = Microsoft.Office.Core;

namespace TALVEVEX.DorsaLin.MsOffice.FindParse.PowerPoint.Com
{
    /// <summary>
    /// 利用Com进行解析自定义放映
    /// </summary>
    public class PptParseParamOfCustShowCom : AbstractPptParseParamOfCustShow
    {
        /// <summary>
        /// 获取参考答案实体类
        /// </summary>
        /// <param name="obj">指定需要评分的文件对象，不能为null，类型必须是约定的类型</param>
        /// <param name="scoringResourcePath">指定评分所需资源文件所在本地目录的绝对路径，不能为null</param>
        /// <returns>返回参考答案实体类</returns>
        public override IKsAnswer GetKsAnswer(object obj, string scoringResourcePath)
        {
            //强制类型转换
            MSPowerPoint._Presentation presentation = obj as MSPowerPoint._Presentation;
            // A failed cast is reported by throwing, unlike unsupported keys, which come back as
            // an answer error.
            if (presentation == null)
            {
                throw new IllegalMarkParamException("PptParseParamOfCustShowCom", "不是要求的MSPowerPoint._Presentation类型！");
            }
            //将字符串表达的枚举类型转成枚举变量
            PptCustShowEnum propType = PptCustShowEnum.NotSupport;
            try
            {
                // Parsing ignores case, so "isexists" and "IsExists" select the same member. Any
                // key that is not an enum name throws and falls back to NotSupport.
                propType = (PptCustShowEnum)Enum.Parse(typeof(PptCustShowEnum), this.OpvbKey.PropKey, true);
            }
            catch (Exception)
            {
                propType = PptCustShowEnum.NotSupport;
            }

            // Whichever branch runs fills this one answer object, and it is returned at the end.
            var ptAnswer = new KsAnswerOfString();
            //不支持的枚举类型
            if (propType == PptCustShowEnum.NotSupport)
            {
                ptAnswer.ErrInfo = $"不支持的属性类型！";
                return ptAnswer;
            }

            //先判断自定义放映是否存在
            if (propType == PptCustShowEnum.IsExists)
            {
                var namedShows = presentation.SlideShowSettings.NamedSlideShows;
                if (namedShows != null && namedShows.Count > 0)
                {
                    foreach (MSPowerPoint.NamedSlideShow namedShow in namedShows)
                    {
                        // Only case is ignored here; spaces in the name must match exactly, unlike
                        // the slide-list branch below.
                        if (this.CustShowName.Equals(namedShow.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            ptAnswer.KsAnswerTxt = "true";
                            return ptAnswer;
                        }
                    }
                    // Reached only when shows exist but none has the name. KsAnswerTxt is then
                    // left unset.
                    ptAnswer.ErrInfo = $"未找到名称为'{this.CustShowName}'的自定义放映";
                }
            }
            else if (propType == PptCustShowEnum.CustShowSlideNum || propType == PptCustShowEnum.CustShowSlideIDsLst || propType == PptCustShowEnum.CustShowSlideOrderLst)
            {
                //放映页数或放映页面ID列表
                int resNum = 0;


                var namedShows = presentation.SlideShowSettings.NamedSlideShows;

                StringBuilder sb = new StringBuilder();

                if (namedShows != null && namedShows.Count > 0)
                {
                    // Names are compared with all ASCII and full-width spaces removed and with
                    // case ignored, so "My Show" matches "myshow". Every show that matches adds
                    // its IDs.
                    foreach (MSPowerPoint.NamedSlideShow namedShow in namedShows)
                    {
                        //自定义放映
                        if (CustShowName.Replace(" ", "").Replace("　", "").Equals(namedShow.Name.Replace(" ", "").Replace("　", ""), StringComparison.OrdinalIgnoreCase))
                        {
                            if (namedShow.SlideIDs != null)
                            {
                                foreach (dynamic curSlideId in namedShow.SlideIDs)
                                {
                                    // Each element arrives as a dynamic COM value and is converted
                                    // to int so that non-positive IDs can be skipped.
                                    int curId = curSlideId;
                                    if (curId > 0)
                                    {
                                        // Each kept ID is followed by a comma. Slides 256 and 258
                                        // give "256,258," and a resNum of 2.
                                        sb.Append(curSlideId + ",");
                                        resNum++;
                                    }
                                }
                            }
                        }
                    }
                }

                // The three list-based keys share the collected IDs and count and differ only in
                // the form returned.
                if (propType == PptCustShowEnum.CustShowSlideNum)
                {
                    ptAnswer.KsAnswerTxt = resNum.ToString();
                }
                else if (propType == PptCustShowEnum.CustShowSlideIDsLst)
                {
                    ptAnswer.KsAnswerTxt = sb.ToString();
                }
                else if (propType == PptCustShowEnum.CustShowSlideOrderLst)
                {//放映页码列表
                    List<int> oderIndexs = new List<int>();
                    Dictionary<string, int> slideOderSeq = new Dictionary<string, int>();
                    foreach (MSPowerPoint.Slide curSlide in presentation.Slides)
                    {
                        // Maps each slide's ID, as text, to its current 1-based position, so the
                        // show's IDs can be turned into page numbers.
                        slideOderSeq.Add(curSlide.SlideID.ToString(), curSlide.SlideIndex);
                    }
                    // The trailing comma yields a final empty element, which is never a key and so
                    // is skipped.
                    string[] splits = sb.ToString().Split(',');
                    foreach (var aSlideId in splits)
                    {
                        if (slideOderSeq.ContainsKey(aSlideId))
                        {
                            oderIndexs.Add(slideOderSeq[aSlideId]);
                        }
                    }
                    // With slides 256, 257 and 258 at positions 1, 2 and 3 and the show holding
                    // "256,258,", the result is "1,3", in the show's own order.
                    ptAnswer.KsAnswerTxt = string.Join(",", oderIndexs);
                }
            }
            else if (propType == PptCustShowEnum.SlideShowName)
            {
                //自定义放映
                ptAnswer.KsAnswerTxt = presentation.SlideShowSettings.SlideShowName;
                //https://msdn.microsoft.com/EN-US/library/office/ff745994.aspx
            }
            else if (propType == PptCustShowEnum.ShowOptions_LoopContinueUntilEsc)
            {
                // Only msoTrue gives "true"; every other tri-state value gives "false".
                ptAnswer.KsAnswerTxt = presentation.SlideShowSettings.LoopUntilStopped == Office.MsoTriState.msoTrue ? "true" : "false";
            }
            else if (propType == PptCustShowEnum.ShowOptions_ShowWithoutNarr)
            {
                ptAnswer.KsAnswerTxt = presentation.SlideShowSettings.ShowWithNarration == Office.MsoTriState.msoTrue ? "true" : "false";
            }
            else if (propType == PptCustShowEnum.ShowOptions_ShowWithoutAnima)
            {
                ptAnswer.KsAnswerTxt = presentation.SlideShowSettings.ShowWithAnimation == Office.MsoTriState.msoTrue ? "true" : "false";
            }
            else if (propType == PptCustShowEnum.UsingTimingIfPresent)
            {
                // The answer is "true" only for ppSlideShowUseSlideTimings, and "false" for any
                // other advance mode.
                ptAnswer.KsAnswerTxt = presentation.SlideShowSettings.AdvanceMode == MSPowerPoint.PpSlideShowAdvanceMode.ppSlideShowUseSlideTimings ? "true" : "false";
            }
            else if (propType == PptCustShowEnum.SlideShowManualAdvance)
            {
                ptAnswer.KsAnswerTxt = presentation.SlideShowSettings.AdvanceMode == MSPowerPoint.PpSlideShowAdvanceMode.ppSlideShowManualAdvance ? "true" : "false";
            }
            else if (propType == PptCustShowEnum.SlideShowType)
            {
                // The enum value is returned as its member name, as is RangeType below.
                ptAnswer.KsAnswerTxt = presentation.SlideShowSettings.ShowType.ToString();
            }
            else if (propType == PptCustShowEnum.SlideShowRangeType)
            {
                ptAnswer.KsAnswerTxt = presentation.SlideShowSettings.RangeType.ToString();
            }
            else if (propType == PptCustShowEnum.PointerColor)
            {
                //指针颜色
                string pColor = "";
                switch (presentation.SlideShowSettings.PointerColor.SchemeColor)
                {
                    // A pointer colour that is not from the scheme is returned as its RGB integer
                    // in decimal. Any scheme colour is returned as its index name instead.
                    case MSPowerPoint.PpColorSchemeIndex.ppNotSchemeColor:	//{RGB颜色}
                        pColor = presentation.SlideShowSettings.PointerColor.RGB.ToString();
                        break;
                    default:	//{主题颜色}
                        pColor = presentation.SlideShowSettings.PointerColor.SchemeColor.ToString();
                        break;
                }
                ptAnswer.KsAnswerTxt = pColor;
            }

                return ptAnswer;
        }
    }
}
