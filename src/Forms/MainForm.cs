/*
 * Drives a small tray-corner window that signs in through a selection dialog, fetches a client
 * certificate and tenant connector data, and starts a tunnel through ConnectorClient. Tunnel
 * status events arrive through OnTunnelStatusChanged, which patches incomplete status data from
 * the previous event and marshals UI updates onto the form thread. Failures and unexpected
 * disconnects start timerReconnect, whose tick asks the user to retry, and a retry runs the whole
 * login again. Once the tunnel reports Monitoring, the user's roles are fetched and decide which
 * download links are enabled. Every download goes through HandleDownloadStart, which shares one
 * cancellation source and one status label.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using IpPbx.RemoteAdminConnector.CustomControls;
using IpPbx.RemoteAdminConnector.Domain;
using IpPbx.RemoteAdminConnector.Properties;
using IpPbx.Web.Model;
using IpPbxConnectorClient;
using SWConfigDataClientLib.WSUser;
using SWConfigDataSharedLib.Tracing;
using Settings = IpPbx.RemoteAdminConnector.Properties.Settings;

namespace IpPbx.RemoteAdminConnector.Forms
{
    internal partial class MainForm : Form
    {
        #region Data Members

        /// <summary>
        /// Shared by all instances; the last flag asks the tracer to include the object instance in
        /// its entries.
        /// </summary>
        private static readonly STraceInfo logger = new STraceInfo(
            traceSwitchLogDevice: new TraceSwitch("RAConn", "RAConn", "2"),
            frameType: typeof(MainForm),
            traceObjectInstance: true);

        /// <summary>
        /// Random per form instance and fixed for its lifetime, because the same value must be sent
        /// when requesting the certificate, used to import it, and passed to TunnelStart.
        /// </summary>
        private readonly string certificatePassword;

        /// <summary>
        /// Replaced on every confirmed selection dialog and used afterwards by the certificate
        /// request, the role lookup and the trace and trunk-recording downloads.
        /// </summary>
        private string accessToken;

        private ConnectorClient ipPbxConnectorClient;

        /// <summary>
        /// Previous status event, kept so that a later event lacking destination or proxy can
        /// inherit them and so that Idle directly after Connecting can be reported as Failed.
        /// </summary>
        private TunnelStatusArgs lastTunnelStatus;

        private SelectionForm selectionForm;

        /// <summary>
        /// Non-null only while a download is running; linkDownloadTraces checks it to decide
        /// between starting a download and cancelling the current one.
        /// </summary>
        private CancellationTokenSource downloadCancellationTokenSource;

        private string tenantName;

        /// <summary>
        /// Set true just before a new tunnel start and false once Connected arrives, so a
        /// Disconnected event caused by the intentional TunnelStop does not trigger the reconnect
        /// prompt.
        /// </summary>
        private bool isTunnelStopped;

        /// <summary>
        /// Holding any one of these roles enables the CDR link.
        /// </summary>
        private readonly BuildInRoles[] cdrRoles = new[] {BuildInRoles.WebAccess_Tenant, BuildInRoles.MasterAdministration};
        /// <summary>
        /// Holding any one of these roles enables the trunk recordings link.
        /// </summary>
        private readonly BuildInRoles[] trunkRecordingRoles = new[] {BuildInRoles.SIPTrunkRecordingOverview, BuildInRoles.SIPTrunkRecordingList};
        /// <summary>
        /// Null means unrestricted: either the role lookup failed or no roles were fetched yet, and
        /// EnableLinks then enables every link.
        /// </summary>
        private List<BuildInRoles> ownRoles;

        #endregion

        #region Construction and initialization

        /// <summary>
        /// The icon given here is also passed to SelectionForm below, so both windows share it.
        /// </summary>
        public MainForm(string applicationIconFile = null)
        {
            logger.TraceVerbose("Main form ctor");

            InitializeComponent();

            Text = Resources.ApplicationName;
            if (!string.IsNullOrEmpty(applicationIconFile))
            {
                Icon = new Icon(applicationIconFile);
            }

            // The null-conditional gives ConnectorClient a null log folder when no trace folder
            // exists.
            var logFile = STrace.GetCurrentTraceFolder()?.FullName;
            ipPbxConnectorClient = new ConnectorClient(Settings.Default.OemName, logFile);

            using (var sha256 = SHA256.Create())
            {
                // Hashing a fresh GUID gives 32 random bytes; BitConverter yields 32
                // dash-separated hex pairs, and removing the dashes leaves a 64-character hex
                // password.
                var hash = sha256.ComputeHash(Guid.NewGuid().ToByteArray());
                certificatePassword = BitConverter.ToString(hash).Replace("-", "");
            }

            selectionForm = new SelectionForm(Icon);

            linkDownloadCDR.Text = Resources.DownloadCdr;
            linkDownloadTrunkRecordings.Text = Resources.DownloadTrunkRecordings;
            linkDownloadTraces.Text = Resources.DownloadTraces;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Position is set on Load, before the form is first shown.
            PlaceFormLowerRight();

            pictureBoxTunnelState.Image = Resources.Connection_Stop;
            labelTunnelState.Text = Resources.TunnelStatusSelectTenant;
            logger.TraceVerbose("Main form loaded");
        }

        private async void MainForm_Shown(object sender, EventArgs e)
        {
            // Login starts from Shown rather than Load so the selection dialog appears after the
            // main window is visible.
            await LoginAndOpenTunnel();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Gets called to teardown everything
        /// </summary>
        private void DisposeForm()
        {
            // Called from the designer's Dispose, so the tunnel client and the selection dialog
            // are released together with the form.
            ipPbxConnectorClient?.Dispose();
            selectionForm?.Dispose();
        }

        /// <summary>
        /// Each call is a complete re-login: it stops the running tunnel, requests fresh tenant
        /// data and a new certificate, then starts the tunnel again. It returns without doing
        /// anything when the dialog is dismissed. Any exception is shown to the user instead of
        /// being thrown back to the async void callers.
        /// </summary>
        private async Task LoginAndOpenTunnel()
        {
            logger.TraceInfo(nameof(LoginAndOpenTunnel), "()");
            ICdsClientApi cdsClientApi = null;
            try
            {
                // Reset
                downloadCancellationTokenSource = null;
                statusLabel.Text = "";

                // Cancelling the dialog leaves the current tunnel and the UI as they are.
                if (selectionForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                accessToken = selectionForm.AuthenticationToken;

                // The old tunnel is stopped before the new address is validated, so an invalid
                // address leaves no tunnel running.
                ipPbxConnectorClient.TunnelStop();
                isTunnelStopped = true;

                var remoteConnectorAddress = $"https://{selectionForm.RemoteConnectorAddress}/ippbx/client/v1.0/";
                byte[] cert;
                string[] bindings;

                // Catches a malformed address from the dialog before any network call is made; the
                // finally block still restores the links and close button.
                if (!Uri.TryCreate(remoteConnectorAddress, UriKind.Absolute, out _))
                {
                    var errorMsg = string.Format(Resources.ErrorUriInvalid, remoteConnectorAddress);
                    logger.TraceError(errorMsg);
                    MessageBox.Show(errorMsg);
                    return;
                }

                // The close button and re-selection stay locked during the awaits below, and the
                // finally block unlocks them.
                linkSelectAddress.Enabled = false;
                EnableCloseButton(false);

                cdsClientApi = new CdsClientApi(selectionForm.RemoteConnectorAddress);

                labelTunnelState.Text = Resources.LabelEstablishingConnection;
                logger.TraceInfo(nameof(LoginAndOpenTunnel), "Requesting tenant info");
                // The wildcard tenant request provides the connector endpoint and ports used for
                // the bindings; the display name comes from the dialog, with Resources.Unknown as
                // a fallback when it is empty.
                var tenantInfo = await cdsClientApi.GetTenantInfo("*");
                tenantName = string.IsNullOrEmpty(selectionForm.TenantName) ? Resources.Unknown : selectionForm.TenantName;
                
                logger.TraceInfo(nameof(LoginAndOpenTunnel), "Requesting client certificate");
                cert = await cdsClientApi.GetConnectorCertificate(certificatePassword, accessToken);

                var x509CertificateCollection = new X509Certificate2Collection();
                // The import only feeds the trace lines below; the tunnel receives the raw bytes
                // and password directly.
                x509CertificateCollection.Import(cert, certificatePassword, X509KeyStorageFlags.DefaultKeySet);

                foreach (var c in x509CertificateCollection)
                {
                    logger.TraceInfo($"Subject: {c.Subject}, HasPrivateKey: {c.HasPrivateKey}");
                }

                // Removed first, so that after several logins the handler still runs once for each
                // status change.
                ipPbxConnectorClient.TunnelStatusChanged -= OnTunnelStatusChanged;
                ipPbxConnectorClient.TunnelStatusChanged += OnTunnelStatusChanged;

                // One binding per connector port: for example, endpoint E with ports 443 and 8443
                // gives "E:443" and "E:8443".
                bindings = new string[tenantInfo.ConnectorPorts.Length];
                for (var i = 0; i < bindings.Length; i++)
                {
                    bindings[i] = $"{tenantInfo.ConnectorEndpoint}:{tenantInfo.ConnectorPorts[i]}";
                }

                logger.TraceInfo(nameof(LoginAndOpenTunnel), "Starting the tunnel");
                // This returns after the start request; progress arrives later through
                // OnTunnelStatusChanged.
                ipPbxConnectorClient.TunnelStart(bindings, cert, certificatePassword, "ippbx.cpe");
            }
            catch (Exception exception)
            {
                logger.TraceException(exception);
                // Collects the message of the exception and of each inner exception for the detail
                // text of the dialog.
                var messageBuilder = new StringBuilder(exception.Message);
                for(var innerException = exception.InnerException; innerException != null; innerException = innerException.InnerException)
                {
                    messageBuilder.AppendLine(innerException.Message);
                }
                
                // disable all links
                linkDownloadTrunkRecordings.Enabled = false;
                linkDownloadCDR.Enabled = false;
                linkDownloadTraces.Enabled = false;
                
                DetailsErrorDlg.Show("", Resources.ErrorNoConnection, messageBuilder.ToString(), MessageBoxIcon.Asterisk, FormStartPosition.CenterScreen, this);
                // Leaves the icon and label showing failure; no reconnect timer is started on this
                // path, so the user must choose a tenant again.
                pictureBoxTunnelState.Image = Resources.Connection_Cancel;
                labelTunnelState.Text = Resources.TunnelStatusFailed;
            }
            finally
            {
                linkSelectAddress.Enabled = true;
                EnableCloseButton(true);
                cdsClientApi?.Dispose();
            }
        }

        /// <summary>
        /// The Tunnel status has changed, so we update the ui accordingly
        /// </summary>
        private void OnTunnelStatusChanged(object sender, TunnelStatusArgs args)
        {
            // Can be raised by ConnectorClient off the UI thread, which is why every control
            // update below is marshalled with BeginInvoke.
            logger.TraceInfo(nameof(OnTunnelStatusChanged), args.ToString());

            //The latest args received by this method do not have the correct destination or proxy
            if (args.Destination.Address == IPAddress.None && lastTunnelStatus != null
                && lastTunnelStatus.Destination.Address != IPAddress.None)
            {
                // Keeps the last known destination so the tooltip does not go blank when an event
                // carries IPAddress.None.
                args.Destination = lastTunnelStatus.Destination;
            }

            if (args.Proxy.Address == IPAddress.None && lastTunnelStatus != null
                && lastTunnelStatus.Proxy.Address != IPAddress.None)
            {
                args.Proxy = lastTunnelStatus.Proxy;
            }

            // For displaying, we redefine the status to "Failed" since "Idle" is not an intuitive to represent connection failures
            if (args.Status == TunnelStatusArgs.TunnelStatus.Idle && lastTunnelStatus != null
                && lastTunnelStatus.Status == TunnelStatusArgs.TunnelStatus.Connecting)
            {
                // Example: Connecting followed by Idle becomes Failed, which shows the cancel icon
                // and starts the reconnect timer.
                args.Status = TunnelStatusArgs.TunnelStatus.Failed;
            }

            // Update the UI
            BeginInvoke(new Action(async () =>
            {

                // The lambda runs later on the UI thread, after lastTunnelStatus has already been
                // replaced by these args.
                switch (args.Status)
                {
                    case TunnelStatusArgs.TunnelStatus.Idle:
                        pictureBoxTunnelState.Image = Resources.Connection_Stop;
                        labelTunnelState.Text = Resources.TunnelStatusIdle;
                        DisableLinks();
                        break;
                    case TunnelStatusArgs.TunnelStatus.Connecting:
                        pictureBoxTunnelState.Image = Resources.Connection_Add;
                        labelTunnelState.Text = Resources.TunnelStatusConnecting;
                        DisableLinks();
                        break;
                    case TunnelStatusArgs.TunnelStatus.Connected:
                        pictureBoxTunnelState.Image = Resources.Connection_Start;
                        labelTunnelState.Text = Resources.TunnelStatusConnected + " (" + tenantName + ")";
                        DisableLinks();
                        isTunnelStopped = false;
                        break;
                    case TunnelStatusArgs.TunnelStatus.Monitoring:
                        // Roles are fetched before the links are enabled, so EnableLinks sees the
                        // roles of the current token; a failed lookup leaves ownRoles null.
                        ownRoles = await GetOwnRoles();
                        pictureBoxTunnelState.Image = Resources.Connection_Start;
                        labelTunnelState.Text = Resources.TunnelStatusStarted + " (" + tenantName + ")";
                        timerConnected.Start();
                        EnableLinks();
                        break;
                    case TunnelStatusArgs.TunnelStatus.Disconnected:
                        pictureBoxTunnelState.Image = Resources.Connection_Stop;
                        labelTunnelState.Text = Resources.TunnelStatusDisconnected;
                        // Only an unexpected disconnect prompts for a reconnect; one caused by the
                        // TunnelStop inside a login does not.
                        if (!isTunnelStopped)
                        {
                            timerReconnect.Start();
                        }
                        DisableLinks();
                        break;
                    case TunnelStatusArgs.TunnelStatus.Failed:
                        pictureBoxTunnelState.Image = Resources.Connection_Cancel;
                        labelTunnelState.Text = Resources.TunnelStatusFailed;
                        // Unlike Disconnected, this starts the reconnect timer unconditionally.
                        timerReconnect.Start();
                        DisableLinks();
                        break;
                    case TunnelStatusArgs.TunnelStatus.NoConfig:
                        pictureBoxTunnelState.Image = Resources.Connection_Cancel;
                        labelTunnelState.Text = Resources.TunnelStatusNoConfig;
                        DisableLinks();
                        break;
                }

                // The destination and proxy appear empty in the tooltip when their address is
                // IPAddress.None.
                toolTipStatus.SetToolTip(pictureBoxTunnelState,
                    string.Format(Resources.TunnelToolTipText, labelTunnelState.Text, args.Destination.Address == IPAddress.None ? "" : args.Destination.ToString(), args.Proxy.Address == IPAddress.None ? "" : args.Proxy.ToString()));
            }));

            // Stored as soon as the UI update is queued, so the next event compares against these
            // already patched args.
            lastTunnelStatus = args;
        }

        private void PlaceFormLowerRight()
        {
            // Chooses the screen whose working area reaches furthest right; on a tie the earlier
            // screen is kept, and the form is placed flush in that screen's bottom-right corner.
            Screen rightmost = Screen.AllScreens[0];
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.Right > rightmost.WorkingArea.Right)
                {
                    rightmost = screen;
                }
            }

            Left = rightmost.WorkingArea.Right - Width;
            Top = rightmost.WorkingArea.Bottom - Height;
        }

        private async void timerReconnect_Tick(object sender, EventArgs e)
        {
            // Stopped first so that, with its 1500 ms interval, the prompt appears only once per
            // failure.
            timerReconnect.Stop();
            if (MessageBox.Show(Resources.WarningConnectionFailed, Resources.ApplicationName, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
            {
                // Close still goes through MainForm_FormClosing, which asks for a second
                // confirmation.
                Close();
                return;
            }

            await LoginAndOpenTunnel();
        }

        /// <summary>
        /// Only stops itself after one tick.
        /// </summary>
        private void timerConnected_Tick(object sender, EventArgs e)
        {
            timerConnected.Stop();
        }
        
        [DllImport("user32.dll")]
        static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        
        [DllImport("user32.dll")]
        static extern int EnableMenuItem(IntPtr hMenu, int wIDEnableItem, int wEnable);

        private void EnableCloseButton(bool enable)
        {
            // 0xF060 is the window menu's close command and flag 1 greys it. When enable is true,
            // GetSystemMenu is asked to revert the window menu to its default, which restores the
            // close item.
            EnableMenuItem(GetSystemMenu(Handle, enable), 0xF060, 1);
        }
        
        #endregion

        #region UI-Event handlers

        /// <summary>
        /// Download links are disabled until the new tunnel reports Monitoring.
        /// </summary>
        private async void linkSelectAddress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkDownloadTrunkRecordings.Enabled = false;
            linkDownloadCDR.Enabled = false;
            linkDownloadTraces.Enabled = false;
            await LoginAndOpenTunnel();
        }

        private async void linkDownloadTraces_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // While a download runs, this link reads Cancel, so a second click cancels instead of
            // starting another download.
            if (downloadCancellationTokenSource != null)
            {
                HandleDownloadCancel();
            }
            else
            {
                await HandleDownloadStart(new TraceFileDownloadSelector(accessToken));
            }
        }

        /// <summary>
        /// Shared by all three download links; the folder is chosen first, then metadata is fetched
        /// and the selector picks files. The finally block always re-enables links and clears the
        /// cancellation source, whether the download succeeds, fails or is cancelled.
        /// </summary>
        private async Task HandleDownloadStart<T>(IDownloadSelector<T> downloadFileSelector) where T : ICdsFileMetadata
        {
            try
            {
                var downloadFolder = GetDownloadLocation();

                // An empty path means the folder dialog was cancelled or the folder could not be
                // created.
                if (string.IsNullOrEmpty(downloadFolder))
                {
                    return;
                }

                linkDownloadTraces.Text = Resources.Cancel;
                linkSelectAddress.Enabled = false;
                linkDownloadTrunkRecordings.Enabled = false;
                linkDownloadCDR.Enabled = false;

                downloadCancellationTokenSource = new CancellationTokenSource();
                var token = downloadCancellationTokenSource.Token;
                // The source is new here, so this check cannot throw; cancellation is picked up
                // later by DownloadAllFiles and FileDownload.
                token.ThrowIfCancellationRequested();

                logger.TraceInfo(nameof(HandleDownloadStart), "Fetching file metadata");
                statusLabel.Text = Resources.DownloadFetchMetadata;
                await downloadFileSelector.FetchMetadata();
                statusLabel.Text = Resources.DownloadFetchMetadataComplete;

                // A refused selection or an empty list resets the links without opening the
                // folder.
                if (downloadFileSelector.SelectFilesForDownload(out var filesForDownload) && filesForDownload.Count > 0)
                {
                    logger.TraceInfo(nameof(HandleDownloadStart), "Downloading selected files");
                    await DownloadAllFiles(filesForDownload, downloadFolder, token);
                    statusLabel.Text = Resources.DownloadComplete;

                    // Opens the target folder in the shell once all files are written; on Unix (Mono)
                    // through xdg-open, as Mono's shell execute does not open folders there.
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                    {
                        Process.Start("xdg-open", "\"" + downloadFolder + "\"");
                    }
                    else
                    {
                        Process.Start(downloadFolder);
                    }
                    
                }
                else
                {
                	linkDownloadTraces.Text = Resources.DownloadTraces;
                	EnableLinks();
                    statusLabel.Text = string.Empty;
                }

            }
            catch (OperationCanceledException)
            {
                logger.TraceInfo(nameof(HandleDownloadStart), "File download canceled");
                statusLabel.Text = string.Empty;
            }
            catch (IOException ioException)
            {
                logger.TraceError(nameof(HandleDownloadStart), "IO Exception: " + ioException.Message);
                logger.TraceException(ioException);
                statusLabel.Text = Resources.DownloadFailed;
                DetailsErrorDlg.Show(Resources.DownloadFailed, Resources.DownloadFailed, ioException.Message,
                   MessageBoxIcon.Hand, FormStartPosition.CenterScreen, this);
            }
            catch (Exception exception)
            {
                logger.TraceError(nameof(HandleDownloadStart), "File download failed: " + exception.Message);
                logger.TraceException(exception);
                statusLabel.Text = Resources.DownloadFailed;
                DetailsErrorDlg.Show(Resources.DownloadFailed, Resources.DownloadFailed, exception.Message,
                   MessageBoxIcon.Hand, FormStartPosition.CenterScreen, this);
            }
            finally
            {
                linkSelectAddress.Enabled = true;
                linkDownloadTraces.Text = Resources.DownloadTraces;
                EnableLinks();
                downloadCancellationTokenSource = null;
            }
        }

        /// <summary>
        /// Clearing the source right away lets the finally block of the running HandleDownloadStart
        /// restore the link text and state.
        /// </summary>
        private void HandleDownloadCancel()
        {
            downloadCancellationTokenSource.Cancel();
            downloadCancellationTokenSource = null;
            linkDownloadTraces.Enabled = false;
            linkDownloadTraces.Text = Resources.DownloadTraces;
        }

        private string GetDownloadLocation()
        {
            using (var folderBrowser = new FolderBrowserDialog())
            {
                // Repeats the dialog until a non-blank path is chosen; Cancel ends the loop with
                // an empty result.
                while (string.IsNullOrWhiteSpace(folderBrowser.SelectedPath))
                {
                    if (folderBrowser.ShowDialog() == DialogResult.Cancel)
                    {
                        return string.Empty;
                    }
                }
                try
                {
                    var folderPath = folderBrowser.SelectedPath;
                    if (!Directory.Exists(folderPath))
                    {
                        // Failure to create the folder is reported in a message box and produces
                        // an empty result, which callers treat like a cancel.
                        Directory.CreateDirectory(folderPath);
                    }
                    return folderPath;
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// The progress handler is attached only for the duration of this download so status
        /// updates go to statusLabel.
        /// </summary>
        private async Task DownloadAllFiles<T>(List<T> fileInfos, string downloadTargetFolder, CancellationToken token) where T:ICdsFileMetadata
        {
            logger.TraceInfo(nameof(DownloadAllFiles), $"$(Files count: {fileInfos?.Count}, download folder: {downloadTargetFolder} ");
            token.ThrowIfCancellationRequested();
            var downloader = new FileDownload<T>(fileInfos, downloadTargetFolder, accessToken, token);
            downloader.Progress += FileDownloadOnProgress;
            await downloader.DownloadAll();
            downloader.Progress -= FileDownloadOnProgress;
        }

        private void FileDownloadOnProgress(object sender, DownloadProgressEventArgs args)
        {
            // The displayed index is one-based: CurrentFile 0 with TotalCount 5 is shown as 1 and
            // 5.
            statusLabel.Text = string.Format(Resources.DownloadFileProgress, args.CurrentFile+1, args.TotalCount);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close, including the one after a cancelled reconnect prompt, needs this
            // confirmation.
            if (MessageBox.Show(Resources.InfoProgramWillExit, Resources.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
        }

        private async void linkDownloadTrunkRecordings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            await HandleDownloadStart(new TrunkRecordingsDownloadSelector(accessToken));
        }

        private async void linkDownloadCDR_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Unlike the other selectors, the CDR selector takes no access token.
            await HandleDownloadStart(new CdrFileDownloadSelector());
        }

        private async Task<List<BuildInRoles>> GetOwnRoles()
        {
            try
            {
                // Roles are requested from a fixed local endpoint with the current access token,
                // not from the address chosen in the dialog.
                using (var cdsApi = new CdsClientApi("127.0.0.1:9100"))
                {
                    return await cdsApi.GetOwnRoles(accessToken);
                }
            }
            catch (Exception exc)
            {
                logger.TraceError(nameof(GetOwnRoles), "Could not get own roles - " + exc.Message);
                // Null here leaves all download links enabled by EnableLinks.
                return null;
            }
        }

        private void EnableLinks()
        {
            // The traces link does not depend on roles.
            linkDownloadTraces.Enabled = true;

            // current ownRoles must be null in case of SuperAdmin, so we can show all downloads
            if (ownRoles == null || ownRoles.Intersect(trunkRecordingRoles).Any())
            {
                linkDownloadTrunkRecordings.Enabled = true;
            }

            if (ownRoles == null || ownRoles.Intersect(cdrRoles).Any())
            {
                linkDownloadCDR.Enabled = true;
            }
        }

        private void DisableLinks()
        {
            // Applies to every non-Monitoring status, so downloads are available only while the
            // tunnel is monitored.
            linkDownloadTraces.Enabled = false;
            linkDownloadTrunkRecordings.Enabled = false;
            linkDownloadCDR.Enabled = false;
        }

        #endregion
    }
}
