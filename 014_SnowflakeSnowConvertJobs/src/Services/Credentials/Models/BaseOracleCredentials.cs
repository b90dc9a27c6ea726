using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Base class for Oracle credentials. Holds the host/service-name, TNS and wallet fields shared
/// by every Oracle auth method and keeps the abstract base <c>DbCredentials</c> contract
/// (<c>Username</c>, <c>ConnectionTimeout</c>).
/// </summary>
[ExcludeFromCodeCoverage]
public abstract partial class BaseOracleCredentials : DbCredentials
{
    /// <summary>
    /// Standard Oracle listener port, used when the credentials profile omits `port`.
    /// </summary>
    protected const string OracleDefaultPort = "1521";

    /// <summary>
    /// Gets the Oracle authentication method.
    /// </summary>
    public abstract OracleAuthMethod AuthMethod { get; }

    /// <summary>
    /// Gets the Oracle user password (used for building the connection string).
    /// Implemented by the concrete subclass: property name differs per auth method.
    /// </summary>
    protected abstract string GetPassword();

    /// <inheritdoc />
    public override Snowflake.SnowConvert.Databases.Abstractions.DbType DbType => Snowflake.SnowConvert.Databases.Abstractions.DbType.Oracle;

    // --- Shared host/port/service-name fields ---

    /// <summary>
    /// DNS name or IP address of the Oracle listener host. Required for host and service
    /// name mode. Blank in connect descriptor or TNS alias mode.
    /// </summary>
    public required string Host { get; set; }

    /// <summary>
    /// Oracle service name. Required for host and service name mode and for connect
    /// descriptors. Blank in TNS alias mode, where the alias provides this detail.
    /// </summary>
    public required string ServiceName { get; set; }

    /// <summary>
    /// Optional listener port. Defaults to 1521 when empty.
    /// </summary>
    public string? Port { get; set; }

    /// <summary>
    /// Listener protocol building the host-mode descriptor: Tcp (default) or Tcps.
    /// Null keeps the TCP default.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public OracleProtocol? Protocol { get; set; }

    /// <summary>
    /// External TNS alias from tnsnames.ora.
    /// </summary>
    public string? TnsAlias { get; set; }

    /// <summary>
    /// Directory containing Oracle Net files. When blank and TnsAlias mode is active, the
    /// effective TNS_ADMIN falls back to WalletDirectory. In Host/ServiceName or
    /// ConnectDescriptor modes, blank means no override.
    /// </summary>
    public string? TnsAdmin { get; set; }

    /// <summary>
    /// Inline Oracle Net descriptor.
    /// </summary>
    public string? ConnectDescriptor { get; set; }

    /// <summary>
    /// Autonomous Database wallet directory.
    /// </summary>
    public string? WalletDirectory { get; set; }

    /// <summary>
    /// Autonomous Database wallet password.
    /// </summary>
    [Secret]
    public string? WalletPassword { get; set; }

    /// <summary>
    /// Parses text for an Oracle listener protocol: the enum-member values (tcp, tcps)
    /// compared case-insensitively.
    /// </summary>
    public static bool TryParseProtocol(string? text, out OracleProtocol protocol)
    {
        // Matching is on EnumMember values, e.g. "tcps", or on the name when a member has no
        // attribute; text is trimmed and case is ignored.
        foreach (var candidate in Enum.GetValues<OracleProtocol>())
        {
            if (string.Equals(text?.Trim(), EnumMemberParser.GetEnumMemberValue(candidate), StringComparison.OrdinalIgnoreCase))
            {
                protocol = candidate;
                return true;
            }
        }

        // On failure the out value is Tcp, but callers must check the return value, not the
        // protocol.
        protocol = OracleProtocol.Tcp;
        return false;
    }

    /// <summary>
    /// Infers the current Oracle network mode from saved credentials. Persisted credentials
    /// do not store this derived field.
    /// </summary>
    [JsonIgnore]
    public OracleNetServiceMode NetServiceMode =>
        !string.IsNullOrWhiteSpace(ConnectDescriptor)
            ? OracleNetServiceMode.ConnectDescriptor
            : string.IsNullOrWhiteSpace(TnsAlias)
                ? OracleNetServiceMode.HostAndService
                : OracleNetServiceMode.TnsAlias;

    /// <summary>
    /// The directory Net Service name resolution reads. With no explicit directory, a TNS-alias
    /// connection falls back to the wallet directory; other modes resolve to nothing.
    /// </summary>
    [JsonIgnore]
    public string? EffectiveTnsAdmin =>
        NullIfBlank(TnsAdmin) ?? (NetServiceMode == OracleNetServiceMode.TnsAlias ? NullIfBlank(WalletDirectory) : null);

    /// <summary>
    /// The host extracted from an inline connect descriptor, or null when none is parseable.
    /// </summary>
    [JsonIgnore]
    public string? DescriptorHost =>
        ConnectDescriptor is { } descriptor && DescriptorHostPattern().Match(descriptor) is { Success: true } match
            ? match.Groups[1].Value
            : null;

    /// <summary>
    /// Captures the first HOST value, e.g. "(HOST = db1.example)" gives "db1.example"; surrounding
    /// whitespace is excluded from the capture.
    /// </summary>
    [GeneratedRegex(@"\(\s*HOST\s*=\s*([^)\s]+)\s*\)", RegexOptions.IgnoreCase)]
    private static partial Regex DescriptorHostPattern();

    /// <summary>
    /// The port, or the standard port when Port is blank.
    /// </summary>
    [JsonIgnore]
    public string EffectivePort => string.IsNullOrWhiteSpace(Port) ? OracleDefaultPort : Port;

    /// <summary>
    /// Builds the generated TNS descriptor for the host and service-name mode, honouring
    /// Protocol.
    /// </summary>
    public string BuildHostConnectDescriptor()
    {
        // A null protocol and an explicit Tcp both yield TCP.
        var protocol = Protocol == OracleProtocol.Tcps ? "TCPS" : "TCP";
        // Host and ServiceName are placed as-is; blank values produce a descriptor with empty
        // fields.
        return $"(DESCRIPTION=(ADDRESS=(PROTOCOL={protocol})(HOST={Host})(PORT={EffectivePort}))(CONNECT_DATA=(SERVICE_NAME={ServiceName})))";
    }

    /// <summary>Deserializes the concrete Oracle credentials subclass selected by <c>authMethod</c>.
    /// Called from <see cref="DbCredentials.DeserializeSubclass"/> with the full top-level JSON
    /// object.
    /// </summary>
    public static BaseOracleCredentials DeserializeSubclass(JObject json)
    {
        // A missing authMethod throws here; unmapped values throw in the default arm below.
        var authMethod = (json["authMethod"] ?? throw new InvalidOperationException("Missing 'authMethod' in Oracle credentials JSON"))
                        .ToObject<OracleAuthMethod>();

        return authMethod switch
        {
            OracleAuthMethod.Standard => json.ToObject<OracleStandardCredentials>()!,
            _ => throw new NotSupportedException($"Unsupported Oracle auth method: {authMethod}")
        };
    }

    /// <summary>
    /// Builds the Oracle key-value connection string from the network mode.
    /// Password uses <see cref="GetPassword"/> so the subclass decides which property to read.
    /// </summary>
    protected Task<string> BuildConnectionString()
    {
        // The alias and descriptor are trimmed, but the generated host descriptor is not quoted.
        var dataSource = NetServiceMode switch
        {
            OracleNetServiceMode.TnsAlias => (TnsAlias ?? "").Trim(),
            OracleNetServiceMode.ConnectDescriptor => (ConnectDescriptor ?? "").Trim(),
            _ => BuildHostConnectDescriptor()
        };
        var sb = new System.Text.StringBuilder();

        sb.Append($"Data Source={dataSource};");
        // User Id is added unquoted. Password is quoted when needed, like the optional wallet and
        // TNS values below; one holding both quote kinds has no quoted form and stays as it is.
        sb.Append($"User Id={Username};");
        var password = GetPassword();
        sb.Append($"Password={(string.IsNullOrEmpty(password) || HasBothQuoteKinds(password) ? password : QuoteConnectionStringValue(password, "password"))};");

        // Tns_Admin comes from EffectiveTnsAdmin, so in alias mode it may be the wallet directory.
        AppendIfSet(sb, "Tns_Admin", EffectiveTnsAdmin, "tns_admin");
        AppendIfSet(sb, "Wallet_Location", WalletDirectory, "wallet_directory");
        // Secrets are not trimmed, and only an empty value is skipped; leading or trailing blanks
        // are kept and force quoting.
        AppendSecretIfSet(sb, "Wallet_Password", WalletPassword, "wallet_password");

        if (ConnectionTimeout.HasValue)
            sb.Append($"Connection Timeout={ConnectionTimeout.Value};");

        return Task.FromResult(sb.ToString());
    }

    private static void AppendIfSet(
        System.Text.StringBuilder builder,
        string attribute,
        string? value,
        string profileKey)
    {
        // Whitespace-only paths count as unset, and the value is trimmed before quoting.
        if (string.IsNullOrWhiteSpace(value))
            return;

        builder.Append($"{attribute}={QuoteConnectionStringValue(value.Trim(), profileKey)};");
    }

    private static void AppendSecretIfSet(
        System.Text.StringBuilder builder,
        string attribute,
        string? value,
        string profileKey)
    {
        if (string.IsNullOrEmpty(value))
            return;

        builder.Append($"{attribute}={QuoteConnectionStringValue(value, profileKey)};");
    }

    // ODP.NET: a value with ';', a quote or leading/trailing blanks must be quoted; embedded
    // quotes are wrapped in the other quote kind; a value that contains both kinds has no
    // ODP.NET form and is refused naming the profile key.
    private static string QuoteConnectionStringValue(string value, string profileKey)
    {
        // Checked first because a value containing both quote kinds cannot be wrapped in either.
        if (HasBothQuoteKinds(value))
        {
            throw new InvalidOperationException("The Oracle profile's " + profileKey +
                " holds both a single and a double quote, which ODP.NET cannot read. " +
                "Change it in the profile, or add the connection again.");
        }

        // A value containing a double quote is wrapped in single quotes, e.g. a"b becomes 'a"b'.
        if (value.Contains('"'))
        {
            return "'" + value + "'";
        }

        // Single quotes, semicolons and edge whitespace need double quotes, e.g. " pw" becomes "\"
        // pw\"".
        var needsQuotes = value.IndexOfAny(new[] { ';', '\'' }) >= 0 ||
                          char.IsWhiteSpace(value[0]) ||
                          char.IsWhiteSpace(value[^1]);

        if (!needsQuotes)
        {
            return value;
        }

        return "\"" + value + "\"";
    }

    public static bool HasBothQuoteKinds(string value) => value != null && value.Contains('"') && value.Contains('\'');

    /// <summary>
    /// Non-blank values come back trimmed.
    /// </summary>
    protected static string? NullIfBlank(string? value) =>
        string.IsNullOrWhiteSpace(value) ? null : value.Trim();

    /// <summary>Builds the ToToml() table for the base Oracle fields common to all auth methods.</summary>
    protected TomlTable BuildBaseToml()
    {
        var table = new TomlTable
        {
            ["user"] = Username,
            ["host"] = Host,
            ["service_name"] = ServiceName
        };

        // Port is written only when it is set, so the 1521 default is not persisted.
        if (!string.IsNullOrEmpty(Port))
            table["port"] = Port;

        if (ConnectionTimeout.HasValue)
            table["connection_timeout"] = ConnectionTimeout.Value;

        if (Protocol.HasValue)
            table["protocol"] = Protocol.Value.GetEnumMemberValue();

        SetIfPresent(table, "tns_alias", TnsAlias);
        SetIfPresent(table, "tns_admin", TnsAdmin);
        SetIfPresent(table, "connect_descriptor", ConnectDescriptor);
        SetIfPresent(table, "wallet_directory", WalletDirectory);
        // Optional fields are written only when non-empty, so an empty value is the same as absent
        // when read back.
        SetIfPresent(table, "wallet_password", WalletPassword);

        return table;
    }

    /// <summary>Sets <paramref name="key"/> in <paramref name="table"/> only when <paramref name="value"/> is present.</summary>
    private static void SetIfPresent(TomlTable table, string key, string? value)
    {
        if (!string.IsNullOrEmpty(value))
            table[key] = value;
    }

    /// <summary>Reads an optional TOML string field, returning null when missing or empty.</summary>
    private static string? GetOptional(TomlTable table, string key)
    {
        // A missing key and an empty string both read back as null.
        return table.TryGetValue(key, out var value) && value?.ToString() is { Length: > 0 } str ? str : null;
    }

    /// <summary>
    /// Factory method to create an Oracle credentials subclass from a TOML table.
    /// Supports:
    /// - Standard (credentials-based) authentication
    /// </summary>
    /// <param name="table">The TOML table containing Oracle credentials</param>
    /// <returns>The appropriate Oracle credentials subclass based on auth_method</returns>
    public static BaseOracleCredentials? FromToml(TomlTable table)
    {
        try
        {
            // A missing auth_method or user key throws and is caught below, returning null.
            var authMethod = table["auth_method"]?.ToString();
            var username = table["user"]?.ToString() ?? string.Empty;

            int? connectionTimeout = table.TryGetValue("connection_timeout", out var timeout)
                ? Convert.ToInt32(timeout) : null;

            // An unknown auth method makes the whole profile fail to load as null.
            if (!EnumMemberParser.TryParse<OracleAuthMethod>(authMethod, true, out var parsedAuthMethod))
            {
                return null;
            }

            // Route by auth method. No username, host or service-name requirement here:
            // a profile with blank fields still loads and stays editable.
            return parsedAuthMethod switch
            {
                OracleAuthMethod.Standard => CreateStandardCredentials(table, username, connectionTimeout),
                _ => null
            };
        }
        catch (Exception)
        {
            return null;
        }
    }

    private static OracleStandardCredentials? CreateStandardCredentials(
        TomlTable table, string username, int? connectionTimeout)
    {
        OracleProtocol? protocol = null;
        var protocolText = GetOptional(table, "protocol");
        // An absent protocol stays null and keeps TCP, but a present, unrecognised value rejects
        // the whole profile.
        if (protocolText != null)
        {
            if (!TryParseProtocol(protocolText, out var parsedProtocol))
            {
                return null;
            }

            protocol = parsedProtocol;
        }

        return new OracleStandardCredentials
        {
            Username = username,
            ConnectionTimeout = connectionTimeout,
            Host = table.TryGetValue("host", out var host) ? host?.ToString() ?? string.Empty : string.Empty,
            ServiceName = table.TryGetValue("service_name", out var serviceName) ? serviceName?.ToString() ?? string.Empty : string.Empty,
            Password = table.TryGetValue("password", out var password) ? password?.ToString() ?? string.Empty : string.Empty,
            Port = table.TryGetValue("port", out var port) ? port?.ToString() : null,
            Protocol = protocol,
            TnsAlias = GetOptional(table, "tns_alias"),
            TnsAdmin = GetOptional(table, "tns_admin"),
            ConnectDescriptor = GetOptional(table, "connect_descriptor"),
            WalletDirectory = GetOptional(table, "wallet_directory"),
            WalletPassword = GetOptional(table, "wallet_password")
        };
    }

}
