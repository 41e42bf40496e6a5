/*
 * Verify checks a local stream against metadata describing a remote file and returns nothing.
 */
namespace WELSAVIO.Base.Util.FS {
    public interface IFileVerifier {
        void Verify(RemoteFileInfo remoteFileInfo,System.IO.Stream localStream);
    }
}
