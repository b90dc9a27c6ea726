/*
 * Describes Snowflake credentials for the OAuth client credentials flow. A required client id and
 * secret, plus an optional scope, token endpoint and redirect URI, are added to the shared
 * Snowflake connection string and TOML.
 */
using System.Data.Common;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

public class SnowflakeOAuthClientCredentialsCredentials : BaseSnowflakeCredentials
{
    public override SnowflakeAuthMethod AuthMethod => SnowflakeAuthMethod.OAuthClientCredentials;

    protected override string AuthenticatorForConnectionString => EnumMemberParser.GetEnumMemberValue(SnowflakeAuthMethod.OAuthClientCredentials);

    protected override bool EnableTemporaryCredentialCache => true;

    public override int? ConnectionTimeout
    {
        // Falls back to 15 when no timeout was set.
        get => _timeout ?? 15;
        set => _timeout = value;
    }

    public required string OAuthClientId { get; set; }

    [Secret]
    public required string OAuthClientSecret { get; set; }

    public string? OAuthScope { get; set; }

    public string? OAuthTokenRequestUrl { get; set; }

    public string? OAuthRedirectUri { get; set; }

    public override Task<string> ToConnectionString()
    {
        var sb = BuildBaseConnectionString();
        // The required id and secret are always appended, trimmed, under lowercase keys.
        sb.Append($"oauthclientid={OAuthClientId.Trim()};");
        sb.Append($"oauthclientsecret={OAuthClientSecret.Trim()};");

        // Optional values are appended only when non-blank and are not trimmed, so OAuthScope
        // openid gives oauthscope=openid;.
        if (!string.IsNullOrWhiteSpace(OAuthScope))
        {
            sb.Append($"oauthscope={OAuthScope};");
        }

        if (!string.IsNullOrWhiteSpace(OAuthTokenRequestUrl))
        {
            sb.Append($"oauthtokenrequesturl={OAuthTokenRequestUrl};");
        }

        if (!string.IsNullOrWhiteSpace(OAuthRedirectUri))
        {
            sb.Append($"oauthredirecturi={OAuthRedirectUri};");
        }

        return Task.FromResult(sb.ToString());
    }

    public override TomlTable ToToml()
    {
        var table = BuildBaseToml();
        // The authenticator is a fixed string here, and the id and secret are written untrimmed,
        // unlike in ToConnectionString.
        table["authenticator"] = "oauth_client_credentials";
        table["oauth_client_id"] = OAuthClientId;
        table["oauth_client_secret"] = OAuthClientSecret;

        // Optional fields are left out of the table when blank.
        if (!string.IsNullOrWhiteSpace(OAuthScope))
        {
            table["oauth_scope"] = OAuthScope;
        }

        if (!string.IsNullOrWhiteSpace(OAuthTokenRequestUrl))
        {
            table["oauth_token_request_url"] = OAuthTokenRequestUrl;
        }

        if (!string.IsNullOrWhiteSpace(OAuthRedirectUri))
        {
            table["oauth_redirect_uri"] = OAuthRedirectUri;
        }

        return table;
    }
}
