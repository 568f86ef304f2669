/*
 * Implements a dialog that searches trunk recordings page by page on a server and returns the rows
 * the user checked. Load inserts a check-box column at grid index 0, fills the trunk list and
 * localizes the labels. Each Search call sends the filters, page number, page size and the
 * server-side sort, then refills the grid and the page counters. Paging, header sorting and the
 * page text box all re-run Search with the current page. Grid row i and loadedTrunkEntries[i]
 * describe the same recording, and OK collects the checked rows into SelectedFiles. A shared
 * CancellationTokenSource lets Cancel stop a running request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using IpPbx.Configuration.Model.Info;
using IpPbx.Configuration.Model.Parameters;
using IpPbx.RemoteAdminConnector.CustomControls;
using IpPbx.RemoteAdminConnector.Domain;
using IpPbx.RemoteAdminConnector.Properties;

namespace IpPbx.RemoteAdminConnector.Forms
{
    public partial class TrunkRecordingsForm : Form
    {
        /// <summary>
        /// Null until OK is clicked; then holds the entries of every checked row on the current
        /// page.
        /// </summary>
        public List<TrunkRecordingViewEntry> SelectedFiles { get; private set; }

        /// <summary>
        /// Passed unchanged with every server request.
        /// </summary>
        private readonly string accessToken;
        private readonly List<string> trunkNames;
        /// <summary>
        /// Entries of the current page, in the order their rows were added to the grid, so a row
        /// index also indexes this list.
        /// </summary>
        private List<TrunkRecordingViewEntry> loadedTrunkEntries;
        /// <summary>
        /// Handed to each API client; Cancel cancels and replaces it so later searches get a fresh
        /// token.
        /// </summary>
        private CancellationTokenSource cts;

        /// <summary>
        /// Holds the form's accept button while the page text box has focus.
        /// </summary>
        private IButtonControl oldAcceptButton;

        private DatagridViewCheckBoxHeaderCell selectAllHeader;
        /// <summary>
        /// Server-side sort column, set by header clicks and sent with every later search.
        /// </summary>
        private TrunkRecordingSorting trunkRecordingSorting;
        /// <summary>
        /// Kept in step with the page-size combo box and used both in the request and in the
        /// page-count calculation.
        /// </summary>
        private int pageSize = 50;
        private int currentPage;
        private int totalPages;

        /// <summary>
        /// The check-box column is inserted at index 0 at load time, so the designer columns shift
        /// to indexes 1 to 3. These constants hold only after AddCheckBoxToHeader has run.
        /// </summary>
        private const int ColumnCheckbox = 0;
        private const int ColumnTrunkName = 1;
        private const int ColumnStartTime = 2;
        private const int ColumnFileName = 3;

        public TrunkRecordingsForm()
        {
            InitializeComponent();
            cts = new CancellationTokenSource();
            currentPage = 1;
            totalPages = 0;
        }

        /// <summary>
        /// The parameterless constructor runs first, so the components, token source and page
        /// counters are ready before the token and names are stored.
        /// </summary>
        public TrunkRecordingsForm(string accessToken, List<string> trunkNames) : this()
        {
            this.accessToken = accessToken;
            this.trunkNames = trunkNames;
        }

        /// <summary>
        /// Builds the select-all column with a custom header cell whose check-box click checks or
        /// unchecks every row on the page.
        /// </summary>
        private void AddCheckBoxToHeader()
        {
            DataGridViewCheckBoxColumn cb = new DataGridViewCheckBoxColumn();
            selectAllHeader = new DatagridViewCheckBoxHeaderCell();
            selectAllHeader.OnCheckBoxClicked += SelectAllHeader_OnCheckBoxClicked;
            cb.HeaderCell = selectAllHeader;
            cb.Width = 20;
            cb.MinimumWidth = 20;
            dataGridTrunkRecordings.Columns.Insert(ColumnCheckbox, cb);
        }

        private void SelectAllHeader_OnCheckBoxClicked(bool state)
        {
            ChangeAllSelection(state);
        }

        /// <summary>
        /// The "All" item always comes first and is preselected, so a search without a chosen trunk
        /// covers every trunk.
        /// </summary>
        private void FillTrunkNames()
        {
            comboBoxTrunkNames.Items.Clear();
            comboBoxTrunkNames.Items.Add(TrunkNameComboBoxItem.SearchAllTrunksItem);
            foreach (string trunkName in trunkNames)
            {
                comboBoxTrunkNames.Items.Add(new TrunkNameComboBoxItem(trunkName));
            }
            comboBoxTrunkNames.SelectedIndex = 0;
        }

        /// <summary>
        /// Each row starts unchecked and the header check box is reset, because checks do not carry
        /// over between pages. Start times come as UTC and are shown in local time.
        /// </summary>
        private void FillDataGrid(IEnumerable<TrunkRecordingViewEntry> trunkRecordingEntries)
        {
            dataGridTrunkRecordings.Rows.Clear();
            selectAllHeader.Checked = false;
            foreach (TrunkRecordingViewEntry tre in trunkRecordingEntries)
            {
                dataGridTrunkRecordings.Rows.Add(false, tre.TrunkName, tre.StartTimeUtc.ToLocalTime(), tre.Name);
            }

            //Need to do this, since the selected row is preserved per page
            dataGridTrunkRecordings.ClearSelection();
        }

        /// <summary>
        /// RefreshEdit makes a check-box cell that is being edited show the new value as well.
        /// </summary>
        private void ChangeAllSelection(bool isSelected)
        {
            dataGridTrunkRecordings.SuspendLayout();
            foreach (DataGridViewRow r in dataGridTrunkRecordings.Rows)
            {
                r.Cells[ColumnCheckbox].Value = isSelected;
            }
            dataGridTrunkRecordings.RefreshEdit();
            dataGridTrunkRecordings.ResumeLayout();
        }

        /// <summary>
        /// Order matters: the check-box column must exist before Localize addresses the grid
        /// columns through the shifted index constants.
        /// </summary>
        private void TrunkRecordingsForm_Load(object sender, EventArgs e)
        {
            AddCheckBoxToHeader();
            FillTrunkNames();
            Localize();
            dtPickerDateBefore.Value = dtPickerDateAfter.Value = DateTime.Now;
            cmbBoxPageSize.SelectedIndex = 0;
            // The combo box items are "50", "100" and "150", so the parse cannot fail on them.
            pageSize = int.Parse(cmbBoxPageSize.SelectedItem.ToString());
            dataGridTrunkRecordings.Columns[ColumnCheckbox].SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        /// <summary>
        /// Builds the query from the current filters and page, fetches one page, then updates the
        /// grid and the page labels. Controls stay disabled while it runs, and the finally block
        /// enables them again on success, error or cancellation.
        /// </summary>
        private async Task Search(bool isNewSearch)
        {
            try
            {
                // A new search starts again at page 1. Switching the sorted column's SortMode off
                // and back on clears the grid's sort state on that column.
                if (isNewSearch)
                {
                    currentPage = 1;
                    DataGridViewColumn sortedColumn = dataGridTrunkRecordings.SortedColumn;
                    if (sortedColumn != null)
                    {
                        sortedColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                        sortedColumn.SortMode = DataGridViewColumnSortMode.Automatic;
                    }
                }
                DisableControls();
                // Pages are 1-based, since currentPage starts at 1 and the page handlers clamp it
                // to at least 1.
                TrunkRecordingQueryParameters searchParams = new TrunkRecordingQueryParameters
                {
                    ReadyForDownload = true,
                    Page = currentPage,
                    PageSize = pageSize
                };

                // Every combo item is a TrunkNameComboBoxItem, and index 0 is selected at load, so
                // the cast gets a value. The "All" item adds no trunk filter.
                TrunkNameComboBoxItem selectedItem = (TrunkNameComboBoxItem) comboBoxTrunkNames.SelectedItem;
                if (!selectedItem.MustSearchAllTrunks)
                {
                    searchParams.TrunkName = selectedItem.Name;
                }

                // The pickers hold local time, and the query receives UTC. Unchecked bounds are
                // left out of the query.
                if (chkBoxDateBefore.Checked)
                {
                    searchParams.Before = dtPickerDateBefore.Value.ToUniversalTime();
                }

                if (chkBoxDateAfter.Checked)
                {
                    searchParams.After = dtPickerDateAfter.Value.ToUniversalTime();
                }

                // An empty address box adds no filter even when its check box is ticked.
                if (chkBoxAddress.Checked && !string.IsNullOrEmpty(txtBoxAddress.Text))
                {
                    searchParams.AddressFilter = txtBoxAddress.Text;
                }

                // Once a sortable header has been clicked, the column goes to the server together
                // with the direction currently shown in the grid.
                if (trunkRecordingSorting != TrunkRecordingSorting.None)
                {
                    searchParams.SortColumn = trunkRecordingSorting;
                    searchParams.Descending = dataGridTrunkRecordings.SortOrder == SortOrder.Descending;
                }

                // A new client is created for every search and disposed afterwards. It receives
                // the current token source, so Cancel can abort the request.
                using (CdsClientApi api = new CdsClientApi("localhost:9100", cts))
                {
                    TrunkRecordingsViewResponse entries =
                        await api.GetTrunkRecordingViewEntries(accessToken, searchParams);

                    loadedTrunkEntries = entries.Recordings.ToList();
                    // Ceiling division with a floor of 1. Example: TotalCount 120 and pageSize 50
                    // give (120 + 49) / 50 = 3 pages, and TotalCount 0 gives 49 / 50 = 0, raised
                    // to 1.
                    totalPages = Math.Max(1, (entries.TotalCount + pageSize - 1) / pageSize);
                    FillDataGrid(loadedTrunkEntries);
                    
                    // An empty result shows N/A as the page count and leaves the page box blank.
                    lblMaxPages.Text = loadedTrunkEntries.Count > 0 ? $"{totalPages}" : Resources.NA;
                    txtBoxCurrentPage.Text = loadedTrunkEntries.Count > 0 ? $"{currentPage}" : string.Empty;
                }
            }
            catch (OperationCanceledException)
            {
                //ignore
            }
            catch (Exception ex)
            {
                // The detail text carries the message of every inner exception in the chain, while
                // the short text shows only the outer message.
                StringBuilder sb = new StringBuilder(ex.Message);
                for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                {
                    sb.AppendLine(inner.Message);
                }
                DetailsErrorDlg.Show(Resources.ErrorTrunkRecordings, ex.Message, sb.ToString(), MessageBoxIcon.Error,
                    FormStartPosition.CenterParent, this);
            }
            finally
            {
                EnableControls();
            }

        }

        private async void btnSearch_Click(object sender, EventArgs e)
        {
            await Search(true);
        }

        /// <summary>
        /// Each optional filter control can be edited only while its check box is ticked.
        /// EnableControls keeps the same pairing.
        /// </summary>
        private void chkBoxDateBefore_CheckedChanged(object sender, EventArgs e)
        {
            dtPickerDateBefore.Enabled = chkBoxDateBefore.Checked;
        }

        private void chkBoxDateAfter_CheckedChanged(object sender, EventArgs e)
        {
            dtPickerDateAfter.Enabled = chkBoxDateAfter.Checked;
        }

        private void chkBoxAddress_CheckedChanged(object sender, EventArgs e)
        {
            txtBoxAddress.Enabled = chkBoxAddress.Checked;
        }

        private void Localize()
        {
            //Search group
            groupBoxSearch.Text = Resources.LabelSearch;
            lblTrunkName.Text = Resources.LabelTrunkName;
            lblStartBefore.Text = Resources.LabelStartBefore;
            lblStartAfter.Text = Resources.LabelStartAfter;
            btnSearch.Text = Resources.LabelSearch;
            lblPageSize.Text = Resources.LabelPageSize;
            lblAddress.Text = Resources.LabelAddress;
            lblCallDirection.Text = Resources.LabelCallDirection;
            lblCallDuration.Text = Resources.LabelCallDuration;
            lblRemoteAddress.Text = Resources.LabelRemoteAddress;
            lblOriginationAddress.Text = Resources.LabelOriginationAddress;
            lblInternalAddress.Text = Resources.LabelInternalAddress;
            dataGridTrunkRecordings.Columns[ColumnTrunkName].HeaderText = Resources.LabelTrunkName;
            dataGridTrunkRecordings.Columns[ColumnStartTime].HeaderText = Resources.LabelStartTimeLocal;
            dataGridTrunkRecordings.Columns[ColumnFileName].HeaderText = Resources.LabelFileName;
        }

        /// <summary>
        /// Re-enables the filter inputs only when their check boxes are ticked, restoring the state
        /// that DisableControls cleared.
        /// </summary>
        private void EnableControls()
        {
            comboBoxTrunkNames.Enabled = true;
            chkBoxDateBefore.Enabled = true;
            chkBoxDateAfter.Enabled = true;
            chkBoxAddress.Enabled = true;

            if (chkBoxDateBefore.Checked)
            {
                dtPickerDateBefore.Enabled = true;
            }
            if (chkBoxDateAfter.Checked)
            {
                dtPickerDateAfter.Enabled = true;
            }
            if (chkBoxAddress.Checked)
            {
                txtBoxAddress.Enabled = true;
            }

            btnSearch.Enabled = true;
            btnOk.Enabled = true;
            btnPrevPage.Enabled = true;
            btnNextPage.Enabled = true;
            txtBoxCurrentPage.Enabled = true;
            dataGridTrunkRecordings.Enabled = true;
            progressBar.Visible = false;
        }

        private void DisableControls()
        {
            comboBoxTrunkNames.Enabled = false;
            chkBoxDateBefore.Enabled = false;
            chkBoxDateAfter.Enabled = false;
            chkBoxAddress.Enabled = false;
            txtBoxAddress.Enabled = false;
            dtPickerDateBefore.Enabled = false;
            dtPickerDateAfter.Enabled = false;
            btnSearch.Enabled = false;
            btnOk.Enabled = false;
            btnPrevPage.Enabled = false;
            btnNextPage.Enabled = false;
            txtBoxCurrentPage.Enabled = false;
            dataGridTrunkRecordings.Enabled = false;
            progressBar.Visible = true;
        }

        /// <summary>
        /// Relies on row i matching loadedTrunkEntries[i]. The cast is valid because FillDataGrid
        /// stores false in every check-box cell.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            SelectedFiles = new List<TrunkRecordingViewEntry>();
            for (int i = 0; i < dataGridTrunkRecordings.Rows.Count; i++)
            {
                if ((bool)dataGridTrunkRecordings.Rows[i].Cells[ColumnCheckbox].Value)
                {
                    SelectedFiles.Add(loadedTrunkEntries[i]);
                }
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The designer gives this button DialogResult.Cancel. While a search runs, the result is
        /// reset to None so the dialog stays open, and only the request is cancelled. The token
        /// source is replaced, so the next search does not start already cancelled.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            //cancel any pending operations
            if (progressBar.Visible)
            {
                DialogResult = DialogResult.None;
                cts.Cancel();
                cts.Dispose();
                cts = new CancellationTokenSource();
                return;
            }
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Clamped at page 1, and the search runs only if the page actually changed.
        /// </summary>
        private async void btnPrevPage_Click(object sender, EventArgs e)
        {
            int oldPage = currentPage;
            currentPage--;
            currentPage = Math.Max(1, currentPage);
            if (oldPage != currentPage)
            {
                await Search(false);
            }
        }

        /// <summary>
        /// Clamped to the range 1 to totalPages. Example: page 3 of 3 becomes 4, is clamped back to
        /// 3, and no search runs. Before any search totalPages is 0, so the result is 1 and nothing
        /// happens.
        /// </summary>
        private async void btnNextPage_Click(object sender, EventArgs e)
        {
            int oldPage = currentPage;
            currentPage++;
            currentPage = Math.Max(1, Math.Min(totalPages, currentPage));
            if (oldPage != currentPage)
            {
                await Search(false);
            }
        }

        /// <summary>
        /// Does nothing when the last search returned no rows. Keys whose code is neither a control
        /// nor a digit character are swallowed. Return parses the text, clamps it to 1 to
        /// totalPages (9 with 3 pages becomes 3) and searches only if the page changed. Text that
        /// does not parse leaves the page unchanged.
        /// </summary>
        private async void txtBoxCurrentPage_KeyDown(object sender, KeyEventArgs e)
        {
            if (loadedTrunkEntries?.Count == 0)
            {
                return;
            }

            if (!char.IsControl((char)e.KeyCode) && !char.IsDigit((char)e.KeyCode))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
                int oldPage = currentPage;
                int requestedPage;
                if (!int.TryParse(txtBoxCurrentPage.Text, out requestedPage))
                {
                    return;
                }
                currentPage = requestedPage;
                currentPage = Math.Min(currentPage, totalPages);
                currentPage = Math.Max(1, currentPage);
                if (currentPage == oldPage)
                {
                    return;
                }
                await Search(false);
            }
        }

        private void txtBoxCurrentPage_Enter(object sender, EventArgs e)
        {
            oldAcceptButton = AcceptButton;
            //so the enter press to navigate in the page number field do not close the form
            AcceptButton = null;
        }

        private void txtBoxCurrentPage_Leave(object sender, EventArgs e)
        {
            AcceptButton = oldAcceptButton;
        }

        /// <summary>
        /// Only records the size. It takes effect at the next search, and the page number is not
        /// recalculated.
        /// </summary>
        private void cmbBoxPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            pageSize = int.Parse(cmbBoxPageSize.SelectedItem.ToString());
        }

        /// <summary>
        /// Select and Deselect act on the highlighted rows, so they are offered only when at least
        /// one row is highlighted.
        /// </summary>
        private void dataGridCtxMenu_Opening(object sender, CancelEventArgs e)
        {
            if (dataGridTrunkRecordings.SelectedRows.Count == 0)
            {
                mnuSelect.Enabled = false;
                mnuDeselect.Enabled = false;
            }
            else
            {
                mnuSelect.Enabled = true;
                mnuDeselect.Enabled = true;
            }
        }

        /// <summary>
        /// Changes only the header cell's state. Whether the rows follow is up to the header cell.
        /// </summary>
        private void mnuSelectAll_Click(object sender, EventArgs e)
        {
            selectAllHeader.Checked = true;
        }

        private void mnuDeselectAll_Click(object sender, EventArgs e)
        {
            selectAllHeader.Checked = false;
        }

        /// <summary>
        /// Checks the check-box cell of each highlighted row, as opposed to changing which rows are
        /// highlighted.
        /// </summary>
        private void mnuSelect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridTrunkRecordings.SelectedRows)
            {
                row.Cells[ColumnCheckbox].Value = true;
            }
        }

        private void mnuDeselect_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridTrunkRecordings.SelectedRows)
            {
                row.Cells[ColumnCheckbox].Value = false;
            }
        }

        private void ClearDetails()
        {
            lblCallDirectionValue.Text = string.Empty;
            lblCallDurationValue.Text = string.Empty;
            lblOriginationAddressValue.Text = string.Empty;
            lblInternalAddressValue.Text = string.Empty;
            lblRemoteAddressValue.Text = string.Empty;
        }

        /// <summary>
        /// Joins the two forms of an address with "/" only when both are present. Example: ("a",
        /// "b") gives "a/b", ("a", "") gives "a", and two empty values give "".
        /// </summary>
        private string FormatTrunkRecordingAddress(string address, string canonicalAddress)
        {
            StringBuilder sb = new StringBuilder();
            bool hasAddress = false;
            if (!string.IsNullOrEmpty(address))
            {
                hasAddress = true;
                sb.Append(address);
            }
            if (hasAddress && !string.IsNullOrEmpty(canonicalAddress))
            {
                sb.Append("/");
            }
            if (!string.IsNullOrEmpty(canonicalAddress))
            {
                sb.Append(canonicalAddress);
            }
            return sb.ToString();
        }

        private void FillDetails(TrunkRecordingViewEntry trunkRecording)
        {
            lblCallDirectionValue.Text = trunkRecording.CallDirection.ToString();
            int totalSeconds = trunkRecording.DurationInSeconds;
            // Formats the duration as hh:mm:ss. Example: 3725 s gives hours 3725 / 3600 = 1,
            // minutes 3725 / 60 % 60 = 2 and seconds 3725 % 60 = 5, so "01:02:05". Hours above 99
            // print with more digits.
            lblCallDurationValue.Text =
                $"{totalSeconds / 3600:D2}:{totalSeconds / 60 % 60:D2}:{totalSeconds % 60:D2}";
            lblRemoteAddressValue.Text = FormatTrunkRecordingAddress(trunkRecording.RemoteAddress,
                trunkRecording.RemoteAddressCanonical);
            lblOriginationAddressValue.Text = FormatTrunkRecordingAddress(trunkRecording.OriginationAddress,
                trunkRecording.OriginationAddressCanonical);
            lblInternalAddressValue.Text = FormatTrunkRecordingAddress(trunkRecording.InternalAddress,
                trunkRecording.InternalAddressCanonical);
        }

        /// <summary>
        /// Details are shown only when exactly one row is highlighted. No row or several rows clear
        /// the panel.
        /// </summary>
        private void dataGridTrunkRecordings_SelectionChanged(object sender, EventArgs e)
        {
            if (dataGridTrunkRecordings.SelectedRows.Count > 1 || dataGridTrunkRecordings.SelectedRows.Count == 0)
            {
                ClearDetails();
            }
            else if (dataGridTrunkRecordings.SelectedRows.Count == 1)
            {
                // The row index maps straight into loadedTrunkEntries, as rows are added in list
                // order.
                int idx = dataGridTrunkRecordings.SelectedRows[0].Index;
                FillDetails(loadedTrunkEntries[idx]);
            }
        }

        private async void dataGridTrunkRecordings_ColumnHeaderMouseClick(object sender,
            DataGridViewCellMouseEventArgs e)
        {
            // The grid has already sorted the current page by the time this handler runs.
            // SortedColumn and SortOrder are read so the server returns the same order across all
            // pages. A click on another column, such as the select-all check box, sorted nothing.
            DataGridViewColumn sortedColumn = dataGridTrunkRecordings.SortedColumn;
            if (sortedColumn == null || sortedColumn.Index != e.ColumnIndex)
            {
                return;
            }

            // Each sortable column maps to a server sort key. Search(false) keeps the current page
            // and reads the direction from the grid's SortOrder.
            switch (sortedColumn.Index)
            {
                case ColumnTrunkName:
                    trunkRecordingSorting = TrunkRecordingSorting.TrunkName;
                    await Search(false);
                    break;
                case ColumnStartTime:
                    trunkRecordingSorting = TrunkRecordingSorting.StartTime;
                    await Search(false);
                    break;
                case ColumnFileName:
                    trunkRecordingSorting = TrunkRecordingSorting.FileName;
                    await Search(false);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Combo box entry for one trunk name, or the special entry that searches every trunk.
        /// ToString supplies the text the combo box displays.
        /// </summary>
        private class TrunkNameComboBoxItem
        {
            /// <summary>
            /// The private two-argument constructor makes this static instance the only item with
            /// MustSearchAllTrunks set to true.
            /// </summary>
            public static readonly TrunkNameComboBoxItem SearchAllTrunksItem = new TrunkNameComboBoxItem("All", true);
            public string Name { get; }
            public bool MustSearchAllTrunks { get; }

            private TrunkNameComboBoxItem(string name, bool mustSearchAllTrunks)
            {
                Name = name;
                MustSearchAllTrunks = mustSearchAllTrunks;
            }

            public TrunkNameComboBoxItem(string name) : this(name, false)
            {
            }

            public override string ToString()
            {
                return Name;
            }
        }
    }
}
