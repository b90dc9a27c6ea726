/*
 * Describes SQL Server credentials that use the current Windows identity, with an optional
 * Kerberos principal written to TOML. It converts them to a connection string, TOML and a data
 * validation source connection.
 */
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Results;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

public class WindowsSqlServerCredentials : BaseSqlServerCredentials, IDataValidationSourceConnection
{
    public override SqlServerAuthMethod AuthMethod => SqlServerAuthMethod.Windows;
    public string? KerberosPrincipal { get; set; }

    public override Task<string> ToConnectionString()
    {
        var baseConnectionString = BuildBaseConnectionString();
        // Integrated Security=SSPI takes the place of User ID and Password, so the connection runs
        // as the process's Windows account.
        baseConnectionString["Integrated Security"] = "SSPI";
        return Task.FromResult(baseConnectionString.ConnectionString);
    }

    public override TomlTable ToToml()
    {
        var table = BuildBaseToml();
        table["auth_method"] = EnumMemberParser.GetEnumMemberValue(SqlServerAuthMethod.Windows);
        if (!string.IsNullOrWhiteSpace(KerberosPrincipal))
        {
            table["kerberos_principal"] = KerberosPrincipal;
        }
        return table;
    }

    /// <summary>
    /// Uses the same host, port and flag defaults as the standard kind, but sends AuthMethod
    /// windows and no password. A non-numeric Port makes int.Parse throw.
    /// </summary>
    public Task<Result<SourceConnection>> ToDataValidationSourceAsync()
        => Task.FromResult(Result<SourceConnection>.Success(new SourceConnection
        {
            Platform = "sqlserver",
            Host = NormalizeLoopbackHost(ServerUrl),
            Port = !string.IsNullOrEmpty(Port) ? int.Parse(Port) : 1433,
            Database = Database,
            Username = Username,
            AuthMethod = "windows",
            TrustServerCertificate = TrustServerCertificate ?? false,
            Encrypt = Encrypt ?? true
        }));
}
