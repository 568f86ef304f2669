/*
 * Runs a connection dialog that collects a remote connector address and tenant name plus
 * credentials, then yields an authentication token through AuthenticationToken with
 * DialogResult.OK. The AuthenticationType setter swaps child controls in the ctrlAuthentication
 * panel: token entry, user name and password, or PIN. Token login only reads the token control,
 * while user name login calls CdsClientApi over the network, first asking whether the tenant
 * requires a second factor. When it does, the first OK click swaps in the PIN control and keeps
 * the dialog open, and a second OK click completes the login. All requests share one
 * CancellationTokenSource that the Cancel button can trigger and replace.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using IpPbx.RemoteAdminConnector.Domain;
using IpPbx.RemoteAdminConnector.Properties;

using SWConfigDataSharedLib.Tracing;

namespace IpPbx.RemoteAdminConnector.Forms
{
    public class ConnectToTenantForm : Form
    {
        #region private Fields

        /// <summary>
        /// Static, so all instances of this form write through the same trace source.
        /// </summary>
        protected static readonly STraceInfo logger = new STraceInfo(new TraceSwitch("RAConn", "RAConn", "2"), typeof(ConnectToTenantForm), true);

        /// <summary>
        /// Created once in the constructor and moved in and out of the panel rather than recreated,
        /// so entered values survive switching between authentication types.
        /// </summary>
        private readonly CustomControls.UsernameAuthenticationControl usernameAuthenticationControl;
        private readonly CustomControls.TokenAuthenticationControl tokenAuthenticationControl;
        private readonly CustomControls.PinControl pinControl;

        /// <summary>
        /// Passed to every CdsClientApi the form creates; buttonCancel_Click cancels and replaces
        /// it, so requests started after a cancel get an uncancelled source.
        /// </summary>
        private CancellationTokenSource cts;
        /// <summary>
        /// Set true once the first factor has been accepted and the PIN control is shown; no code
        /// in this class sets it back to false, so later OK clicks in user name mode go to
        /// HandleSecondFactor.
        /// </summary>
        bool isRequestingSecondFactor;
        /// <summary>
        /// Holds the value returned by AcquireFirstFactor; an empty value in HandleFirstFactor
        /// means the user name controls failed validation and the PIN step is not entered.
        /// </summary>
        string firstFactor;
        private AuthenticationType authenticationType;

        #endregion

        #region Constructor

        public ConnectToTenantForm()
        {
            logger.TraceInfo("ConnectToTenantForm", "()");

            InitializeComponent();
            Localize();

            // The dialog opens in token mode with the token control already in the panel.
            tokenAuthenticationControl = new CustomControls.TokenAuthenticationControl();
            usernameAuthenticationControl = new CustomControls.UsernameAuthenticationControl();
            pinControl = new CustomControls.PinControl();
            ctrlAuthentication.Controls.Add(tokenAuthenticationControl);
            AuthenticationType = AuthenticationType.Token;

            isRequestingSecondFactor = false;
            firstFactor = string.Empty;

            cts = new CancellationTokenSource();
        }

        public ConnectToTenantForm(string remoteConnectorAddress, string tenantName)
            : this()
        {
            // Without an address the tenant name argument is ignored too, and both text boxes stay
            // empty.
            if (string.IsNullOrEmpty(remoteConnectorAddress))
            {
                return;
            }

            RemoteConnectorAddress = remoteConnectorAddress;
            remoteConnectorAddressTextBox.Text = remoteConnectorAddress;
            tenantNameTextBox.Text = tenantName;
        }
        #endregion

        #region Public Properties

        public string RemoteConnectorAddress
        {
            get;
            set;
        }

        public string AuthenticationToken
        {
            get;
            set;
        }

        public string Username
        {
            get;
            set;
        }

        public string Password
        {
            get;
            set;
        }

        public string TenantName
        {
            get;
            set;
        }

        public AuthenticationType AuthenticationType
        {
            get
            {
                return authenticationType;
            }

            // Returns early when the type is unchanged, so a click on the already active toggle
            // button neither re-adds controls nor re-lays out the panel.
            private set
            {
                if (authenticationType == value)
                {
                    return;
                }

                authenticationType = value;

                // Layout is suspended while one control is removed and another added, and
                // ResumeLayout(true) lays out the panel once with the final child.
                ctrlAuthentication.SuspendLayout();
                switch (value)
                {
                    case AuthenticationType.Token:
                        logger.TraceVerbose("AuthenticationType", "() Token");
                        btnTokenAuthentication.CheckState = CheckState.Checked;
                        btnUsernameAuthentication.CheckState = CheckState.Unchecked;
                        // Both the user name and PIN controls are removed because either may be
                        // the one currently shown.
                        ctrlAuthentication.Controls.Remove(usernameAuthenticationControl);
                        ctrlAuthentication.Controls.Remove(pinControl);
                        ctrlAuthentication.Controls.Add(tokenAuthenticationControl);
                        break;

                    case AuthenticationType.Username:
                        btnTokenAuthentication.CheckState = CheckState.Unchecked;
                        btnUsernameAuthentication.CheckState = CheckState.Checked;
                        ctrlAuthentication.Controls.Remove(tokenAuthenticationControl);

                        // After the first factor has succeeded, returning to user name mode shows
                        // the PIN control again rather than the user name fields.
                        if (isRequestingSecondFactor)
                        {
                            logger.TraceVerbose("AuthenticationType", $"() Username, isRequestingSecondFactor: {isRequestingSecondFactor}");
                            ctrlAuthentication.Controls.Add(pinControl);
                        }
                        else
                        {
                            logger.TraceVerbose("AuthenticationType", $"() Username, isRequestingSecondFactor: {isRequestingSecondFactor}");
                            ctrlAuthentication.Controls.Add(usernameAuthenticationControl);
                        }
                        break;
                }

                ctrlAuthentication.ResumeLayout(true);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// An async void click handler has no caller awaiting it, so exceptions from the login
        /// steps are caught here. The finally block re-enables OK and hides the progress bar on
        /// every exit, including the early returns that keep the dialog open.
        /// </summary>
        private async void buttonOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Copied to the public properties before validation, so they hold the entered text
                // even when validation fails.
                RemoteConnectorAddress = remoteConnectorAddressTextBox.Text;
                TenantName = tenantNameTextBox.Text;

                if (!ValidateControls())
                {
                    return;
                }

                // An empty token from either path means a control failed validation or the PIN
                // step has just been entered; the dialog then stays open for another click.
                if (AuthenticationType == AuthenticationType.Username)
                {
                    var authToken = await DoUsernameLogin();
                    if (string.IsNullOrEmpty(authToken))
                    {
                        return;
                    }

                    AuthenticationToken = authToken;
                }
                else
                {
                    var authToken = DoTokenLogin();
                    if (string.IsNullOrEmpty(authToken))
                    {
                        return;
                    }

                    AuthenticationToken = authToken;
                }

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (OperationCanceledException)
            {
                // Cancel already keeps the dialog open, so a cancelled request is only logged and
                // the finally block resets the buttons.
                logger.TraceWarning("buttonOk_Click", "The operation was cancelled");
            }
            catch (CdsClientApiException ccae)
            {
                // Hidden before the modal error dialog appears, rather than only in the finally
                // block that runs after it closes.
                progressBar.Visible = false;
                // The exception's Details text is logged as a block and passed to the error dialog
                // as its details.
                logger.TraceError("buttonOk_Click", "CDS client api error: " + ccae.Message + ", details:");
                logger.WriteBlock(TraceLevel.Error, ccae.Details);

                CustomControls.DetailsErrorDlg.Show(Resources.ErrorLogin, ccae.Message, ccae.Details,
                    MessageBoxIcon.Error, FormStartPosition.CenterParent, this);
            }
            catch (Exception ex)
            {
                progressBar.Visible = false;

                // The details text starts with the outer message; each message along the
                // InnerException chain is then appended followed by a line break.
                var errorDetails = new StringBuilder(ex.Message);

                logger.TraceError("buttonOk_Click", "Error: " + ex.Message);
                logger.TraceException(ex, true);

                for (var inner = ex.InnerException; inner != null; inner = inner.InnerException)
                {
                    logger.TraceError("buttonOk_Click", "Error: " + inner.Message);
                    errorDetails.AppendLine(inner.Message);
                }

                CustomControls.DetailsErrorDlg.Show(Resources.ErrorLogin, ex.Message, errorDetails.ToString(),
                    MessageBoxIcon.Error, FormStartPosition.CenterParent, this);
            }
            finally
            {
                buttonOk.Enabled = true;
                progressBar.Visible = false;
            }
        }

        /// <summary>
        /// Token mode makes no network call: the token entered in the token control is returned as
        /// is, or empty if that control's validation fails.
        /// </summary>
        private string DoTokenLogin()
        {
            logger.TraceInfo("buttonOk_Click", "Token auth");
            if (!tokenAuthenticationControl.ValidateControls())
            {
                logger.TraceWarning("buttonOk_Click", "Token auth: ValidateControls() failed");
                return string.Empty;
            }

            return tokenAuthenticationControl.AuthenticationToken;
        }

        private async Task<string> DoUsernameLogin()
        {
            // Disabled while requests run so a second OK click cannot start a parallel login;
            // buttonOk_Click's finally block re-enables it.
            buttonOk.Enabled = false;
            progressBar.Visible = true;

            var authToken = string.Empty;

            // The same OK button drives both steps: the flag set by HandleFirstFactor decides
            // whether this click submits the PIN or starts with the user name.
            if (isRequestingSecondFactor)
            {
                authToken = await HandleSecondFactor();
            }
            else
            {
                authToken = await HandleFirstFactor();
            }

            return authToken;
        }

        private async Task<string> HandleSecondFactor()
        {
            logger.TraceInfo("buttonOk_Click", "Username auth: requesting second factor");
            if (!pinControl.ValidateControls())
            {
                logger.TraceWarning("buttonOk_Click", "Username auth: requesting second factor, ValidateControls() failed");
                return string.Empty;
            }

            return await SecondFactorAuthentication();
        }

        private async Task<string> HandleFirstFactor()
        {
            // When a second factor is required this click makes two requests: the tenant info
            // query, then the first factor with user name and password.
            if (await IsSecondFactorNeeded())
            {
                logger.TraceInfo("buttonOk_Click", "Username auth: requesting first factor");
                firstFactor = await FirstFactorAuthentication();
                // Empty when the user name controls failed validation: the dialog stays on them.
                if (string.IsNullOrEmpty(firstFactor))
                {
                    return string.Empty;
                }

                // Swaps the user name fields for the PIN control directly instead of through the
                // AuthenticationType setter, whose value stays Username here.
                ctrlAuthentication.SuspendLayout();
                ctrlAuthentication.Controls.Remove(usernameAuthenticationControl);
                ctrlAuthentication.Controls.Add(pinControl);
                ctrlAuthentication.ResumeLayout(true);
                isRequestingSecondFactor = true;

                // Returning empty ends this click without a token, so the dialog stays open for
                // the user to enter the PIN.
                return string.Empty;
            }
            else
            {
                logger.TraceInfo("buttonOk_Click", "Username auth: requesting access token");
                // Credential validation happens inside; an empty result leaves the dialog open
                // just like a failed validation.
                var authToken = await UserNamePasswordAuthentication();
                logger.TraceInfo("buttonOk_Click", "Username auth: succeeded");
                return authToken;
            }
        }

        private async Task<bool> IsSecondFactorNeeded()
        {
            // Uses the address box text and the user name as currently typed, before the user name
            // control has been validated.
            using (var cdsClientApi = new CdsClientApi(remoteConnectorAddressTextBox.Text, cts))
            {
                var tenantInfo = await cdsClientApi.GetTenantInfo(usernameAuthenticationControl.Username);
                return tenantInfo.TwoFactorAuthEnabledRequired;
            }
        }

        private async Task<string> SecondFactorAuthentication()
        {
            // The first factor is acquired again with the Username and Password stored on the
            // first click, and that fresh value is paired with the PIN, so the PIN step sends two
            // requests on one client.
            using (var cdsClientApi = new CdsClientApi(remoteConnectorAddressTextBox.Text, cts))
            {
                firstFactor = await cdsClientApi.AcquireFirstFactor(Username, Password);
                return await cdsClientApi.AcquireBySecondFactor(firstFactor, pinControl.Pin);
            }
        }

        private async Task<string> FirstFactorAuthentication()
        {
            if (!usernameAuthenticationControl.ValidateControls())
            {
                return string.Empty;
            }

            // Stored on the public properties so SecondFactorAuthentication can repeat the first
            // factor on the next click without reading the user name control again.
            Username = usernameAuthenticationControl.Username;
            Password = usernameAuthenticationControl.Password;

            using (var cdsClientApi = new CdsClientApi(remoteConnectorAddressTextBox.Text, cts))
            {
                return await cdsClientApi.AcquireFirstFactor(Username, Password);
            }
        }

        private async Task<string> UserNamePasswordAuthentication()
        {
            if (!usernameAuthenticationControl.ValidateControls())
            {
                return string.Empty;
            }

            Username = usernameAuthenticationControl.Username;
            Password = usernameAuthenticationControl.Password;

            using (var cdsClientApi = new CdsClientApi(remoteConnectorAddressTextBox.Text, cts))
            {
                return await cdsClientApi.AcquireToken(Username, Password);
            }
        }

        /// <summary>
        /// All three checks run without stopping at the first failure, so every bad field gets an
        /// error icon; each failure calls Focus, so the last one wins. For example, a pipe in the
        /// tenant name and an empty address flag both boxes and leave focus in the address box.
        /// </summary>
        private bool ValidateControls()
        {
            bool valid = true;

            errorProvider.Clear();

            // Only the pipe character is rejected in the tenant name; an empty tenant name passes.
            if (tenantNameTextBox.Text.Contains("|"))
            {
                this.errorProvider.SetError(this.tenantNameTextBox, Resources.PipeNotAllowedInName);
                this.tenantNameTextBox.Focus();
                valid = false;
            }

            if (string.IsNullOrEmpty(this.remoteConnectorAddressTextBox.Text))
            {
                this.errorProvider.SetError(this.remoteConnectorAddressTextBox, Resources.ErrorAddressEmpty);
                this.remoteConnectorAddressTextBox.Focus();
                valid = false;
            }

            if (remoteConnectorAddressTextBox.Text.Contains("|"))
            {
                this.errorProvider.SetError(this.remoteConnectorAddressTextBox, Resources.PipeNotAllowedInAddress);
                this.remoteConnectorAddressTextBox.Focus();
                valid = false;
            }

            return valid;
        }

        private void tokenAuthenticationBtn_Click(object sender, EventArgs e)
        {
            AuthenticationType = AuthenticationType.Token;
        }

        private void usernameAuthenticationBtn_Click(object sender, EventArgs e)
        {
            AuthenticationType = AuthenticationType.Username;
        }

        private void Localize()
        {
            btnTokenAuthentication.Text = Resources.AuthenticationTypeToken;
            btnUsernameAuthentication.Text = Resources.AuthenticationTypeUsername;
            lblTenantName.Text = Resources.LabelTenantName;
            lblRemoteConnectorAddress.Text = Resources.LabelResourceConnectorAddress;
            buttonOk.Text = Resources.OK;
            buttonCancel.Text = Resources.Cancel;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The visible progress bar marks a running user name request. The button's designer
            // DialogResult of Cancel is assigned before this handler runs, so setting None keeps
            // the dialog open and only the request is cancelled.
            if (progressBar.Visible)
            {
                DialogResult = DialogResult.None;
                this.cts.Cancel();
                // The cancelled source is disposed and replaced so later requests do not start out
                // already cancelled.
                this.cts.Dispose();
                this.cts = new CancellationTokenSource();
            }
            else
            {
                // No request running, so the dialog closes with Cancel.
                DialogResult = DialogResult.Cancel;
            }
        }
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblRemoteConnectorAddress;
        private System.Windows.Forms.TextBox remoteConnectorAddressTextBox;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.TextBox tenantNameTextBox;
        private System.Windows.Forms.Label lblTenantName;
        /// <summary>
        /// Check boxes drawn as buttons with AutoCheck off, so their checked state changes only
        /// through the AuthenticationType setter.
        /// </summary>
        private System.Windows.Forms.CheckBox btnUsernameAuthentication;
        private System.Windows.Forms.CheckBox btnTokenAuthentication;
        /// <summary>
        /// Hosts the authentication control for the current mode and step.
        /// </summary>
        private System.Windows.Forms.Panel ctrlAuthentication;
        /// <summary>
        /// Marquee bar that also serves as the running-request flag checked by buttonCancel_Click.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
                // The authentication controls not in the panel at this point are not disposed with it.
                usernameAuthenticationControl.Dispose();
                tokenAuthenticationControl.Dispose();
                pinControl.Dispose();
                // Disposes whichever CancellationTokenSource is current, including one created by
                // buttonCancel_Click.
                cts.Dispose();
            }
            base.Dispose( disposing );
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectToTenantForm));
            this.lblRemoteConnectorAddress = new System.Windows.Forms.Label();
            this.remoteConnectorAddressTextBox = new System.Windows.Forms.TextBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tenantNameTextBox = new System.Windows.Forms.TextBox();
            this.lblTenantName = new System.Windows.Forms.Label();
            this.btnTokenAuthentication = new System.Windows.Forms.CheckBox();
            this.btnUsernameAuthentication = new System.Windows.Forms.CheckBox();
            this.ctrlAuthentication = new System.Windows.Forms.Panel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRemoteConnectorAddress
            // 
            this.lblRemoteConnectorAddress.AutoSize = true;
            this.lblRemoteConnectorAddress.Location = new System.Drawing.Point(12, 46);
            this.lblRemoteConnectorAddress.Name = "lblRemoteConnectorAddress";
            this.lblRemoteConnectorAddress.Size = new System.Drawing.Size(137, 13);
            this.lblRemoteConnectorAddress.TabIndex = 0;
            this.lblRemoteConnectorAddress.Text = "Remote Connector Address";
            // 
            // remoteConnectorAddressTextBox
            // 
            this.remoteConnectorAddressTextBox.Location = new System.Drawing.Point(12, 62);
            this.remoteConnectorAddressTextBox.Name = "remoteConnectorAddressTextBox";
            this.remoteConnectorAddressTextBox.Size = new System.Drawing.Size(264, 20);
            this.remoteConnectorAddressTextBox.TabIndex = 1;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(55, 343);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 6;
            this.buttonOk.Text = "C&onnect";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(136, 343);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // tenantNameTextBox
            // 
            this.tenantNameTextBox.Location = new System.Drawing.Point(12, 23);
            this.tenantNameTextBox.Name = "tenantNameTextBox";
            this.tenantNameTextBox.Size = new System.Drawing.Size(264, 20);
            this.tenantNameTextBox.TabIndex = 0;
            // 
            // lblTenantName
            // 
            this.lblTenantName.AutoSize = true;
            this.lblTenantName.Location = new System.Drawing.Point(12, 7);
            this.lblTenantName.Name = "lblTenantName";
            this.lblTenantName.Size = new System.Drawing.Size(72, 13);
            this.lblTenantName.TabIndex = 6;
            this.lblTenantName.Text = "Tenant Name";
            // 
            // btnTokenAuthentication
            // 
            this.btnTokenAuthentication.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnTokenAuthentication.AutoCheck = false;
            this.btnTokenAuthentication.AutoSize = true;
            this.btnTokenAuthentication.Checked = true;
            this.btnTokenAuthentication.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnTokenAuthentication.Location = new System.Drawing.Point(11, 88);
            this.btnTokenAuthentication.Name = "btnTokenAuthentication";
            this.btnTokenAuthentication.Size = new System.Drawing.Size(119, 23);
            this.btnTokenAuthentication.TabIndex = 2;
            this.btnTokenAuthentication.Text = "&Token Authentication";
            this.btnTokenAuthentication.UseVisualStyleBackColor = true;
            this.btnTokenAuthentication.Click += new System.EventHandler(this.tokenAuthenticationBtn_Click);
            // 
            // btnUsernameAuthentication
            // 
            this.btnUsernameAuthentication.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnUsernameAuthentication.AutoCheck = false;
            this.btnUsernameAuthentication.AutoSize = true;
            this.btnUsernameAuthentication.Location = new System.Drawing.Point(136, 88);
            this.btnUsernameAuthentication.Name = "btnUsernameAuthentication";
            this.btnUsernameAuthentication.Size = new System.Drawing.Size(141, 23);
            this.btnUsernameAuthentication.TabIndex = 3;
            this.btnUsernameAuthentication.Text = "&User Name Authentication";
            this.btnUsernameAuthentication.UseVisualStyleBackColor = true;
            this.btnUsernameAuthentication.Click += new System.EventHandler(this.usernameAuthenticationBtn_Click);
            // 
            // ctrlAuthentication
            // 
            this.ctrlAuthentication.BackColor = System.Drawing.SystemColors.Control;
            this.ctrlAuthentication.Location = new System.Drawing.Point(12, 117);
            this.ctrlAuthentication.Name = "ctrlAuthentication";
            this.ctrlAuthentication.Size = new System.Drawing.Size(264, 207);
            this.ctrlAuthentication.TabIndex = 5;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 330);
            this.progressBar.MarqueeAnimationSpeed = 30;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(265, 10);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 8;
            this.progressBar.Visible = false;
            // 
            // ConnectToTenantForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(289, 371);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.ctrlAuthentication);
            this.Controls.Add(this.btnUsernameAuthentication);
            this.Controls.Add(this.btnTokenAuthentication);
            this.Controls.Add(this.tenantNameTextBox);
            this.Controls.Add(this.lblTenantName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.remoteConnectorAddressTextBox);
            this.Controls.Add(this.lblRemoteConnectorAddress);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(305, 410);
            this.Name = "ConnectToTenantForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Connect To Tenant";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
