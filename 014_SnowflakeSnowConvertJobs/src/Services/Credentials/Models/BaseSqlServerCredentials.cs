/*
 * Holds the settings shared by the three SQL Server credential kinds and turns them into a SQL
 * Server connection string or a TOML table, or back from JSON or TOML. Subclasses call
 * BuildBaseConnectionString and BuildBaseToml, then add their own auth keys. DeserializeSubclass
 * and FromToml choose the concrete subclass from the auth method value. The snake_case keys
 * written by BuildBaseToml match the ones FromToml and the Create helpers read, so a table can be
 * written and read back.
 */
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Snowflake.SnowConvert.Databases.Abstractions;
using Tomlyn.Model;
using DbType = Snowflake.SnowConvert.Databases.Abstractions.DbType;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

public abstract class BaseSqlServerCredentials : DbCredentials
{
    public required string Database { get; set; }

    public required string ServerUrl { get; set; }

    /// <summary>
    /// Optional. When it is blank, the server goes into the connection string without a port and no
    /// port key is written to TOML.
    /// </summary>
    public string? Port { get; set; }

    /// <summary>
    /// Null means unset. The connection string then uses false for TrustServerCertificate and true
    /// for Encrypt, and the TOML omits the key.
    /// </summary>
    public bool? TrustServerCertificate { get; set; }

    public bool? Encrypt { get; set; }

    public override DbType DbType => DbType.SqlServer;

    public abstract SqlServerAuthMethod AuthMethod { get; }

    /// <summary>
    /// Reads authMethod first so the whole object can be bound to the matching subclass, whose own
    /// properties (Password, ClientId) the base type cannot hold. Any other value raises
    /// NotSupportedException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static BaseSqlServerCredentials DeserializeSubclass(JObject json)
    {
        var authMethod = json["authMethod"]!.ToObject<SqlServerAuthMethod>();
        return authMethod switch
        {
            SqlServerAuthMethod.Standard => json.ToObject<StandardSqlServerCredentials>()!,
            SqlServerAuthMethod.Windows => json.ToObject<WindowsSqlServerCredentials>()!,
            SqlServerAuthMethod.ServicePrincipal => json.ToObject<ServicePrincipalSqlServerCredentials>()!,
            _ => throw new NotSupportedException($"Unsupported SQL Server auth method: {authMethod}")
        };
    }

    protected DbConnectionStringBuilder BuildBaseConnectionString()
    {
        // Server becomes host,port when Port is non-blank; for example, ServerUrl db.local with
        // Port 1444 gives db.local,1444. The nullable flags are written as lowercase text (True is
        // lowered to true) and fall back to TrustServerCertificate=false and Encrypt=true when
        // unset.
        var baseConnectionString = new DbConnectionStringBuilder
        {
            ["Server"] = !string.IsNullOrWhiteSpace(Port) ? $"{ServerUrl},{Port}" : ServerUrl,
            ["Database"] = Database,
            ["TrustServerCertificate"] = TrustServerCertificate?.ToString().ToLower() ?? "false",
            ["Encrypt"] = Encrypt?.ToString().ToLower() ?? "true"
        };

        return baseConnectionString;
    }

    private protected static string? NormalizeLoopbackHost(string? serverUrl)
    {
        return string.Equals(serverUrl?.Trim(), "localhost", StringComparison.OrdinalIgnoreCase)
            ? "127.0.0.1"
            : serverUrl;
    }

    // NOTE: auth_method is intentionally NOT included in the base TOML.
    // It is only included in the individual auth credential types.
    protected TomlTable BuildBaseToml()
    {
        // Username and ConnectionTimeout are inherited. The optional values below are added only
        // when set, so reading the table back with FromToml leaves them null.
        var table = new TomlTable
        {
            ["user"] = Username,
            ["server_url"] = ServerUrl,
            ["database"] = Database
        };

        if (ConnectionTimeout.HasValue)
        {
            table["connection_timeout"] = ConnectionTimeout.Value;
        }

        if (!string.IsNullOrEmpty(Port))
        {
            table["port"] = Port;
        }

        if (TrustServerCertificate.HasValue)
        {
            table["trust_server_certificate"] = TrustServerCertificate.Value;
        }

        if (Encrypt.HasValue)
        {
            table["encrypt"] = Encrypt.Value;
        }

        return table;
    }

    public static BaseSqlServerCredentials? FromToml(TomlTable table)
    {
        // Any exception thrown while reading or converting values is caught below and turned into
        // null, so callers only need a null check.
        try
        {
            var authMethodStr = table["auth_method"]?.ToString();

            // An auth_method value that does not parse as a SqlServerAuthMethod, ignoring case,
            // also yields null.
            if (!EnumMemberParser.TryParse<SqlServerAuthMethod>(authMethodStr, ignoreCase: true, out var authMethod))
            {
                return null;
            }

            // A null user value becomes an empty string.
            var username = table["user"]?.ToString() ?? string.Empty;
            // Convert.ToInt32 accepts the integer TOML stores, so 30 gives 30. A value it cannot
            // convert throws, and the method returns null.
            var connectionTimeout = table.TryGetValue("connection_timeout", out var timeoutValue) ? Convert.ToInt32(timeoutValue) : (int?)null;

            return authMethod switch
            {
                SqlServerAuthMethod.Standard => CreateStandardSqlServerCredentials(table, username, connectionTimeout),
                SqlServerAuthMethod.Windows => CreateWindowsSqlServerCredentials(table, username, connectionTimeout),
                SqlServerAuthMethod.ServicePrincipal => CreateServicePrincipalSqlServerCredentials(table, username, connectionTimeout),
                _ => null
            };
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Required strings get an empty string when their key is missing, so the required members are
    /// always set. Optional members stay null when absent. A value Convert.ToBoolean cannot
    /// convert, such as the text yes, throws, and FromToml turns that into null.
    /// </summary>
    private static StandardSqlServerCredentials CreateStandardSqlServerCredentials(TomlTable table, string username, int? connectionTimeout)
    {
        var credentials = new StandardSqlServerCredentials
        {
            Username = username,
            ConnectionTimeout = connectionTimeout,
            ServerUrl = table.TryGetValue("server_url", out var serverUrl) ? serverUrl?.ToString() ?? string.Empty : string.Empty,
            Database = table.TryGetValue("database", out var database) ? database?.ToString() ?? string.Empty : string.Empty,
            Password = table.TryGetValue("password", out var password) ? password?.ToString() ?? string.Empty : string.Empty,
            Port = table.TryGetValue("port", out var port) ? port?.ToString() : null,
            TrustServerCertificate = table.TryGetValue("trust_server_certificate", out var tsc) ? Convert.ToBoolean(tsc) : null,
            Encrypt = table.TryGetValue("encrypt", out var enc) ? Convert.ToBoolean(enc) : null
        };

        return credentials;
    }

    /// <summary>
    /// Uses the same mapping as the standard helper without the password, plus the optional
    /// kerberos_principal key.
    /// </summary>
    private static WindowsSqlServerCredentials CreateWindowsSqlServerCredentials(TomlTable table, string username, int? connectionTimeout)
    {
        var credentials = new WindowsSqlServerCredentials
        {
            Username = username,
            ConnectionTimeout = connectionTimeout,
            ServerUrl = table.TryGetValue("server_url", out var serverUrl) ? serverUrl?.ToString() ?? string.Empty : string.Empty,
            Database = table.TryGetValue("database", out var database) ? database?.ToString() ?? string.Empty : string.Empty,
            Port = table.TryGetValue("port", out var port) ? port?.ToString() : null,
            TrustServerCertificate = table.TryGetValue("trust_server_certificate", out var tsc) ? Convert.ToBoolean(tsc) : null,
            Encrypt = table.TryGetValue("encrypt", out var enc) ? Convert.ToBoolean(enc) : null,
            KerberosPrincipal = table.TryGetValue("kerberos_principal", out var krb) ? krb?.ToString() : null
        };

        return credentials;
    }

    /// <summary>
    /// Uses the same mapping as the standard helper, with client_id and client_secret in place of
    /// password. Both default to an empty string when missing.
    /// </summary>
    private static ServicePrincipalSqlServerCredentials CreateServicePrincipalSqlServerCredentials(TomlTable table, string username, int? connectionTimeout)
    {
        var credentials = new ServicePrincipalSqlServerCredentials
        {
            Username = username,
            ConnectionTimeout = connectionTimeout,
            ServerUrl = table.TryGetValue("server_url", out var serverUrl) ? serverUrl?.ToString() ?? string.Empty : string.Empty,
            Database = table.TryGetValue("database", out var database) ? database?.ToString() ?? string.Empty : string.Empty,
            ClientId = table.TryGetValue("client_id", out var clientId) ? clientId?.ToString() ?? string.Empty : string.Empty,
            ClientSecret = table.TryGetValue("client_secret", out var clientSecret) ? clientSecret?.ToString() ?? string.Empty : string.Empty,
            Port = table.TryGetValue("port", out var port) ? port?.ToString() : null,
            TrustServerCertificate = table.TryGetValue("trust_server_certificate", out var tsc) ? Convert.ToBoolean(tsc) : null,
            Encrypt = table.TryGetValue("encrypt", out var enc) ? Convert.ToBoolean(enc) : null
        };

        return credentials;
    }
}
