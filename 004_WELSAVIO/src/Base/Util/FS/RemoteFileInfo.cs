namespace WELSAVIO.Base.Util.FS {
    /// <summary>
    /// Metadata of a remote file, handed from IFileFetcher to IFileVerifier.
    /// </summary>
    public class RemoteFileInfo {
    }
}
