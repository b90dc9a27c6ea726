using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Results;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Credentials for connecting to IBM Db2 using a host/port/database + username/password.
/// </summary>
[ExcludeFromCodeCoverage]
public class Db2StandardCredentials : BaseDb2Credentials, IDataValidationSourceConnection
{
    /// <inheritdoc />
    public override Db2AuthMethod AuthMethod => Db2AuthMethod.Standard;

    /// <summary>
    /// Hostname or IP address of the DB2 server.
    /// </summary>
    public required string Host { get; set; }

    /// <summary>
    /// Name of the DB2 database to connect to.
    /// </summary>
    public required string Database { get; set; }

    /// <summary>
    /// Port (optional - defaults to Db2 default port).
    /// </summary>
    public required string Port { get; set; }

    /// <summary>
    /// Database user password.
    /// </summary>
    [Secret]
    public required string Password { get; set; }

    /// <inheritdoc />
    public override Task<string> ToConnectionString()
    {
        // Port is settable after loading, so the 50000 default is applied again here.
        var resolvedPort = string.IsNullOrWhiteSpace(Port) ? Db2DefaultPort : Port;
        return Task.FromResult(
            $"DATABASE={Database};HOSTNAME={Host};PORT={resolvedPort};PROTOCOL=TCPIP;UID={Username};PWD={Password};");
    }

    /// <inheritdoc />
    public override TomlTable ToToml()
    {
        var table = BuildBaseToml();
        table["auth_method"] = AuthMethod.GetEnumMemberValue();
        table["host"] = Host;
        // The default port is written out explicitly, so a profile saved without a port gains one
        // on its next save.
        table["port"] = string.IsNullOrWhiteSpace(Port) ? Db2DefaultPort : Port;
        table["database"] = Database;
        table["password"] = Password;
        return table;
    }

    /// <summary>
    /// A non-numeric Port silently becomes 50000 here, while ToConnectionString passes the text
    /// through unchanged.
    /// </summary>
    private int ResolvePort()
    {
        if (!string.IsNullOrWhiteSpace(Port) && int.TryParse(Port, out var port))
        {
            return port;
        }

        return int.Parse(Db2DefaultPort);
    }

    /// <inheritdoc />
    public Task<Result<SourceConnection>> ToDataValidationSourceAsync()
    {
        var connection = new SourceConnection
        {
            Platform = "db2",
            Host = Host,
            Port = ResolvePort(),
            Database = Database,
            Username = Username,
            Password = Password
        };
        return Task.FromResult(Result<SourceConnection>.Success(connection));
    }
}
