/*
 * Progress report raised by FileDownload before each file. CurrentFile is the number of files
 * already handled, so it starts at zero, and TotalCount is the size of the list.
 */
using System;

namespace IpPbx.RemoteAdminConnector.Domain
{
    public class DownloadProgressEventArgs:EventArgs
    {
        public int CurrentFile { get; }
        public int TotalCount { get; }

        public DownloadProgressEventArgs(int currentFile, int totalCount)
        {
            CurrentFile = currentFile;
            TotalCount = totalCount;
        }
    }
}
