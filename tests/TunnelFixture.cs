/*
 * Opens one connector tunnel for the whole "ui" test collection. It fetches tenant info and a
 * connector certificate from the server API, starts the tunnel on the first connector port, and
 * blocks until the client reports Monitoring. Dispose closes the client once the collection has
 * finished.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using IpPbx.RemoteAdminConnector.Domain;
using IpPbxConnectorClient;
using Xunit;

namespace IpPbx.RemoteAdminConnector.Tests
{
    /// <summary>
    /// Tests marked [Collection("ui")] share one TunnelFixture, which is created once before them.
    /// </summary>
    [CollectionDefinition("ui")]
    public class UiCollection : ICollectionFixture<TunnelFixture>
    {
    }

    /// <summary>
    /// The tunnel to the server stand-in on localhost:9100, opened as the main form opens it.
    /// </summary>
    public class TunnelFixture : IDisposable
    {
        private readonly ConnectorClient client = new ConnectorClient("Velvodex", null);

        public TunnelFixture()
        {
            using (var api = new CdsClientApi(SignInTests.Server))
            {
                // Task.Run with Result waits synchronously on the async API calls, since a
                // constructor cannot await.
                var tenantInfo = Task.Run(() => api.GetTenantInfo("*")).Result;
                var pfx = Task.Run(() => api.GetConnectorCertificate("pfx-pass", "token-admin")).Result;
                using (var monitoring = new ManualResetEventSlim())
                {
                    // Subscribed before TunnelStart so that a Monitoring status raised during the
                    // start is not missed.
                    client.TunnelStatusChanged += (sender, args) =>
                    {
                        if (args.Status == TunnelStatusArgs.TunnelStatus.Monitoring) monitoring.Set();
                    };
                    client.TunnelStart(new[] { $"{tenantInfo.ConnectorEndpoint}:{tenantInfo.ConnectorPorts[0]}" }, pfx, "pfx-pass", "ippbx.cpe");
                    // If Monitoring is not reached within 20 seconds, fixture creation fails and
                    // every test in the collection fails with it.
                    Assert.True(monitoring.Wait(TimeSpan.FromSeconds(20)), "the tunnel did not start");
                }
            }
        }

        public void Dispose() => client.Dispose();
    }
}
