// Stand-in for the maker's tunnel library IpPbxConnectorClient. It does the tunnel's work on this
// machine: once the client certificate opens with its password and a binding (host:port) accepts
// a TCP connection, it listens on 127.0.0.1:9100 and relays every accepted connection byte for
// byte, both ways, to that binding (TLS passes through). Statuses: Connecting, then Connected and
// Monitoring, or Idle when no binding is reachable; NoConfig for a certificate that doesn't open;
// Disconnected when the binding goes away or the tunnel is stopped.
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace IpPbxConnectorClient
{
    public class TunnelStatusArgs : EventArgs
    {
        public enum TunnelStatus
        {
            Idle,
            Connecting,
            Connected,
            Monitoring,
            Disconnected,
            Failed,
            NoConfig
        }

        public TunnelStatus Status { get; set; }

        /// <summary>
        /// An endpoint with IPAddress.None when unknown, never null.
        /// </summary>
        public IPEndPoint Destination { get; set; } = new IPEndPoint(IPAddress.None, 0);

        public IPEndPoint Proxy { get; set; } = new IPEndPoint(IPAddress.None, 0);

        public override string ToString() => $"Status: {Status}, Destination: {Destination}, Proxy: {Proxy}";
    }

    public class ConnectorClient : IDisposable
    {
        private const int LocalPort = 9100;
        private static readonly TimeSpan MonitorInterval = TimeSpan.FromSeconds(2);
        private readonly object sync = new object();
        private CancellationTokenSource running;
        private TcpListener listener;

        public ConnectorClient(string oemName, string logFolder)
        {
        }

        public event EventHandler<TunnelStatusArgs> TunnelStatusChanged;

        public void TunnelStart(string[] bindings, byte[] pfxBytes, string pfxPassword, string name)
        {
            var tunnel = new CancellationTokenSource();
            lock (sync)
            {
                running = tunnel;
            }

            Task.Run(() => Run(bindings, pfxBytes, pfxPassword, tunnel));
        }

        public void TunnelStop()
        {
            if (Stop(null))
            {
                Raise(TunnelStatusArgs.TunnelStatus.Disconnected, null);
            }
        }

        public void Dispose() => Stop(null);

        /// <summary>
        /// Stops the given tunnel, or whichever runs when null; true when one was running.
        /// </summary>
        private bool Stop(CancellationTokenSource tunnel)
        {
            lock (sync)
            {
                if (running == null || (tunnel != null && tunnel != running))
                {
                    return false;
                }

                running.Cancel();
                running = null;
                listener?.Stop();
                listener = null;
                return true;
            }
        }

        private void Raise(TunnelStatusArgs.TunnelStatus status, IPEndPoint destination) =>
            TunnelStatusChanged?.Invoke(this, new TunnelStatusArgs { Status = status, Destination = destination ?? new IPEndPoint(IPAddress.None, 0) });

        private async Task Run(string[] bindings, byte[] pfxBytes, string pfxPassword, CancellationTokenSource tunnel)
        {
            try
            {
                new X509Certificate2(pfxBytes, pfxPassword).Dispose();
            }
            catch (Exception)
            {
                Stop(tunnel);
                Raise(TunnelStatusArgs.TunnelStatus.NoConfig, null);
                return;
            }

            Raise(TunnelStatusArgs.TunnelStatus.Connecting, null);
            IPEndPoint destination = null;
            foreach (var binding in bindings)
            {
                destination = await Reach(binding);
                if (destination != null)
                {
                    break;
                }
            }

            if (destination == null || tunnel.IsCancellationRequested)
            {
                if (Stop(tunnel))
                {
                    Raise(TunnelStatusArgs.TunnelStatus.Idle, null);
                }
                return;
            }

            Raise(TunnelStatusArgs.TunnelStatus.Connected, destination);
            var local = new TcpListener(IPAddress.Loopback, LocalPort);
            try
            {
                local.Start();
            }
            catch (SocketException)
            {
                Stop(tunnel);
                Raise(TunnelStatusArgs.TunnelStatus.Failed, destination);
                return;
            }

            lock (sync)
            {
                if (tunnel != running)
                {
                    local.Stop();
                    return;
                }
                listener = local;
            }

            Raise(TunnelStatusArgs.TunnelStatus.Monitoring, destination);
            _ = Monitor(destination, tunnel);
            try
            {
                while (true)
                {
                    var accepted = await local.AcceptTcpClientAsync();
                    _ = Relay(accepted, destination, tunnel.Token);
                }
            }
            catch (Exception) when (tunnel.IsCancellationRequested)
            {
                // The listener was stopped.
            }
        }

        /// <summary>
        /// The endpoint of a binding that accepts a TCP connection, or null.
        /// </summary>
        private static async Task<IPEndPoint> Reach(string binding)
        {
            var separator = binding.LastIndexOf(':');
            try
            {
                var port = int.Parse(binding.Substring(separator + 1));
                foreach (var address in await Dns.GetHostAddressesAsync(binding.Substring(0, separator)))
                {
                    var endpoint = new IPEndPoint(address, port);
                    if (await Accepts(endpoint))
                    {
                        return endpoint;
                    }
                }
            }
            catch (Exception)
            {
                // An unknown host or a malformed binding: not reachable.
            }
            return null;
        }

        private static async Task<bool> Accepts(IPEndPoint endpoint)
        {
            using (var probe = new TcpClient(endpoint.AddressFamily))
            {
                try
                {
                    var connect = probe.ConnectAsync(endpoint.Address, endpoint.Port);
                    return await Task.WhenAny(connect, Task.Delay(TimeSpan.FromSeconds(5))) == connect && probe.Connected;
                }
                catch (SocketException)
                {
                    return false;
                }
            }
        }

        private async Task Monitor(IPEndPoint destination, CancellationTokenSource tunnel)
        {
            while (!tunnel.IsCancellationRequested)
            {
                await Task.Delay(MonitorInterval);
                if (!tunnel.IsCancellationRequested && !await Accepts(destination) && Stop(tunnel))
                {
                    Raise(TunnelStatusArgs.TunnelStatus.Disconnected, destination);
                }
            }
        }

        private static async Task Relay(TcpClient accepted, IPEndPoint destination, CancellationToken stop)
        {
            using (accepted)
            using (var outgoing = new TcpClient(destination.AddressFamily))
            {
                try
                {
                    await outgoing.ConnectAsync(destination.Address, destination.Port);
                    using (stop.Register(() => { accepted.Close(); outgoing.Close(); }))
                    {
                        var fromClient = Pump(accepted, outgoing);
                        var fromServer = Pump(outgoing, accepted);
                        // A side that ends cleanly half-closes the other; one that fails ends both.
                        var first = await Task.WhenAny(fromClient, fromServer);
                        if (first.Status == TaskStatus.RanToCompletion)
                        {
                            await (first == fromClient ? fromServer : fromClient);
                        }
                    }
                }
                catch (Exception)
                {
                    // Either side went away: both are closed.
                }
            }
        }

        private static async Task Pump(TcpClient from, TcpClient to)
        {
            var buffer = new byte[16384];
            var source = from.GetStream();
            var target = to.GetStream();
            int read;
            while ((read = await source.ReadAsync(buffer, 0, buffer.Length)) > 0)
            {
                await target.WriteAsync(buffer, 0, read);
            }
            to.Client.Shutdown(SocketShutdown.Send);
        }
    }
}
