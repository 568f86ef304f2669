using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IpPbx.Configuration.Model.Info;
using SWConfigDataClientLib.WSUser;

namespace IpPbx.RemoteAdminConnector.Domain
{
    /// <summary>
    /// The client REST API calls the main form makes while signing in and connecting.
    /// </summary>
    public interface ICdsClientApi : IDisposable
    {
        Task<TenantInfo> GetTenantInfo(string upn);

        Task<byte[]> GetConnectorCertificate(string pfxPassword, string accessToken);

        Task<List<BuildInRoles>> GetOwnRoles(string accessToken);
    }
}
