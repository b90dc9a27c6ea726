/*
 * Describes SQL Server credentials that log in with a user name and password. From the shared base
 * settings it produces a connection string, TOML and a data validation source connection.
 */
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Results;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

public class StandardSqlServerCredentials : BaseSqlServerCredentials, IDataValidationSourceConnection
{
    [Secret]
    public required string Password { get; set; }

    public override SqlServerAuthMethod AuthMethod => SqlServerAuthMethod.Standard;

    public override Task<string> ToConnectionString()
    {
        var baseConnectionString = BuildBaseConnectionString();
        baseConnectionString["User ID"] = Username;
        baseConnectionString["Password"] = Password;
        return Task.FromResult(baseConnectionString.ConnectionString);
    }

    public override TomlTable ToToml()
    {
        var table = BuildBaseToml();
        table["auth_method"] = EnumMemberParser.GetEnumMemberValue(SqlServerAuthMethod.Standard);
        table["password"] = Password;
        return table;
    }

    public Task<Result<SourceConnection>> ToDataValidationSourceAsync()
        => Task.FromResult(Result<SourceConnection>.Success(new SourceConnection
        {
            Platform = "sqlserver",
            Host = NormalizeLoopbackHost(ServerUrl),
            Port = !string.IsNullOrEmpty(Port) ? int.Parse(Port) : 1433,
            Database = Database,
            Username = Username,
            Password = Password,
            TrustServerCertificate = TrustServerCertificate ?? false,
            Encrypt = Encrypt ?? true
        }));
}
