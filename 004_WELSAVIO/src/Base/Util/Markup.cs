namespace WELSAVIO.Base.Util
{
    /// <summary>
    /// Where DataURL.Parse is in a data URL: before "data:", in the media type, in the part before
    /// ',' (base64 marker), or in the data.
    /// </summary>
    internal enum Markup
    {
        None,
        MediaType,
        Base64,
        Data
    }
}
