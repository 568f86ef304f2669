/*
 * Downloads a list of file descriptions one at a time into a single local folder, using a bearer
 * token on a fresh HTTP client for each file. completedFilesCount is the cursor into the list: it
 * moves past a file once that file is skipped or fully written, and HasMoreFiles compares it with
 * the list size. Each step raises Progress and decides through ShouldDownloadNextFile whether the
 * target path is valid, inside the folder and on a readable drive, and whether the file needs
 * fetching. It then streams the file to disk. DownloadAll repeats this until the list is used up
 * or cancellation is requested.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using IpPbx.RemoteAdminConnector.Properties;
using SWConfigDataSharedLib.Tracing;

namespace IpPbx.RemoteAdminConnector.Domain
{
    public class FileDownload<T> where T : ICdsFileMetadata
    {
        private int completedFilesCount = 0;
        private static readonly STraceInfo logger = new STraceInfo(new TraceSwitch("RAConn", "RAConn", "2"), typeof(FileDownload<T>), true);
        private readonly List<T> fileInfos;
        private readonly string downloadTargetFolder;
        private readonly string token;
        public int TotalCount => fileInfos.Count;

        public int CompletedFilesCount => completedFilesCount;

        private readonly CancellationToken cancellationToken;

        public event DownloadProgressEventHandler Progress;
        private void OnProgress(int currentFile, int totalFiles)
        {
            Progress?.Invoke(this,new DownloadProgressEventArgs(currentFile,totalFiles));
        }

        public FileDownload(List<T> fileInfos, string downloadTargetFolder, string token, CancellationToken cancellationToken)
        {
            this.fileInfos = fileInfos;
            this.downloadTargetFolder = downloadTargetFolder;
            this.token = token;
            this.cancellationToken = cancellationToken;
        }

        /// <summary>
        /// Cancellation is checked between files and is also passed to each read and write, so a
        /// file in progress stops too; the cursor then stays on that file.
        /// </summary>
        public async Task DownloadAll()
        {
            while (HasMoreFiles())
            {
                cancellationToken.ThrowIfCancellationRequested();
                await DownloadNextFile();
            }
        }

        public bool HasMoreFiles()
        {
            return TotalCount - CompletedFilesCount > 0;
        }

        /// <summary>
        /// Has side effects: every skip advances the cursor and returns false, while true leaves
        /// the cursor in place so DownloadNextFile fetches the same index. Callers must check
        /// HasMoreFiles first, because indexing past the end of the list throws.
        /// </summary>
        private bool ShouldDownloadNextFile()
        {
            var fileInfo = fileInfos[completedFilesCount];
            var localFilename = Path.Combine(downloadTargetFolder, fileInfo.Name);
            FileInfo localFileInfo;
            try
            {
                // FileInfo throws for malformed paths, such as ones with invalid characters; such
                // a file is skipped instead of ending the run.
                localFileInfo = new FileInfo(localFilename);
            }
            catch
            {
                logger.TraceError("ShouldDownloadNextFile",$"{localFilename} is invalid location, skipping download");
                completedFilesCount++;
                return false;
            }

            // Path.Combine returns a rooted Name unchanged, and FullName resolves ".." segments,
            // so this check catches names that would land in another folder.
            if (!IsInsideTargetFolder(localFileInfo.FullName))
            {
                logger.TraceError("ShouldDownloadNextFile",$"{localFilename} is outside of the download folder, skipping download");
                completedFilesCount++;
                return false;
            }

            DriveInfo driveInfo;
            try
            {
                driveInfo = new DriveInfo(localFileInfo.Directory.Root.FullName);
            }
            catch (Exception ex)
            {
                logger.TraceError("ShouldDownloadNextFile", $"Could not get drive information for path {localFilename}, skipping download");
                logger.TraceError(ex);
                completedFilesCount++;
                return false;
            }

            // A missing local file is always fetched without asking the metadata; only existing
            // files go through ShouldDownloadFile.
            if (!localFileInfo.Exists)
            {
                logger.TraceInfo("ShouldDownloadNextFile", "Local file does not exists, downloading");
            }
            else if (!fileInfo.ShouldDownloadFile(localFileInfo))
            {
                completedFilesCount++;
                return false;
            }

            // Checked only for a file that is fetched. Lack of space aborts the whole run with
            // IOException rather than skipping the file. Every file goes into the same folder, so
            // later files would hit the same drive.
            var fileLength = fileInfo.Length;
            if (driveInfo.AvailableFreeSpace < fileLength)
            {
                logger.TraceError($"Insufficient disk space: {driveInfo.AvailableFreeSpace} < {fileLength}");
                throw new IOException(Resources.ErrorInsufficientDiskSpace);
            }

            return true;
        }

        public async Task DownloadNextFile()
        {
            // Raised before the skip check, so skipped files are reported too.
            OnProgress(completedFilesCount, TotalCount);
            if (!ShouldDownloadNextFile())
            {
                return;
            }

            var fileInfo = fileInfos[completedFilesCount];
            var buffer = new byte[2048];

            // Disposing this client also disposes its new handler, because true is passed.
            var httpClient = new HttpClient(CreateRequestHandler(), true);
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", token);
            using (httpClient)
            {
                using (var httpFileStream = await httpClient.GetStreamAsync(fileInfo.DownloadUri))
                {
                    // File.Create truncates an existing file, which is how an approved overwrite
                    // takes place.
                    using (var localFileStream = File.Create(Path.Combine(downloadTargetFolder, fileInfo.Name)))
                    {
                        int actualRead;
                        do
                        {
                            actualRead =
                                await httpFileStream.ReadAsync(buffer, 0, buffer.Length, cancellationToken);
                            await localFileStream.WriteAsync(buffer, 0, actualRead, cancellationToken);
                        } while (actualRead != 0);
                    }
                }
            }

            // Advanced only after the file is fully written; if anything above throws, the cursor
            // stays and a later call retries the same file.
            completedFilesCount++;
        }
        
        /// <summary>
        /// Resolves the target folder, with empty meaning the current directory, and appends a
        /// separator before the prefix test, so a sibling folder C:\dl2 does not pass for C:\dl.
        /// Example: target C:\dl and Name ..\x.txt give C:\x.txt, which lacks the C:\dl\ prefix and
        /// is skipped. The comparison ignores case.
        /// </summary>
        private bool IsInsideTargetFolder(string fullPath)
        {
            var baseFolder = Path.GetFullPath(string.IsNullOrEmpty(downloadTargetFolder) ? "." : downloadTargetFolder);
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFolder += Path.DirectorySeparatorChar;
            }

            return fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
        }

        private HttpMessageHandler CreateRequestHandler()
        {
            var handler = new WebRequestHandler();
            if (Settings.Default.AllowUntrustedHttps)
            {
                handler.ServerCertificateValidationCallback =
                    (senderCert, cert, chain, sslPolicyErrors) => true;
            }

            return handler;
        }

    }
}
