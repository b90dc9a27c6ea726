/*
 * The LDAP flavor of the Teradata credentials stores its own password and passes it to the shared
 * base builders, marking each output as LDAP. The connection string gets Authentication
 * Mechanism=LDAP, the TOML gets the Ldap auth_method value, and the data-validation source gets
 * AuthMethod "ldap".
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Teradata LDAP credentials. Serialized with authMethod="ldap".
/// </summary>
[ExcludeFromCodeCoverage]
public class TeradataLdapCredentials : BaseTeradataCredentials, IDataValidationSourceConnection
{
    public override TeradataAuthMethod AuthMethod => TeradataAuthMethod.Ldap;

    [Secret]
    public required string Password { get; set; }

    protected override string GetPassword() => Password;

    public override Task<string> ToConnectionString() => BuildConnectionString("LDAP");

    public override Tomlyn.Model.TomlTable ToToml()
    {
        var table = BuildBaseToml();
        table["auth_method"] = EnumMemberParser.GetEnumMemberValue(TeradataAuthMethod.Ldap);
        table["password"] = Password;
        return table;
    }

    public Task<Result<SourceConnection>> ToDataValidationSourceAsync()
    {
        // Port comes from ParsePort, so an unset port becomes 1025. The result is always a success
        // wrapped in a completed task, although a non-numeric port throws from ParsePort before
        // the result is built.
        return Task.FromResult(Result<SourceConnection>.Success(new SourceConnection
        {
            Platform = "teradata",
            Host = Host,
            Port = ParsePort(),
            Database = Database,
            Username = Username,
            Password = Password,
            AuthMethod = "ldap"
        }));
    }
}
