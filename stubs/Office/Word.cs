// Stands in for Microsoft Office automation (the Office interop assemblies), which these machines lack.
// Declares only what the marking code uses; creating an Application fails as on a machine without Office.
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Imitates the Word automation types so the marking code compiles on machines without Office.
    /// The real Application starts Word through COM, but this constructor always throws the
    /// COMException with HRESULT 0x80040154 (REGDB_E_CLASSNOTREG), which COM raises when the class
    /// is not registered. Code that opens a document therefore fails before any Document, Range or
    /// Table exists. The remaining types are interfaces without implementing classes in this file,
    /// so the stub supplies no behaviour beyond that failure and the member signatures the callers
    /// compile against.
    /// </summary>
    public class Application : _Application
    {
        public Application() { throw NotRegistered(); }
        internal static COMException NotRegistered() => new COMException("Retrieving the COM class factory for component with CLSID {000209FF-0000-0000-C000-000000000046} failed due to the following error: 80040154 Class not registered (Exception from HRESULT: 0x80040154 (REGDB_E_CLASSNOTREG)).", unchecked((int)0x80040154));
        /// <summary>
        /// In Word these return the open documents, the active window and the label settings, and
        /// Quit closes the program; here each throws the class-not-registered exception.
        /// </summary>
        public Documents Documents => throw NotRegistered();
        public Window ActiveWindow => throw NotRegistered();
        public MailingLabel MailingLabel => throw NotRegistered();
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) => throw NotRegistered();
    }

    public interface _Application
    {
        Documents Documents { get; }
        Window ActiveWindow { get; }
        MailingLabel MailingLabel { get; }
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public interface Documents : IEnumerable
    {
        Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform);
    }

    public interface Document : _Document
    {
    }

    public interface _Document
    {
        _Application Application { get; }
        Window ActiveWindow { get; }
        Comments Comments { get; }
        Endnotes Endnotes { get; }
        Fields Fields { get; }
        Footnotes Footnotes { get; }
        Indexes Indexes { get; }
        InlineShapes InlineShapes { get; }
        PageSetup PageSetup { get; }
        Paragraphs Paragraphs { get; }
        Revisions Revisions { get; }
        Sections Sections { get; }
        Shapes Shapes { get; }
        Styles Styles { get; }
        Tables Tables { get; }
        TablesOfContents TablesOfContents { get; }
        TablesOfFigures TablesOfFigures { get; }
        void Activate();
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
        /// <summary>
        /// Word's interop takes IncludeFootnotesAndEndnotes by ref; this stub takes it by value.
        /// </summary>
        int ComputeStatistics(WdStatistic Statistic, object IncludeFootnotesAndEndnotes);
        /// <summary>
        /// Word's interop declares a single Range method with ref parameters. This stub adds this
        /// by-value overload so callers can pass plain values, which C# already allows when the
        /// real COM method is called.
        /// </summary>
        Range Range(object Start, object End);
        Range Range(ref object Start, ref object End);
    }

    /// <summary>
    /// Only Text is writable on this Range. In Word, many more properties such as Font and
    /// ParagraphFormat can also be assigned.
    /// </summary>
    public interface Range
    {
        int Start { get; }
        int End { get; }
        string Text { get; set; }
        Borders Borders { get; }
        Characters Characters { get; }
        dynamic CharacterStyle { get; }
        EndnoteOptions EndnoteOptions { get; }
        Endnotes Endnotes { get; }
        Fields Fields { get; }
        Find Find { get; }
        Font Font { get; }
        FootnoteOptions FootnoteOptions { get; }
        dynamic Information { get; }
        InlineShapes InlineShapes { get; }
        ListFormat ListFormat { get; }
        int Orientation { get; }
        ParagraphFormat ParagraphFormat { get; }
        Paragraphs Paragraphs { get; }
        dynamic ParagraphStyle { get; }
        Rows Rows { get; }
        Shading Shading { get; }
        ShapeRange ShapeRange { get; }
        dynamic get_Information(WdInformation Type);
        void Select();
        void SetRange(int Start, int End);
        ContentControls ContentControls { get; }
    }

    public interface Selection
    {
        Tables Tables { get; }
        dynamic get_Information(WdInformation Type);
        /// <summary>
        /// Count is by value here, unlike the ref parameter in Word's interop, where all four
        /// arguments are passed by ref.
        /// </summary>
        Range GoTo(ref object What, ref object Which, object Count, ref object Name);
        int Orientation { get; }
        Rows Rows { get; }
        void SelectRow();
    }

    public interface Find
    {
        bool Forward { get; set; }
        string Text { get; set; }
        void ClearFormatting();
        /// <summary>
        /// Word's interop has one Execute whose fifteen parameters are all ref objects. These three
        /// overloads let callers pass the first or every argument by value without changing call
        /// sites.
        /// </summary>
        bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards, ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format, ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics, ref object MatchAlefHamza, ref object MatchControl);
        bool Execute(object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards, ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format, ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics, ref object MatchAlefHamza, ref object MatchControl);
        bool Execute(object FindText, object MatchCase, object MatchWholeWord, object MatchWildcards, object MatchSoundsLike, object MatchAllWordForms, object Forward, object Wrap, object Format, object ReplaceWith, object Replace, object MatchKashida, object MatchDiacritics, object MatchAlefHamza, object MatchControl);
    }

    public interface Font
    {
        int Bold { get; }
        WdColor Color { get; }
        int ColorIndex { get; }
        int EmphasisMark { get; }
        FillFormat Fill { get; }
        GlowFormat Glow { get; }
        int Italic { get; }
        LineFormat Line { get; }
        string Name { get; }
        string NameAscii { get; }
        string NameFarEast { get; }
        ReflectionFormat Reflection { get; }
        float Size { get; }
        float Spacing { get; }
        int Superscript { get; }
        ColorFormat TextColor { get; }
        ShadowFormat TextShadow { get; }
        ThreeDFormat ThreeD { get; }
        int Underline { get; }
        WdColor UnderlineColor { get; }
    }

    public interface ParagraphFormat
    {
        int Alignment { get; }
        int BaseLineAlignment { get; }
        Borders Borders { get; }
        float CharacterUnitFirstLineIndent { get; }
        float CharacterUnitLeftIndent { get; }
        float CharacterUnitRightIndent { get; }
        int KeepWithNext { get; }
        float LeftIndent { get; }
        float LineSpacing { get; }
        WdLineSpacing LineSpacingRule { get; }
        float LineUnitAfter { get; }
        float LineUnitBefore { get; }
        int OutlineLevel { get; }
        int PageBreakBefore { get; }
        float SpaceAfter { get; }
        float SpaceBefore { get; }
        TabStops TabStops { get; }
    }

    public interface Paragraph
    {
        int Alignment { get; }
        float CharacterUnitFirstLineIndent { get; }
        float CharacterUnitLeftIndent { get; }
        float CharacterUnitRightIndent { get; }
        DropCap DropCap { get; }
        float LineSpacing { get; }
        WdLineSpacing LineSpacingRule { get; }
        float LineUnitAfter { get; }
        float LineUnitBefore { get; }
        Range Range { get; }
        float SpaceAfter { get; }
        float SpaceBefore { get; }
        dynamic Style { get; }
        ParagraphFormat Format { get; }
    }

    public interface Paragraphs : IEnumerable
    {
        Paragraph this[int Index] { get; }
        int Count { get; }
        Paragraph Last { get; }
        int Alignment { get; }
        float CharacterUnitFirstLineIndent { get; }
        float CharacterUnitLeftIndent { get; }
        float CharacterUnitRightIndent { get; }
        int KeepWithNext { get; }
        float LineSpacing { get; }
        WdLineSpacing LineSpacingRule { get; }
        float LineUnitAfter { get; }
        float LineUnitBefore { get; }
        int NoLineNumber { get; }
        int OutlineLevel { get; }
        int PageBreakBefore { get; }
        float SpaceAfter { get; }
        float SpaceBefore { get; }
        dynamic Style { get; }
        dynamic get_Style(object unused = null); // called as get_Style(); a parameterless method would clash with the Style getter
    }

    public interface Axis
    {
        AxisTitle AxisTitle { get; }
        double CrossesAt { get; }
        int DisplayUnit { get; }
        bool HasDisplayUnitLabel { get; }
        bool HasMajorGridlines { get; }
        bool HasMinorGridlines { get; }
        bool HasTitle { get; }
        double LogBase { get; }
        double MajorUnit { get; }
        double MaximumScale { get; }
        double MinimumScale { get; }
    }

    public interface AxisTitle
    {
        string Text { get; }
    }

    public interface Border
    {
        int ArtStyle { get; }
        int ArtWidth { get; }
        WdColor Color { get; }
        int ColorIndex { get; }
        WdLineStyle LineStyle { get; }
        int LineWidth { get; }
        bool Visible { get; }
    }

    public interface Borders : IEnumerable
    {
        [System.Runtime.CompilerServices.IndexerName("_Default")] Border this[WdBorderType Index] { get; }
        int DistanceFromBottom { get; }
        int DistanceFromLeft { get; }
        int DistanceFromRight { get; }
        int DistanceFromTop { get; }
        WdColor InsideColor { get; }
        WdLineStyle InsideLineStyle { get; }
        int InsideLineWidth { get; }
        WdColor OutsideColor { get; }
        WdLineStyle OutsideLineStyle { get; }
        int OutsideLineWidth { get; }
        Border Item(WdBorderType Index);
        int Shadow { get; }
    }

    public interface Cell
    {
        Borders Borders { get; }
        float BottomPadding { get; }
        float Height { get; }
        float LeftPadding { get; }
        Range Range { get; }
        float RightPadding { get; }
        Shading Shading { get; }
        float TopPadding { get; }
        int VerticalAlignment { get; }
        float Width { get; }
        void Select();
    }

    public interface Cells
    {
        int Count { get; }
        float Height { get; }
    }

    public interface Characters : IEnumerable
    {
        Range this[int Index] { get; }
    }

    public interface Chart
    {
        Walls BackWall { get; }
        ChartArea ChartArea { get; }
        dynamic ChartStyle { get; }
        ChartTitle ChartTitle { get; }
        int ChartType { get; }
        bool HasLegend { get; }
        bool HasTitle { get; }
        Legend Legend { get; }
        dynamic Parent { get; }
        PlotArea PlotArea { get; }
        dynamic Axes(object Type, XlAxisGroup AxisGroup);
        dynamic ChartGroups(object Index);
        dynamic SeriesCollection(object Index);
    }

    public interface ChartArea
    {
        ChartFillFormat Fill { get; }
    }

    public interface ChartFillFormat
    {
        int Type { get; }
    }

    public interface ChartGroup
    {
        int GapWidth { get; }
    }

    public interface ChartTitle
    {
        string Caption { get; }
        bool IncludeInLayout { get; }
        string Text { get; }
    }

    public interface Column
    {
        Borders Borders { get; }
        float Width { get; }
    }

    public interface Columns : IEnumerable
    {
        Column this[int Index] { get; }
        int Count { get; }
    }

    public interface Comment
    {
        Range Range { get; }
    }

    public interface Comments : IEnumerable
    {
        int Count { get; }
    }

    public interface ContentControl
    {
        string Title { get; }
    }

    public interface ContentControls : IEnumerable
    {
        int Count { get; }
    }

    public interface CustomLabel
    {
        string Name { get; }
        float TopMargin { get; }
        float SideMargin { get; }
        float VerticalPitch { get; }
        float HorizontalPitch { get; }
        float Height { get; }
        float Width { get; }
        int NumberAcross { get; }
        int NumberDown { get; }
        int PageSize { get; }
    }

    public interface CustomLabels : IEnumerable
    {
    }

    public interface DataLabel
    {
        dynamic NumberFormat { get; }
        int Position { get; }
        dynamic Separator { get; }
        bool ShowCategoryName { get; }
        bool ShowLegendKey { get; }
        bool ShowPercentage { get; }
        bool ShowRange { get; }
        bool ShowSeriesName { get; }
        bool ShowValue { get; }
    }

    public interface DropCap
    {
        float DistanceFromText { get; }
        int LinesToDrop { get; }
        WdDropPosition Position { get; }
    }

    public interface Endnote
    {
        Range Range { get; }
        Range Reference { get; }
    }

    public interface Endnotes : IEnumerable
    {
        Endnote this[int Index] { get; }
        int Count { get; }
        int Location { get; }
        int NumberStyle { get; }
        Range Separator { get; }
    }

    public interface EndnoteOptions
    {
        int NumberingRule { get; }
        int NumberStyle { get; }
        int StartingNumber { get; }
    }

    public interface Field
    {
        Range Code { get; }
        OLEFormat OLEFormat { get; }
        Range Result { get; }
        WdFieldType Type { get; }
    }

    public interface Fields : IEnumerable
    {
    }

    public interface FillFormat
    {
        ColorFormat ForeColor { get; }
        float Transparency { get; }
        MsoFillType Type { get; }
        ColorFormat BackColor { get; }
        float GradientAngle { get; }
        int GradientDegree { get; }
        int GradientStyle { get; }
        int GradientVariant { get; }
    }

    public interface Footnote
    {
        Range Range { get; }
        Range Reference { get; }
    }

    public interface Footnotes : IEnumerable
    {
        Footnote this[int Index] { get; }
        int Count { get; }
        int NumberStyle { get; }
        Range Separator { get; }
    }

    public interface FootnoteOptions
    {
        int NumberingRule { get; }
        int NumberStyle { get; }
        int StartingNumber { get; }
        int Location { get; }
    }

    public interface GroupShapes : IEnumerable
    {
        int Count { get; }
        ShapeRange Range(object Index);
    }

    public interface HeaderFooter
    {
        PageNumbers PageNumbers { get; }
        Range Range { get; }
        Shapes Shapes { get; }
        bool LinkToPrevious { get; }
    }

    public interface HeadersFooters
    {
        HeaderFooter this[WdHeaderFooterIndex Index] { get; }
    }

    public interface Index
    {
        string HeadingSeparator { get; }
        int IndexLanguage { get; }
        int NumberOfColumns { get; }
        Range Range { get; }
        bool RightAlignPageNumbers { get; }
        int SortBy { get; }
        int TabLeader { get; }
        int Type { get; }
    }

    public interface Indexes : IEnumerable
    {
        Index this[int Index] { get; }
        int Count { get; }
    }

    public interface InlineShape
    {
        string AlternativeText { get; }
        float Height { get; }
        float Width { get; }
        LinkFormat LinkFormat { get; }
        OLEFormat OLEFormat { get; }
        Range Range { get; }
        WdInlineShapeType Type { get; }
        Shape ConvertToShape();
    }

    public interface InlineShapes : IEnumerable
    {
        InlineShape Item(int Index);
    }

    public interface Legend
    {
        int Position { get; }
    }

    public interface LinkFormat
    {
        string SourceName { get; }
    }

    public interface ListFormat
    {
        int ListLevelNumber { get; }
        string ListString { get; }
        ListTemplate ListTemplate { get; }
    }

    public interface ListLevel
    {
        WdListLevelAlignment Alignment { get; }
        int NumberStyle { get; }
        float TabPosition { get; }
        WdTrailingCharacter TrailingCharacter { get; }
        float NumberPosition { get; }
        float TextPosition { get; }
    }

    public interface ListLevels
    {
        ListLevel this[int Index] { get; }
    }

    public interface ListTemplate
    {
        ListLevels ListLevels { get; }
    }

    public interface MailingLabel
    {
        CustomLabels CustomLabels { get; }
    }

    public interface OLEFormat
    {
        bool DisplayAsIcon { get; }
        string IconLabel { get; }
        string ProgID { get; }
    }

    public interface PageSetup
    {
        int DifferentFirstPageHeaderFooter { get; }
        float LeftMargin { get; }
        int OddAndEvenPagesHeaderFooter { get; }
        float PageWidth { get; }
        int PaperSize { get; }
        float RightMargin { get; }
        float BottomMargin { get; }
        float CharsLine { get; }
        float FooterDistance { get; }
        float Gutter { get; }
        int GutterPos { get; }
        float HeaderDistance { get; }
        LineNumbering LineNumbering { get; }
        float LinesPage { get; }
        int MirrorMargins { get; }
        int Orientation { get; }
        float PageHeight { get; }
        float TopMargin { get; }
        int TwoPagesOnOne { get; }
        int VerticalAlignment { get; }
    }

    public interface Pane
    {
        View View { get; }
    }

    public interface Panes
    {
        Pane this[int Index] { get; }
        int Count { get; }
    }

    public interface PictureFormat
    {
        float Brightness { get; }
        int ColorType { get; }
        float Contrast { get; }
        Crop Crop { get; }
    }

    public interface Point
    {
        int Explosion { get; }
        bool SecondaryPlot { get; }
    }

    public interface ReflectionFormat
    {
        float Transparency { get; }
        MsoReflectionType Type { get; }
        float Blur { get; }
        float Offset { get; }
        float Size { get; }
    }

    public interface Row
    {
        Borders Borders { get; }
        Cells Cells { get; }
        int HeadingFormat { get; }
        float Height { get; }
        WdRowHeightRule HeightRule { get; }
    }

    public interface Rows : IEnumerable
    {
        Row this[int Index] { get; }
        int Alignment { get; }
        int Count { get; }
        WdRelativeHorizontalPosition RelativeHorizontalPosition { get; }
        int WrapAroundText { get; }
        int HeadingFormat { get; }
    }

    public interface Section
    {
        HeadersFooters Footers { get; }
        HeadersFooters Headers { get; }
        PageSetup PageSetup { get; }
        Borders Borders { get; }
    }

    public interface Sections : IEnumerable
    {
        Section this[int Index] { get; }
        int Count { get; }
    }

    public interface Series
    {
        int Explosion { get; }
        int MarkerStyle { get; }
        dynamic Values { get; }
        dynamic XValues { get; }
        dynamic Points(object Index = null);
    }

    public interface Shading
    {
        WdColor BackgroundPatternColor { get; }
        int BackgroundPatternColorIndex { get; }
        int Texture { get; }
        WdColor ForegroundPatternColor { get; }
    }

    public interface Shape
    {
        FillFormat Fill { get; }
        GroupShapes GroupItems { get; }
        float Height { get; }
        float Left { get; set; }
        LinkFormat LinkFormat { get; }
        int LockAnchor { get; }
        MsoTriState LockAspectRatio { get; }
        string Name { get; }
        PictureFormat PictureFormat { get; }
        ReflectionFormat Reflection { get; }
        WdRelativeHorizontalPosition RelativeHorizontalPosition { get; set; }
        WdRelativeVerticalPosition RelativeVerticalPosition { get; set; }
        float Rotation { get; }
        TextEffectFormat TextEffect { get; }
        TextFrame TextFrame { get; }
        float Top { get; set; }
        MsoShapeType Type { get; }
        MsoTriState VerticalFlip { get; }
        MsoTriState Visible { get; }
        float Width { get; }
        WrapFormat WrapFormat { get; }
        void Select();
    }

    public interface ShapeRange : IEnumerable
    {
        GroupShapes GroupItems { get; }
        MsoShapeType Type { get; }
        WrapFormat WrapFormat { get; }
        int Count { get; }
        InlineShape ConvertToInlineShape();
        MsoAutoShapeType AutoShapeType { get; }
        CanvasShapes CanvasItems { get; }
        FillFormat Fill { get; }
        float Height { get; }
        float Left { get; }
        float LeftRelative { get; }
        LineFormat Line { get; }
        int LockAnchor { get; }
        string Name { get; }
        ReflectionFormat Reflection { get; }
        WdRelativeHorizontalPosition RelativeHorizontalPosition { get; }
        WdRelativeVerticalPosition RelativeVerticalPosition { get; }
        ShadowFormat Shadow { get; }
        SoftEdgeFormat SoftEdge { get; }
        TextFrame TextFrame { get; }
        ThreeDFormat ThreeD { get; }
        float Top { get; }
        float TopRelative { get; }
        float Width { get; }
    }

    public interface Shapes : IEnumerable
    {
        int Count { get; }
        ShapeRange Range(object Index);
    }

    public interface Style
    {
        Borders Borders { get; }
        string Description { get; }
        Font Font { get; }
        int ListLevelNumber { get; }
        ListTemplate ListTemplate { get; }
        string NameLocal { get; }
        ParagraphFormat ParagraphFormat { get; }
        Shading Shading { get; }
    }

    public interface Styles : IEnumerable
    {
    }

    public interface TabStop
    {
        int Alignment { get; }
        int Leader { get; }
        float Position { get; }
    }

    public interface TabStops : IEnumerable
    {
    }

    public interface Table
    {
        bool AllowAutoFit { get; }
        bool ApplyStyleColumnBands { get; }
        bool ApplyStyleFirstColumn { get; }
        bool ApplyStyleHeadingRows { get; }
        bool ApplyStyleLastColumn { get; }
        bool ApplyStyleLastRow { get; }
        bool ApplyStyleRowBands { get; }
        dynamic AutoFormatType { get; }
        Borders Borders { get; }
        Columns Columns { get; }
        float PreferredWidth { get; }
        WdPreferredWidthType PreferredWidthType { get; }
        Range Range { get; }
        Rows Rows { get; }
        dynamic Style { get; }
        string Title { get; }
        Cell Cell(int Row, int Column);
    }

    public interface Tables : IEnumerable
    {
        Table this[int Index] { get; }
        int Count { get; }
    }

    public interface TableOfContents
    {
        Range Range { get; }
    }

    public interface TablesOfContents
    {
        TableOfContents this[int Index] { get; }
        int Count { get; }
    }

    public interface TableOfFigures
    {
        Range Range { get; }
    }

    public interface TablesOfFigures
    {
        TableOfFigures this[int Index] { get; }
        int Count { get; }
    }

    public interface TextEffectFormat
    {
        string FontName { get; }
        float FontSize { get; }
        string Text { get; }
    }

    public interface TextFrame
    {
        int HasText { get; }
        Range TextRange { get; }
        float MarginBottom { get; }
        float MarginLeft { get; }
        float MarginRight { get; }
        float MarginTop { get; }
        int PathFormat { get; }
        int VerticalAnchor { get; }
        int WarpFormat { get; }
    }

    public interface View
    {
        Reviewers Reviewers { get; }
        Zoom Zoom { get; }
    }

    public interface Window
    {
        Pane ActivePane { get; }
        Panes Panes { get; }
        Selection Selection { get; }
    }

    public interface WrapFormat
    {
        WdWrapType Type { get; set; }
    }

    public interface ColorFormat
    {
        int RGB { get; }
        float TintAndShade { get; }
        MsoThemeColorIndex ObjectThemeColor { get; }
    }
    public interface Crop
    {
        float ShapeLeft { get; }
        float ShapeWidth { get; }
    }
    public interface GlowFormat
    {
        ColorFormat Color { get; }
        float Radius { get; }
        float Transparency { get; }
    }
    public interface LineFormat
    {
        MsoLineDashStyle DashStyle { get; }
        ColorFormat ForeColor { get; }
        MsoLineStyle Style { get; }
        float Transparency { get; }
        MsoTriState Visible { get; }
        float Weight { get; }
    }
    public interface PageNumbers
    {
        int Count { get; }
        int NumberStyle { get; }
        bool RestartNumberingAtSection { get; }
        bool ShowFirstPageNumber { get; }
        int StartingNumber { get; }
    }
    public interface PlotArea { }
    public interface Revisions
    {
        int Count { get; }
    }
    public interface Reviewers
    {
        int Count { get; }
    }
    public interface ShadowFormat
    {
        float Blur { get; }
        ColorFormat ForeColor { get; }
        float OffsetX { get; }
        float OffsetY { get; }
        float Size { get; }
        MsoShadowStyle Style { get; }
        float Transparency { get; }
        MsoShadowType Type { get; }
    }
    public interface ThreeDFormat
    {
        float BevelBottomDepth { get; }
        float BevelBottomInset { get; }
        MsoBevelType BevelBottomType { get; }
        float BevelTopDepth { get; }
        float BevelTopInset { get; }
        MsoBevelType BevelTopType { get; }
        ColorFormat ContourColor { get; }
        float ContourWidth { get; }
        float Depth { get; }
        ColorFormat ExtrusionColor { get; }
        MsoPresetMaterial PresetMaterial { get; }
    }
    public interface Walls { }
    public interface Zoom
    {
        int Percentage { get; }
    }

    public interface LineNumbering
    {
        int Active { get; }
        WdNumberingRule RestartMode { get; }
        int CountBy { get; }
        float DistanceFromText { get; }
        int StartingNumber { get; }
    }

    public interface CanvasShapes : IEnumerable
    {
        int Count { get; }
        ShapeRange Range(object Index);
    }

    public interface SoftEdgeFormat
    {
        float Radius { get; }
    }

    /// <summary>
    /// These enumerations list only some of Word's named values. Other values can be used only as
    /// cast numbers.
    /// </summary>
    public enum WdBorderType { wdBorderTop = -1, wdBorderLeft = -2, wdBorderBottom = -3, wdBorderRight = -4, wdBorderHorizontal = -5, wdBorderVertical = -6, wdBorderDiagonalDown = -7, wdBorderDiagonalUp = -8 }
    public enum WdColor { wdColorAutomatic = -16777216 }
    public enum WdDropPosition { wdDropNone = 0 }
    public enum WdFieldType { wdFieldRef = 3, wdFieldIndexEntry = 4, wdFieldSequence = 12, wdFieldLink = 56, wdFieldEmbed = 58 }
    public enum WdGoToDirection { wdGoToNext = 2 }
    public enum WdGoToItem { wdGoToTable = 2 }
    public enum WdHeaderFooterIndex { wdHeaderFooterPrimary = 1, wdHeaderFooterFirstPage = 2, wdHeaderFooterEvenPages = 3 }
    public enum WdInformation { wdActiveEndAdjustedPageNumber = 1, wdActiveEndSectionNumber = 2, wdActiveEndPageNumber = 3, wdHorizontalPositionRelativeToPage = 5, wdVerticalPositionRelativeToPage = 6 }
    public enum WdInlineShapeType { wdInlineShapeEmbeddedOLEObject = 1, wdInlineShapeLinkedOLEObject = 2, wdInlineShapePicture = 3, wdInlineShapeChart = 12 }
    public enum WdLineSpacing { wdLineSpaceSingle = 0, wdLineSpace1pt5 = 1, wdLineSpaceDouble = 2, wdLineSpaceAtLeast = 3, wdLineSpaceExactly = 4, wdLineSpaceMultiple = 5 }
    public enum WdLineStyle { wdLineStyleNone = 0 }
    /// <summary>
    /// WdListLevelAlignment, WdRelativeVerticalPosition and WdWrapType declare no named values at
    /// all, unlike Word. Code can only hold or compare their values as cast numbers.
    /// </summary>
    public enum WdListLevelAlignment { }
    public enum WdNumberingRule { wdRestartContinuous = 0, wdRestartSection = 1, wdRestartPage = 2 }
    public enum WdPreferredWidthType { wdPreferredWidthAuto = 1, wdPreferredWidthPercent = 2, wdPreferredWidthPoints = 3 }
    public enum WdRelativeHorizontalPosition { wdRelativeHorizontalPositionMargin = 0, wdRelativeHorizontalPositionPage = 1, wdRelativeHorizontalPositionColumn = 2 }
    public enum WdRelativeVerticalPosition { }
    public enum WdRowHeightRule { wdRowHeightAuto = 0 }
    public enum WdSaveOptions { wdDoNotSaveChanges = 0 }
    public enum WdShapePosition { wdShapeTop = -999999, wdShapeLeft = -999998, wdShapeBottom = -999997, wdShapeRight = -999996, wdShapeCenter = -999995, wdShapeInside = -999994, wdShapeOutside = -999993 }
    public enum WdStatistic { wdStatisticPages = 2 }
    public enum WdTrailingCharacter { wdTrailingTab = 0, wdTrailingSpace = 1, wdTrailingNone = 2 }
    public enum WdWrapType { }
    public enum XlAxisGroup { xlPrimary = 1, xlSecondary = 2 }
    public enum XlAxisType { xlCategory = 1, xlValue = 2 }
}
