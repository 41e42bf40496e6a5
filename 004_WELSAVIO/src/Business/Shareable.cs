namespace WELSAVIO.Business
{
    /// <summary>
    /// One object shared by the pages of all windows ("Share").
    /// </summary>
    public class Shareable
    {
        public static Shareable Instance { get; } = new Shareable();
    }
}
