/*
 * Fetch opens a remote file URL as a stream and returns its metadata through an out parameter.
 */
namespace WELSAVIO.Base.Util.FS {
    public interface IFileFetcher {
        System.IO.Stream Fetch(string remoteFileUrl, out RemoteFileInfo remoteFileInfo);
    }
}
