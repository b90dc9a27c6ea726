using System.IO;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;

/// <summary>
/// Top-level input model for serializing Data Validation configuration as JSON.
/// </summary>
public class CSnakesDataValidationInput
{
    /// <summary>
    /// Source database connection configuration.
    /// </summary>
    [JsonPropertyName("source")]
    public required SourceConnection Source { get; set; }

    /// <summary>
    /// Target Snowflake connection configuration.
    /// </summary>
    [JsonPropertyName("target")]
    public required SnowflakeConnection Target { get; set; }

    /// <summary>
    /// Validation run configuration.
    /// </summary>
    [JsonPropertyName("config")]
    public required ValidationConfig Config { get; set; }
}

/// <summary>
/// Source database connection configuration.
/// </summary>
public class SourceConnection
{
    /// <summary>SQL Server source dialect.</summary>
    public const string SqlServerPlatform = "sqlserver";

    /// <summary>Amazon Redshift source dialect.</summary>
    public const string RedshiftPlatform = "redshift";

    /// <summary>Teradata source dialect.</summary>
    public const string TeradataPlatform = "teradata";

    /// <summary>Oracle source dialect.</summary>
    public const string OraclePlatform = "oracle";

    /// <summary>PostgreSQL source dialect.</summary>
    public const string PostgresqlPlatform = "postgresql";

    /// <summary>Azure Synapse source dialect.</summary>
    public const string AzureSynapsePlatform = "azuresynapse";

    /// <summary>IBM Db2 source dialect.</summary>
    public const string Db2Platform = "db2";

    /// <summary>Google BigQuery source dialect.</summary>
    public const string BigQueryPlatform = "bigquery";

    /// <summary>
    /// The dialect strings validated in-process through CSnakes, in the order they are
    /// listed to the user when a dialect is not supported.
    /// </summary>
    internal static readonly string[] CSnakesSupportedPlatformsOrdered =
    [
        SqlServerPlatform,
        RedshiftPlatform,
        TeradataPlatform,
        PostgresqlPlatform,
        AzureSynapsePlatform,
    ];

    /// <summary>Exact O(1) predicate corresponding to the ordered list above.</summary>
    internal static readonly System.Collections.Frozen.FrozenSet<string> CSnakesSupportedPlatforms =
        System.Collections.Frozen.FrozenSet.ToFrozenSet(CSnakesSupportedPlatformsOrdered);

    /// <summary>
    /// Succeeds when the dialect runs in-process; fails with a routing error for dialects
    /// handled by DEA and with a not-supported error for all others, including a missing dialect.
    /// Matching is case-sensitive.
    /// </summary>
    public Results.Result<SourceConnection> RequireCSnakesSupported()
    {
        // Unlike the enum, the DVL0007 message lists supported dialects in the ordered array, so
        // its order is user-visible.
        return CSnakesSourceRouting.ForPlatform(Platform) switch
        {
            CSnakesSourceRoute.InProcess => Results.Result<SourceConnection>.Success(this),
            CSnakesSourceRoute.RouteToDea => Results.Result<SourceConnection>.Failure(
                "DVL0008",
                (CSnakesSourceRouting.DialectContextKey, Platform),
                (CSnakesSourceRouting.RoutingHintContextKey, CSnakesSourceRouting.DeaRoutingHint),
                (CSnakesSourceRouting.SupportedChannelsContextKey, CSnakesSourceRouting.DeaChannel),
                (CSnakesSourceRouting.DocAnchorContextKey, CSnakesSourceRouting.DocAnchor)),
            _ => Results.Result<SourceConnection>.Failure(
                "DVL0007",
                ("SourceLanguage", Platform),
                ("SupportedLanguages", string.Join(", ", CSnakesSupportedPlatformsOrdered))),
        };
    }

    /// <summary>
    /// The test channel additionally accepts Oracle sources; every other dialect
    /// goes through <see cref="RequireCSnakesSupported"/>.
    /// </summary>
    public Results.Result<SourceConnection> RequireTestingSupported()
    {
        // Oracle is accepted here before routing is consulted; in the production path it falls
        // through to the not-supported error.
        return Platform == OraclePlatform
            ? Results.Result<SourceConnection>.Success(this)
            : RequireCSnakesSupported();
    }

    /// <summary>
    /// Source system dialect.
    /// </summary>
    [JsonPropertyName("platform")]
    public required string Platform { get; set; }

    /// <summary>
    /// Source database host (hostname or IP address).
    /// </summary>
    [JsonPropertyName("host")]
    public required string Host { get; set; }

    /// <summary>
    /// Source database port number.
    /// </summary>
    [JsonPropertyName("port")]
    public int Port { get; set; }

    /// <summary>
    /// Source database name.
    /// </summary>
    [JsonPropertyName("database")]
    public required string Database { get; set; }

    /// <summary>
    /// Source database username for authentication.
    /// </summary>
    [JsonPropertyName("username")]
    public required string Username { get; set; }

    /// <summary>
    /// Source database password for authentication.
    /// </summary>
    [JsonPropertyName("password")]
    public string? Password { get; set; }

    /// <summary>
    /// Whether to use encrypted connections. Defaults to true for secure connections.
    /// Set to false only when connecting to legacy servers that don't support encryption.
    /// </summary>
    [JsonPropertyName("encrypt")]
    public bool Encrypt { get; set; } = true;

    /// <summary>
    /// Whether to trust the server certificate without validation.
    /// Should only be true for development/testing environments.
    /// Production environments should always set this to false.
    /// </summary>
    [JsonPropertyName("trustServerCertificate")]
    public bool TrustServerCertificate { get; set; } = false;

    /// <summary>
    /// Oracle service name.
    /// </summary>
    [JsonPropertyName("serviceName")]
    public string? ServiceName { get; set; }

    /// <summary>Oracle network protocol.</summary>
    [JsonPropertyName("protocol")]
    public string? Protocol { get; set; }

    /// <summary>Oracle TNS alias resolved from a TNS_ADMIN directory.</summary>
    [JsonPropertyName("tnsAlias")]
    public string? TnsAlias { get; set; }

    /// <summary>Directory containing Oracle tnsnames.ora and optional sqlnet.ora.</summary>
    [JsonPropertyName("tnsAdmin")]
    public string? TnsAdmin { get; set; }

    /// <summary>Advanced raw Oracle connect descriptor.</summary>
    [JsonPropertyName("connectDescriptor")]
    public string? ConnectDescriptor { get; set; }

    /// <summary>Directory containing Oracle wallet files.</summary>
    [JsonPropertyName("walletDirectory")]
    public string? WalletDirectory { get; set; }

    /// <summary>
    /// Optional Oracle wallet password.
    /// </summary>
    [JsonPropertyName("walletPassword")]
    public string? WalletPassword { get; set; }

    /// <summary>Oracle authentication mode/method.</summary>
    [JsonPropertyName("authMethod")]
    public string? AuthMethod { get; set; }
}

/// <summary>
/// Provides routing decisions for CSnakes sources that are outside the
/// in-process dispatch whitelist.
/// </summary>
public static class CSnakesSourceRouting
{
    /// <summary>
    /// Routing hint for source dialects that should be executed by DEA instead of
    /// the in-process CSnakes orchestrator.
    /// </summary>
    public const string DeaRoutingHint = "dea";

    /// <summary>Product-doc anchor cited by RouteToDea contexts.</summary>
    public const string DocAnchor = "data-validation-source-routing";

    /// <summary>Channel advertised by the RouteToDea contract.</summary>
    public const string DeaChannel = "dea";

    /// <summary>Dialect context key emitted by every RouteToDea result.</summary>
    public const string DialectContextKey = "dialect";

    /// <summary>Routing-hint context key emitted by every RouteToDea result.</summary>
    public const string RoutingHintContextKey = "routingHint";

    /// <summary>Supported-channel context key emitted by every RouteToDea result.</summary>
    public const string SupportedChannelsContextKey = "supportedChannels";

    /// <summary>Documentation context key emitted by every RouteToDea result.</summary>
    public const string DocAnchorContextKey = "docAnchor";

    /// <summary>
    /// Classifies a source dialect without participating in credential ownership,
    /// result composition, or fail-fast ordering.
    /// </summary>
    public static CSnakesSourceRoute ForPlatform(string? platform)
    {
        // Null or empty dialects are classed Unsupported, giving the DVL0007 failure rather than
        // an exception.
        if (string.IsNullOrEmpty(platform))
            return CSnakesSourceRoute.Unsupported;
        // The set is built from the ordered array, so adding a dialect to that array is enough for
        // both the check and the message.
        if (SourceConnection.CSnakesSupportedPlatforms.Contains(platform))
            return CSnakesSourceRoute.InProcess;

        // Only BigQuery and Db2 route to DEA; any other unknown string, including a different
        // casing, is Unsupported.
        return platform switch
        {
            SourceConnection.BigQueryPlatform => CSnakesSourceRoute.RouteToDea,
            SourceConnection.Db2Platform => CSnakesSourceRoute.RouteToDea,
            _ => CSnakesSourceRoute.Unsupported,
        };
    }
}

/// <summary>
/// Authentication configuration for Snowflake.
/// </summary>
public class SnowflakeAuth
{
    /// <summary>
    /// Authentication method.
    /// </summary>
    [JsonPropertyName("method")]
    public required string Method { get; set; }

    /// <summary>
    /// Snowflake password.
    /// </summary>
    [JsonPropertyName("password")]
    public string? Password { get; set; }

    /// <summary>
    /// Multi-factor authentication passcode.
    /// </summary>
    [JsonPropertyName("passcode")]
    public string? Passcode { get; set; }

    /// <summary>
    /// Path to the private key file used for key-pair authentication.
    /// </summary>
    [JsonPropertyName("privateKeyFile")]
    public string? PrivateKeyFile { get; set; }

    /// <summary>
    /// Passphrase of the private key file.
    /// </summary>
    [JsonPropertyName("privateKeyPassphrase")]
    public string? PrivateKeyPassphrase { get; set; }
}
