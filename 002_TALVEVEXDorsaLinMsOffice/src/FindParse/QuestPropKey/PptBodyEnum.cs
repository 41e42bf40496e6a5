/*
 * Declares PptBodyEnum, slide-deck values numbered in declaration order after NotSupport = 0; the
 * extra indentation has no effect on meaning.
 */
namespace TALVEVEX.DorsaLin.MsOffice.FindParse.QuestPropKey
{
        public enum PptBodyEnum
        {
            NotSupport = 0,
            /// <summary>
            /// SlideCountNums is 1, TimeLineNums 2 and TimeLineNotRepeatNums 3; each Nums and
            /// NotRepeatNums pair here is two separate members.
            /// </summary>
            SlideCountNums,
            TimeLineNums,
            /// <summary>
            /// 去除重复的时间轴数量
            /// </summary>
            TimeLineNotRepeatNums,
            EntryEffectNums,
            EntryEffectNotRepeatNums,
            SlidesHyperlinkNums,
            SlideByIndexHyperlinkNums,
            LayoutNums,
            TextSchemeColorNums,
            /// <summary>
            /// 媒体类型中,声音并自动并循环播放的数量
            /// </summary>
            MediaTypeSoundAutoLoopPlayNums,
            PicNums,
            /// <summary>
            /// 渐变数量在指定范围内
            /// </summary>
            GradientNumRange,
            /// <summary>
            /// 超链接中是否有重复的值
            /// </summary>
            HyperlinkContent,
            FindSlidesTitle,
            /// <summary>
            /// 是否在标题页显示
            /// </summary>
            DisplayOnTitleSlide,
            /// <summary>
            /// 主题不重复内容的个数
            /// </summary>
            ThemeNotRepeatNums,
            /// <summary>
            /// ThemeNottRepeatNames is spelled as declared; Enum.ToString and Enum.Parse use this
            /// exact text, so renaming it changes both.
            /// </summary>
            ThemeNottRepeatNames,
            /// <summary>
            /// IsExistFile also appears in ExcelWorkbookEnum; the two are different enum types
            /// whose numbers are assigned independently.
            /// </summary>
            IsExistFile,
            FindSectionName,
            SectionSlidesCount,
            SlideNumberVisible,
            /// <summary>
            /// 自动换片时间
            /// </summary>
            AutoTransitionTime,
            /// <summary>
            /// 允许单击换片
            /// </summary>
            IsAdvanceOnTime,
            /// <summary>
            /// 换片完成时间
            /// </summary>
            AutoTransitionDuration,
            /// <summary>
            /// 伴随音频的名称
            /// </summary>
            AutoTransitionSoundName,

            GetAllMediaFile,
            GetObjectNameByType,
            GetObjectOleValueByType,
            IsExistsMediaTypeSound,

            MediaVideoName,
            /// <summary>
            ///  视频属性
            /// </summary>
            MediaVideoProps,
            /// <summary>
            /// 非放映时隐藏
            /// </summary>
            HideWhileNotPlaying,
            /// <summary>
            /// 显示日期和时间
            /// </summary>
            DateAndTimeVisible,
            /// <summary>
            /// SectionCount and SectionFirstSlideIndex come well after FindSectionName and
            /// SectionSlidesCount, so grouping by name does not follow numeric order.
            /// </summary>
            SectionCount,
            SectionFirstSlideIndex,
            /// <summary>
            /// 主题重复个数
            /// </summary>
            ThemeRepeatNums,
            PicTxtTimeLinesOrder,
            PicTimeLinesOrderShapeLeft,
            HasSlideAnimEffect_In,
            HasSlideAnimEffect_Out,
            SlideAnimEffect_Out_In_Order,
            IsEqualBackground,
            HasBackgroundPr,
            FirstSlideNumber,

            /// <summary>
            /// The slide size and orientation members close the enum, so values appended after
            /// SlideThemeFontSchemeName leave all earlier numbers unchanged.
            /// </summary>
            SlideSize,
            SlideWidth,
            SlideHeight,
            SlideOrientation,
            NotesOrientation,
            SlideThemeFontSchemeName
        }
    }
