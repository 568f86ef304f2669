/*
 * Shows a small dialog where the user picks a date for a CDR download, then returns its year and
 * month as strings. The picker is set up after the designer layout: it uses a resource-defined
 * format with up/down spinners and cannot go past today. OK and Cancel close the dialog with
 * matching results.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using IpPbx.RemoteAdminConnector.Properties;


namespace IpPbx.RemoteAdminConnector.Forms
{
    public class CdrForm : Form
    {
        private IContainer components;
        private DateTimePicker dtCdrDateRange;
        private Button btnOk;
        private Button btnCancel;
        private GroupBox grpBoxSelectDate;

        public CdrForm()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent because the controls must exist first, and it
            // overwrites the designer's default English texts.
            this.Localize();
            this.dtCdrDateRange.Format = DateTimePickerFormat.Custom;
            this.dtCdrDateRange.CustomFormat = Resources.CdrDatePickerFormat;
            this.dtCdrDateRange.ShowUpDown = true;
            // Blocks picking a future date.
            this.dtCdrDateRange.MaxDate = DateTime.Today;
        }

        /// <summary>
        /// Adjust so the texts are displayed in a localized version
        /// </summary>
        private void Localize()
        {
            this.btnOk.Text = Resources.OK;
            this.btnCancel.Text = Resources.Cancel;
            this.grpBoxSelectDate.Text = Resources.CdrSelectDate;
            this.Text = Resources.CdrSelectDate;
        }


        public string Year
        {
            get
            {
                return this.dtCdrDateRange.Value.Year.ToString();
            }
        }

        public string Month
        {
            get
            {
                // Not zero-padded, so the third month gives "3", not "03".
                return this.dtCdrDateRange.Value.Month.ToString();
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a dialog opened with ShowDialog; Cancel gets the same
            // effect from its DialogResult property set in InitializeComponent.
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CdrForm));
            this.dtCdrDateRange = new System.Windows.Forms.DateTimePicker();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpBoxSelectDate = new System.Windows.Forms.GroupBox();
            this.grpBoxSelectDate.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtCdrDateRange
            // 
            this.dtCdrDateRange.Location = new System.Drawing.Point(6, 19);
            this.dtCdrDateRange.Name = "dtCdrDateRange";
            this.dtCdrDateRange.Size = new System.Drawing.Size(214, 20);
            this.dtCdrDateRange.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(43, 73);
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
            this.btnCancel.Location = new System.Drawing.Point(124, 73);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // grpBoxSelectDate
            // 
            this.grpBoxSelectDate.Controls.Add(this.dtCdrDateRange);
            this.grpBoxSelectDate.Location = new System.Drawing.Point(12, 12);
            this.grpBoxSelectDate.Name = "grpBoxSelectDate";
            this.grpBoxSelectDate.Size = new System.Drawing.Size(226, 55);
            this.grpBoxSelectDate.TabIndex = 3;
            this.grpBoxSelectDate.TabStop = false;
            this.grpBoxSelectDate.Text = "Select a date for the CDR download";
            // 
            // CdrForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(250, 104);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpBoxSelectDate);
            this.Controls.Add(this.btnOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CdrForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select a date";
            this.grpBoxSelectDate.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
