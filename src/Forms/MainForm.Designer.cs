using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IpPbx.RemoteAdminConnector.Properties;

namespace IpPbx.RemoteAdminConnector.Forms
{
    partial class MainForm
    {
        IContainer components;
        PictureBox pictureBoxTunnelState;
        Label labelTunnelState;
        ToolTip toolTipStatus;
        Timer timerReconnect;
        Timer timerConnected;
        LinkLabel linkSelectAddress;
        LinkLabel linkDownloadTraces;
        Label statusLabel;
        LinkLabel linkDownloadTrunkRecordings;
        LinkLabel linkDownloadCDR;

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            DisposeForm();
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            this.components = new Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            pictureBoxTunnelState = new System.Windows.Forms.PictureBox();
            labelTunnelState = new System.Windows.Forms.Label();
            toolTipStatus = new System.Windows.Forms.ToolTip(this.components);
            timerReconnect = new System.Windows.Forms.Timer(this.components);
            timerConnected = new System.Windows.Forms.Timer(this.components);
            linkSelectAddress = new System.Windows.Forms.LinkLabel();
            linkDownloadTraces = new System.Windows.Forms.LinkLabel();
            statusLabel = new System.Windows.Forms.Label();
            linkDownloadTrunkRecordings = new System.Windows.Forms.LinkLabel();
            linkDownloadCDR = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxTunnelState)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxTunnelState
            // 
            pictureBoxTunnelState.ErrorImage = Resources.Connection_Cancel;
            pictureBoxTunnelState.InitialImage = Resources.Connection_Stop;
            pictureBoxTunnelState.Location = new System.Drawing.Point(10, 8);
            pictureBoxTunnelState.Name = "pictureBoxTunnelState";
            pictureBoxTunnelState.Size = new System.Drawing.Size(48, 48);
            pictureBoxTunnelState.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            pictureBoxTunnelState.TabIndex = 2;
            pictureBoxTunnelState.TabStop = false;
            // 
            // labelTunnelState
            // 
            labelTunnelState.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            labelTunnelState.Location = new System.Drawing.Point(64, -15);
            labelTunnelState.Name = "labelTunnelState";
            labelTunnelState.Size = new System.Drawing.Size(163, 98);
            labelTunnelState.TabIndex = 3;
            labelTunnelState.Text = "Current Tunnel Status\r\n<Do not translate this text>\r\n<Do not translate this text>";
            labelTunnelState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // timerReconnect
            // 
            timerReconnect.Interval = 1500;
            this.timerReconnect.Tick += new System.EventHandler(this.timerReconnect_Tick);
            // 
            // timerConnected
            // 
            timerConnected.Interval = 1500;
            this.timerConnected.Tick += new System.EventHandler(this.timerConnected_Tick);
            // 
            // linkSelectAddress
            // 
            this.linkSelectAddress.AutoSize = true;
            this.linkSelectAddress.Location = new System.Drawing.Point(192, 119);
            this.linkSelectAddress.Name = "linkSelectAddress";
            this.linkSelectAddress.Size = new System.Drawing.Size(70, 13);
            this.linkSelectAddress.TabIndex = 4;
            this.linkSelectAddress.TabStop = true;
            this.linkSelectAddress.Text = "Select tenant";
            this.linkSelectAddress.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSelectAddress_LinkClicked);
            // 
            // linkDownloadTraces
            // 
            this.linkDownloadTraces.AutoSize = true;
            this.linkDownloadTraces.Location = new System.Drawing.Point(12, 119);
            this.linkDownloadTraces.Name = "linkDownloadTraces";
            this.linkDownloadTraces.Size = new System.Drawing.Size(110, 13);
            this.linkDownloadTraces.TabIndex = 5;
            this.linkDownloadTraces.TabStop = true;
            this.linkDownloadTraces.Text = "Download Trace Files";
            this.linkDownloadTraces.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDownloadTraces_LinkClicked);
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new System.Drawing.Point(12, 67);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(37, 13);
            this.statusLabel.TabIndex = 6;
            this.statusLabel.Text = "Status";
            // 
            // linkDownloadTrunkRecordings
            // 
            this.linkDownloadTrunkRecordings.AutoSize = true;
            this.linkDownloadTrunkRecordings.Location = new System.Drawing.Point(12, 83);
            this.linkDownloadTrunkRecordings.Name = "linkDownloadTrunkRecordings";
            this.linkDownloadTrunkRecordings.Size = new System.Drawing.Size(143, 13);
            this.linkDownloadTrunkRecordings.TabIndex = 7;
            this.linkDownloadTrunkRecordings.TabStop = true;
            this.linkDownloadTrunkRecordings.Text = "Download Trunk Recordings";
            this.linkDownloadTrunkRecordings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDownloadTrunkRecordings_LinkClicked);
            // 
            // linkDownloadCDR
            // 
            this.linkDownloadCDR.AutoSize = true;
            this.linkDownloadCDR.Location = new System.Drawing.Point(12, 101);
            this.linkDownloadCDR.Name = "linkDownloadCDR";
            this.linkDownloadCDR.Size = new System.Drawing.Size(81, 13);
            this.linkDownloadCDR.TabIndex = 8;
            this.linkDownloadCDR.TabStop = true;
            this.linkDownloadCDR.Text = "Download CDR";
            this.linkDownloadCDR.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDownloadCDR_LinkClicked);
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(274, 141);
            this.Controls.Add(this.linkDownloadCDR);
            this.Controls.Add(this.linkDownloadTrunkRecordings);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.linkDownloadTraces);
            this.Controls.Add(this.linkSelectAddress);
            this.Controls.Add(labelTunnelState);
            this.Controls.Add(pictureBoxTunnelState);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(290, 180);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(290, 180);
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(pictureBoxTunnelState)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
