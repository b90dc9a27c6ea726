/*
 * Holds a programmatic access token and emits it after the shared fields in the connection string,
 * as the token in TOML, and as the password for data validation. Its timeout defaults to 15
 * seconds, and no credential cache is requested.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

public class SnowflakePatCredentials : BaseSnowflakeCredentials
{
    [Secret]
    public required string Pat { get; set; }

    public override SnowflakeAuthMethod AuthMethod => SnowflakeAuthMethod.ProgrammaticAccessToken;

    /// <summary>
    /// Setting null restores the default, so the getter never returns null: unset gives 15.
    /// </summary>
    public override int? ConnectionTimeout
    {
        get => _timeout ?? DefaultShortConnectionTimeout;
        set => _timeout = value;
    }

    protected override string AuthenticatorForConnectionString =>
        SnowflakeAuthMethod.ProgrammaticAccessToken.GetEnumMemberValue();

    protected override bool EnableTemporaryCredentialCache => false;

    public override Task<string> ToConnectionString()
    {
        // Trimmed here only; ToToml stores Pat as given.
        var token = Pat.Trim();

        return Task.FromResult(BuildBaseConnectionString()
            .Append($"token={token};")
            .ToString());
    }

    public override TomlTable ToToml()
    {
        var model = BuildBaseToml();
        model["authenticator"] = SnowflakeAuthMethod.ProgrammaticAccessToken.GetEnumMemberValue();
        model["token"] = Pat;
        return model;
    }

    /// <summary>
    /// The PAT goes in Password, paired with the "username_password_mfa" method.
    /// </summary>
    protected override SnowflakeAuth BuildDataValidationAuth()
    {
        return new SnowflakeAuth
        {
            Method = MapDataValidationAuthMethod(AuthMethod),
            Password = Pat,
        };
    }
}
