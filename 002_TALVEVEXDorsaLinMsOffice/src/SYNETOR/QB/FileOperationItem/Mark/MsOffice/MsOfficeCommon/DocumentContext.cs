/*
 * Keeps one document path in a static property that every caller shares.
 */
namespace SYNETOR.QB.FileOperationItem.Mark.MsOffice.MsOfficeCommon
{
    public class DocumentContext
    {
        public static string Path { get; set; }
    }
}
