/*
 * Declares the handler signature for events that carry DownloadProgressEventArgs.
 */
namespace IpPbx.RemoteAdminConnector.Domain
{
    public delegate void DownloadProgressEventHandler(object sender, DownloadProgressEventArgs args);
}
