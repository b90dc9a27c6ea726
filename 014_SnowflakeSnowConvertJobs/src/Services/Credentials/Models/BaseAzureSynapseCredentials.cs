/*
 * Holds the connection settings shared by the Azure Synapse sign-in variants and converts them to
 * and from JSON, TOML and SQL connection strings. JSON and TOML input are both dispatched on the
 * auth method to pick the concrete subclass. The TOML path parses the auth method and pool type
 * first, then hands the table to one factory per variant that fills the shared fields plus its
 * own. On output, the base builders write only the shared keys, and each subclass adds auth_method
 * and its own user, password, client or authentication entries.
 */
using System.Data.Common;
using Newtonsoft.Json.Linq;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Results;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Base class for Azure Synapse connection credentials
/// </summary>
public abstract class BaseAzureSynapseCredentials : DbCredentials
{
    public override DbType DbType => DbType.AzureSynapse;

    public abstract AzureSynapseAuthMethod AuthMethod { get; }

    /// <summary>
    /// The Azure Synapse server URL (e.g., myworkspace.sql.azuresynapse.net or myserver.database.windows.net)
    /// </summary>
    public required string ServerUrl { get; set; }

    /// <summary>
    /// The database name
    /// </summary>
    public required string Database { get; set; }

    /// <summary>
    /// The category of Azure Synapse pool this credential connects to.
    /// </summary>
    public required AzureSynapsePoolType PoolType { get; set; }

    /// <summary>
    /// The port number (default is 1433)
    /// </summary>
    public string? Port { get; set; }

    /// <summary>
    /// Whether to encrypt the connection
    /// </summary>
    public bool? Encrypt { get; set; }

    /// <summary>
    /// Whether to trust the server certificate without validation.
    /// </summary>
    public bool? TrustServerCertificate { get; set; }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static BaseAzureSynapseCredentials DeserializeSubclass(JObject json)
    {
        // The null-forgiving read expects an authMethod property to be present. Its value is
        // converted to the enum first, so the whole object can then be deserialized into the
        // matching concrete type.
        var authMethod = json["authMethod"]!.ToObject<AzureSynapseAuthMethod>();

        return authMethod switch
        {
            AzureSynapseAuthMethod.Standard => json.ToObject<StandardAzureSynapseCredentials>()!,
            AzureSynapseAuthMethod.ServicePrincipal => json.ToObject<ServicePrincipalAzureSynapseCredentials>()!,
            AzureSynapseAuthMethod.Interactive => json.ToObject<InteractiveAzureSynapseCredentials>()!,
            _ => throw new NotSupportedException($"Unsupported Azure Synapse auth method: {authMethod}")
        };
    }

    /// <summary>
    /// Builds the base connection string portion that is common to all authentication methods.
    /// </summary>
    protected DbConnectionStringBuilder BuildBaseConnectionString()
    {
        // Server gets the port after a comma only when Port has non-whitespace text: ServerUrl
        // myhost with Port 1444 gives myhost,1444, and a null or blank Port leaves just myhost.
        // Set booleans are lower-cased, so true becomes "true". Unset Encrypt falls back to true
        // and unset TrustServerCertificate to false.
        var builder = new DbConnectionStringBuilder
        {
            ["Server"] = string.IsNullOrWhiteSpace(Port)
                ? ServerUrl
                : $"{ServerUrl},{Port}",
            ["Database"] = Database,
            // Enable encryption by default for Azure Synapse
            ["Encrypt"] = Encrypt?.ToString().ToLower() ?? "true",
            // Do not trust server certificates by default.
            ["TrustServerCertificate"] = TrustServerCertificate?.ToString().ToLower() ?? "false"
        };

        // Tags the connection with the pool type's enum member value prefixed by synapse-, so each
        // pool kind gets its own application name.
        builder["Application Name"] = $"synapse-{EnumMemberParser.GetEnumMemberValue(PoolType)}";

        return builder;
    }

    /// <summary>
    /// Converts credentials to TOML format. Each subclass must call BuildBaseToml() and add its specific fields.
    /// </summary>
    /// <returns>TOML table representation of credentials</returns>
    protected TomlTable BuildBaseToml()
    {
        // auth_method is not written here, so the table can only be read by FromToml after a
        // subclass ToToml adds it.
        var table = new TomlTable
        {
            ["user"] = Username,
            ["server_url"] = ServerUrl,
            ["database"] = Database,
            ["pool_type"] = EnumMemberParser.GetEnumMemberValue(PoolType)
        };

        // Add optional common fields only if they have values
        if (ConnectionTimeout.HasValue)
            table["connection_timeout"] = ConnectionTimeout.Value;

        // An empty Port is left out, so FromToml reads it back as null.
        if (!string.IsNullOrEmpty(Port))
            table["port"] = Port;

        // Booleans are stored as TOML booleans and restored with Convert.ToBoolean by the
        // factories; leaving them out keeps null, which BuildBaseConnectionString turns into its
        // defaults.
        if (Encrypt.HasValue)
            table["encrypt"] = Encrypt.Value;

        if (TrustServerCertificate.HasValue)
            table["trust_server_certificate"] = TrustServerCertificate.Value;

        return table;
    }

    /// <summary>
    /// Creates the appropriate credential subclass from TOML data
    /// </summary>
    /// <param name="table">TOML table containing credential data</param>
    /// <returns>BaseAzureSynapseCredentials instance matching the auth method</returns>
    public static BaseAzureSynapseCredentials? FromToml(TomlTable table)
    {
        try
        {
            // A missing user becomes an empty string. A connection_timeout that Convert.ToInt32
            // cannot convert throws, and the catch below turns that into null.
            var authMethodString = table["auth_method"]?.ToString();
            var username = table["user"]?.ToString() ?? string.Empty;
            int? connectionTimeout = table.TryGetValue("connection_timeout", out var ctVal)
                ? Convert.ToInt32(ctVal)
                : null;

            // A missing or unrecognised auth method ends the parse with null rather than an
            // exception.
            if (!EnumMemberParser.TryParse<AzureSynapseAuthMethod>(authMethodString, true, out var authMethod))
                return null;

            // pool_type is needed too: without a recognised value the result is null, since every
            // subclass requires PoolType.
            var poolTypeStr = table.TryGetValue("pool_type", out var pt) ? pt?.ToString() : null;
            if (!EnumMemberParser.TryParse<AzureSynapsePoolType>(poolTypeStr, true, out var poolType))
                return null;

            // Any enum value other than the three handled yields null, unlike the
            // NotSupportedException thrown on the JSON path.
            return authMethod switch
            {
                AzureSynapseAuthMethod.Standard => CreateStandardCredentials(table, username, connectionTimeout, poolType),
                AzureSynapseAuthMethod.ServicePrincipal => CreateServicePrincipalCredentials(table, username, connectionTimeout, poolType),
                AzureSynapseAuthMethod.Interactive => CreateInteractiveCredentials(table, username, connectionTimeout, poolType),
                _ => null
            };
        }
        catch (Exception)
        {
            // Any exception from reading or converting values, including inside the factories,
            // makes the whole parse return null.
            return null;
        }
    }

    /// <summary>
    /// Missing or null server_url, database and password become empty strings, so the required
    /// members are always set. port, encrypt and trust_server_certificate stay null when absent.
    /// </summary>
    private static StandardAzureSynapseCredentials CreateStandardCredentials(TomlTable table, string username, int? connectionTimeout, AzureSynapsePoolType poolType)
    {
        return new StandardAzureSynapseCredentials
        {
            Username = username,
            ConnectionTimeout = connectionTimeout,
            ServerUrl = table.TryGetValue("server_url", out var serverUrl) ? serverUrl?.ToString() ?? string.Empty : string.Empty,
            Database = table.TryGetValue("database", out var database) ? database?.ToString() ?? string.Empty : string.Empty,
            Password = table.TryGetValue("password", out var password) ? password?.ToString() ?? string.Empty : string.Empty,
            PoolType = poolType,
            Port = table.TryGetValue("port", out var portVal) ? portVal?.ToString() : null,
            Encrypt = table.TryGetValue("encrypt", out var encryptVal) ? Convert.ToBoolean(encryptVal) : null,
            TrustServerCertificate = table.TryGetValue("trust_server_certificate", out var trustVal) ? Convert.ToBoolean(trustVal) : null
        };
    }

    /// <summary>
    /// Same shape as the standard factory, but reads client_id and client_secret in place of
    /// password, each defaulting to an empty string.
    /// </summary>
    private static ServicePrincipalAzureSynapseCredentials CreateServicePrincipalCredentials(TomlTable table, string username, int? connectionTimeout, AzureSynapsePoolType poolType)
    {
        return new ServicePrincipalAzureSynapseCredentials
        {
            Username = username,
            ConnectionTimeout = connectionTimeout,
            ServerUrl = table.TryGetValue("server_url", out var serverUrl) ? serverUrl?.ToString() ?? string.Empty : string.Empty,
            Database = table.TryGetValue("database", out var database) ? database?.ToString() ?? string.Empty : string.Empty,
            ClientId = table.TryGetValue("client_id", out var clientId) ? clientId?.ToString() ?? string.Empty : string.Empty,
            ClientSecret = table.TryGetValue("client_secret", out var clientSecret) ? clientSecret?.ToString() ?? string.Empty : string.Empty,
            PoolType = poolType,
            Port = table.TryGetValue("port", out var portVal) ? portVal?.ToString() : null,
            Encrypt = table.TryGetValue("encrypt", out var encryptVal) ? Convert.ToBoolean(encryptVal) : null,
            TrustServerCertificate = table.TryGetValue("trust_server_certificate", out var trustVal) ? Convert.ToBoolean(trustVal) : null
        };
    }

    /// <summary>
    /// Reads only the shared fields, matching the interactive ToToml, which adds nothing but
    /// auth_method.
    /// </summary>
    private static InteractiveAzureSynapseCredentials CreateInteractiveCredentials(TomlTable table, string username, int? connectionTimeout, AzureSynapsePoolType poolType)
    {
        return new InteractiveAzureSynapseCredentials
        {
            Username = username,
            ConnectionTimeout = connectionTimeout,
            ServerUrl = table.TryGetValue("server_url", out var serverUrl) ? serverUrl?.ToString() ?? string.Empty : string.Empty,
            Database = table.TryGetValue("database", out var database) ? database?.ToString() ?? string.Empty : string.Empty,
            PoolType = poolType,
            Port = table.TryGetValue("port", out var portVal) ? portVal?.ToString() : null,
            Encrypt = table.TryGetValue("encrypt", out var encryptVal) ? Convert.ToBoolean(encryptVal) : null,
            TrustServerCertificate = table.TryGetValue("trust_server_certificate", out var trustVal) ? Convert.ToBoolean(trustVal) : null
        };
    }
}
