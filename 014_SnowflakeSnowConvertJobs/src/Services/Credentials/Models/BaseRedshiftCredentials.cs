using System.Diagnostics.CodeAnalysis;
using Amazon;
using Amazon.Runtime;
using Newtonsoft.Json.Linq;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Abstract base for Redshift credentials. Defines the contract that all
/// authentication-specific Redshift credential types must fulfil, plus the
/// factory (<see cref="DeserializeSubclass"/> / <see cref="FromToml"/>) that
/// resolves the correct concrete type from a serialized payload.
/// </summary>
/// <remarks>
/// Each concrete subclass maps to one Redshift authentication strategy and carries
/// only the fields that strategy actually uses.
/// The <see cref="AuthMethod"/> property declares which strategy each subclass represents;
/// it is used as the discriminator when persisting or reading credential payloads.
/// </remarks>
[ExcludeFromCodeCoverage]
public abstract class BaseRedshiftCredentials : DbCredentials
{
    /// <summary>
    /// Redshift port used as the default value when the user doesn't specify one.
    /// </summary>
    protected const string RedshiftDefaultPort = "5439";

    /// <summary>
    /// Default SSL mode applied when none is specified.
    /// </summary>
    public const string DefaultSslMode = "Require";

    /// <summary>
    /// Gets the authentication method this credential instance represents.
    /// </summary>
    public abstract RedshiftAuthMethod AuthMethod { get; }

    /// <summary>
    /// Gets the database type for this credential type.
    /// Returns the Redshift database type for all Redshift auth-method variants.
    /// </summary>
    public override Databases.Abstractions.DbType DbType => Databases.Abstractions.DbType.Redshift;

    /// <summary>
    /// Connection timeout to apply, falling back to 30 seconds
    /// when the user hasn't supplied one.
    /// </summary>
    protected int GetTimeoutSeconds() => ConnectionTimeout ?? 30;

    /// <summary>
    /// Deserializes a JSON object into the appropriate concrete <see cref="BaseRedshiftCredentials"/> type.
    /// Reads the <c>authMethod</c> field to determine which subclass to instantiate.
    /// </summary>
    /// <param name="json">The serialized credentials object, typically produced by Newtonsoft.Json.</param>
    /// <returns>An instance of the concrete subclass that matches the stored <c>AuthMethod</c>.</returns>
    /// <exception cref="NotSupportedException">Thrown when the stored <c>AuthMethod</c> is not recognised.</exception>
    public static BaseRedshiftCredentials DeserializeSubclass(JObject json)
    {
        // Unlike the PostgreSQL variant, a missing authMethod field throws NullReferenceException
        // here rather than a descriptive error.
        var authMethod = json["authMethod"]!.ToObject<RedshiftAuthMethod>();

        return authMethod switch
        {
            RedshiftAuthMethod.IamProvisionedCluster => json.ToObject<RedshiftIamProvisionedClusterCredentials>()!,
            RedshiftAuthMethod.IamServerless => json.ToObject<RedshiftIamServerlessCredentials>()!,
            RedshiftAuthMethod.Standard => json.ToObject<RedshiftStandardCredentials>()!,
            _ => throw new NotSupportedException($"Unsupported Redshift auth method: {authMethod}")
        };
    }

    /// <summary>
    /// Creates AWS credentials and validates the region input, throws exception if invalid.
    /// </summary>
    protected (BasicAWSCredentials awsCredentials, RegionEndpoint regionEndpoint) CreateAwsCredentials(string accessKeyId, string secretAccessKey, string region)
    {
        // Static keys are used as given; no session token or profile lookup takes part.
        var awsCredentials = new BasicAWSCredentials(accessKeyId, secretAccessKey);

        // GetBySystemName returns an endpoint even for unknown names, labelled "Unknown", so the
        // display name check is what rejects a typo such as "us-wst-2".
        var regionEndpoint = RegionEndpoint.GetBySystemName(region);
        if (regionEndpoint == null || regionEndpoint.DisplayName == "Unknown")
        {
            throw new InvalidOperationException($"Invalid AWS region: '{region}'. Please provide a valid AWS region (e.g., 'us-west-2').");
        }
        return (awsCredentials, regionEndpoint);
    }

    /// <summary>
    /// Builds the PostgreSQL connection string used to reach a Redshift cluster
    /// once endpoint and credentials have been resolved.
    /// </summary>
    protected static string BuildRedshiftIamConnectionString(
    string host,
    int port,
    string database,
    string username,
    string password)
    {
        // Values are inserted unescaped, so a password containing ';' or '=' would split the
        // string. SSL is fixed to VerifyFull for IAM logins whatever the stored settings say.
        return $"Server={host};Port={port};Database={database};User Id={username};Password={password};SslMode=VerifyFull;";
    }

    /// <summary>
    /// Builds the TOML table holding fields shared by every <c>BaseRedshiftCredentials</c> subclass:
    /// username and optional connection timeout. Subclasses should start from this table and add
    /// their own auth-method-specific fields before returning from <see cref="DbCredentials.ToToml"/>.
    /// </summary>
    /// <returns>A <see cref="TomlTable"/> containing the shared fields.</returns>
    protected TomlTable BuildBaseToml()
    {
        var table = new TomlTable
        {
            ["user"] = Username
        };

        // As with PostgreSQL, the key is omitted when unset so reloads see null instead of a zero
        // timeout.
        if (ConnectionTimeout.HasValue)
        {
            table["connection_timeout"] = ConnectionTimeout.Value;
        }

        return table;
    }

    /// <summary>
    /// Creates a <see cref="BaseRedshiftCredentials"/> instance from a previously serialized TOML table.
    /// This factory method is typically used when reading stored credentials and performs defensive
    /// parsing of optional and required fields.
    /// Any parsing or data shape issues result in <c>null</c>.
    /// </summary>
    /// <param name="table">The TOML table to parse, typically loaded from a persisted credential store.</param>
    /// <returns>
    /// A concrete credentials instance if parsing succeeds and all required fields for the selected
    /// authentication method are present; otherwise <c>null</c>.
    /// </returns>
    public static BaseRedshiftCredentials? FromToml(TomlTable table)
    {
        try
        {
            // Read shared fields defensively. Missing optional fields resolve to per-auth-method defaults.
            var storedAuthMethod = table["auth_method"]?.ToString();
            // Unlike the PostgreSQL reader, an empty user is not rejected here; each variant gets
            // the empty string as its username.
            var username = table["user"]?.ToString() ?? string.Empty;
            // A timeout outside the int range throws and ends as null through the catch below.
            int? connectionTimeout = table.TryGetValue("connection_timeout", out var ctValue)
                ? Convert.ToInt32(ctValue)
                : null;

            // Case is ignored, so stored values differing only in case select the same variant.
            if (!EnumMemberParser.TryParse<RedshiftAuthMethod>(storedAuthMethod, ignoreCase: true, out var authMethod))
            {
                return null;
            }

            return authMethod switch
            {
                RedshiftAuthMethod.Standard => CreateRedshiftStandardCredentials(table, username, connectionTimeout),
                RedshiftAuthMethod.IamProvisionedCluster => CreateRedshiftIamProvisionedClusterCredentials(table, username, connectionTimeout),
                RedshiftAuthMethod.IamServerless => CreateRedshiftIamServerlessCredentials(table, username, connectionTimeout),
                _ => null
            };
        }
        catch (Exception)
        {
            return null;
        }
    }

    private static RedshiftStandardCredentials? CreateRedshiftStandardCredentials(TomlTable table, string username, int? connectionTimeout)
    {
        // Null and blank stored modes both end as Require in the initializer below.
        string? sslMode = table.TryGetValue("ssl_mode", out var sslModeValue) ? sslModeValue?.ToString() : null;

        return new RedshiftStandardCredentials
        {
            Username = username,
            ConnectionTimeout = connectionTimeout,
            Host = table.TryGetValue("host", out var hostValue) ? hostValue?.ToString() ?? string.Empty : string.Empty,
            Port = table.TryGetValue("port", out var portValue) ? portValue?.ToString() ?? RedshiftDefaultPort : RedshiftDefaultPort,
            Database = table.TryGetValue("database", out var databaseValue) ? databaseValue?.ToString() ?? string.Empty : string.Empty,
            Password = table.TryGetValue("password", out var passwordValue) ? passwordValue?.ToString() ?? string.Empty : string.Empty,
            SslMode = string.IsNullOrWhiteSpace(sslMode) ? DefaultSslMode : sslMode
        };
    }

    private static RedshiftIamProvisionedClusterCredentials? CreateRedshiftIamProvisionedClusterCredentials(TomlTable table, string username, int? connectionTimeout)
    {
        // No field is checked here; empty cluster IDs, regions or keys only surface as errors when
        // AWS is called.
        return new RedshiftIamProvisionedClusterCredentials
        {
            Username = username,
            ConnectionTimeout = connectionTimeout,
            ClusterId = table.TryGetValue("cluster_id", out var clusterIdValue) ? clusterIdValue?.ToString() ?? string.Empty : string.Empty,
            Database = table.TryGetValue("database", out var databaseValue) ? databaseValue?.ToString() ?? string.Empty : string.Empty,
            Region = table.TryGetValue("region", out var regionValue) ? regionValue?.ToString() ?? string.Empty : string.Empty,
            AccessKeyId = table.TryGetValue("access_key_id", out var accessKeyIdValue) ? accessKeyIdValue?.ToString() ?? string.Empty : string.Empty,
            SecretAccessKey = table.TryGetValue("secret_access_key", out var secretAccessKeyValue) ? secretAccessKeyValue?.ToString() ?? string.Empty : string.Empty
        };
    }

    /// <summary>
    /// Workgroup replaces ClusterId; the region and key fields are read just as for provisioned
    /// clusters.
    /// </summary>
    private static RedshiftIamServerlessCredentials? CreateRedshiftIamServerlessCredentials(TomlTable table, string username, int? connectionTimeout)
    {
        return new RedshiftIamServerlessCredentials
        {
            Username = username,
            ConnectionTimeout = connectionTimeout,
            Workgroup = table.TryGetValue("workgroup", out var workgroupValue) ? workgroupValue?.ToString() ?? string.Empty : string.Empty,
            Database = table.TryGetValue("database", out var databaseValue) ? databaseValue?.ToString() ?? string.Empty : string.Empty,
            Region = table.TryGetValue("region", out var regionValue) ? regionValue?.ToString() ?? string.Empty : string.Empty,
            AccessKeyId = table.TryGetValue("access_key_id", out var accessKeyIdValue) ? accessKeyIdValue?.ToString() ?? string.Empty : string.Empty,
            SecretAccessKey = table.TryGetValue("secret_access_key", out var secretAccessKeyValue) ? secretAccessKeyValue?.ToString() ?? string.Empty : string.Empty,
        };
    }
}
