/*
 * The username/password flavor of the Teradata credentials, whose Password property backs
 * GetPassword for the shared base builders. Unlike the LDAP subclass, it passes no authentication
 * mechanism, so its connection string has none, and its data-validation source leaves AuthMethod
 * unset.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Teradata username/password credentials. Serialized with authMethod="standard".
/// </summary>
[ExcludeFromCodeCoverage]
public class TeradataStandardCredentials : BaseTeradataCredentials, IDataValidationSourceConnection
{
    public override TeradataAuthMethod AuthMethod => TeradataAuthMethod.Standard;

    [Secret]
    public required string Password { get; set; }

    protected override string GetPassword() => Password;

    public override Task<string> ToConnectionString() => BuildConnectionString();

    public override Tomlyn.Model.TomlTable ToToml()
    {
        var table = BuildBaseToml();
        // The auth_method value written here is what FromToml parses back to choose
        // CreateStandardCredentials when the file is read again.
        table["auth_method"] = EnumMemberParser.GetEnumMemberValue(TeradataAuthMethod.Standard);
        table["password"] = Password;
        return table;
    }

    public Task<Result<SourceConnection>> ToDataValidationSourceAsync()
    {
        return Task.FromResult(Result<SourceConnection>.Success(new SourceConnection
        {
            Platform = "teradata",
            Host = Host,
            Port = ParsePort(),
            Database = Database,
            Username = Username,
            Password = Password
        }));
    }
}
