/*
 * Three selectors, one for each kind of file, follow a two-step contract. FetchMetadata first
 * loads what the dialog needs from the service on this machine. SelectFilesForDownload then shows
 * a modal form and returns the chosen files as metadata objects, or false and an empty list when
 * the dialog is not confirmed with OK. The metadata types give FileDownload a target name, a
 * download URI, an expected length for the free-space check, and a rule for whether an existing
 * local file is fetched again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using IpPbx.Configuration.Model.Info;
using SWConfigDataSharedLib.Tracing;

namespace IpPbx.RemoteAdminConnector.Domain
{
    /// <summary>
    /// Fetches what the user chooses from, then lets the user choose the files to download.
    /// </summary>
    public interface IDownloadSelector<T> where T : ICdsFileMetadata
    {
        Task FetchMetadata();

        bool SelectFilesForDownload(out List<T> selectedFiles);
    }

    /// <summary>
    /// Call detail records need nothing fetched in advance; the dialog only asks for a year and a
    /// month.
    /// </summary>
    public class CdrFileDownloadSelector : IDownloadSelector<CdrFileMetadata>
    {
        public Task FetchMetadata()
        {
            return Task.CompletedTask;
        }

        public bool SelectFilesForDownload(out List<CdrFileMetadata> selectedFiles)
        {
            using (var cdrForm = new Forms.CdrForm())
            {
                var selected = cdrForm.ShowDialog() == DialogResult.OK;
                selectedFiles = new List<CdrFileMetadata>();
                // The overwrite question is deferred: it becomes the predicate inside
                // CdrFileMetadata and is shown only when a download meets an existing local file.
                bool MustOverwrite(string filename) =>
                    MessageBox.Show(
                        string.Format(Properties.Resources.FileAlreadyExistsQuestionFormat, filename),
                        Properties.Resources.FileAlreadyExists, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes;
                if (selected)
                {
                    // The form's text values go through int.Parse, which throws FormatException
                    // for input that is not numeric.
                    var year = int.Parse(cdrForm.Year);
                    var month = int.Parse(cdrForm.Month);
                    // A confirmed dialog always yields exactly one file, for the chosen month.
                    selectedFiles.Add(new CdrFileMetadata(year,month,MustOverwrite));
                }

                return selected;
            }
        }
    }

    public class TraceFileDownloadSelector : IDownloadSelector<TraceFileMetadata>
    {
        private readonly string accessToken;

        /// <summary>
        /// Stays empty until FetchMetadata replaces it, so the form still gets a list if fetching
        /// was skipped.
        /// </summary>
        private List<Web.Model.TraceFileInfo> fileInfos;

        public TraceFileDownloadSelector(string accessToken)
        {	
            this.accessToken = accessToken;
            fileInfos = new List<Web.Model.TraceFileInfo>();
        }

        public async Task FetchMetadata()
        {
            // Uses a short-lived client for each fetch and disposes it as soon as the list
            // arrives; any CdsClientApiException passes on to the caller.
            using (var cdsClientApi = new CdsClientApi("localhost:9100"))
            {
                fileInfos = await cdsClientApi.GetFileInfos(accessToken);
            }
        }
        public bool SelectFilesForDownload(out List<TraceFileMetadata> selectedFiles)
        {
            using (var fileDownloadForm = new Forms.FileDownloadSelectionForm(fileInfos))
            {
                var selected = fileDownloadForm.ShowDialog() == DialogResult.OK;
                selectedFiles = selected ?  
                    fileDownloadForm.SelectedFiles.Select(x => new TraceFileMetadata(x)).ToList() : 
                    new List<TraceFileMetadata>();
                return selected;
            }
        }
        
    }

    public class CdrFileMetadata : ICdsFileMetadata
    {
        /// <summary>
        /// Year and month go into the URI unpadded, while Name pads them: year 987 and month 5 give
        /// .../calldetailrecords/987/5?responsetype=csv and cdr-0987-05.csv.
        /// </summary>
        private const string DownloadUriTemplate = "https://localhost:9100/ippbx/client/v1.0/instance/calldetailrecords/{0}/{1}?responsetype=csv";
        private readonly int year;
        private readonly int month;
        private readonly Predicate<string> mustOverwritePredicate;

        public CdrFileMetadata(int year, int month, Predicate<string> mustOverwritePredicate)
        {
            this.year = year;
            this.month = month;
            this.mustOverwritePredicate = mustOverwritePredicate;
        }

        /// <summary>
        /// FileDownload asks this only about files that already exist, so in that path the user's
        /// answer decides.
        /// </summary>
        public bool ShouldDownloadFile(FileInfo localFile)
        {
            if (!localFile.Exists)
            {
                return true;
            }

            return mustOverwritePredicate.Invoke(localFile.Name);
        }
        public string DownloadUri => string.Format(DownloadUriTemplate, year, month);

        public string Name => string.Format("cdr-{0:D4}-{1:D2}.csv", year, month);
        /// <summary>
        /// Because Length is 0, FileDownload's free-space test (free space less than length) never
        /// stops a CDR download.
        /// </summary>
        public long Length => 0;
    }

    public class TraceFileMetadata :ICdsFileMetadata
    {
        private readonly Web.Model.TraceFileInfo traceFileInfo;
        private const string DownloadUriTemplate = "https://localhost:9100/ippbx/client/v1.0/instance/tracefile/{0}";
        private static readonly STraceInfo logger = new STraceInfo(new TraceSwitch("RAConn", "RAConn", "2"), typeof(TraceFileMetadata), true);
        
        public TraceFileMetadata(Web.Model.TraceFileInfo traceFileInfo)
        {
            this.traceFileInfo = traceFileInfo;
        }

        /// <summary>
        /// Fetches again when either remote timestamp is at or after the local one, equal times
        /// included; the local file is kept only if both remote times are earlier. Example: a
        /// remote write time equal to the local write time still triggers a download.
        /// </summary>
        public bool ShouldDownloadFile(FileInfo localFile)
        {
            if ( traceFileInfo.CreationTimeUtc >= localFile.CreationTimeUtc ||
                    traceFileInfo.LastWriteTimeUtc >= localFile.LastWriteTimeUtc )
            {
                logger.TraceInfo("ShouldDownloadNextFile",$"CreationTimeUtc remote/local: {traceFileInfo.CreationTimeUtc}/{localFile.CreationTimeUtc}");
                logger.TraceInfo("ShouldDownloadNextFile",$"LastWriteTimeUtc remote/local: {traceFileInfo.LastWriteTimeUtc}/{localFile.LastWriteTimeUtc}");
                logger.TraceInfo("ShouldDownloadNextFile", "Remote file is newer, downloading");
                return true;
            }

            return false;
        }
        public string DownloadUri => string.Format(DownloadUriTemplate, traceFileInfo.Name);

        public string Name => traceFileInfo.Name;
        public long Length => traceFileInfo.Length;
    }

    public class TrunkRecordingFileMetadata : ICdsFileMetadata
    {
        private readonly TrunkRecordingViewEntry trunkRecordingInfo;
        private const string DownloadUriTemplate = "https://localhost:9100/ippbx/client/v1.0/files/{0}";


        public TrunkRecordingFileMetadata(TrunkRecordingViewEntry trunkRecordingInfo)
        {
            this.trunkRecordingInfo = trunkRecordingInfo;
        }

        /// <summary>
        /// A missing size counts as 0 for the free-space check.
        /// </summary>
        public long Length => trunkRecordingInfo.OriginalFileSize.GetValueOrDefault();

        public bool ShouldDownloadFile(FileInfo localFile)
        {
            if (localFile.Exists)
            {
                // Compares size only. A null OriginalFileSize never equals the local length, so
                // such a file is always fetched again.
                return trunkRecordingInfo.OriginalFileSize != localFile.Length;
            }

            return true;
        }
        public string DownloadUri => string.Format(DownloadUriTemplate,trunkRecordingInfo.FileId);

        public string Name => trunkRecordingInfo.Name;
    }

    public class TrunkRecordingsDownloadSelector : IDownloadSelector<TrunkRecordingFileMetadata>
    {
        private readonly string accessToken;
        /// <summary>
        /// Null until FetchMetadata runs; the form receives whatever is stored here.
        /// </summary>
        private List<string> trunkNames;
        public TrunkRecordingsDownloadSelector(string accessToken)
        {
            this.accessToken = accessToken;
        }

        public async Task FetchMetadata()
        {
            using (var cdsClientApi = new CdsClientApi("localhost:9100"))
            {
                trunkNames = await cdsClientApi.GetTrunkNames(accessToken);
            }
        }

        public bool SelectFilesForDownload(out List<TrunkRecordingFileMetadata> selectedFiles)
        {
            using (var trunkRecordingDownloadForm = new Forms.TrunkRecordingsForm(accessToken, trunkNames))
            {
                var selected = trunkRecordingDownloadForm.ShowDialog() == DialogResult.OK;
                selectedFiles = selected
                    ? trunkRecordingDownloadForm.SelectedFiles.Select(x => new TrunkRecordingFileMetadata(x)).ToList()
                    : new List<TrunkRecordingFileMetadata>();

                return selected;
            }
        }
    }
}
