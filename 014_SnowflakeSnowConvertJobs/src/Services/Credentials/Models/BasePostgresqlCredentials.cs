using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json.Linq;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Abstract base for PostgreSQL credentials. Defines the contract that all
/// authentication-specific PostgreSQL credential types must fulfil, plus the
/// factory (<see cref="DeserializeSubclass"/> / <see cref="FromToml"/>) that
/// resolves the correct concrete type from a serialized payload.
/// </summary>
/// <remarks>
/// Each concrete subclass maps to one PostgreSQL authentication strategy and carries
/// only the fields that strategy actually uses.
/// The <see cref="AuthMethod"/> property declares which strategy each subclass represents;
/// it is used as the discriminator when persisting or reading credential payloads.
/// </remarks>
[ExcludeFromCodeCoverage]
public abstract class BasePostgresqlCredentials : DbCredentials
{
    /// <summary>
    /// Default PostgreSQL server port used when none is specified.
    /// </summary>
    protected const string PostgresqlDefaultPort = "5432";

    /// <summary>
    /// Default SSL mode applied when none is specified.
    /// </summary>
    protected const string DefaultSslMode = "Require";

    /// <summary>
    /// Gets the authentication method this credential instance represents.
    /// </summary>
    public abstract PostgresqlAuthMethod AuthMethod { get; }

    /// <summary>
    /// Gets the database type for this credential type.
    /// </summary>
    public override Databases.Abstractions.DbType DbType => Databases.Abstractions.DbType.Postgresql;

    /// <summary>
    /// Deserializes a JSON object into the appropriate concrete <see cref="BasePostgresqlCredentials"/> type.
    /// Reads the <c>authMethod</c> field to determine which subclass to instantiate.
    /// </summary>
    /// <param name="json">The serialized credentials object, typically produced by Newtonsoft.Json.</param>
    /// <returns>An instance of the concrete subclass that matches the stored <c>AuthMethod</c>.</returns>
    /// <exception cref="InvalidOperationException">Thrown when the <c>authMethod</c> field is missing from the JSON.</exception>
    /// <exception cref="NotSupportedException">Thrown when the stored <c>AuthMethod</c> is not recognised.</exception>
    public static BasePostgresqlCredentials DeserializeSubclass(JObject json)
    {
        // A payload without an authMethod field fails here with a clear message instead of a null
        // dereference on the next line.
        var authToken = json["authMethod"]
                        ?? throw new InvalidOperationException("Missing 'authMethod' in PostgreSQL credentials JSON");
        // The token converts through the enum's JSON mapping, so the value must match what
        // serialization wrote for AuthMethod.
        var authMethod = authToken.ToObject<PostgresqlAuthMethod>();

        // Only Standard has a concrete type; any other recognised enum value still throws
        // NotSupportedException.
        return authMethod switch
        {
            PostgresqlAuthMethod.Standard => json.ToObject<PostgresqlStandardCredentials>()!,
            _ => throw new NotSupportedException($"Unsupported PostgreSQL auth method: {authMethod}")
        };
    }

    /// <summary>
    /// Builds the TOML table holding fields shared by every <c>BasePostgresqlCredentials</c> subclass:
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

        // The key is left out entirely when no timeout is set, so FromToml reads it back as null
        // rather than as zero.
        if (ConnectionTimeout != null)
        {
            table["connection_timeout"] = ConnectionTimeout.Value;
        }

        return table;
    }

    /// <summary>
    /// Creates a <see cref="BasePostgresqlCredentials"/> instance from a previously serialized TOML table.
    /// This factory method is typically used when reading stored credentials and performs defensive
    /// parsing of optional and required fields. Any parsing or data shape issues result in <c>null</c>.
    /// </summary>
    /// <param name="table">The TOML table to parse, typically loaded from a persisted credential store.</param>
    /// <returns>
    /// A concrete credentials instance if parsing succeeds and all required fields for the selected
    /// authentication method are present; otherwise <c>null</c>.
    /// </returns>
    public static BasePostgresqlCredentials? FromToml(TomlTable table)
    {
        // Every failure, including a non-numeric connection_timeout, becomes a null result, so
        // callers cannot tell a corrupt table from an unsupported auth method.
        try
        {
            // Read shared fields defensively. Missing optional fields resolve to per-auth-method defaults.
            var storedAuthMethod = table["auth_method"]?.ToString();
            // A missing user becomes empty, and the whitespace check below then rejects the whole
            // table.
            var username = table["user"]?.ToString() ?? string.Empty;

            // Convert.ToInt32 accepts the 64-bit integers TOML produces; a value beyond the int
            // range throws and ends as null through the catch.
            int? connectionTimeout = table.TryGetValue("connection_timeout", out var ctValue)
                ? Convert.ToInt32(ctValue)
                : null;

            // Parsing ignores case, so "STANDARD" and "standard" resolve to the same method.
            if (!EnumMemberParser.TryParse<PostgresqlAuthMethod>(storedAuthMethod, true, out var authMethod))
            {
                return null;
            }

            // Username is the one shared field treated as required; host, database and password
            // may come back empty.
            if (string.IsNullOrWhiteSpace(username))
            {
                return null;
            }

            // An auth method that parses but has no Standard branch yields null, not an exception.
            return authMethod switch
            {
                PostgresqlAuthMethod.Standard => CreateStandardCredentials(table, username, connectionTimeout),
                _ => null
            };
        }
        catch (Exception)
        {
            return null;
        }
    }

    private static PostgresqlStandardCredentials? CreateStandardCredentials(
        TomlTable table,
        string username,
        int? connectionTimeout)
    {
        // An empty or blank stored port is kept empty here so the initializer below can replace it
        // with 5432.
        var port = table.TryGetValue("port", out var portValue) ? portValue?.ToString() ?? string.Empty : string.Empty;
        // A present but null ssl_mode and a missing one both fall back to Require; a blank string
        // is caught further down.
        var sslMode = table.TryGetValue("ssl_mode", out var sslModeValue)
            ? sslModeValue?.ToString() ?? DefaultSslMode
            : DefaultSslMode;

        return new PostgresqlStandardCredentials
        {
            Username = username,
            ConnectionTimeout = connectionTimeout,
            Host = table.TryGetValue("host", out var hostValue) ? hostValue?.ToString() ?? string.Empty : string.Empty,
            Port = string.IsNullOrWhiteSpace(port) ? PostgresqlDefaultPort : port,
            Database = table.TryGetValue("database", out var databaseValue) ? databaseValue?.ToString() ?? string.Empty : string.Empty,
            Password = table.TryGetValue("password", out var passwordValue) ? passwordValue?.ToString() ?? string.Empty : string.Empty,
            SslMode = string.IsNullOrWhiteSpace(sslMode) ? DefaultSslMode : sslMode
        };
    }
}
