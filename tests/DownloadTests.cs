/*
 * Runs FileDownload, the trace selector, the call-record and recording metadata and the trunk
 * recordings form against a local server whose trace folder lies under the repository's stubs
 * directory. Each download goes to a fresh temporary folder, so files from one run never satisfy a
 * later check. Each metadata type decides through ShouldDownloadFile whether an existing local
 * copy is fetched again, and the tests trace those rules with timestamps and sizes. Further cases
 * check that names leaving the folder are skipped, that too little disk space throws, and that a
 * cancelled token stops before anything is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using IpPbx.Configuration.Model.Info;
using IpPbx.Configuration.Model.Parameters;
using IpPbx.RemoteAdminConnector.Domain;
using IpPbx.RemoteAdminConnector.Forms;
using IpPbx.Web.Model;
using Xunit;

namespace IpPbx.RemoteAdminConnector.Tests
{
    /// <summary>
    /// Downloads through the tunnel on localhost:9100 to the server stand-in, as the main form runs them.
    /// </summary>
    [Collection("ui")]
    public class DownloadTests
    {
        private const string Token = "token-admin";
        /// <summary>
        /// Walks four levels up from the test binaries to the server's trace files, whose names and
        /// bytes are what every trace download must reproduce.
        /// </summary>
        private static readonly string ServerTraces = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/server/data/traces"));

        /// <summary>
        /// A GUID names the folder, so each call yields a distinct empty directory.
        /// </summary>
        private static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// Runs DownloadAll on a pool thread and blocks until it ends, returning how many Progress
        /// events fired; GetResult rethrows the original exception rather than an
        /// AggregateException, which the Assert.Throws checks below depend on.
        /// </summary>
        private static int Download<T>(List<T> files, string folder, CancellationToken cancel = default) where T : ICdsFileMetadata
        {
            var download = new FileDownload<T>(files, folder, Token, cancel);
            var progress = 0;
            download.Progress += (sender, args) => progress++;
            Task.Run(() => download.DownloadAll()).GetAwaiter().GetResult();
            return progress;
        }

        [Fact]
        public void TraceFilesArriveAndNewerLocalCopiesAreKept()
        {
            var selector = new TraceFileDownloadSelector(Token);
            Task.Run(() => selector.FetchMetadata()).Wait();
            // The fetched list is read from the selector's fileInfos field, and each entry is
            // wrapped as TraceFileMetadata for the download.
            var files = Priv.Get<List<TraceFileInfo>>(selector, "fileInfos").Select(f => new TraceFileMetadata(f)).ToList();
            // The server lists the files sorted by name, matching the folder's contents in the
            // same order.
            Assert.Equal(Directory.GetFiles(ServerTraces).Select(Path.GetFileName).OrderBy(n => n), files.Select(f => f.Name));

            var folder = NewFolder();
            // One Progress event fires per downloaded file.
            Assert.Equal(files.Count, Download(files, folder));
            foreach (var file in files)
            {
                Assert.Equal(File.ReadAllBytes(Path.Combine(ServerTraces, file.Name)), File.ReadAllBytes(Path.Combine(folder, file.Name)));
            }

            // Rewriting the file gives the local copy a newer write time than the server's, so by
            // the timestamp rule checked below the second run must keep it.
            File.WriteAllText(Path.Combine(folder, files[0].Name), "local");
            Download(files, folder);
            Assert.Equal("local", File.ReadAllText(Path.Combine(folder, files[0].Name)));
        }

        [Fact]
        public void TraceDownloadFromTheMainFormEndsComplete()
        {
            // A WindowsFormsSynchronizationContext lets the form's awaits resume through the
            // message loop, as in the program; the test's own context is put back afterwards.
            var testContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var folder = NewFolder();
            var form = Priv.Keep(new MainForm(null));
            Priv.Set(form, "accessToken", Token);
            var shown = new List<Form>();
            // Answers each dialog as the user would: picks the folder, confirms the checked files.
            var user = new System.Windows.Forms.Timer { Interval = 50 };
            // Each answered dialog goes into shown, so a dialog still visible on a later tick is
            // not answered twice, and the list keeps the order in which the dialogs appeared.
            user.Tick += (sender, args) =>
            {
                foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible && !shown.Contains(f)).ToList())
                {
                    shown.Add(dialog);
                    if (dialog is FileDownloadSelectionForm)
                    {
                        // The OK handler is called directly, so the files already checked in the
                        // tree, all of them as the last assertion shows, become SelectedFiles.
                        Priv.Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
                        continue;
                    }
                    // Mono's folder browser runs in a form of its own that knows its dialog.
                    if (dialog.GetType().DeclaringType == typeof(CommonDialog))
                    {
                        ((FolderBrowserDialog)Priv.Get<CommonDialog>(dialog, "owner")).SelectedPath = folder;
                    }
                    // Any other dialog, including the folder browser's form, is closed with OK.
                    dialog.DialogResult = DialogResult.OK;
                }
            };
            user.Start();
            var status = Priv.Get<Label>(form, "statusLabel");
            // The link handler runs the whole flow: folder choice, then file selection, then the
            // download.
            Priv.Call(form, "linkDownloadTraces_LinkClicked", null, null);
            // The form clears downloadCancellationTokenSource once the download has ended, which
            // is the signal to stop pumping.
            Priv.PumpUntil(() => Priv.Get<CancellationTokenSource>(form, "downloadCancellationTokenSource") == null);
            user.Stop();
            SynchronizationContext.SetSynchronizationContext(testContext);

            // The folder browser's DialogForm comes first, then the file selection; no other
            // dialog appears.
            Assert.Equal(new[] { "DialogForm", "FileDownloadSelectionForm" }, shown.Select(f => f.GetType().Name));
            Assert.Equal(Properties.Resources.DownloadComplete, status.Text);
            // Every trace file on the server reaches the chosen folder.
            Assert.Equal(Directory.GetFiles(ServerTraces).Length, Directory.GetFiles(folder).Length);
        }

        [Fact]
        public void CheckedTrunkRecordingsArriveWithTheirSize()
        {
            TrunkRecordingsViewResponse page;
            using (var api = new CdsClientApi("localhost:9100"))
            {
                // Asks for the first page of at most five recordings of one trunk that are ready
                // for download.
                page = Task.Run(() => api.GetTrunkRecordingViewEntries(Token, new TrunkRecordingQueryParameters
                {
                    TrunkName = "PSTN-Munich", ReadyForDownload = true, Page = 1, PageSize = 5
                })).Result;
            }

            // That trunk has at least five ready recordings, so the page is full.
            Assert.Equal(5, page.Recordings.Count);
            var folder = NewFolder();
            Download(page.Recordings.Select(r => new TrunkRecordingFileMetadata(r)).ToList(), folder);
            // Each downloaded file's length equals the OriginalFileSize the server reported for
            // it.
            Assert.All(page.Recordings, r => Assert.Equal(r.OriginalFileSize, new FileInfo(Path.Combine(folder, r.Name)).Length));
        }

        [Fact]
        public void CallRecordsOfTheMonthArriveAndAnExistingFileIsAskedAbout()
        {
            var folder = NewFolder();
            var asked = new List<string>();
            // The callback receives the file name when a file of that name already exists and
            // returns whether to replace it; false keeps the local file, and every call is
            // recorded in asked.
            var cdr = new List<CdrFileMetadata> { new CdrFileMetadata(2026, 11, name => { asked.Add(name); return false; }) };
            Download(cdr, folder);
            var lines = File.ReadAllLines(Path.Combine(folder, "cdr-2026-11.csv"));
            // The CSV starts with a header whose first column is StartTimeUtc, and every data line
            // begins with the requested year and month.
            Assert.StartsWith("StartTimeUtc,", lines[0]);
            Assert.True(lines.Length > 1);
            Assert.All(lines.Skip(1), l => Assert.StartsWith("2026-11-", l));

            File.WriteAllText(Path.Combine(folder, "cdr-2026-11.csv"), "kept");
            Download(cdr, folder);
            // The callback ran only once, on the second download, when the file was already there.
            Assert.Equal(new[] { "cdr-2026-11.csv" }, asked);
            Assert.Equal("kept", File.ReadAllText(Path.Combine(folder, "cdr-2026-11.csv")));
        }

        /// <summary>
        /// Metadata that always wants downloading and always points at the same trace file on the
        /// server, so any local name and length can be tried.
        /// </summary>
        private class LocalFile : ICdsFileMetadata
        {
            public string Name { get; set; }
            public long Length { get; set; }
            public string DownloadUri => "https://localhost:9100/ippbx/client/v1.0/instance/tracefile/install.log";
            public bool ShouldDownloadFile(FileInfo localFile) => true;
        }

        [Fact]
        public void DownloadSkipsNamesOutsideTheFolderAndStopsOnShortSpaceOrCancel()
        {
            var folder = NewFolder();
            // The name ../escaped.log resolves outside the folder, so it is skipped while
            // inside.log is still written.
            Download(new List<LocalFile> { new LocalFile { Name = "../escaped.log" }, new LocalFile { Name = "inside.log" } }, folder);
            Assert.False(File.Exists(Path.Combine(folder, "../escaped.log")));
            Assert.True(File.Exists(Path.Combine(folder, "inside.log")));

            // A Length of long.MaxValue exceeds the free space, so DownloadAll throws IOException.
            Assert.Throws<IOException>(() => Download(new List<LocalFile> { new LocalFile { Name = "huge.log", Length = long.MaxValue } }, folder));
            // A file already up to date needs no space.
            var older = DateTime.UtcNow.AddDays(-1);
            // inside.log already exists with a write time newer than this metadata's, so
            // ShouldDownloadFile is false and the huge length is never checked against free space.
            Download(new List<TraceFileMetadata> { new TraceFileMetadata(new TraceFileInfo { Name = "inside.log", Length = long.MaxValue, CreationTimeUtc = older, LastWriteTimeUtc = older }) }, folder);

            // A token that is already cancelled makes DownloadAll throw an
            // OperationCanceledException or a subclass, and no file is created.
            Assert.ThrowsAny<OperationCanceledException>(() => Download(new List<LocalFile> { new LocalFile { Name = "cancelled.log" } }, folder, new CancellationToken(true)));
            Assert.False(File.Exists(Path.Combine(folder, "cancelled.log")));
        }

        [Fact]
        public void MetadataRulesDecideWhatIsFetchedAgain()
        {
            // A five-byte local file whose timestamps and size the metadata below is compared
            // against.
            var local = new FileInfo(Path.Combine(NewFolder(), "n1-a.log"));
            File.WriteAllText(local.FullName, "12345");
            // FileInfo caches file data, so Refresh reloads the timestamps after the write.
            local.Refresh();
            TraceFileMetadata Trace(TimeSpan shift) => new TraceFileMetadata(new TraceFileInfo
            {
                Name = local.Name, CreationTimeUtc = local.CreationTimeUtc + shift, LastWriteTimeUtc = local.LastWriteTimeUtc + shift
            });
            // A server copy one minute newer is fetched, equal times are fetched too, and a copy
            // one minute older keeps the local file.
            Assert.True(Trace(TimeSpan.FromMinutes(1)).ShouldDownloadFile(local));
            Assert.True(Trace(TimeSpan.Zero).ShouldDownloadFile(local));
            Assert.False(Trace(TimeSpan.FromMinutes(-1)).ShouldDownloadFile(local));

            TrunkRecordingFileMetadata Recording(long? size) => new TrunkRecordingFileMetadata(new TrunkRecordingViewEntry { Name = local.Name, OriginalFileSize = size });
            // Recordings compare sizes instead: against the 5-byte local file, size 5 is kept,
            // size 6 is fetched, and an unknown size is always fetched and reports Length 0.
            Assert.False(Recording(5).ShouldDownloadFile(local));
            Assert.True(Recording(6).ShouldDownloadFile(local));
            Assert.True(Recording(null).ShouldDownloadFile(local));
            Assert.Equal(0, Recording(null).Length);

            // The name pads the month to two digits, while the URI path uses it unpadded: month 7
            // gives 07 in the name and 7 in the path.
            var cdr = new CdrFileMetadata(2026, 7, name => false);
            Assert.Equal("cdr-2026-07.csv", cdr.Name);
            Assert.EndsWith("/instance/calldetailrecords/2026/7?responsetype=csv", cdr.DownloadUri);
        }

        /// <summary>
        /// Calls the named handler with the form as sender and empty arguments unless others are
        /// given, then pumps until btnSearch is enabled again, so each step sees the grid after its
        /// answer.
        /// </summary>
        private static void Run(TrunkRecordingsForm form, string handler, object args = null)
        {
            // The async handlers disable the Search button until their request is answered.
            Priv.Call(form, handler, form, args ?? EventArgs.Empty);
            var search = Priv.Get<Button>(form, "btnSearch");
            Priv.PumpUntil(() => search.Enabled);
        }

        [Fact]
        public void TrunkRecordingsFormPagesAndFiltersOnTheServer()
        {
            var testContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            using (var form = new TrunkRecordingsForm(Token, new List<string> { "PSTN-Berlin", "PSTN-Munich" }))
            {
                // Load fills the trunk list before the first search.
                Priv.Call(form, "TrunkRecordingsForm_Load", form, EventArgs.Empty);
                Run(form, "btnSearch_Click");
                var pages = Priv.Get<Label>(form, "lblMaxPages");
                var page = Priv.Get<TextBox>(form, "txtBoxCurrentPage");
                var grid = Priv.Get<DataGridView>(form, "dataGridTrunkRecordings");
                // 110 recordings, 6 of them not ready: 104 in pages of 50.
                Assert.Equal("3", pages.Text);
                // The first page is full.
                Assert.Equal(50, grid.Rows.Count);

                // Two clicks reach page 3; the third would go past the last page, so the page
                // stays at 3 with the 4 remaining recordings (104 minus 2 × 50).
                Run(form, "btnNextPage_Click");
                Run(form, "btnNextPage_Click");
                Run(form, "btnNextPage_Click");
                Assert.Equal("3", page.Text);
                Assert.Equal(4, grid.Rows.Count);

                // Page 0 is below the range, and pressing Enter makes the form correct it to page
                // 1.
                page.Text = "0";
                Run(form, "txtBoxCurrentPage_KeyDown", new KeyEventArgs(Keys.Return));
                Assert.Equal("1", page.Text);

                // The address filter narrows the result to 38 recordings, all on one trunk.
                Priv.Get<CheckBox>(form, "chkBoxAddress").Checked = true;
                Priv.Get<TextBox>(form, "txtBoxAddress").Text = "+4989456";
                Run(form, "btnSearch_Click");
                Assert.Equal(38, grid.Rows.Count);
                Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.Equal("PSTN-Munich", r.Cells[1].Value));

                // Sorted by trunk name on the server; a click on the check box header then checks
                // every row and sorts nothing.
                DataGridViewCellMouseEventArgs HeaderClick(int column) => new DataGridViewCellMouseEventArgs(column, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                grid.Sort(grid.Columns[1], System.ComponentModel.ListSortDirection.Ascending);
                // The column 1 header click runs a new request, so Run waits for it.
                Run(form, "dataGridTrunkRecordings_ColumnHeaderMouseClick", HeaderClick(1));
                // The column 0 click goes to the grid itself, where the check box header cell
                // handles it.
                Priv.Call(grid, "OnColumnHeaderMouseClick", HeaderClick(0));
                Priv.PumpUntil(() => Priv.Get<Button>(form, "btnSearch").Enabled);
                Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.True((bool)r.Cells[0].Value));
                Priv.Call(form, "mnuDeselectAll_Click", form, EventArgs.Empty);
                // Only the row at index 2 is checked, so SelectedFiles holds that row's recording,
                // whose name is in column 3.
                grid.Rows[2].Cells[0].Value = true;
                Priv.Call(form, "btnOk_Click", form, EventArgs.Empty);
                Assert.Equal(grid.Rows[2].Cells[3].Value, form.SelectedFiles.Single().Name);
            }
            SynchronizationContext.SetSynchronizationContext(testContext);
        }
    }
}
