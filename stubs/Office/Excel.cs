// Stands in for Microsoft Office automation (the Office interop assemblies), which these machines lack.
// Declares only what the marking code uses; creating an Application fails as on a machine without Office.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public class Application : _Application
    {
        public Application() { throw NotRegistered(); }
        internal static COMException NotRegistered() => new COMException("Retrieving the COM class factory for component with CLSID {00024500-0000-0000-C000-000000000046} failed due to the following error: 80040154 Class not registered (Exception from HRESULT: 0x80040154 (REGDB_E_CLASSNOTREG)).", unchecked((int)0x80040154));
        public Workbooks Workbooks => throw NotRegistered();
        public void Quit() => throw NotRegistered();
    }

    public interface _Application
    {
        Workbooks Workbooks { get; }
        void Quit();
    }

    public interface Workbooks : IEnumerable
    {
        Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad);
    }

    public interface Workbook : _Workbook
    {
    }

    public interface _Workbook
    {
        Sheets Sheets { get; }
        Windows Windows { get; }
        Sheets Worksheets { get; }
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public interface Sheets : IEnumerable
    {
        dynamic this[object Index] { get; }
        int Count { get; }
    }

    public interface Windows : IEnumerable
    {
        Window this[object Index] { get; }
    }

    public interface Window
    {
        bool DisplayGridlines { get; }
        bool DisplayHeadings { get; }
        bool DisplayWorkbookTabs { get; }
        Sheets SelectedSheets { get; }
    }

    public interface Worksheet
    {
        string Name { get; }
        dynamic Range { get; }
        Tab Tab { get; }
        XlSheetVisibility Visible { get; }
        void Activate();
        dynamic PivotTables(object Index);
    }

    public interface Chart
    {
        Walls BackWall { get; }
        ChartArea ChartArea { get; }
        string Name { get; }
        PlotArea PlotArea { get; }
        Tab Tab { get; }
        dynamic ChartGroups(object Index);
        dynamic SeriesCollection(object Index);
    }

    public interface Tab
    {
        dynamic Color { get; }
        int ColorIndex { get; }
    }

    public interface PivotField
    {
        string SourceName { get; }
    }

    public interface PivotFields : IEnumerable
    {
        int Count { get; }
        PivotField Item(object Index);
    }

    public interface PivotTable
    {
        dynamic get_ColumnFields(object Index);
        dynamic get_DataFields(object Index);
        dynamic get_RowFields(object Index);
    }

    public interface PivotTables : IEnumerable
    {
        int Count { get; }
    }

    public interface Range
    {
        dynamic HasFormula { get; }
        dynamic Text { get; }
    }

    public interface Series
    {
        dynamic Values { get; }
        dynamic XValues { get; }
    }

    public interface ChartArea { }
    public interface PlotArea { }
    public interface Walls { }

    public enum XlCorruptLoad { xlNormalLoad = 0, xlRepairFile = 1, xlExtractData = 2 }
    public enum XlSheetVisibility { xlSheetVisible = -1, xlSheetHidden = 0, xlSheetVeryHidden = 2 }
}
