// Stands in for Microsoft Office automation (the Office interop assemblies), which these machines lack.
// Declares only what the marking code uses; creating an Application fails as on a machine without Office.
// The drawing formats (fill, line, shadow, 3-D, glow, ...) are the shared ones declared in Core.cs.
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// Imitates the PowerPoint automation types so the marking code compiles on machines without
    /// Office. The real Application starts PowerPoint through COM, but this constructor always
    /// throws the COMException with HRESULT 0x80040154 (REGDB_E_CLASSNOTREG), which is what COM
    /// raises when the class is not registered. Any path that opens a presentation therefore fails
    /// at construction. Every other type is a getter-only interface with no implementing class in
    /// this file, so no presentation, slide or shape can be obtained from this stub.
    /// </summary>
    public class Application : _Application
    {
        public Application() { throw NotRegistered(); }
        internal static COMException NotRegistered() => new COMException("Retrieving the COM class factory for component with CLSID {91493441-5A91-11CF-8700-00AA0060263B} failed due to the following error: 80040154 Class not registered (Exception from HRESULT: 0x80040154 (REGDB_E_CLASSNOTREG)).", unchecked((int)0x80040154));
        /// <summary>
        /// In PowerPoint these members return the open presentations and close the program; here
        /// they throw the same class-not-registered exception as the constructor.
        /// </summary>
        public Presentations Presentations => throw NotRegistered();
        public void Quit() => throw NotRegistered();
    }

    public interface _Application
    {
        Presentations Presentations { get; }
        void Quit();
    }

    public interface Presentations : IEnumerable
    {
        Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow);
        Presentation Open2007(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow, MsoTriState OpenAndRepair);
    }

    public interface Presentation : _Presentation
    {
    }

    public interface _Presentation
    {
        Designs Designs { get; }
        PageSetup PageSetup { get; }
        SectionProperties SectionProperties { get; }
        Master SlideMaster { get; }
        SlideShowSettings SlideShowSettings { get; }
        Slides Slides { get; }
        string TemplateName { get; }
        void Close();
    }

    public interface ActionSetting
    {
        Hyperlink Hyperlink { get; }
        SoundEffect SoundEffect { get; }
    }

    public interface ActionSettings
    {
        ActionSetting this[PpMouseActivation Index] { get; }
    }

    public interface Axis
    {
        bool AxisBetweenCategories { get; }
        AxisTitle AxisTitle { get; }
        bool HasMajorGridlines { get; }
        bool HasMinorGridlines { get; }
        bool HasTitle { get; }
        double Height { get; }
        int MajorTickMark { get; }
        double MajorUnit { get; }
        double MaximumScale { get; }
        double MinimumScale { get; }
        int MinorTickMark { get; }
        TickLabels TickLabels { get; }
        int TickMarkSpacing { get; }
        double Width { get; }
    }

    public interface Cell
    {
        Borders Borders { get; }
        Shape Shape { get; }
    }

    public interface Chart
    {
        Walls BackWall { get; }
        ChartArea ChartArea { get; }
        dynamic ChartStyle { get; }
        ChartTitle ChartTitle { get; }
        /// <summary>
        /// Several properties here are typed int where PowerPoint uses an enumeration, for example
        /// ChartType, ShapeStyle, BlackWhiteMode and tick marks. Values read through them compare
        /// as plain numbers rather than named members.
        /// </summary>
        int ChartType { get; }
        Floor Floor { get; }
        int GapDepth { get; }
        bool HasDataTable { get; }
        bool HasLegend { get; }
        bool HasPivotFields { get; }
        bool HasTitle { get; }
        int HeightPercent { get; }
        Legend Legend { get; }
        dynamic Parent { get; }
        PlotArea PlotArea { get; }
        Shapes Shapes { get; }
        Walls SideWall { get; }
        dynamic Axes(object Type, XlAxisGroup AxisGroup);
        dynamic SeriesCollection(object Index);
    }

    public interface CustomLayout
    {
        ShapeRange Background { get; }
        MsoTriState DisplayMasterShapes { get; }
        string Name { get; }
        Shapes Shapes { get; }
        TimeLine TimeLine { get; }
    }

    public interface Design
    {
        string Name { get; }
        Master SlideMaster { get; }
    }

    public interface Effect
    {
        AnimationBehaviors Behaviors { get; }
        string DisplayName { get; }
        EffectInformation EffectInformation { get; }
        EffectParameters EffectParameters { get; }
        MsoAnimEffect EffectType { get; }
        MsoTriState Exit { get; }
        Shape Shape { get; }
        Timing Timing { get; }
    }

    public interface GroupShapes : IEnumerable
    {
        Shape this[object Index] { get; }
        int Count { get; }
    }

    public interface HeadersFooters
    {
        HeaderFooter DateAndTime { get; }
        MsoTriState DisplayOnTitleSlide { get; }
        HeaderFooter Footer { get; }
        HeaderFooter SlideNumber { get; }
    }

    public interface Hyperlink
    {
        string Address { get; }
        dynamic Parent { get; }
        string SubAddress { get; }
        string TextToDisplay { get; }
    }

    public interface Master
    {
        ShapeRange Background { get; }
        CustomLayouts CustomLayouts { get; }
        HeadersFooters HeadersFooters { get; }
        Shapes Shapes { get; }
        OfficeTheme Theme { get; }
        TimeLine TimeLine { get; }
    }

    public interface NamedSlideShow
    {
        string Name { get; }
        dynamic SlideIDs { get; }
    }

    public interface ParagraphFormat
    {
        BulletFormat Bullet { get; }
        float SpaceWithin { get; }
        int Alignment { get; }
    }

    public interface Placeholders : IEnumerable
    {
        Shape this[int Index] { get; }
        int Count { get; }
    }

    public interface Point
    {
        ChartFormat Format { get; }
    }

    public interface Sequence : IEnumerable
    {
        Effect this[int Index] { get; }
        int Count { get; }
        Effect FindFirstAnimationFor(Shape Shape);
    }

    public interface Series
    {
        int ChartType { get; }
        bool HasDataLabels { get; }
        int MarkerBackgroundColor { get; }
        int MarkerSize { get; }
        int MarkerStyle { get; }
        string Name { get; }
        dynamic Values { get; }
        dynamic XValues { get; }
        dynamic DataLabels(object Index);
        dynamic Points(object Index);
    }

    public interface Shape
    {
        ActionSettings ActionSettings { get; }
        AnimationSettings AnimationSettings { get; }
        MsoAutoShapeType AutoShapeType { get; }
        int BlackWhiteMode { get; }
        FillFormat Fill { get; }
        GlowFormat Glow { get; }
        GroupShapes GroupItems { get; }
        MsoTriState HasSmartArt { get; }
        MsoTriState HasTable { get; }
        MsoTriState HasTextFrame { get; }
        float Height { get; }
        float Left { get; }
        LineFormat Line { get; }
        LinkFormat LinkFormat { get; }
        MsoTriState LockAspectRatio { get; }
        PpMediaType MediaType { get; }
        string Name { get; }
        OLEFormat OLEFormat { get; }
        PictureFormat PictureFormat { get; }
        PlaceholderFormat PlaceholderFormat { get; }
        ReflectionFormat Reflection { get; }
        float Rotation { get; }
        ShadowFormat Shadow { get; }
        int ShapeStyle { get; }
        SoftEdgeFormat SoftEdge { get; }
        Table Table { get; }
        TextEffectFormat TextEffect { get; }
        TextFrame TextFrame { get; }
        TextFrame2 TextFrame2 { get; }
        ThreeDFormat ThreeD { get; }
        float Top { get; }
        MsoShapeType Type { get; }
        float Width { get; }
        int ZOrderPosition { get; }
        Chart Chart { get; }
        MsoTriState HasChart { get; }
        SmartArt SmartArt { get; }
    }

    public interface Shapes : IEnumerable
    {
        Shape this[object Index] { get; }
        int Count { get; }
        Placeholders Placeholders { get; }
        MsoTriState HasTitle { get; }
        Shape Title { get; }
    }

    public interface Slide
    {
        ShapeRange Background { get; }
        int BackgroundStyle { get; }
        CustomLayout CustomLayout { get; }
        Design Design { get; }
        MsoTriState DisplayMasterShapes { get; }
        HeadersFooters HeadersFooters { get; }
        Hyperlinks Hyperlinks { get; }
        PpSlideLayout Layout { get; }
        int sectionIndex { get; }
        Shapes Shapes { get; }
        int SlideID { get; }
        int SlideIndex { get; }
        SlideShowTransition SlideShowTransition { get; }
        TimeLine TimeLine { get; }
    }

    public interface Slides : IEnumerable
    {
        Slide this[object Index] { get; }
        int Count { get; }
    }

    public interface SoundEffect
    {
        string Name { get; }
        PpSoundEffectType Type { get; }
    }

    public interface Table
    {
        TableBackground Background { get; }
        Columns Columns { get; }
        bool FirstRow { get; }
        bool HorizBanding { get; }
        Rows Rows { get; }
        TableStyle Style { get; }
        bool VertBanding { get; }
        Cell Cell(int Row, int Column);
    }

    public interface TextRange : IEnumerable
    {
        ActionSettings ActionSettings { get; }
        Font Font { get; }
        string Text { get; }
        ParagraphFormat ParagraphFormat { get; }
        TextRange Find(string FindWhat, int After = 0, MsoTriState MatchCase = MsoTriState.msoFalse, MsoTriState WholeWords = MsoTriState.msoFalse);
        TextRange Paragraphs(int Start = -1, int Length = -1);
        int IndentLevel { get; }
    }

    public interface TextFrame
    {
        MsoTriState HasText { get; }
        TextRange TextRange { get; }
        int AutoSize { get; }
        int Orientation { get; }
        int VerticalAnchor { get; }
    }

    public interface TimeLine
    {
        Sequence MainSequence { get; }
    }

    public interface AnimationBehaviors : IEnumerable
    {
        AnimationBehavior this[int Index] { get; }
        int Count { get; }
    }
    public interface AnimationSettings
    {
        int AdvanceMode { get; }
        MsoTriState Animate { get; }
        PpEntryEffect EntryEffect { get; }
        PlaySettings PlaySettings { get; }
        PpTextLevelEffect TextLevelEffect { get; }
    }
    public interface AxisTitle
    {
        string Text { get; }
    }
    public interface Borders
    {
        dynamic this[int BorderType] { get; }
    }
    public interface BulletFormat
    {
        int Type { get; }
        int Style { get; }
    }
    public interface ChartArea
    {
        ChartFormat Format { get; }
    }
    public interface ChartFormat
    {
        LineFormat Line { get; }
    }
    public interface ChartTitle
    {
        double Height { get; }
        string Text { get; }
        double Top { get; }
    }
    public interface Columns : IEnumerable
    {
        Column this[int Index] { get; }
        int Count { get; }
    }
    public interface CustomLayouts : IEnumerable
    {
        CustomLayout this[object Index] { get; }
        int Count { get; }
    }
    public interface Designs : IEnumerable
    {
        Design this[object Index] { get; }
        int Count { get; }
    }
    public interface EffectInformation
    {
        MsoAnimAfterEffect AfterEffect { get; }
        MsoTriState AnimateTextInReverse { get; }
        int BuildByLevelEffect { get; }
        ColorFormat Dim { get; }
        SoundEffect SoundEffect { get; }
        int TextUnitEffect { get; }
    }
    public interface EffectParameters
    {
        float Amount { get; }
        int Direction { get; }
    }
    public interface Floor { }
    public interface Font
    {
        MsoTriState Bold { get; }
        ColorFormat Color { get; }
        string Name { get; }
        string NameFarEast { get; }
        float Size { get; }
        MsoTriState Shadow { get; }
        MsoTriState Underline { get; }
    }
    public interface HeaderFooter
    {
        int Format { get; }
        string Text { get; }
        MsoTriState UseFormat { get; }
        MsoTriState Visible { get; }
    }
    public interface Hyperlinks : IEnumerable
    {
        int Count { get; }
    }
    public interface Legend
    {
        int Position { get; }
    }
    public interface LinkFormat
    {
        string SourceFullName { get; }
    }
    public interface OLEFormat
    {
        dynamic Object { get; }
        string ProgID { get; }
    }
    public interface PageSetup
    {
        int FirstSlideNumber { get; }
        MsoOrientation NotesOrientation { get; }
        float SlideHeight { get; }
        MsoOrientation SlideOrientation { get; }
        PpSlideSizeType SlideSize { get; }
        float SlideWidth { get; }
    }
    public interface PictureFormat
    {
        float Brightness { get; }
        int ColorType { get; }
        float Contrast { get; }
        int TransparencyColor { get; }
    }
    public interface PlaceholderFormat
    {
        MsoShapeType ContainedType { get; }
        PpPlaceholderType Type { get; }
    }
    public interface PlotArea
    {
        double Height { get; }
        double Top { get; }
        double Width { get; }
    }
    public interface Rows : IEnumerable
    {
        Row this[int Index] { get; }
        int Count { get; }
    }
    public interface SectionProperties
    {
        int Count { get; }
        int FirstSlide(int sectionIndex);
        string Name(int sectionIndex);
        int SlidesCount(int sectionIndex);
    }
    public interface SlideShowSettings
    {
        PpSlideShowAdvanceMode AdvanceMode { get; }
        MsoTriState LoopUntilStopped { get; }
        NamedSlideShows NamedSlideShows { get; }
        ColorFormat PointerColor { get; }
        int RangeType { get; }
        int ShowType { get; }
        MsoTriState ShowWithAnimation { get; }
        MsoTriState ShowWithNarration { get; }
        string SlideShowName { get; }
    }
    public interface SlideShowTransition
    {
        MsoTriState AdvanceOnTime { get; }
        float AdvanceTime { get; }
        float Duration { get; }
        PpEntryEffect EntryEffect { get; }
        SoundEffect SoundEffect { get; }
    }
    public interface TableBackground
    {
        FillFormat Fill { get; }
    }
    public interface TableStyle
    {
        string Name { get; }
    }
    public interface TextEffectFormat
    {
        int Alignment { get; }
        int PresetShape { get; }
        int PresetTextEffect { get; }
        string Text { get; }
    }
    public interface TickLabels
    {
        Font Font { get; }
        dynamic NumberFormat { get; }
    }
    public interface Timing
    {
        float Duration { get; }
        int RepeatCount { get; }
        float RepeatDuration { get; }
        float Speed { get; }
        float TriggerDelayTime { get; }
        int TriggerType { get; }
    }
    public interface Walls { }

    public interface AnimationBehavior
    {
        MotionEffect MotionEffect { get; }
        RotationEffect RotationEffect { get; }
        ScaleEffect ScaleEffect { get; }
        int Type { get; }
    }

    public interface Column
    {
        float Width { get; }
    }

    public interface Row
    {
        float Height { get; }
    }

    public interface MotionEffect
    {
        string Path { get; }
    }

    public interface RotationEffect
    {
        float By { get; }
        float From { get; }
        float To { get; }
    }

    public interface ScaleEffect
    {
        float ByX { get; }
        float ByY { get; }
        float FromX { get; }
        float FromY { get; }
        float ToX { get; }
        float ToY { get; }
    }

    public interface PlaySettings
    {
        MsoTriState HideWhileNotPlaying { get; }
        MsoTriState LoopUntilStopped { get; }
    }

    public interface NamedSlideShows : IEnumerable
    {
        int Count { get; }
    }

    public interface ColorFormat
    {
        MsoThemeColorIndex ObjectThemeColor { get; }
        int RGB { get; }
        PpColorSchemeIndex SchemeColor { get; }
    }

    /// <summary>
    /// These enumerations declare only a few of PowerPoint's named values. Any other value can
    /// appear in code only as a cast number.
    /// </summary>
    public enum MsoAnimAfterEffect { msoAnimAfterEffectDim = 1 }
    public enum MsoAnimEffect { msoAnimEffectWheel = 21 }
    public enum PpColorSchemeIndex { ppNotSchemeColor = 0 }
    public enum PpEntryEffect { ppEffectNone = 0 }
    public enum PpMediaType { ppMediaTypeSound = 2, ppMediaTypeMovie = 3 }
    public enum PpMouseActivation { ppMouseClick = 1, ppMouseOver = 2 }
    public enum PpPlaceholderType { ppPlaceholderMixed = -2, ppPlaceholderPicture = 18 }
    public enum PpSlideLayout { ppLayoutTitle = 1, ppLayoutCustom = 32 }
    public enum PpSlideShowAdvanceMode { ppSlideShowManualAdvance = 1, ppSlideShowUseSlideTimings = 2 }
    public enum PpSlideSizeType { ppSlideSizeCustom = 7 }
    public enum PpSoundEffectType { ppSoundNone = 0 }
    public enum PpTextLevelEffect { ppAnimateLevelNone = 0 }
    public enum XlAxisGroup { xlPrimary = 1, xlSecondary = 2 }
    public enum XlAxisType { xlCategory = 1, xlValue = 2 }
    public enum XlDataLabelPosition { xlLabelPositionCenter = -4108, xlLabelPositionOutsideEnd = 2, xlLabelPositionInsideEnd = 3, xlLabelPositionBestFit = 5 }
}
