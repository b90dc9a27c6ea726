using System.Diagnostics.CodeAnalysis;
using CSnakes.Runtime.Locators;
using Npgsql;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Results;
using Tomlyn.Model;
namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Credential type for standard PostgreSQL (host/port/database/user/password) connections.
/// </summary>
[ExcludeFromCodeCoverage]
public class PostgresqlStandardCredentials : BasePostgresqlCredentials, IDataValidationSourceConnection
{
    /// <summary>Gets the authentication method used for these credentials (<see cref="PostgresqlAuthMethod.Standard"/>).</summary>
    public override PostgresqlAuthMethod AuthMethod => PostgresqlAuthMethod.Standard;

    /// <summary>Gets the hostname of the PostgreSQL server.</summary>
    public required string Host { get; set; }

    /// <summary>Gets the name of the PostgreSQL database to connect to.</summary>
    public required string Database { get; set; }

    /// <summary>Gets the port the PostgreSQL server is listening on. Defaults to "5432" when not set.</summary>
    public required string Port { get; set; }

    /// <summary>Gets the password for the configured PostgreSQL user.</summary>
    [Secret]
    public required string Password { get; set; }

    /// <summary>
    /// SSL mode passed to libpq via Npgsql. Comes from <see cref="BasePostgresqlCredentials.DefaultSslMode"/>
    /// or the user's stored value when present.
    /// </summary>
    public string SslMode { get; set; } = DefaultSslMode;

    /// <summary>
    /// Composes a Npgsql connection string for a standard host/port/database/user/password
    /// PostgreSQL credential set: no pooling, a 30s timeout unless one is configured, and the
    /// stored SSL mode (Require by default).
    /// </summary>
    /// <returns>A connection string understood by Npgsql / libpq.</returns>
    public override Task<string> ToConnectionString()
    {
        // Pooling is off, so each connection opened with this string is a fresh session.
        var builder = new NpgsqlConnectionStringBuilder
        {
            Host = Host,
            Database = Database,
            Username = Username,
            Password = Password,
            Port = ResolvePort(),
            SslMode = ResolveSslMode(),
            Pooling = false,
            Timeout = ConnectionTimeout ?? 30,
        };

        return Task.FromResult(builder.ConnectionString);
    }

    /// <inheritdoc />
    public override TomlTable ToToml()
    {
        var table = BuildBaseToml();
        // auth_method is written with the enum's member value, the same form FromToml parses back.
        table["auth_method"] = EnumMemberParser.GetEnumMemberValue(AuthMethod);
        table["host"] = Host;
        // Blank ports are stored as 5432, so a reload always yields a non-empty port.
        table["port"] = string.IsNullOrWhiteSpace(Port) ? PostgresqlDefaultPort : Port;
        table["database"] = Database;
        table["password"] = Password;
        table["ssl_mode"] = string.IsNullOrWhiteSpace(SslMode) ? DefaultSslMode : SslMode;
        return table;
    }

    private int ResolvePort()
    {
        // A non-numeric port such as "abc" silently falls back to 5432 instead of failing.
        if (!string.IsNullOrWhiteSpace(Port) && int.TryParse(Port, out var parsedPort))
        {
            return parsedPort;
        }

        return int.Parse(PostgresqlDefaultPort);
    }

    private SslMode ResolveSslMode()
    {
        var raw = string.IsNullOrWhiteSpace(SslMode) ? DefaultSslMode : SslMode;
        // Any SSL mode text that cannot be parsed becomes Require.
        return NpgsqlSslModeResolver.ParseOrRequire(raw);
    }

    /// <inheritdoc />
    public Task<Result<SourceConnection>> ToDataValidationSourceAsync()
    {
        // The data validation source carries no SSL mode or timeout, only the resolved port and
        // login fields.
        var connection = new SourceConnection
        {
            Platform = "postgresql",
            Host = Host,
            Port = ResolvePort(),
            Database = Database,
            Username = Username!,
            Password = Password,
        };

        return Task.FromResult(Result<SourceConnection>.Success(connection));
    }
}
