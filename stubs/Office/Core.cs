// Stands in for Microsoft Office automation (the Office interop assemblies), which these machines lack.
// Declares only what the marking code uses. MsoTriState is the project's own, in 003_SYNETOR.
using System.Collections;

namespace Microsoft.Office.Core
{
    public interface EffectParameter
    {
        string Name { get; }
        dynamic Value { get; }
    }
    public interface PictureEffect
    {
        EffectParameters EffectParameters { get; }
        int Type { get; }
    }
    public interface ShapeRange
    {
        FillFormat Fill { get; }
        TextFrame2 TextFrame2 { get; }
        ThreeDFormat ThreeD { get; }
        MsoAutoShapeType AutoShapeType { get; }
        float Height { get; }
        LineFormat Line { get; }
        ShadowFormat Shadow { get; }
        int ShapeStyle { get; }
        float Width { get; }
    }
    public interface SmartArt
    {
        SmartArtColor Color { get; }
        SmartArtLayout Layout { get; }
        SmartArtNodes Nodes { get; }
        SmartArtQuickStyle QuickStyle { get; }
    }
    public interface SmartArtNode
    {
        SmartArtNodes Nodes { get; }
        ShapeRange Shapes { get; }
        TextFrame2 TextFrame2 { get; }
        int Type { get; }
    }
    public interface TextRange2
    {
        Font2 Font { get; }
        ParagraphFormat2 ParagraphFormat { get; }
        string Text { get; }
        TextRange2 Find(string FindWhat, int After = 0, MsoTriState MatchCase = MsoTriState.msoFalse, MsoTriState WholeWords = MsoTriState.msoFalse);
    }
    public interface ThemeColorScheme
    {
        ThemeColor Colors(MsoThemeColorSchemeIndex Index);
    }
    /// <summary>
    /// Like the other interfaces in this stub, FillFormat declares only getters. In Office most of
    /// these properties can also be set, so code that assigns them does not compile against this
    /// stub.
    /// </summary>
    public interface FillFormat
    {
        ColorFormat BackColor { get; }
        ColorFormat ForeColor { get; }
        PictureEffects PictureEffects { get; }
        int PresetGradientType { get; }
        int PresetTexture { get; }
        int TextureType { get; }
        MsoFillType Type { get; }
        float GradientAngle { get; }
        int GradientColorType { get; }
        int GradientStyle { get; }
        MsoPatternType Pattern { get; }
        int TextureAlignment { get; }
        float Transparency { get; }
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
        MsoTriState Visible { get; }
        float Weight { get; }
        float Transparency { get; }
    }
    public interface ReflectionFormat
    {
        float Blur { get; }
        float Offset { get; }
        float Size { get; }
        float Transparency { get; }
        MsoReflectionType Type { get; }
    }
    public interface ShadowFormat
    {
        float Blur { get; }
        ColorFormat ForeColor { get; }
        float OffsetX { get; }
        float OffsetY { get; }
        MsoShadowStyle Style { get; }
        float Transparency { get; }
        MsoShadowType Type { get; }
    }
    public interface SoftEdgeFormat
    {
        float Radius { get; }
        int Type { get; }
    }
    public interface TextFrame2
    {
        TextColumn2 Column { get; }
        MsoTriState HasText { get; }
        TextRange2 TextRange { get; }
        ThreeDFormat ThreeD { get; }
        int VerticalAnchor { get; }
        int WordArtFormat { get; }
        int Orientation { get; }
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
        int PresetCamera { get; }
        MsoPresetMaterial PresetMaterial { get; }
        int PresetThreeDFormat { get; }
        float RotationX { get; }
        float RotationZ { get; }
    }

    public interface ColorFormat
    {
        MsoThemeColorIndex ObjectThemeColor { get; }
        int RGB { get; }
    }

    public interface OfficeTheme
    {
        ThemeColorScheme ThemeColorScheme { get; }
    }

    public interface EffectParameters : IEnumerable
    {
    }

    public interface PictureEffects : IEnumerable
    {
    }

    public interface SmartArtColor
    {
        string Name { get; }
    }

    public interface SmartArtLayout
    {
        string Name { get; }
    }

    public interface SmartArtQuickStyle
    {
        string Name { get; }
    }

    public interface SmartArtNodes : IEnumerable
    {
        SmartArtNode this[object Index] { get; }
        int Count { get; }
    }

    public interface TextColumn2
    {
        int Number { get; }
    }

    public interface ThemeColor
    {
        int RGB { get; }
    }

    public interface Font2
    {
        FillFormat Fill { get; }
        GlowFormat Glow { get; }
        LineFormat Line { get; }
        string Name { get; }
        ReflectionFormat Reflection { get; }
        ShadowFormat Shadow { get; }
        float Spacing { get; }
        float Size { get; }
        MsoTriState Bold { get; }
    }

    public interface ParagraphFormat2
    {
        int Alignment { get; }
    }

    /// <summary>
    /// Many enums here declare no members or only a few, while Office's enums name every value. A
    /// value from Office still casts to them, but code can name only the members listed.
    /// </summary>
    public enum MsoArrowheadStyle { }
    public enum MsoAutoShapeType { }
    public enum MsoBevelType { msoBevelNone = 1 }
    public enum MsoFillType { msoFillMixed = -2, msoFillSolid = 1, msoFillPatterned = 2, msoFillGradient = 3, msoFillTextured = 4, msoFillPicture = 6 }
    public enum MsoLineDashStyle { msoLineSolid = 1, msoLineSquareDot = 2, msoLineRoundDot = 3, msoLineDash = 4, msoLineDashDot = 5, msoLineDashDotDot = 6, msoLineLongDash = 7, msoLineLongDashDot = 8, msoLineLongDashDotDot = 9 }
    public enum MsoLineStyle { }
    public enum MsoOrientation { msoOrientationHorizontal = 1, msoOrientationVertical = 2 }
    public enum MsoPatternType { }
    public enum MsoPresetMaterial { }
    public enum MsoReflectionType { }
    public enum MsoShadowStyle { }
    public enum MsoShadowType { }
    public enum MsoShapeType { msoShapeTypeMixed = -2, msoAutoShape = 1, msoChart = 3, msoGroup = 6, msoEmbeddedOLEObject = 7, msoLinkedOLEObject = 10, msoLinkedPicture = 11, msoPicture = 13, msoPlaceholder = 14, msoTextEffect = 15, msoMedia = 16, msoCanvas = 20, msoSmartArt = 24 }
    public enum MsoThemeColorIndex { msoNotThemeColor = 0 }
    /// <summary>
    /// Only two of Office's twelve theme color scheme indexes are declared here. Office also has
    /// the dark, light and accent entries numbered 1 to 10.
    /// </summary>
    public enum MsoThemeColorSchemeIndex { msoThemeHyperlink = 11, msoThemeFollowedHyperlink = 12 }
}
