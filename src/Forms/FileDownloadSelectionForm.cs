/*
 * Shows trace files as a checkable tree grouped by the part of each file name before its first
 * hyphen, and returns the checked files in SelectedFiles when the user presses OK. The constructor
 * builds the groups and the tree once; checking a group node cascades to its files through
 * AfterCheck, and the select and deselect buttons set every node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using IpPbx.RemoteAdminConnector.Domain;
using IpPbx.RemoteAdminConnector.Properties;
using IpPbx.Web.Model;

namespace IpPbx.RemoteAdminConnector.Forms
{
    public class FileDownloadSelectionForm : Form
    {
        private readonly List<TraceFileInfo> selectedFiles;
        /// <summary>
        /// Maps each group key to its files in the order they arrived; filled only by SetFileInfos,
        /// which then builds one root node per key.
        /// </summary>
        private readonly Dictionary<string, List<TraceFileInfo>> nodeInfos;

        #region Constructor and Public Methods
        public FileDownloadSelectionForm(IEnumerable<TraceFileInfo> fileInfos)
        {
            InitializeComponent();
            Localize();

            selectedFiles = new List<TraceFileInfo>();
            nodeInfos = new Dictionary<string, List<TraceFileInfo>>();
            SetFileInfos(fileInfos);
        }

        private void SetFileInfos(IEnumerable<TraceFileInfo> fileInfos)
        {
            foreach (var item in fileInfos)
            {
                string nodeKey;
                // Splits at the first hyphen only, so "node1-trace-2.log" gives the key "node1"; a
                // name without a hyphen goes to "Misc", and a name starting with a hyphen gives an
                // empty key.
                var nameParts = item.Name.Split(new char[] { '-' }, 2);
                if (nameParts.Length == 2)
                {
                    nodeKey = nameParts[0];
                }
                else
                {
                    nodeKey = "Misc";
                }

                if (!nodeInfos.ContainsKey(nodeKey))
                {
                    nodeInfos[nodeKey] = new List<TraceFileInfo>();
                }

                nodeInfos[nodeKey].Add(item);
            }

            foreach (var item in nodeInfos)
            {
                // Every group and file starts checked, so pressing OK straight away selects all
                // files.
                var newRootNode = new TreeNode(item.Key) { Checked = true };

                foreach (TraceFileInfo fileInfo in item.Value)
                {
                    var newChildNode = new FileInfoTreeNode(fileInfo) { Checked = true };
                    newRootNode.Nodes.Add(newChildNode);
                }

                this.fileTreeView.Nodes.Add(newRootNode);
            }
        }

        /// <summary>
        /// Empty until OK is pressed and stays empty after Cancel; btnOk_Click appends the checked
        /// files to this same list.
        /// </summary>
        public List<TraceFileInfo> SelectedFiles
        {
            get
            {
                return selectedFiles;
            }
        }
        #endregion

        #region Inner Methods

        #region Event Handlers
        private void btnCancel_Click(object sender, EventArgs e)
        {

        }
        #endregion
        private void Localize()
        {
            btnOk.Text = Resources.OK;
            btnCancel.Text = Resources.Cancel;
            btnSelectAll.Text = Resources.BtnSelectAll;
            btnDeselectAll.Text = Resources.BtnDeselectAll;
        }
        #endregion

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // Children are set directly as well as through the group's AfterCheck handler, so the
            // result does not depend on that handler running.
            foreach (TreeNode item in fileTreeView.Nodes)
            {
                item.Checked = true;

                foreach (TreeNode childItem in item.Nodes)
                {
                    childItem.Checked = true;
                }
            }
        }

        private void btnDeselectAll_Click(object sender, EventArgs e)
        {
            foreach (TreeNode item in fileTreeView.Nodes)
            {
                item.Checked = false;

                foreach (TreeNode childItem in item.Nodes)
                {
                    childItem.Checked = false;
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only file nodes are collected; a group node's own state is ignored, so a partly
            // checked group contributes just its checked files.
            foreach (TreeNode node in fileTreeView.Nodes)
            {
                // The cast holds because SetFileInfos puts only FileInfoTreeNode children under
                // each group.
                foreach (FileInfoTreeNode fileNode in node.Nodes)
                {
                    if (fileNode.Checked)
                    {
                        selectedFiles.Add(fileNode.FileInfo);
                    }
                }
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void fileTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only group nodes cascade: setting a child's Checked raises AfterCheck for that file
            // node, which stops here, and unchecking a single file leaves its group unchanged.
            if (!(e.Node is FileInfoTreeNode))
            {
                foreach (TreeNode childItem in e.Node.Nodes)
                {
                    childItem.Checked = e.Node.Checked;
                }
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView fileTreeView;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnDeselectAll;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileDownloadSelectionForm));
            this.fileTreeView = new System.Windows.Forms.TreeView();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnDeselectAll = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // fileTreeView
            // 
            this.fileTreeView.CheckBoxes = true;
            this.fileTreeView.Location = new System.Drawing.Point(12, 36);
            this.fileTreeView.Name = "fileTreeView";
            this.fileTreeView.Size = new System.Drawing.Size(382, 361);
            this.fileTreeView.TabIndex = 0;
            this.fileTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.fileTreeView_AfterCheck);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(123, 415);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(204, 415);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(12, 7);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(75, 23);
            this.btnSelectAll.TabIndex = 3;
            this.btnSelectAll.Text = "Select &All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnDeselectAll
            // 
            this.btnDeselectAll.Location = new System.Drawing.Point(93, 7);
            this.btnDeselectAll.Name = "btnDeselectAll";
            this.btnDeselectAll.Size = new System.Drawing.Size(75, 23);
            this.btnDeselectAll.TabIndex = 4;
            this.btnDeselectAll.Text = "&Deselect All";
            this.btnDeselectAll.UseVisualStyleBackColor = true;
            this.btnDeselectAll.Click += new System.EventHandler(this.btnDeselectAll_Click);
            // 
            // FileDownloadSelectionForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(406, 450);
            this.Controls.Add(this.btnDeselectAll);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.fileTreeView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FileDownloadSelectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Files";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
