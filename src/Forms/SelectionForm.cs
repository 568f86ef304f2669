/*
 * Lists saved tenant entries, each stored as a "name|address" string in Settings.Default.Tenants,
 * in a grid where the user can search, delete, add or pick one to connect to. Load parses the
 * settings into rows, and each selection change copies the chosen row into the public properties
 * and clears any token. Connect either closes the form with a token already held, or opens
 * ConnectToTenantForm to sign in. Adding an entry or double-clicking a row opens the same dialog,
 * after which AddTenantEntry and UpdateName keep the settings and the grid in step, matching
 * entries by address. Search text hides rows that don't match and CellPainting highlights the
 * match; the fonts cloned in Load are released in Dispose.
 */
using IpPbx.RemoteAdminConnector.Domain;
using SWConfigDataSharedLib.Tracing;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IpPbx.RemoteAdminConnector.Properties;

namespace IpPbx.RemoteAdminConnector.Forms
{
    public class SelectionForm : Form
    {
        /// <summary>
        /// Fonts are created in Load and freed by DisposeForm; the watermark font is the italic
        /// form of the search box font, and the bold button font is not applied anywhere in this
        /// class.
        /// </summary>
        private Font buttonFontDefault;
        private Font buttonFontBold;
        private Font textBoxFontDefault;
        private Font textBoxFontWatermark;
        private Color gridMouseOverColor;
        /// <summary>
        /// Tick count taken at Load, which CellDoubleClick compares against the system double-click
        /// time.
        /// </summary>
        private int tickCountDataGridShown;
        /// <summary>
        /// True only while the search box holds user text rather than the watermark; filtering and
        /// highlighting both depend on it.
        /// </summary>
        private bool hasSearchCriteria;

        /// <summary>
        /// Each grid column index below must match the column order set in InitializeComponent:
        /// name, address, then delete.
        /// </summary>
        private const int RemoteConnectorAddressMaxCount = 100;
        private const int TenantNamePart = 0;
        private const int TenantAddressPart = 1;
        /// <summary>
        /// A stored entry counts only if splitting on '|' yields exactly this many parts.
        /// </summary>
        private const int TenantPartsTotal = 2;

        private IContainer components;
        private Button buttonConnect;
        private DataGridView dataGridView;
        private PictureBox pictureBoxBar;
        private PictureBox pictureBoxLogo;
        private ToolTip toolTipMoreData;
        private Button addTenantAddress;
        private DataGridViewTextBoxColumn tenantNameColumn;
        private DataGridViewTextBoxColumn remoteConnectorAddressColumn;
        private DataGridViewButtonColumn deleteColumn;
        private TextBox txtBoxSearch;

        private static STraceInfo logger = new STraceInfo(new TraceSwitch("RAConn", "RAConn", "2"), typeof(SelectionForm), true);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, [MarshalAs(UnmanagedType.LPWStr)] string lParam);
        /// <summary>
        /// These are the form's results, read by the caller once it closes; they are filled from
        /// the selected row and the sign-in dialog.
        /// </summary>
        public string RemoteConnectorAddress { get; set; }
        public string TenantName { get; set; }
        public string AuthenticationToken { get; set; }
        public AuthenticationType AuthenticationType { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        public SelectionForm(Icon applicationIcon = null)
        {
            InitializeComponent();

            // Column indices follow the designer order, so index 0 is the name column and index 1
            // is the address column.
            dataGridView.Columns[TenantNamePart].HeaderText = Resources.LabelTenantName;
            dataGridView.Columns[TenantAddressPart].HeaderText = Resources.LabelResourceConnectorAddress;
            Text = Resources.ApplicationName;
            // DialogResult stays None until a Connect click sets it, so closing the form any other
            // way reports no choice.
            DialogResult = DialogResult.None;

            buttonConnect.Text = Resources.BtnConnect;
            addTenantAddress.Text = Resources.BtnAddTenantAddress;

            if (applicationIcon != null)
            {
                Icon = applicationIcon;
            }

            Color selectionColor = Color.FromKnownColor(KnownColor.Highlight);
            // Each channel moves 90% of the way from the highlight color toward white, giving a
            // pale hover color. For example, R = 0 gives 0 + 255 × 0.9 = 229.5, which truncates to
            // 229; Math.Min keeps the result within 255.
            gridMouseOverColor = Color.FromArgb(
                Math.Min(255, (int)(selectionColor.R + ((255 - selectionColor.R) * 0.9))),
                Math.Min(255, (int)(selectionColor.G + ((255 - selectionColor.G) * 0.9))),
                Math.Min(255, (int)(selectionColor.B + ((255 - selectionColor.B) * 0.9))));
        }

        #region Event handlers

        private void SelectionForm_Load(object sender, EventArgs e)
        {
            hasSearchCriteria = false;
            // The window for ignoring early double clicks starts here.
            tickCountDataGridShown = Environment.TickCount;

            // Copies, as DisposeForm releases them: a control's own font may be the shared default.
            textBoxFontDefault = (Font)txtBoxSearch.Font.Clone();
            textBoxFontWatermark = new Font(textBoxFontDefault, FontStyle.Italic);
            // Setting the watermark here leaves hasSearchCriteria false, because TextChanged
            // counts text only while the box has focus.
            txtBoxSearch.Text = Resources.TextSearchWatermark;

            buttonFontDefault = (Font)buttonConnect.Font.Clone();
            buttonFontBold = new Font(buttonFontDefault, FontStyle.Bold);

            if (Settings.Default.Tenants != null)
            {
                if (dataGridView.Rows.Count != 0)
                {
                    // Clearing first makes the grid hold exactly the stored entries that parse.
                    dataGridView.Rows.Clear();
                }

                foreach (string tenant in Settings.Default.Tenants)
                {
                    // "Name|Addr" gives two parts and becomes a row. "a|b|c" or a string with no
                    // '|' is skipped, although it stays in the settings.
                    string[] item = tenant.Split('|');
                    if (item.Length == TenantPartsTotal)
                    {
                        string tenantName = item[TenantNamePart];
                        string tenantAddress = item[TenantAddressPart];

                        dataGridView.Rows.Add(tenantName, tenantAddress);
                    }
                }
            }

            // Mono selects the first row before its values are set; the selection is read again
            // now that they are.
            dataGridView_SelectionChanged(dataGridView, EventArgs.Empty);

            // This overrides the value set by SelectionChanged, enabling Connect whenever rows
            // exist.
            buttonConnect.Enabled = dataGridView.Rows.Count != 0;
        }

        private void dataGridView_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the header row, which keeps its own color.
            if (e.RowIndex >= 0)
            {
                dataGridView.Rows[e.RowIndex].DefaultCellStyle.BackColor = gridMouseOverColor;
                Cursor = Cursors.Hand;
            }
        }

        private void dataGridView_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                dataGridView.Rows[e.RowIndex].DefaultCellStyle.BackColor = dataGridView.DefaultCellStyle.BackColor;
                Cursor = Cursors.Default;
            }
        }

        private void dataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the grid acts like Connect; marking it handled keeps the grid from also
            // moving the selection down a row.
            if (e.KeyCode == Keys.Return)
            {
                if (buttonConnect.Enabled)
                {
                    buttonConnect.PerformClick();
                }
                else
                {
                    // A null argument makes CellClick return at its first check.
                    dataGridView_CellClick(sender, null);
                }

                e.Handled = true;
            }
        }

        private void dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Any selection change invalidates a token obtained for the previous tenant, forcing a
            // fresh sign-in on Connect. Connect needs a selected row.
            buttonConnect.Enabled = dataGridView.SelectedRows.Count != 0;
            if (dataGridView.SelectedRows.Count != 0)
            {
                // Mono selects a new first row before its values are set, so they may still be null.
                TenantName = dataGridView.SelectedRows[0].Cells[TenantNamePart].Value?.ToString();
                RemoteConnectorAddress = dataGridView.SelectedRows[0].Cells[TenantAddressPart].Value?.ToString();
                AuthenticationToken = null; // Reset
            }
        }

        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e == null || e.RowIndex == dataGridView.NewRowIndex || e.RowIndex<0)
            {
                return;
            }

            // The column is looked up by name; if no such column exists, the nullable comparison
            // is false and nothing is deleted.
            if (e.ColumnIndex == dataGridView.Columns["deleteColumn"]?.Index)
            {
                // The settings entry is removed by the row's own name and address, as entries that
                // Load skipped have no row.
                var row = dataGridView.Rows[e.RowIndex];
                // This rebuilds the exact "name|address" text that AddTenantEntry stores. Only the
                // first equal string is removed.
                Settings.Default.Tenants.Remove($"{row.Cells[TenantNamePart].Value}|{row.Cells[TenantAddressPart].Value}");
                try
                {
                    Settings.Default.Save();
                }
                catch (Exception ee)
                {
                    logger.TraceError("dataGridView_CellClick", "Could not delete the new tenant address " + ee.Message);
                    logger.TraceException(ee);
                }

                // The row is removed even when saving fails, so the grid can differ from the saved
                // settings until the next Load.
                dataGridView.Rows.RemoveAt(e.RowIndex);

                if (dataGridView.Rows.Count == 0)
                {
                    buttonConnect.Enabled = false;
                }
            }
        }

        private void DisposeForm()
        {
            // Each field is nulled after disposal, so a second call does nothing.
            if (buttonFontDefault != null) { buttonFontDefault.Dispose(); buttonFontDefault = null; }
            if (buttonFontBold != null) { buttonFontBold.Dispose(); buttonFontBold = null; }
            if (textBoxFontDefault != null) { textBoxFontDefault.Dispose(); textBoxFontDefault = null; }
            if (textBoxFontWatermark != null) { textBoxFontWatermark.Dispose(); textBoxFontWatermark = null; }
        }

        /// <summary>
        /// The designer gives this button DialogResult.OK, which the button applies to the form
        /// before this handler runs. Close therefore reports OK.
        /// </summary>
        private void buttonConnect_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(AuthenticationToken))
            {
                Close();
            }
            else
            {
                // No token has been obtained for the selected tenant, so the user signs in first.
                using (var connectDialog = new ConnectToTenantForm(RemoteConnectorAddress, TenantName))
                {
                    if (connectDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Obtain authToken
                        AuthenticationToken = connectDialog.AuthenticationToken;
                        AuthenticationType = connectDialog.AuthenticationType;
                        Username = connectDialog.Username;
                        Password = connectDialog.Password;
                        Close();
                    }
                    else
                    {
                        // Clearing the OK result the button applied keeps the modal form open
                        // after a cancelled sign-in.
                        DialogResult = DialogResult.None;
                    }
                }
            }
        }

        private void addTenantAddress_Click(object sender, EventArgs e)
        {
            // When Tenants is null the lifted comparison is false, so adding proceeds. At 100
            // stored entries, further adds are refused.
            if (Settings.Default?.Tenants?.Count >= RemoteConnectorAddressMaxCount)
            {
                MessageBox.Show(
                    string.Format(Resources.ErrorMaxEntriesReached, RemoteConnectorAddressMaxCount),
                    Resources.TextMaxEntries,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return;
            }

            // A null address opens the dialog with no address filled in, as a new entry.
            ShowConnectionForm(null);
        }

        private void ShowConnectionForm(string remoteConnectorAddress)
        {
            // The current TenantName is passed in, so the dialog starts with the name of the last
            // selected row.
            using (var connectDialog = new ConnectToTenantForm(remoteConnectorAddress, TenantName))
            {
                if (connectDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                AddTenantEntry(connectDialog.RemoteConnectorAddress, connectDialog.TenantName);
                // Selecting the new last row fires SelectionChanged, which enables Connect, fills
                // the properties from the row and clears the token. The assignments below must
                // come after this so the dialog's token and credentials replace those values.
                dataGridView.Rows[dataGridView.RowCount - 1].Selected = true;

                // Update form fields with tenant selected
                TenantName = connectDialog.TenantName;
                RemoteConnectorAddress = connectDialog.RemoteConnectorAddress;
                AuthenticationToken = connectDialog.AuthenticationToken;
                AuthenticationType = connectDialog.AuthenticationType;
                Username = connectDialog.Username;
                Password = connectDialog.Password;

                // if all the information are available, perform the automatic connection
                if (!string.IsNullOrEmpty(RemoteConnectorAddress))
                {
                    // Connect runs automatically when a token or a username and password came back
                    // from the dialog. With a token it closes the form; otherwise
                    // buttonConnect_Click opens the sign-in dialog again.
                    if (!string.IsNullOrEmpty(AuthenticationToken) || (!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password)))
                    {
                        buttonConnect.PerformClick();
                    }
                }
            }
        }
        
        /// <summary>
        /// When a user enters a valid and successful connection
        /// the tenant\address is added to the settings and grid
        /// </summary>
        /// <param name="address"></param>
        private void AddTenantEntry(string address, string tenantName)
        {
            // Settings may hold no collection before the first entry is saved.
            if (Settings.Default.Tenants == null)
            {
                Settings.Default.Tenants = new System.Collections.Specialized.StringCollection();
            }

            // An entry with the same address, compared case-insensitively, is renamed in place
            // instead of added, so each address appears once.
            if (!UpdateName(tenantName, address))
            {
                Settings.Default.Tenants.Add($"{tenantName}|{address}");
            }
            else
            {
                // The renamed entry's row is added again below, under its new name.
                dataGridView.Rows.Remove(dataGridView.Rows.Cast<DataGridViewRow>().First(row =>
                    string.Equals(row.Cells[TenantAddressPart].Value?.ToString(), address, StringComparison.InvariantCultureIgnoreCase)));
            }

            // A failed save is only logged; the grid row is still added for this session.
            try
            {
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                logger.TraceError("AddAddress", "Could not store the new tenant address " + address + ", tenant name " + tenantName + ", error " + ex.Message + " ");
                logger.TraceException(ex);
            }

            // The row goes last, where ShowConnectionForm selects it.
            dataGridView.Rows.Add(tenantName, address);
        }

        /// <summary>
        /// Mend an existing entry to use the new name
        /// </summary>
        /// <param name="name"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        private bool UpdateName(string name, string address)
        {
            // Only the first entry whose address matches is rewritten, and strings that don't
            // split into two parts are skipped. For example, "Old|addr1" with new name "New" and
            // address "ADDR1" becomes "New|ADDR1", and the method returns true.
            for (int ii = 0; ii < Settings.Default.Tenants.Count; ii++)
            {
                string[] item = Settings.Default.Tenants[ii].Split('|');
                if (item.Length == TenantPartsTotal)
                {
                    if (string.Equals(item[TenantAddressPart], address, StringComparison.InvariantCultureIgnoreCase))
                    {
                        Settings.Default.Tenants[ii] = $"{name}|{address}";
                        return true;
                    }
                }
            }

            return false;
        }

        private void dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click is ignored until one system double-click interval has passed since
            // Load, and also while Connect is disabled.
            if (buttonConnect.Enabled &&
                (Environment.TickCount - tickCountDataGridShown) > SystemInformation.DoubleClickTime)
            {
                // Only the name and address columns count; the delete column is excluded.
                if (e.ColumnIndex == TenantNamePart || e.ColumnIndex == TenantAddressPart)
                {
                    TenantName = dataGridView.SelectedRows[0].Cells[TenantNamePart].Value.ToString();
                    RemoteConnectorAddress = dataGridView.SelectedRows[0].Cells[TenantAddressPart].Value.ToString();
                    // Passing the row's address opens the sign-in dialog for this existing entry,
                    // and saving it goes through the rename-by-address path.
                    ShowConnectionForm(RemoteConnectorAddress);
                }
            }
        }

        #endregion

        #region Searching

        private void SetSearchBoxFont()
        {
            // User text is drawn in the normal font and color; the watermark is drawn in gray
            // italic.
            if (hasSearchCriteria)
            {
                txtBoxSearch.Font = textBoxFontDefault;
                txtBoxSearch.ForeColor = SystemColors.ControlText;
            }
            else
            {
                txtBoxSearch.Font = textBoxFontWatermark;
                txtBoxSearch.ForeColor = SystemColors.GrayText;
            }
        }

        /// <summary>
        /// What to do when entering or leaving search term
        /// </summary>
        private void FilterSearchResult()
        {
            // Layout is suspended while many rows change visibility and resumed once at the end.
            dataGridView.SuspendLayout();

            if (!hasSearchCriteria)
            {
                foreach (var row in dataGridView.Rows.Cast<DataGridViewRow>())
                {
                    row.Visible = true;

                    // Invalidating the text cells makes CellPainting redraw them, removing stale
                    // highlights.
                    dataGridView.InvalidateCell(TenantNamePart, row.Index);
                    dataGridView.InvalidateCell(TenantAddressPart, row.Index);
                }
            }
            else
            {
                foreach (var row in dataGridView.Rows.Cast<DataGridViewRow>())
                {
                    // A row matches when either its name or its address contains the search text,
                    // ignoring case; for example, "ab" matches a row named "Lab".
                    if (row.Cells[TenantNamePart].Value.ToString().ToLowerInvariant().Contains(txtBoxSearch.Text.ToLowerInvariant()) ||
                        row.Cells[TenantAddressPart].Value.ToString().ToLowerInvariant().Contains(txtBoxSearch.Text.ToLowerInvariant()))
                    {
                        row.Visible = true;

                        dataGridView.InvalidateCell(TenantNamePart, row.Index);
                        dataGridView.InvalidateCell(TenantAddressPart, row.Index);
                    }
                    else
                    {
                        row.Visible = false;
                        // A hidden row is also deselected, so Connect cannot act on a row the user
                        // can't see.
                        row.Selected = false;
                    }
                }
            }

            dataGridView.ResumeLayout(true);
        }

        private void txtBoxSearch_TextChanged(object sender, EventArgs e)
        {
            // Text counts as a search only while the box has focus, so the watermark set from code
            // never filters the grid.
            hasSearchCriteria = txtBoxSearch.Focused && !string.IsNullOrEmpty(txtBoxSearch.Text);

            SetSearchBoxFont();
            FilterSearchResult();
        }

        private void txtBoxSearch_Enter(object sender, EventArgs e)
        {
            // Remove the search watermark
            if (hasSearchCriteria == false)
            {
                // Clearing the watermark fires TextChanged with empty text, which shows all rows
                // again.
                txtBoxSearch.Text = string.Empty;
            }

            SetSearchBoxFont();
        }

        private void txtBoxSearch_Leave(object sender, EventArgs e)
        {
            // Empty, put the watermark back
            if (string.IsNullOrEmpty(txtBoxSearch.Text))
            {
                // The handler is detached so that restoring the watermark doesn't run filtering on
                // the watermark text.
                txtBoxSearch.TextChanged -= txtBoxSearch_TextChanged;
                txtBoxSearch.Text = Resources.TextSearchWatermark;
                txtBoxSearch.TextChanged += txtBoxSearch_TextChanged;

                hasSearchCriteria = false;
            }
            else
            {
                // Non-empty text stays a search after focus leaves, so filtering and highlighting
                // remain in effect.
                hasSearchCriteria = true;
            }
            SetSearchBoxFont();
        }

        /// <summary>
        /// Allow searched portion of the Tenant names \ address to be highlighted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells have index -1 and are left to default painting.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            // Marking the cell handled replaces default painting. The order matters: background
            // first, then the highlight, then the text, so the text is drawn over the yellow box.
            e.Handled = true;
            e.PaintBackground(e.CellBounds, true);

            string criteria = hasSearchCriteria ? txtBoxSearch.Text : string.Empty;
            if (!string.IsNullOrEmpty(criteria))
            {
                string cellText = (string)e.FormattedValue;

                // Only the first match in the cell is highlighted.
                int idx = cellText.ToLowerInvariant().IndexOf(criteria.ToLowerInvariant(), StringComparison.InvariantCultureIgnoreCase);
                if (idx >= 0)
                {
                    // Rect for search term
                    var itemRect = new Rectangle
                    {
                        Y = e.CellBounds.Y + 2,
                        Height = e.CellBounds.Height - 5
                    };

                    // For example, with cell text "Tenant" and search "na", idx is 2, so the text
                    // before is "Te" and the match is "na". Their measured widths place the box.
                    string beforePart = cellText.Substring(0, idx);
                    string matchPart = cellText.Substring(idx, criteria.Length);
                    Size sizeBefore = TextRenderer.MeasureText(e.Graphics, beforePart, e.CellStyle.Font, e.CellBounds.Size);
                    Size sizeMatch = TextRenderer.MeasureText(e.Graphics, matchPart, e.CellStyle.Font, e.CellBounds.Size);

                    // Once the preceding text is wider than 5 pixels, the box starts 5 pixels
                    // before its measured end; otherwise it starts 2 pixels into the cell.
                    if (sizeBefore.Width > 5)
                    {
                        itemRect.X = e.CellBounds.X + sizeBefore.Width - 5;
                        itemRect.Width = sizeMatch.Width - 6;
                    }
                    else
                    {
                        itemRect.X = e.CellBounds.X + 2;
                        itemRect.Width = sizeMatch.Width - 6;
                    }
                    // Selected rows use a darker fill than unselected rows.
                    using (var b = new SolidBrush(((e.State & DataGridViewElementStates.Selected) != 0) ? Color.DarkGoldenrod : Color.Yellow))
                    {
                        e.Graphics.FillRectangle(b, itemRect);
                    }
                }
            }

            e.PaintContent(e.CellBounds);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The fonts are released whether or not disposing is true.
            DisposeForm();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls and wires every event handler used above. The grid is read-only,
        /// single-select and full-row, with rows added only from code. The Connect button is the
        /// form's AcceptButton, so Enter presses it, and it carries DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectionForm));
            buttonConnect = new Button();
            pictureBoxBar = new PictureBox();
            dataGridView = new DataGridView();
            tenantNameColumn = new DataGridViewTextBoxColumn();
            remoteConnectorAddressColumn = new DataGridViewTextBoxColumn();
            deleteColumn = new DataGridViewButtonColumn();
            pictureBoxLogo = new PictureBox();
            toolTipMoreData = new ToolTip(components);
            addTenantAddress = new Button();
            txtBoxSearch = new TextBox();
            ((ISupportInitialize)pictureBoxBar).BeginInit();
            ((ISupportInitialize)dataGridView).BeginInit();
            ((ISupportInitialize)pictureBoxLogo).BeginInit();
            SuspendLayout();
            // 
            // buttonConnect
            // 
            buttonConnect.Anchor = AnchorStyles.Bottom;
            buttonConnect.DialogResult = DialogResult.OK;
            buttonConnect.Enabled = false;
            buttonConnect.Location = new Point(302, 406);
            buttonConnect.Name = "buttonConnect";
            buttonConnect.Size = new Size(163, 23);
            buttonConnect.TabIndex = 2;
            buttonConnect.Text = "&Connect";
            buttonConnect.Click += buttonConnect_Click;
            // 
            // pictureBoxBar
            // 
            pictureBoxBar.AccessibleName = "";
            pictureBoxBar.BackgroundImage = Resources.navigation_bar_smart_view_bg;
            pictureBoxBar.BackgroundImageLayout = ImageLayout.Stretch;
            pictureBoxBar.Dock = DockStyle.Top;
            pictureBoxBar.Location = new Point(0, 0);
            pictureBoxBar.Name = "pictureBoxBar";
            pictureBoxBar.Size = new Size(624, 56);
            pictureBoxBar.TabIndex = 1;
            pictureBoxBar.TabStop = false;
            // 
            // dataGridView
            // 
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
            dataGridView.AllowUserToResizeColumns = false;
            dataGridView.AllowUserToResizeRows = false;
            dataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridView.BackgroundColor = SystemColors.Control;
            dataGridView.BorderStyle = BorderStyle.None;
            dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            columnHeadersStyle.ForeColor = SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            dataGridView.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            dataGridView.ColumnHeadersHeight = 22;
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridView.Columns.AddRange(new DataGridViewColumn[] { tenantNameColumn, remoteConnectorAddressColumn, deleteColumn });
            dataGridView.EnableHeadersVisualStyles = false;
            dataGridView.GridColor = SystemColors.ButtonShadow;
            dataGridView.Location = new Point(12, 91);
            dataGridView.MultiSelect = false;
            dataGridView.Name = "dataGridView";
            dataGridView.ReadOnly = true;
            dataGridView.RowHeadersVisible = false;
            dataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView.Size = new Size(600, 306);
            dataGridView.TabIndex = 1;
            dataGridView.CellClick += dataGridView_CellClick;
            dataGridView.CellDoubleClick += dataGridView_CellDoubleClick;
            dataGridView.CellMouseEnter += dataGridView_CellMouseEnter;
            dataGridView.CellMouseLeave += dataGridView_CellMouseLeave;
            dataGridView.CellPainting += dataGridView_CellPainting;
            dataGridView.SelectionChanged += dataGridView_SelectionChanged;
            dataGridView.KeyDown += dataGridView_KeyDown;
            // 
            // tenantNameColumn
            // 
            tenantNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            tenantNameColumn.HeaderText = "Tenant Name";
            tenantNameColumn.Name = "tenantNameColumn";
            tenantNameColumn.ReadOnly = true;
            // 
            // remoteConnectorAddressColumn
            // 
            remoteConnectorAddressColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            remoteConnectorAddressColumn.HeaderText = "Remote Connector Address";
            remoteConnectorAddressColumn.Name = "remoteConnectorAddressColumn";
            remoteConnectorAddressColumn.ReadOnly = true;
            // 
            // deleteColumn
            // 
            deleteColumn.HeaderText = "";
            deleteColumn.Name = "deleteColumn";
            deleteColumn.ReadOnly = true;
            deleteColumn.Text = "Delete";
            deleteColumn.UseColumnTextForButtonValue = true;
            // 
            // pictureBoxLogo
            // 
            pictureBoxLogo.AccessibleName = "";
            pictureBoxLogo.BackColor = Color.FromArgb(91, 149, 172);
            pictureBoxLogo.Image = Resources.logo;
            pictureBoxLogo.Location = new Point(23, 16);
            pictureBoxLogo.Name = "pictureBoxLogo";
            pictureBoxLogo.Size = new Size(80, 22);
            pictureBoxLogo.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBoxLogo.TabIndex = 27;
            pictureBoxLogo.TabStop = false;
            // 
            // toolTipMoreData
            // 
            toolTipMoreData.ToolTipIcon = ToolTipIcon.Info;
            toolTipMoreData.ToolTipTitle = Resources.InfoMoreData;
            // 
            // addTenantAddress
            // 
            addTenantAddress.Anchor = AnchorStyles.Bottom;
            addTenantAddress.Location = new Point(133, 406);
            addTenantAddress.Name = "addTenantAddress";
            addTenantAddress.Size = new Size(163, 23);
            addTenantAddress.TabIndex = 31;
            addTenantAddress.Text = "Add Tenant Address";
            addTenantAddress.UseVisualStyleBackColor = true;
            addTenantAddress.Click += addTenantAddress_Click;
            // 
            // txtBoxSearch
            // 
            txtBoxSearch.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtBoxSearch.Location = new Point(12, 62);
            txtBoxSearch.Name = "txtBoxSearch";
            txtBoxSearch.Size = new Size(600, 20);
            txtBoxSearch.TabIndex = 32;
            txtBoxSearch.TextChanged += txtBoxSearch_TextChanged;
            txtBoxSearch.Enter += txtBoxSearch_Enter;
            txtBoxSearch.Leave += txtBoxSearch_Leave;
            // 
            // SelectionForm
            // 
            AcceptButton = buttonConnect;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(624, 441);
            Controls.Add(txtBoxSearch);
            Controls.Add(addTenantAddress);
            Controls.Add(pictureBoxLogo);
            Controls.Add(buttonConnect);
            Controls.Add(pictureBoxBar);
            Controls.Add(dataGridView);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MinimumSize = new Size(550, 250);
            Name = "SelectionForm";
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Show;
            StartPosition = FormStartPosition.CenterScreen;
            Load += SelectionForm_Load;
            ((ISupportInitialize)pictureBoxBar).EndInit();
            ((ISupportInitialize)dataGridView).EndInit();
            ((ISupportInitialize)pictureBoxLogo).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
