// Stand-in for the maker's data contracts IpPbx.Web.Model, IpPbx.Configuration.Model.Info and
// IpPbx.Configuration.Model.Parameters: plain properties, shared by the program and the server stand-in.
using System;
using System.Collections.Generic;

namespace IpPbx.Web.Model
{
    public class TraceFileInfo
    {
        public string Name { get; set; }
        public long Length { get; set; }
        public DateTimeOffset? CreationTimeUtc { get; set; }
        public DateTimeOffset? LastWriteTimeUtc { get; set; }
    }

    public class AuthenticationResult
    {
        public string AccessToken { get; set; }
    }

    public class FirstFactorAuthenticationResult
    {
        public string AccessToken { get; set; }
    }

    public class TwoFactorCredentials
    {
        public string FirstFactorAccessToken { get; set; }
        public string SecondFactor { get; set; }
    }
}

namespace IpPbx.Configuration.Model.Info
{
    public class TenantInfo
    {
        public string ConnectorEndpoint { get; set; }
        public int[] ConnectorPorts { get; set; }
        public bool TwoFactorAuthEnabledRequired { get; set; }
    }

    public enum TrunkRecordingSorting
    {
        None,
        TrunkName,
        StartTime,
        FileName
    }

    public class TrunkRecordingViewEntry
    {
        public Guid FileId { get; set; }
        public string Name { get; set; }
        public string TrunkName { get; set; }
        public DateTime StartTimeUtc { get; set; }
        public int DurationInSeconds { get; set; }
        public string CallDirection { get; set; }
        public long? OriginalFileSize { get; set; }
        public string RemoteAddress { get; set; }
        public string RemoteAddressCanonical { get; set; }
        public string OriginationAddress { get; set; }
        public string OriginationAddressCanonical { get; set; }
        public string InternalAddress { get; set; }
        public string InternalAddressCanonical { get; set; }
    }

    public class TrunkRecordingsViewResponse
    {
        public List<TrunkRecordingViewEntry> Recordings { get; set; }
        public int TotalCount { get; set; }
    }
}

namespace IpPbx.Configuration.Model.Parameters
{
    using IpPbx.Configuration.Model.Info;

    public class TrunkRecordingQueryParameters
    {
        public string TrunkName { get; set; }
        public DateTime? Before { get; set; }
        public DateTime? After { get; set; }
        public string AddressFilter { get; set; }
        public bool ReadyForDownload { get; set; }
        public TrunkRecordingSorting SortColumn { get; set; }
        public bool Descending { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
    }
}
