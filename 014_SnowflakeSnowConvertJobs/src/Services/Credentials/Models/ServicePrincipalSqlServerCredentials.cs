/*
 * Describes SQL Server credentials that sign in as a service principal, adding the client id and
 * secret to the shared connection string and TOML.
 */
using System.Data.Common;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

public class ServicePrincipalSqlServerCredentials : BaseSqlServerCredentials
{
    public override SqlServerAuthMethod AuthMethod => SqlServerAuthMethod.ServicePrincipal;

    public required string ClientId { get; set; }

    [Secret]
    public required string ClientSecret { get; set; }

    public override Task<string> ToConnectionString()
    {
        var baseConnectionString = BuildBaseConnectionString();
        baseConnectionString["User ID"] = ClientId;
        baseConnectionString["Password"] = ClientSecret;
        // The client id and secret travel as User ID and Password. This Authentication value makes
        // the SQL Server client treat them as a service principal login.
        baseConnectionString["Authentication"] = "ActiveDirectoryServicePrincipal";
        return Task.FromResult(baseConnectionString.ConnectionString);
    }

    public override TomlTable ToToml()
    {
        var table = BuildBaseToml();
        table["auth_method"] = EnumMemberParser.GetEnumMemberValue(SqlServerAuthMethod.ServicePrincipal);
        table["client_id"] = ClientId;
        table["client_secret"] = ClientSecret;
        return table;
    }
}
