/*
 * Drives MainForm's tunnel status handling, tenant selection, role-based download links and role
 * lookup by calling its members by name and then checking labels, link states and returned roles.
 * Like the other form tests, the class sits in the "ui" collection, so xUnit runs these tests one
 * after another rather than in parallel with that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using IpPbx.RemoteAdminConnector.Forms;
using IpPbx.RemoteAdminConnector.Properties;
using IpPbxConnectorClient;
using SWConfigDataClientLib.WSUser;
using Xunit;
using Status = IpPbxConnectorClient.TunnelStatusArgs.TunnelStatus;

namespace IpPbx.RemoteAdminConnector.Tests
{
    [Collection("ui")]
    public class ConnectTests
    {
        /// <summary>
        /// The first event carries this endpoint, and the later idle event must end up holding this
        /// very instance.
        /// </summary>
        private static readonly IPEndPoint Server = new IPEndPoint(IPAddress.Loopback, 8444);

        /// <summary>
        /// Without a destination the event gets an IPAddress.None endpoint on port zero, so it
        /// never carries null; the Assert.Same check below shows the handler swapping it for the
        /// previous destination.
        /// </summary>
        private static TunnelStatusArgs Event(Status status, IPEndPoint destination = null) =>
            new TunnelStatusArgs { Status = status, Destination = destination ?? new IPEndPoint(IPAddress.None, 0) };

        /// <summary>
        /// Connecting followed by Idle means the tunnel never came up, so the handler rewrites Idle
        /// to Failed; Connected followed by Idle is a normal drop and stays Idle.
        /// </summary>
        [Theory]
        [InlineData(Status.Connecting, Status.Failed)]
        [InlineData(Status.Connected, Status.Idle)]
        public void IdleRightAfterConnectingShowsAsFailed(Status before, Status shown)
        {
            var form = Priv.Keep(new MainForm(null));
            // Reading Handle forces the window handle to exist before any status event reaches the
            // form.
            _ = form.Handle;
            Priv.Call(form, "OnTunnelStatusChanged", null, Event(before, Server));
            var idle = Event(Status.Idle);
            // The handler changes the event object it receives, so the status and destination are
            // read back from idle afterwards.
            Priv.Call(form, "OnTunnelStatusChanged", null, idle);

            Assert.Equal(shown, idle.Status);
            // An event without a destination takes the previous one's.
            Assert.Same(Server, idle.Destination);

            var label = Priv.Get<Label>(form, "labelTunnelState");
            var expected = shown == Status.Failed ? Resources.TunnelStatusFailed : Resources.TunnelStatusIdle;
            // The label is not set within the handler call, so messages are pumped until the
            // expected text appears.
            Priv.PumpUntil(() => label.Text == expected);
            // The reconnect timer is stopped so it cannot tick further attempts while the test
            // ends.
            Priv.Get<Timer>(form, "timerReconnect").Stop();
            Assert.Equal(expected, label.Text);
        }

        [Fact]
        public void CancelledTenantSelectionLeavesTheStatusAlone()
        {
            // Disposed here: its shown selection form must not be left to the finalizer thread.
            using (var form = new MainForm(null))
            {
                // Load runs first so the form is set up as it would be when shown.
                Priv.Call(form, "MainForm_Load", form, EventArgs.Empty);
                // Plays the user: every 50 ms it cancels each visible SelectionForm, which ends
                // the tenant choice inside LoginAndOpenTunnel.
                var user = new Timer { Interval = 50 };
                user.Tick += (sender, args) =>
                {
                    foreach (var dialog in Application.OpenForms.OfType<SelectionForm>().Where(f => f.Visible).ToList())
                    {
                        dialog.DialogResult = DialogResult.Cancel;
                    }
                };
                user.Start();
                ((Task)Priv.Call(form, "LoginAndOpenTunnel")).Wait();
                user.Stop();

                // A cancelled choice leaves the label on the select-tenant text rather than
                // switching to a failure text.
                Assert.Equal(Resources.TunnelStatusSelectTenant, Priv.Get<Label>(form, "labelTunnelState").Text);
            }
        }

        /// <summary>
        /// Traced rows: null enables both links; SIPTrunkRecordingList alone enables only trunk
        /// recordings; Overview with WebAccess_Tenant enables both; MasterAdministration alone
        /// enables only call records; an empty list enables neither.
        /// </summary>
        [Theory]
        [InlineData(null, true, true)]
        [InlineData(new[] { BuildInRoles.SIPTrunkRecordingList }, true, false)]
        [InlineData(new[] { BuildInRoles.SIPTrunkRecordingOverview, BuildInRoles.WebAccess_Tenant }, true, true)]
        [InlineData(new[] { BuildInRoles.MasterAdministration }, false, true)]
        [InlineData(new BuildInRoles[0], false, false)]
        public void RolesDecideWhichDownloadLinksAreEnabled(BuildInRoles[] roles, bool trunkRecordings, bool cdr)
        {
            var form = Priv.Keep(new MainForm(null));
            // Null and an empty list differ: null leaves every link enabled, while an empty list
            // disables both role-bound links.
            Priv.Set(form, "ownRoles", roles == null ? null : new List<BuildInRoles>(roles));
            // Disabling first means each link's final state comes from EnableLinks alone.
            Priv.Call(form, "DisableLinks");
            Priv.Call(form, "EnableLinks");

            // The traces link is enabled in every row, whatever the roles.
            Assert.True(Priv.Get<LinkLabel>(form, "linkDownloadTraces").Enabled);
            Assert.Equal(trunkRecordings, Priv.Get<LinkLabel>(form, "linkDownloadTrunkRecordings").Enabled);
            Assert.Equal(cdr, Priv.Get<LinkLabel>(form, "linkDownloadCDR").Enabled);
        }

        private static List<BuildInRoles> OwnRoles(string accessToken)
        {
            var form = Priv.Keep(new MainForm(null));
            Priv.Set(form, "accessToken", accessToken);
            // Task.Run starts GetOwnRoles on a pool thread without a synchronization context, so
            // its continuations do not need this thread and blocking on Result cannot deadlock.
            return Task.Run(() => (Task<List<BuildInRoles>>)Priv.Call(form, "GetOwnRoles")).Result;
        }

        [Fact]
        public void OwnRolesComeThroughTheTunnel()
        {
            // Joining the roles with commas makes the check cover both which roles came back and
            // their order.
            Assert.Equal("MasterAdministration,SIPTrunkRecordingList", string.Join(",", OwnRoles("token-secure")));
            // No roles entry: an error, so every link is enabled.
            Assert.Null(OwnRoles("token-admin"));
        }
    }
}
