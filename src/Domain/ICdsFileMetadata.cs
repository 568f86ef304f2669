using System.IO;

namespace IpPbx.RemoteAdminConnector.Domain
{
    /// <summary>
    /// A file that FileDownload fetches from DownloadUri into Name in the target folder.
    /// </summary>
    public interface ICdsFileMetadata
    {
        bool ShouldDownloadFile(FileInfo localFile);

        string DownloadUri { get; }

        string Name { get; }

        long Length { get; }
    }
}
