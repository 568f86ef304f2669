// Stand-in for the maker's tunnel library IpPbxConnectorClient.
using System;
using System.Net;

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
        public IPEndPoint Destination { get; set; } = new IPEndPoint(IPAddress.None, 0);
        public IPEndPoint Proxy { get; set; } = new IPEndPoint(IPAddress.None, 0);

        public override string ToString() => $"Status: {Status}, Destination: {Destination}, Proxy: {Proxy}";
    }

    public class ConnectorClient : IDisposable
    {
        public ConnectorClient(string oemName, string logFolder)
        {
        }

        public event EventHandler<TunnelStatusArgs> TunnelStatusChanged;

        public void TunnelStart(string[] bindings, byte[] pfxBytes, string pfxPassword, string name)
        {
        }

        public void TunnelStop()
        {
        }

        public void Dispose()
        {
        }
    }
}
