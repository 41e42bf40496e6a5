namespace WELSAVIO.Business
{
    /// <summary>
    /// The paper utilities as the pages see them ("PaperUtil").
    /// </summary>
    public class PaperUtilExport
    {
        public static PaperUtilExport Instance { get; } = new PaperUtilExport();
    }
}
