namespace IpPbx.RemoteAdminConnector.Forms
{
    partial class TrunkRecordingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrunkRecordingsForm));
            this.dataGridTrunkRecordings = new System.Windows.Forms.DataGridView();
            this.columnTrunkName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnStartTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridCtxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeselect = new System.Windows.Forms.ToolStripMenuItem();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBoxSearch = new System.Windows.Forms.GroupBox();
            this.lblAddress = new System.Windows.Forms.Label();
            this.chkBoxAddress = new System.Windows.Forms.CheckBox();
            this.txtBoxAddress = new System.Windows.Forms.TextBox();
            this.chkBoxDateAfter = new System.Windows.Forms.CheckBox();
            this.chkBoxDateBefore = new System.Windows.Forms.CheckBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.dtPickerDateAfter = new System.Windows.Forms.DateTimePicker();
            this.dtPickerDateBefore = new System.Windows.Forms.DateTimePicker();
            this.comboBoxTrunkNames = new System.Windows.Forms.ComboBox();
            this.lblStartAfter = new System.Windows.Forms.Label();
            this.lblStartBefore = new System.Windows.Forms.Label();
            this.lblTrunkName = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnPrevPage = new System.Windows.Forms.Button();
            this.btnNextPage = new System.Windows.Forms.Button();
            this.txtBoxCurrentPage = new System.Windows.Forms.TextBox();
            this.lblPaginationSeparator = new System.Windows.Forms.Label();
            this.lblMaxPages = new System.Windows.Forms.Label();
            this.cmbBoxPageSize = new System.Windows.Forms.ComboBox();
            this.lblPageSize = new System.Windows.Forms.Label();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblInternalAddressValue = new System.Windows.Forms.Label();
            this.lblOriginationAddressValue = new System.Windows.Forms.Label();
            this.lblRemoteAddressValue = new System.Windows.Forms.Label();
            this.lblCallDurationValue = new System.Windows.Forms.Label();
            this.lblCallDirectionValue = new System.Windows.Forms.Label();
            this.lblCallDuration = new System.Windows.Forms.Label();
            this.lblCallDirection = new System.Windows.Forms.Label();
            this.lblRemoteAddress = new System.Windows.Forms.Label();
            this.lblOriginationAddress = new System.Windows.Forms.Label();
            this.lblInternalAddress = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridTrunkRecordings)).BeginInit();
            this.dataGridCtxMenu.SuspendLayout();
            this.groupBoxSearch.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridTrunkRecordings
            // 
            this.dataGridTrunkRecordings.AllowUserToAddRows = false;
            this.dataGridTrunkRecordings.AllowUserToDeleteRows = false;
            this.dataGridTrunkRecordings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridTrunkRecordings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnTrunkName,
            this.columnStartTime,
            this.columnFileName});
            this.dataGridTrunkRecordings.ContextMenuStrip = this.dataGridCtxMenu;
            this.dataGridTrunkRecordings.Location = new System.Drawing.Point(12, 194);
            this.dataGridTrunkRecordings.Name = "dataGridTrunkRecordings";
            this.dataGridTrunkRecordings.RowHeadersVisible = false;
            this.dataGridTrunkRecordings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridTrunkRecordings.Size = new System.Drawing.Size(892, 330);
            this.dataGridTrunkRecordings.TabIndex = 0;
            this.dataGridTrunkRecordings.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridTrunkRecordings_ColumnHeaderMouseClick);
            this.dataGridTrunkRecordings.SelectionChanged += new System.EventHandler(this.dataGridTrunkRecordings_SelectionChanged);
            // 
            // columnTrunkName
            // 
            this.columnTrunkName.HeaderText = "Trunk Name";
            this.columnTrunkName.Name = "columnTrunkName";
            // 
            // columnStartTime
            // 
            this.columnStartTime.HeaderText = "Start Time (Local Time)";
            this.columnStartTime.Name = "columnStartTime";
            this.columnStartTime.Width = 150;
            // 
            // columnFileName
            // 
            this.columnFileName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnFileName.HeaderText = "File Name";
            this.columnFileName.Name = "columnFileName";
            // 
            // dataGridCtxMenu
            // 
            this.dataGridCtxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSelectAll,
            this.mnuDeselectAll,
            this.mnuSeparator,
            this.mnuSelect,
            this.mnuDeselect});
            this.dataGridCtxMenu.Name = "contextMenuStrip1";
            this.dataGridCtxMenu.Size = new System.Drawing.Size(136, 98);
            this.dataGridCtxMenu.Opening += new System.ComponentModel.CancelEventHandler(this.dataGridCtxMenu_Opening);
            // 
            // mnuSelectAll
            // 
            this.mnuSelectAll.Name = "mnuSelectAll";
            this.mnuSelectAll.Size = new System.Drawing.Size(135, 22);
            this.mnuSelectAll.Text = "Select All";
            this.mnuSelectAll.Click += new System.EventHandler(this.mnuSelectAll_Click);
            // 
            // mnuDeselectAll
            // 
            this.mnuDeselectAll.Name = "mnuDeselectAll";
            this.mnuDeselectAll.Size = new System.Drawing.Size(135, 22);
            this.mnuDeselectAll.Text = "Deselect All";
            this.mnuDeselectAll.Click += new System.EventHandler(this.mnuDeselectAll_Click);
            // 
            // mnuSeparator
            // 
            this.mnuSeparator.Name = "mnuSeparator";
            this.mnuSeparator.Size = new System.Drawing.Size(132, 6);
            // 
            // mnuSelect
            // 
            this.mnuSelect.Name = "mnuSelect";
            this.mnuSelect.Size = new System.Drawing.Size(135, 22);
            this.mnuSelect.Text = "Select";
            this.mnuSelect.Click += new System.EventHandler(this.mnuSelect_Click);
            // 
            // mnuDeselect
            // 
            this.mnuDeselect.Name = "mnuDeselect";
            this.mnuDeselect.Size = new System.Drawing.Size(135, 22);
            this.mnuDeselect.Text = "Deselect";
            this.mnuDeselect.Click += new System.EventHandler(this.mnuDeselect_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(370, 568);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(451, 568);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBoxSearch
            // 
            this.groupBoxSearch.Controls.Add(this.lblAddress);
            this.groupBoxSearch.Controls.Add(this.chkBoxAddress);
            this.groupBoxSearch.Controls.Add(this.txtBoxAddress);
            this.groupBoxSearch.Controls.Add(this.chkBoxDateAfter);
            this.groupBoxSearch.Controls.Add(this.chkBoxDateBefore);
            this.groupBoxSearch.Controls.Add(this.btnSearch);
            this.groupBoxSearch.Controls.Add(this.dtPickerDateAfter);
            this.groupBoxSearch.Controls.Add(this.dtPickerDateBefore);
            this.groupBoxSearch.Controls.Add(this.comboBoxTrunkNames);
            this.groupBoxSearch.Controls.Add(this.lblStartAfter);
            this.groupBoxSearch.Controls.Add(this.lblStartBefore);
            this.groupBoxSearch.Controls.Add(this.lblTrunkName);
            this.groupBoxSearch.Location = new System.Drawing.Point(13, 12);
            this.groupBoxSearch.Name = "groupBoxSearch";
            this.groupBoxSearch.Size = new System.Drawing.Size(330, 160);
            this.groupBoxSearch.TabIndex = 3;
            this.groupBoxSearch.TabStop = false;
            this.groupBoxSearch.Text = "Search";
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(7, 100);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(45, 13);
            this.lblAddress.TabIndex = 11;
            this.lblAddress.Text = "Address";
            // 
            // chkBoxAddress
            // 
            this.chkBoxAddress.AutoSize = true;
            this.chkBoxAddress.Location = new System.Drawing.Point(108, 103);
            this.chkBoxAddress.Name = "chkBoxAddress";
            this.chkBoxAddress.Size = new System.Drawing.Size(15, 14);
            this.chkBoxAddress.TabIndex = 10;
            this.chkBoxAddress.UseVisualStyleBackColor = true;
            this.chkBoxAddress.CheckedChanged += new System.EventHandler(this.chkBoxAddress_CheckedChanged);
            // 
            // txtBoxAddress
            // 
            this.txtBoxAddress.Enabled = false;
            this.txtBoxAddress.Location = new System.Drawing.Point(129, 100);
            this.txtBoxAddress.Name = "txtBoxAddress";
            this.txtBoxAddress.Size = new System.Drawing.Size(179, 20);
            this.txtBoxAddress.TabIndex = 9;
            // 
            // chkBoxDateAfter
            // 
            this.chkBoxDateAfter.AutoSize = true;
            this.chkBoxDateAfter.Location = new System.Drawing.Point(108, 76);
            this.chkBoxDateAfter.Name = "chkBoxDateAfter";
            this.chkBoxDateAfter.Size = new System.Drawing.Size(15, 14);
            this.chkBoxDateAfter.TabIndex = 8;
            this.chkBoxDateAfter.UseVisualStyleBackColor = true;
            this.chkBoxDateAfter.CheckedChanged += new System.EventHandler(this.chkBoxDateAfter_CheckedChanged);
            // 
            // chkBoxDateBefore
            // 
            this.chkBoxDateBefore.AutoSize = true;
            this.chkBoxDateBefore.Location = new System.Drawing.Point(108, 50);
            this.chkBoxDateBefore.Name = "chkBoxDateBefore";
            this.chkBoxDateBefore.Size = new System.Drawing.Size(15, 14);
            this.chkBoxDateBefore.TabIndex = 7;
            this.chkBoxDateBefore.UseVisualStyleBackColor = true;
            this.chkBoxDateBefore.CheckedChanged += new System.EventHandler(this.chkBoxDateBefore_CheckedChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(10, 126);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(298, 24);
            this.btnSearch.TabIndex = 6;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // dtPickerDateAfter
            // 
            this.dtPickerDateAfter.CustomFormat = "yyyy/MM/dd HH:mm:ss";
            this.dtPickerDateAfter.Enabled = false;
            this.dtPickerDateAfter.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPickerDateAfter.Location = new System.Drawing.Point(129, 73);
            this.dtPickerDateAfter.Name = "dtPickerDateAfter";
            this.dtPickerDateAfter.Size = new System.Drawing.Size(179, 20);
            this.dtPickerDateAfter.TabIndex = 5;
            // 
            // dtPickerDateBefore
            // 
            this.dtPickerDateBefore.CustomFormat = "yyyy/MM/dd HH:mm:ss";
            this.dtPickerDateBefore.Enabled = false;
            this.dtPickerDateBefore.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPickerDateBefore.Location = new System.Drawing.Point(129, 47);
            this.dtPickerDateBefore.Name = "dtPickerDateBefore";
            this.dtPickerDateBefore.Size = new System.Drawing.Size(179, 20);
            this.dtPickerDateBefore.TabIndex = 4;
            // 
            // comboBoxTrunkNames
            // 
            this.comboBoxTrunkNames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTrunkNames.FormattingEnabled = true;
            this.comboBoxTrunkNames.Location = new System.Drawing.Point(108, 20);
            this.comboBoxTrunkNames.Name = "comboBoxTrunkNames";
            this.comboBoxTrunkNames.Size = new System.Drawing.Size(200, 21);
            this.comboBoxTrunkNames.TabIndex = 3;
            // 
            // lblStartAfter
            // 
            this.lblStartAfter.AutoSize = true;
            this.lblStartAfter.Location = new System.Drawing.Point(7, 73);
            this.lblStartAfter.Name = "lblStartAfter";
            this.lblStartAfter.Size = new System.Drawing.Size(54, 13);
            this.lblStartAfter.TabIndex = 2;
            this.lblStartAfter.Text = "Start After";
            // 
            // lblStartBefore
            // 
            this.lblStartBefore.AutoSize = true;
            this.lblStartBefore.Location = new System.Drawing.Point(7, 47);
            this.lblStartBefore.Name = "lblStartBefore";
            this.lblStartBefore.Size = new System.Drawing.Size(63, 13);
            this.lblStartBefore.TabIndex = 1;
            this.lblStartBefore.Text = "Start Before";
            // 
            // lblTrunkName
            // 
            this.lblTrunkName.AutoSize = true;
            this.lblTrunkName.Location = new System.Drawing.Point(7, 20);
            this.lblTrunkName.Name = "lblTrunkName";
            this.lblTrunkName.Size = new System.Drawing.Size(66, 13);
            this.lblTrunkName.TabIndex = 0;
            this.lblTrunkName.Text = "Trunk Name";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 178);
            this.progressBar.MarqueeAnimationSpeed = 50;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(892, 10);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 4;
            this.progressBar.Visible = false;
            // 
            // btnPrevPage
            // 
            this.btnPrevPage.AutoSize = true;
            this.btnPrevPage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnPrevPage.Location = new System.Drawing.Point(350, 530);
            this.btnPrevPage.Name = "btnPrevPage";
            this.btnPrevPage.Size = new System.Drawing.Size(26, 23);
            this.btnPrevPage.TabIndex = 5;
            this.btnPrevPage.Text = "◀";
            this.btnPrevPage.UseVisualStyleBackColor = true;
            this.btnPrevPage.Click += new System.EventHandler(this.btnPrevPage_Click);
            // 
            // btnNextPage
            // 
            this.btnNextPage.AutoSize = true;
            this.btnNextPage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnNextPage.Location = new System.Drawing.Point(507, 530);
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.Size = new System.Drawing.Size(26, 23);
            this.btnNextPage.TabIndex = 6;
            this.btnNextPage.Text = "▶";
            this.btnNextPage.UseVisualStyleBackColor = true;
            this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
            // 
            // txtBoxCurrentPage
            // 
            this.txtBoxCurrentPage.Location = new System.Drawing.Point(382, 531);
            this.txtBoxCurrentPage.Name = "txtBoxCurrentPage";
            this.txtBoxCurrentPage.Size = new System.Drawing.Size(54, 20);
            this.txtBoxCurrentPage.TabIndex = 7;
            this.txtBoxCurrentPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtBoxCurrentPage.Enter += new System.EventHandler(this.txtBoxCurrentPage_Enter);
            this.txtBoxCurrentPage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBoxCurrentPage_KeyDown);
            this.txtBoxCurrentPage.Leave += new System.EventHandler(this.txtBoxCurrentPage_Leave);
            // 
            // lblPaginationSeparator
            // 
            this.lblPaginationSeparator.AutoSize = true;
            this.lblPaginationSeparator.Location = new System.Drawing.Point(442, 535);
            this.lblPaginationSeparator.Name = "lblPaginationSeparator";
            this.lblPaginationSeparator.Size = new System.Drawing.Size(12, 13);
            this.lblPaginationSeparator.TabIndex = 8;
            this.lblPaginationSeparator.Text = "/";
            // 
            // lblMaxPages
            // 
            this.lblMaxPages.AutoSize = true;
            this.lblMaxPages.Location = new System.Drawing.Point(460, 535);
            this.lblMaxPages.Name = "lblMaxPages";
            this.lblMaxPages.Size = new System.Drawing.Size(27, 13);
            this.lblMaxPages.TabIndex = 9;
            this.lblMaxPages.Text = "N/A";
            // 
            // cmbBoxPageSize
            // 
            this.cmbBoxPageSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoxPageSize.FormattingEnabled = true;
            this.cmbBoxPageSize.Items.AddRange(new object[] {
            "50",
            "100",
            "150"});
            this.cmbBoxPageSize.Location = new System.Drawing.Point(75, 530);
            this.cmbBoxPageSize.Name = "cmbBoxPageSize";
            this.cmbBoxPageSize.Size = new System.Drawing.Size(52, 21);
            this.cmbBoxPageSize.TabIndex = 10;
            this.cmbBoxPageSize.SelectedIndexChanged += new System.EventHandler(this.cmbBoxPageSize_SelectedIndexChanged);
            // 
            // lblPageSize
            // 
            this.lblPageSize.AutoSize = true;
            this.lblPageSize.Location = new System.Drawing.Point(14, 531);
            this.lblPageSize.Name = "lblPageSize";
            this.lblPageSize.Size = new System.Drawing.Size(55, 13);
            this.lblPageSize.TabIndex = 11;
            this.lblPageSize.Text = "Page Size";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Trunk Name";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Start Time (Local Time)";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Width = 150;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "File Name";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Width = 300;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblInternalAddressValue);
            this.groupBox1.Controls.Add(this.lblOriginationAddressValue);
            this.groupBox1.Controls.Add(this.lblRemoteAddressValue);
            this.groupBox1.Controls.Add(this.lblCallDurationValue);
            this.groupBox1.Controls.Add(this.lblCallDirectionValue);
            this.groupBox1.Controls.Add(this.lblCallDuration);
            this.groupBox1.Controls.Add(this.lblCallDirection);
            this.groupBox1.Controls.Add(this.lblRemoteAddress);
            this.groupBox1.Controls.Add(this.lblOriginationAddress);
            this.groupBox1.Controls.Add(this.lblInternalAddress);
            this.groupBox1.Location = new System.Drawing.Point(363, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(541, 159);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Details";
            // 
            // lblInternalAddressValue
            // 
            this.lblInternalAddressValue.AutoSize = true;
            this.lblInternalAddressValue.Location = new System.Drawing.Point(122, 131);
            this.lblInternalAddressValue.Name = "lblInternalAddressValue";
            this.lblInternalAddressValue.Size = new System.Drawing.Size(0, 13);
            this.lblInternalAddressValue.TabIndex = 9;
            // 
            // lblOriginationAddressValue
            // 
            this.lblOriginationAddressValue.AutoSize = true;
            this.lblOriginationAddressValue.Location = new System.Drawing.Point(122, 103);
            this.lblOriginationAddressValue.Name = "lblOriginationAddressValue";
            this.lblOriginationAddressValue.Size = new System.Drawing.Size(0, 13);
            this.lblOriginationAddressValue.TabIndex = 8;
            // 
            // lblRemoteAddressValue
            // 
            this.lblRemoteAddressValue.AutoSize = true;
            this.lblRemoteAddressValue.Location = new System.Drawing.Point(122, 75);
            this.lblRemoteAddressValue.Name = "lblRemoteAddressValue";
            this.lblRemoteAddressValue.Size = new System.Drawing.Size(0, 13);
            this.lblRemoteAddressValue.TabIndex = 7;
            // 
            // lblCallDurationValue
            // 
            this.lblCallDurationValue.AutoSize = true;
            this.lblCallDurationValue.Location = new System.Drawing.Point(122, 47);
            this.lblCallDurationValue.Name = "lblCallDurationValue";
            this.lblCallDurationValue.Size = new System.Drawing.Size(0, 13);
            this.lblCallDurationValue.TabIndex = 6;
            // 
            // lblCallDirectionValue
            // 
            this.lblCallDirectionValue.AutoSize = true;
            this.lblCallDirectionValue.Location = new System.Drawing.Point(122, 19);
            this.lblCallDirectionValue.Name = "lblCallDirectionValue";
            this.lblCallDirectionValue.Size = new System.Drawing.Size(0, 13);
            this.lblCallDirectionValue.TabIndex = 5;
            // 
            // lblCallDuration
            // 
            this.lblCallDuration.AutoSize = true;
            this.lblCallDuration.Location = new System.Drawing.Point(6, 47);
            this.lblCallDuration.Name = "lblCallDuration";
            this.lblCallDuration.Size = new System.Drawing.Size(67, 13);
            this.lblCallDuration.TabIndex = 4;
            this.lblCallDuration.Text = "Call Duration";
            // 
            // lblCallDirection
            // 
            this.lblCallDirection.AutoSize = true;
            this.lblCallDirection.Location = new System.Drawing.Point(6, 19);
            this.lblCallDirection.Name = "lblCallDirection";
            this.lblCallDirection.Size = new System.Drawing.Size(69, 13);
            this.lblCallDirection.TabIndex = 3;
            this.lblCallDirection.Text = "Call Direction";
            // 
            // lblRemoteAddress
            // 
            this.lblRemoteAddress.AutoSize = true;
            this.lblRemoteAddress.Location = new System.Drawing.Point(6, 75);
            this.lblRemoteAddress.Name = "lblRemoteAddress";
            this.lblRemoteAddress.Size = new System.Drawing.Size(85, 13);
            this.lblRemoteAddress.TabIndex = 2;
            this.lblRemoteAddress.Text = "Remote Address";
            // 
            // lblOriginationAddress
            // 
            this.lblOriginationAddress.AutoSize = true;
            this.lblOriginationAddress.Location = new System.Drawing.Point(6, 103);
            this.lblOriginationAddress.Name = "lblOriginationAddress";
            this.lblOriginationAddress.Size = new System.Drawing.Size(98, 13);
            this.lblOriginationAddress.TabIndex = 1;
            this.lblOriginationAddress.Text = "Origination Address";
            // 
            // lblInternalAddress
            // 
            this.lblInternalAddress.AutoSize = true;
            this.lblInternalAddress.Location = new System.Drawing.Point(6, 131);
            this.lblInternalAddress.Name = "lblInternalAddress";
            this.lblInternalAddress.Size = new System.Drawing.Size(83, 13);
            this.lblInternalAddress.TabIndex = 0;
            this.lblInternalAddress.Text = "Internal Address";
            // 
            // TrunkRecordingsForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(916, 603);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblPageSize);
            this.Controls.Add(this.cmbBoxPageSize);
            this.Controls.Add(this.lblMaxPages);
            this.Controls.Add(this.lblPaginationSeparator);
            this.Controls.Add(this.txtBoxCurrentPage);
            this.Controls.Add(this.btnNextPage);
            this.Controls.Add(this.btnPrevPage);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.groupBoxSearch);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.dataGridTrunkRecordings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TrunkRecordingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Trunk Recordings";
            this.Load += new System.EventHandler(this.TrunkRecordingsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridTrunkRecordings)).EndInit();
            this.dataGridCtxMenu.ResumeLayout(false);
            this.groupBoxSearch.ResumeLayout(false);
            this.groupBoxSearch.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.DataGridView dataGridTrunkRecordings;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBoxSearch;
        private System.Windows.Forms.Label lblStartBefore;
        private System.Windows.Forms.Label lblTrunkName;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.DateTimePicker dtPickerDateAfter;
        private System.Windows.Forms.DateTimePicker dtPickerDateBefore;
        private System.Windows.Forms.ComboBox comboBoxTrunkNames;
        private System.Windows.Forms.Label lblStartAfter;
        private System.Windows.Forms.CheckBox chkBoxDateAfter;
        private System.Windows.Forms.CheckBox chkBoxDateBefore;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button btnPrevPage;
        private System.Windows.Forms.Button btnNextPage;
        private System.Windows.Forms.TextBox txtBoxCurrentPage;
        private System.Windows.Forms.Label lblPaginationSeparator;
        private System.Windows.Forms.Label lblMaxPages;
        private System.Windows.Forms.ComboBox cmbBoxPageSize;
        private System.Windows.Forms.Label lblPageSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.ContextMenuStrip dataGridCtxMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuSelectAll;
        private System.Windows.Forms.ToolStripMenuItem mnuDeselectAll;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator;
        private System.Windows.Forms.ToolStripMenuItem mnuSelect;
        private System.Windows.Forms.ToolStripMenuItem mnuDeselect;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnTrunkName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnStartTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnFileName;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.CheckBox chkBoxAddress;
        private System.Windows.Forms.TextBox txtBoxAddress;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblRemoteAddress;
        private System.Windows.Forms.Label lblOriginationAddress;
        private System.Windows.Forms.Label lblInternalAddress;
        private System.Windows.Forms.Label lblCallDuration;
        private System.Windows.Forms.Label lblCallDirection;
        private System.Windows.Forms.Label lblInternalAddressValue;
        private System.Windows.Forms.Label lblOriginationAddressValue;
        private System.Windows.Forms.Label lblRemoteAddressValue;
        private System.Windows.Forms.Label lblCallDurationValue;
        private System.Windows.Forms.Label lblCallDirectionValue;
    }
}
