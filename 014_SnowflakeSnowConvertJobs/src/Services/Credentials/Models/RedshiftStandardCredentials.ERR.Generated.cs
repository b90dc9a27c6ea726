/*
 * Holds host, port, database and password settings for a directly reachable Redshift cluster and
 * renders them as an Npgsql connection string, a TOML table or a data-validation source
 * connection. All three read the properties directly without network calls, and each falls back to
 * a default port when Port is blank.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Npgsql;
using Snowflake.SnowConvert.Results;
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class RedshiftStandardCredentials : BaseRedshiftCredentials, IDataValidationSourceConnection
{
    public override RedshiftAuthMethod AuthMethod
    {
        get
        {
            return RedshiftAuthMethod.Standard;
        }
    }
    public required string Host { get; set; }
    public required string Database { get; set; }
    public required string Port { get; set; }
    [Secret]
    public required string Password { get; set; }
    /// <summary>
    /// A blank value becomes DefaultSslMode in the TOML output; the connection string gets its mode
    /// from ResolveSslMode.
    /// </summary>
    public string SslMode { get; set; } = "Require";
    public override Task<string> ToConnectionString()
    {
        var connectionStringBuilder = new StringBuilder();
        // Redshift uses port 5439 by default (not PostgreSQL's 5432).
        System.Data.Common.DbConnectionStringBuilder.AppendKeyValuePair(connectionStringBuilder, "Host", Host);
        connectionStringBuilder.Append(';');
        System.Data.Common.DbConnectionStringBuilder.AppendKeyValuePair(connectionStringBuilder, "Database", Database);
        connectionStringBuilder.Append(';');
        System.Data.Common.DbConnectionStringBuilder.AppendKeyValuePair(connectionStringBuilder, "Username", Username);
        connectionStringBuilder.Append(';');
        System.Data.Common.DbConnectionStringBuilder.AppendKeyValuePair(connectionStringBuilder, "Password", Password);
        connectionStringBuilder.Append(';');
        // Port and SslMode are appended without escaping; a blank or whitespace Port is replaced
        // with RedshiftDefaultPort.
        connectionStringBuilder.Append($"Port={(string.IsNullOrWhiteSpace(Port) ? RedshiftDefaultPort : Port)};");
        connectionStringBuilder.Append($"SslMode={ResolveSslMode()};");
        return Task.FromResult(connectionStringBuilder.ToString());
    }
    public override Tomlyn.Model.TomlTable ToToml()
    {
        var table = BuildBaseToml();
        table["auth_method"] = EnumMemberParser.GetEnumMemberValue(RedshiftAuthMethod.Standard);
        table["host"] = Host;
        table["port"] = string.IsNullOrWhiteSpace(Port) ? RedshiftDefaultPort : Port;
        table["database"] = Database;
        table["password"] = Password;
        table["ssl_mode"] = string.IsNullOrWhiteSpace(SslMode) ? DefaultSslMode : SslMode;
        return table;
    }
    private SslMode ResolveSslMode()
    {
        // NpgsqlSslModeResolver.ParseOrRequire maps the SslMode text to Npgsql's SslMode enum.
        return NpgsqlSslModeResolver.ParseOrRequire(SslMode);
    }
    public Task<Result<Orchestrators.DataValidation.CSnakes.Models.SourceConnection>> ToDataValidationSourceAsync()
    {
        var connection = new Orchestrators.DataValidation.CSnakes.Models.SourceConnection
        {
            Platform = "redshift",
            Host = Host,
            Port = !string.IsNullOrWhiteSpace(Port) ? int.Parse(Port) : 5439,
            Database = Database,
            Username = Username,
            Password = Password
        };
        return Task.FromResult(Result<Orchestrators.DataValidation.CSnakes.Models.SourceConnection>.Success(connection));
    }
}
