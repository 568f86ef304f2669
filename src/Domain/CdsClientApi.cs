/*
 * Calls the connector's REST service. Each public method sends one GET or POST under a fixed
 * versioned base path, adds a bearer token where needed, and passes the work to one of three
 * private helpers that read the reply. Successful bodies are parsed from JSON, or returned as raw
 * bytes for the certificate. Any status that is not a success is logged and turned into
 * CdsClientApiException. One HttpClient and one cancellation source live as long as the instance,
 * so an authorization header set by one call is still present on the next.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using IpPbx.Configuration.Model.Info;
using IpPbx.Configuration.Model.Parameters;
using IpPbx.RemoteAdminConnector.Properties;
using IpPbx.Web.Model;
using SWConfigDataClientLib.WSUser;
using SWConfigDataSharedLib.Tracing;

namespace IpPbx.RemoteAdminConnector.Domain
{
    /// <summary>
    /// Owns the HttpClient, so Dispose must be called when the instance is no longer needed; the
    /// selectors wrap it in using blocks.
    /// </summary>
    public class CdsClientApi : ICdsClientApi, IDisposable
    {
        protected static readonly STraceInfo logger = new STraceInfo(new TraceSwitch("RAConn", "RAConn", "2"), typeof(CdsClientApi), true);
        private readonly HttpClient httpClient;
        private readonly JavaScriptSerializer jss;
        private readonly CancellationTokenSource cts;

        public CdsClientApi(string baseAddress, CancellationTokenSource cts = null)
        {
            // baseAddress is a host and optional port with no scheme. The trailing slash matters:
            // relative URIs then append after v1.0 instead of replacing it, so login/acquiretoken
            // becomes .../ippbx/client/v1.0/login/acquiretoken.
            var webClientAddress = new Uri("https://" + baseAddress + "/ippbx/client/v1.0/");
            var handler = new WebRequestHandler();
            if (Settings.Default.AllowUntrustedHttps)
            {
                handler.ServerCertificateValidationCallback = 
                    (senderCert, cert, chain, sslPolicyErrors) => true;
            }

            // Passing true makes disposing the client also dispose the handler.
            httpClient = 
                new HttpClient(handler,true)
                {
                    BaseAddress =webClientAddress
                };
            jss = new JavaScriptSerializer();
            // Needed so that DateTimeOffset? members in replies are built from their DateTime and
            // OffsetMinutes fields.
            jss.RegisterConverters(new[] { new DateTimeOffsetConverter() });
            // A source passed in by the caller lets the caller cancel sends that are still
            // pending; without one, a private source is made that this class never cancels.
            this.cts = cts ?? new CancellationTokenSource();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            httpClient?.Dispose();
        }

        public async Task<TenantInfo> GetTenantInfo(string upn)
        {
            // A null UPN is sent as an empty value; escaping keeps characters such as @ or +
            // intact inside the query value.
            return await GetContent<TenantInfo>("login/tenantinfo?organizationalAccount=" + Uri.EscapeDataString(upn ?? string.Empty), Resources.ErrorTenantInfo);
        }

        public async Task<string> AcquireToken(string upn, string password)
        {
            // The anonymous object serializes to an object with UserName and Password; only the
            // AccessToken of the reply is returned.
            var credentials = new {UserName = upn, Password = password};
            var content = new StringContent(jss.Serialize(credentials), Encoding.UTF8, "application/json");
            return (await PostContent<AuthenticationResult>(content, "login/acquiretoken", Resources.ErrorLogin, "Cannot acquire an access token")).AccessToken;
        }

        public async Task<string> AcquireFirstFactor(string upn, string password)
        {
            var credentials = new { UserName = upn, Password = password };
            var content = new StringContent(jss.Serialize(credentials), Encoding.UTF8, "application/json");
            // Posts the same credential shape as AcquireToken to a different endpoint and result
            // type.
            return (await PostContent<FirstFactorAuthenticationResult>(content, "login/acquirefirstfactortoken", Resources.ErrorLogin, "Cannot acquire a first factor access token")).AccessToken;
        }

        public async Task<string> AcquireBySecondFactor(string firstFactorToken, string secondFactor)
        {
            // Sends the first-factor token together with the second factor; on success only the
            // reply's AccessToken is returned.
            var twoFactorCredentials = new TwoFactorCredentials
            {
                FirstFactorAccessToken = firstFactorToken,
                SecondFactor = secondFactor
            };
            var content = new StringContent(jss.Serialize(twoFactorCredentials), Encoding.UTF8, "application/json");
            return (await PostContent<AuthenticationResult>(content, "login/acquiretokenbytwofactors", Resources.ErrorLogin, "Cannot login with two factors")).AccessToken;
        }

        public async Task<byte[]> GetConnectorCertificate(string pfxPassword,string accessToken)
        {
            // The bearer header goes on the client's default headers, so it stays on every later
            // request from this instance until another call replaces it. The PFX password travels
            // escaped in the query string, and null becomes empty.
            httpClient.DefaultRequestHeaders.Authorization=new AuthenticationHeaderValue("bearer",accessToken);
            return await GetByteContent($"connector/clientcertificate?pfxPassword={Uri.EscapeDataString(pfxPassword ?? string.Empty)}", Resources.ErrorGetCertificate);
        }

        public async Task<List<TraceFileInfo>> GetFileInfos(string accessToken)
        {
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", accessToken);
            return await GetContent<List<TraceFileInfo>>("instance/tracefolder?searchPattern=*", Resources.ErrorTraceFileInformation);
        }

        public async Task<TrunkRecordingsViewResponse> GetTrunkRecordingViewEntries(string accessToken, TrunkRecordingQueryParameters queryParameters)
        {
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", accessToken);
            // The query parameters travel as a JSON body, which is why this lookup uses POST; no
            // errorDetails line is added on failure.
            var content = new StringContent(jss.Serialize(queryParameters), Encoding.UTF8, "application/json");

            return await PostContent<TrunkRecordingsViewResponse>(content,"instance/trunkrecordings", Resources.ErrorTrunkRecordingsInformation);
        }

        public async Task<List<string>> GetTrunkNames(string accessToken)
        {
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", accessToken);
            
            return await GetContent<List<string>>("instance/trunknames", Resources.ErrorTrunkNames);
        }
        public async Task<List<BuildInRoles>> GetOwnRoles(string accessToken)
        {
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", accessToken);

            return await GetContent<List<BuildInRoles>>("user/me/roles", Resources.ErrorQueryOwnRoles);
        }

        /// <summary>
        /// The body is read as text before the status check, so it can be parsed on success and
        /// quoted on failure. The cancellation token reaches only the send, not the body read. On
        /// failure, Details holds errorDetails (when it is not empty) and then the body, each on
        /// its own line, while the exception message is errorMessage alone.
        /// </summary>
        private async Task<T> PostContent<T>(StringContent content, string uri, string errorMessage,
            string errorDetails=null) where T : class
        {
            var response = await httpClient.PostAsync(uri, content, cts.Token);
            var contentStr = await response.Content.ReadAsStringAsync();
            if (response.IsSuccessStatusCode)
            {
                return jss.Deserialize<T>(contentStr);
            }
            
            // The log gets the full text with status code and reason phrase; the exception carries
            // only the parts built below.
            var responseStr = $"{errorMessage}, http code: {response.StatusCode} / {response.ReasonPhrase} -> {contentStr}";
            logger.TraceError("PostContent", "Failed");
            STrace.WriteBlock(logger, TraceLevel.Error, responseStr);
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(errorDetails))
            {
                sb.AppendLine(errorDetails);
            }
            sb.AppendLine(contentStr);
            throw new CdsClientApiException(errorMessage, sb.ToString());
        }

        /// <summary>
        /// On success the bytes are returned without any JSON parsing; the body is read as text
        /// only when the status fails, for the log and for Details.
        /// </summary>
        private async Task<byte[]> GetByteContent(string uri, string errorMessage, string errorDetails=null)
        {
            var response = await httpClient.GetAsync(uri, cts.Token);
            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadAsByteArrayAsync();
            }
            
            var content = await response.Content.ReadAsStringAsync();
            var responseStr = $"{errorMessage}, http code: {response.StatusCode} / {response.ReasonPhrase} -> {content}";
            logger.TraceError("GetByteContent", "Failed");
            STrace.WriteBlock(logger, TraceLevel.Error, responseStr);
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(errorDetails))
            {
                sb.AppendLine(errorDetails);
            }

            sb.AppendLine(content);
            throw new CdsClientApiException(errorMessage, sb.ToString());
        }

        /// <summary>
        /// GET counterpart of PostContent, with the same logging and the same exception shape.
        /// </summary>
        private async Task<T> GetContent<T>(string uri, string errorMessage, string errorDetails=null)
        {
            
            var response = await httpClient.GetAsync(uri, cts.Token);
            var content = await response.Content.ReadAsStringAsync();
            if (response.IsSuccessStatusCode)
            {
                return jss.Deserialize<T>(content);
            }

            var responseStr = $"{errorMessage}, http code: {response.StatusCode} / {response.ReasonPhrase} -> {content}";
            logger.TraceError("GetContent", "Failed");
            STrace.WriteBlock(logger, TraceLevel.Error, responseStr);
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(errorDetails))
            {
                sb.AppendLine(errorDetails);
            }
            sb.AppendLine(content);
            throw new CdsClientApiException(errorMessage, sb.ToString());
        }
    }
}
