// Stand-in for the tenant's remote connector: a small HTTPS server of the client REST API under
// /ippbx/client/v1.0/. Its answers are computed from the request and from its data: data/data.json
// (users, trunks, recording series) and the files in data/traces.
// Options, on the command line or as environment variables: --Port (8443), --Host (127.0.0.1),
// --Data (its data folder) and --State (where the server certificate made on the first start is
// kept, with cert.pem for `cert-sync --user`).
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using IpPbx.Configuration.Model.Info;
using IpPbx.Configuration.Model.Parameters;
using IpPbx.Web.Model;
using SWConfigDataClientLib.WSUser;

var builder = WebApplication.CreateBuilder(args);
var host = builder.Configuration["Host"] ?? "127.0.0.1";
var port = int.Parse(builder.Configuration["Port"] ?? "8443");
var dataFolder = builder.Configuration["Data"] ?? Path.Combine(AppContext.BaseDirectory, "data");
var stateFolder = builder.Configuration["State"] ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ConnectorServer");
var traceFolder = Path.Combine(dataFolder, "traces");

var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(Path.Combine(dataFolder, "data.json")),
    new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } });
var recordings = data.RecordingSeries.SelectMany(Recording.Series).ToList();
var accessTokens = new ConcurrentDictionary<string, User>(data.Users.Where(u => u.Token != null).ToDictionary(u => u.Token));
var firstFactorTokens = new ConcurrentDictionary<string, User>();

builder.WebHost.ConfigureKestrel(kestrel =>
    kestrel.Listen(IPAddress.Parse(host), port, listen => listen.UseHttps(ServerCertificate.LoadOrCreate(stateFolder))));
builder.Services.ConfigureHttpJsonOptions(json =>
{
    json.SerializerOptions.PropertyNamingPolicy = null;
    json.SerializerOptions.Converters.Add(new MsDateConverter());
    json.SerializerOptions.Converters.Add(new DateTimeOffsetObjectConverter());
});
var app = builder.Build();
var api = app.MapGroup("/ippbx/client/v1.0");

User FindUser(string name) => data.Users.FirstOrDefault(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase));
User SignIn(Credentials credentials) => FindUser(credentials.UserName) is { } user && user.Password == credentials.Password ? user : null;
User Bearer(HttpContext context)
{
    var header = context.Request.Headers.Authorization.ToString();
    return header.StartsWith("bearer ", StringComparison.OrdinalIgnoreCase)
        && accessTokens.TryGetValue(header.Substring(7).Trim(), out var user) ? user : null;
}
string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
IResult Unauthorized(string text) => Results.Text(text, statusCode: 401);
IResult IssueAccessToken(User user)
{
    var token = NewToken();
    accessTokens[token] = user;
    return Results.Ok(new AuthenticationResult { AccessToken = token });
}
IResult WithUser(HttpContext context, Func<User, IResult> answer)
{
    var user = Bearer(context);
    return user == null ? Unauthorized("A valid access token is needed.") : answer(user);
}

api.MapGet("login/tenantinfo", (string organizationalAccount) => new TenantInfo
{
    ConnectorEndpoint = host,
    ConnectorPorts = new[] { port },
    TwoFactorAuthEnabledRequired = FindUser(organizationalAccount)?.TwoFactor ?? false
});

api.MapPost("login/acquiretoken", (Credentials credentials) =>
{
    var user = SignIn(credentials);
    if (user == null)
        return Unauthorized("The user name or the password is wrong.");
    if (user.TwoFactor)
        return Unauthorized("This user signs in with two factors.");
    return IssueAccessToken(user);
});

api.MapPost("login/acquirefirstfactortoken", (Credentials credentials) =>
{
    var user = SignIn(credentials);
    if (user == null)
        return Unauthorized("The user name or the password is wrong.");
    var token = NewToken();
    firstFactorTokens[token] = user;
    return Results.Ok(new FirstFactorAuthenticationResult { AccessToken = token });
});

api.MapPost("login/acquiretokenbytwofactors", (TwoFactorCredentials credentials) =>
{
    if (credentials.FirstFactorAccessToken == null || !firstFactorTokens.TryGetValue(credentials.FirstFactorAccessToken, out var user))
        return Unauthorized("The first factor is missing or has expired.");
    if (user.Pin == null || user.Pin != credentials.SecondFactor)
        return Unauthorized("The PIN is wrong.");
    firstFactorTokens.TryRemove(credentials.FirstFactorAccessToken, out _);
    return IssueAccessToken(user);
});

api.MapGet("connector/clientcertificate", (HttpContext context, string pfxPassword) => WithUser(context, user =>
    Results.Bytes(ServerCertificate.CreateClientPfx(user.Name, pfxPassword ?? ""), "application/x-pkcs12")));

api.MapGet("user/me/roles", (HttpContext context) => WithUser(context, user => user.Roles == null
    ? Results.Text($"{user.Name} has no roles entry.", statusCode: 404)
    : Results.Ok(user.Roles)));

api.MapGet("instance/tracefolder", (HttpContext context, string searchPattern) => WithUser(context, _ =>
    Results.Ok(new DirectoryInfo(traceFolder).GetFiles(searchPattern ?? "*").OrderBy(f => f.Name).Select(f => new TraceFileInfo
    {
        Name = f.Name,
        Length = f.Length,
        CreationTimeUtc = new DateTimeOffset(f.CreationTimeUtc),
        LastWriteTimeUtc = new DateTimeOffset(f.LastWriteTimeUtc)
    }))));

api.MapGet("instance/tracefile/{name}", (HttpContext context, string name) => WithUser(context, _ =>
{
    var file = new DirectoryInfo(traceFolder).GetFiles().FirstOrDefault(f => f.Name == name);
    return file == null ? Results.Text($"{name} is not in the trace folder.", statusCode: 404) : Results.File(file.FullName, "application/octet-stream");
}));

api.MapGet("instance/trunknames", (HttpContext context) => WithUser(context, _ => Results.Ok(data.Trunks)));

api.MapPost("instance/trunkrecordings", (HttpContext context, TrunkRecordingQueryParameters query) => WithUser(context, _ =>
{
    var entries = recordings
        .Where(r => !query.ReadyForDownload || r.ReadyForDownload)
        .Select(r => r.Entry)
        .Where(e => query.TrunkName == null || e.TrunkName == query.TrunkName)
        .Where(e => query.Before == null || e.StartTimeUtc < query.Before.Value.ToUniversalTime())
        .Where(e => query.After == null || e.StartTimeUtc > query.After.Value.ToUniversalTime())
        .Where(e => query.AddressFilter == null || new[]
        {
            e.RemoteAddress, e.RemoteAddressCanonical, e.OriginationAddress, e.OriginationAddressCanonical,
            e.InternalAddress, e.InternalAddressCanonical
        }.Any(a => a != null && a.Contains(query.AddressFilter, StringComparison.OrdinalIgnoreCase)))
        .ToList();
    Func<TrunkRecordingViewEntry, object> key = query.SortColumn switch
    {
        TrunkRecordingSorting.TrunkName => e => e.TrunkName,
        TrunkRecordingSorting.FileName => e => e.Name,
        _ => e => e.StartTimeUtc
    };
    var sorted = query.Descending ? entries.OrderByDescending(key) : entries.OrderBy(key);
    var pageSize = Math.Max(1, query.PageSize);
    return Results.Ok(new TrunkRecordingsViewResponse
    {
        TotalCount = entries.Count,
        Recordings = sorted.Skip((Math.Max(1, query.Page) - 1) * pageSize).Take(pageSize).ToList()
    });
}));

api.MapGet("files/{fileId}", (HttpContext context, Guid fileId) => WithUser(context, _ =>
{
    var recording = recordings.FirstOrDefault(r => r.Entry.FileId == fileId);
    return recording == null ? Results.Text($"No file {fileId}.", statusCode: 404) : Results.Bytes(recording.Content(), "audio/wav");
}));

api.MapGet("instance/calldetailrecords/{year}/{month}", (HttpContext context, int year, int month) => WithUser(context, _ =>
{
    var csv = new StringBuilder("StartTimeUtc,TrunkName,CallDirection,RemoteAddress,InternalAddress,DurationInSeconds\n");
    foreach (var e in recordings.Select(r => r.Entry).Where(e => e.StartTimeUtc.Year == year && e.StartTimeUtc.Month == month).OrderBy(e => e.StartTimeUtc))
    {
        csv.Append($"{e.StartTimeUtc:yyyy-MM-ddTHH:mm:ssZ},{e.TrunkName},{e.CallDirection},{e.RemoteAddressCanonical},{e.InternalAddressCanonical},{e.DurationInSeconds}\n");
    }
    return Results.Text(csv.ToString(), "text/csv");
}));

app.Run();

class Data
{
    public List<User> Users { get; set; }
    public List<string> Trunks { get; set; }
    public List<RecordingSeries> RecordingSeries { get; set; }
}

class User
{
    public string Name { get; set; }
    public string Password { get; set; }
    public bool TwoFactor { get; set; }
    public string Pin { get; set; }
    public string Token { get; set; }
    public List<BuildInRoles> Roles { get; set; }
}

class Credentials
{
    public string UserName { get; set; }
    public string Password { get; set; }
}

/// <summary>
/// Count recordings on one trunk, the first at FirstStartUtc and then every IntervalMinutes.
/// </summary>
class RecordingSeries
{
    public string Trunk { get; set; }
    public int Count { get; set; }
    public DateTime FirstStartUtc { get; set; }
    public int IntervalMinutes { get; set; }
    public string RemotePrefix { get; set; }
    public int FirstExtension { get; set; }
}

class Recording
{
    public TrunkRecordingViewEntry Entry { get; set; }
    public bool ReadyForDownload { get; set; }

    public static IEnumerable<Recording> Series(RecordingSeries series) => Enumerable.Range(0, series.Count).Select(i =>
    {
        var start = series.FirstStartUtc.ToUniversalTime().AddMinutes(i * series.IntervalMinutes);
        var duration = 15 + i * 53 % 900;
        var remote = series.RemotePrefix + (100 + i);
        var extension = (series.FirstExtension + i % 12).ToString();
        var name = $"{series.Trunk}_{start:yyyyMMdd_HHmmss}.wav";
        return new Recording
        {
            // Every fifteenth one is still being written.
            ReadyForDownload = i % 15 != 14,
            Entry = new TrunkRecordingViewEntry
            {
                FileId = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(name))),
                Name = name,
                TrunkName = series.Trunk,
                StartTimeUtc = start,
                DurationInSeconds = duration,
                CallDirection = i % 3 == 0 ? "Outgoing" : "Incoming",
                OriginalFileSize = 1000 + duration * 8,
                RemoteAddress = remote,
                RemoteAddressCanonical = "+49" + remote.TrimStart('0'),
                OriginationAddress = i % 3 == 0 ? extension : remote,
                OriginationAddressCanonical = i % 3 == 0 ? null : "+49" + remote.TrimStart('0'),
                InternalAddress = extension,
                InternalAddressCanonical = "+4930555" + extension
            }
        };
    });

    /// <summary>
    /// The recording's bytes: OriginalFileSize of them, made from its id.
    /// </summary>
    public byte[] Content()
    {
        var seed = Entry.FileId.ToByteArray();
        return Enumerable.Range(0, (int)Entry.OriginalFileSize.Value).Select(k => (byte)(seed[k % 16] ^ k)).ToArray();
    }
}

static class ServerCertificate
{
    public static X509Certificate2 LoadOrCreate(string folder)
    {
        Directory.CreateDirectory(folder);
        var pfx = Path.Combine(folder, "server.pfx");
        if (!File.Exists(pfx))
        {
            using var rsa = RSA.Create(2048);
            var request = new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            names.AddDnsName("localhost");
            names.AddDnsName("127.0.0.1");
            names.AddIpAddress(IPAddress.Loopback);
            request.CertificateExtensions.Add(names.Build());
            using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(5));
            File.WriteAllBytes(pfx, certificate.Export(X509ContentType.Pfx));
            File.WriteAllText(Path.Combine(folder, "cert.pem"), certificate.ExportCertificatePem());
        }

        return X509CertificateLoader.LoadPkcs12FromFile(pfx, null);
    }

    public static byte[] CreateClientPfx(string userName, string password)
    {
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest(new X500DistinguishedName("CN=" + userName), rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.2") }, false));
        using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
        return certificate.Export(X509ContentType.Pfx, password);
    }
}

/// <summary>
/// Dates as the client's JavaScriptSerializer writes and reads them: "\/Date(ms)\/".
/// </summary>
class MsDateConverter : JsonConverter<DateTime>
{
    public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var text = reader.GetString();
        return text.StartsWith("/Date(")
            ? DateTime.UnixEpoch.AddMilliseconds(long.Parse(text.Substring(6, text.IndexOf(')') - 6)))
            : DateTime.Parse(text, null, System.Globalization.DateTimeStyles.AdjustToUniversal);
    }

    public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options) =>
        writer.WriteRawValue($"\"\\/Date({(long)(value.ToUniversalTime() - DateTime.UnixEpoch).TotalMilliseconds})\\/\"", true);
}

/// <summary>
/// DateTimeOffset values as the objects the client's DateTimeOffsetConverter reads.
/// </summary>
class DateTimeOffsetObjectConverter : JsonConverter<DateTimeOffset>
{
    public override DateTimeOffset Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
        throw new NotSupportedException();

    public override void Write(Utf8JsonWriter writer, DateTimeOffset value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();
        writer.WritePropertyName("DateTime");
        new MsDateConverter().Write(writer, value.UtcDateTime, options);
        writer.WriteNumber("OffsetMinutes", (int)value.Offset.TotalMinutes);
        writer.WriteEndObject();
    }
}
