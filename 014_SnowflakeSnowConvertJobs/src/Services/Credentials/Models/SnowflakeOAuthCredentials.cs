/*
 * Describes Snowflake credentials that pass a ready-made OAuth token, adding it to the shared
 * Snowflake connection string and TOML.
 */
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

public class SnowflakeOAuthCredentials : BaseSnowflakeCredentials
{
    [Secret]
    public required string Token { get; set; }

    public override SnowflakeAuthMethod AuthMethod => SnowflakeAuthMethod.OAuth;

    protected override string AuthenticatorForConnectionString
        => EnumMemberParser.GetEnumMemberValue(SnowflakeAuthMethod.OAuth);

    protected override bool EnableTemporaryCredentialCache => true;

    public override int? ConnectionTimeout
    {
        // Falls back to 15 when no timeout was set.
        get => _timeout ?? 15;
        set => _timeout = value;
    }

    public override Task<string> ToConnectionString()
    {
        // The token is trimmed and appended unquoted after the base settings, but ToToml writes it
        // untrimmed.
        var sb = BuildBaseConnectionString()
            .Append($"token={Token.Trim()};");

        return Task.FromResult(sb.ToString());
    }

    public override TomlTable ToToml()
    {
        var table = BuildBaseToml();
        table["authenticator"] = "oauth";
        table["token"] = Token;
        return table;
    }
}
