/*
 * Describes Snowflake credentials for the OAuth authorization code flow. Optional client, scope,
 * endpoint and redirect settings are added to the shared Snowflake connection string and TOML only
 * when they are non-blank. ToConnectionString passes this object to the authorization code
 * validator before building anything. Data validation cannot use these credentials.
 */
using System.Data.Common;
using System.Text;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Validation;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

public class SnowflakeOAuthAuthCodeCredentials : BaseSnowflakeCredentials
{
    public override SnowflakeAuthMethod AuthMethod => SnowflakeAuthMethod.OAuthAuthorizationCode;

    protected override string AuthenticatorForConnectionString => EnumMemberParser.GetEnumMemberValue(SnowflakeAuthMethod.OAuthAuthorizationCode);

    /// <summary>
    /// True here, as for the client credentials and token kinds; the key pair kind sets it to
    /// false.
    /// </summary>
    protected override bool EnableTemporaryCredentialCache => true;

    public override int? ConnectionTimeout
    {
        // Falls back to 60 when no timeout was set, longer than the 15 used by the key pair,
        // client credentials and token kinds.
        get => _timeout ?? 60;
        set => _timeout = value;
    }

    public string? OAuthClientId { get; set; }

    [Secret]
    public string? OAuthClientSecret { get; set; }

    public string? OAuthScope { get; set; }

    /// <summary>
    /// The identity provider authorization URL for external OAuth.
    /// </summary>
    public string? OAuthAuthorizationUrl { get; set; }

    public string? OAuthTokenRequestUrl { get; set; }

    public string? OAuthRedirectUri { get; set; }

    /// <summary>
    /// Enables forcing a new refresh token to be issued each time one is
    /// exchanged for an access token.
    /// </summary>
    public string? OAuthEnableSingleUseRefreshTokens { get; set; }

    public override Task<string> ToConnectionString()
    {
        // The validator sees these settings before any part of the connection string is assembled.
        SnowflakeOAuthAuthorizationCodeValidator.Validate(this);

        var sb = BuildBaseConnectionString();
        AppendOAuthParameters(sb);

        return Task.FromResult(sb.ToString());
    }

    public override TomlTable ToToml()
    {
        var table = BuildBaseToml();
        table["authenticator"] = EnumMemberParser.GetEnumMemberValue(SnowflakeAuthMethod.OAuthAuthorizationCode);
        WriteOAuthTomlFields(table);

        // The authorization URL and the single-use refresh token flag are written here because
        // WriteOAuthTomlFields covers only the five other OAuth fields.
        if (!string.IsNullOrWhiteSpace(OAuthAuthorizationUrl))
        {
            table["oauth_authorization_url"] = OAuthAuthorizationUrl;
        }

        if (!string.IsNullOrWhiteSpace(OAuthEnableSingleUseRefreshTokens))
        {
            table["oauth_enable_single_use_refresh_tokens"] = OAuthEnableSingleUseRefreshTokens;
        }

        return table;
    }

    /// <summary>
    /// Adds up to seven key=value; pairs in a fixed order and skips blank values. Values are
    /// appended verbatim, untrimmed and unquoted, so OAuthScope openid gives oauthScope=openid;.
    /// </summary>
    protected void AppendOAuthParameters(StringBuilder sb)
    {
        AppendIfSet(sb, "oauthClientId", OAuthClientId);
        AppendIfSet(sb, "oauthClientSecret", OAuthClientSecret);
        AppendIfSet(sb, "oauthScope", OAuthScope);
        AppendIfSet(sb, "oauthAuthorizationUrl", OAuthAuthorizationUrl);
        AppendIfSet(sb, "oauthTokenRequestUrl", OAuthTokenRequestUrl);
        AppendIfSet(sb, "oauthRedirectUri", OAuthRedirectUri);
        AppendIfSet(sb, "oauthEnableSingleUseRefreshTokens", OAuthEnableSingleUseRefreshTokens);
    }

    /// <summary>
    /// Null, empty and whitespace-only values add nothing, so unset options never reach the
    /// connection string as empty keys.
    /// </summary>
    private static void AppendIfSet(StringBuilder sb, string property, string? value)
    {
        if (!string.IsNullOrWhiteSpace(value))
        {
            sb.Append($"{property}={value};");
        }
    }

    // OAuth authorization code TOML export
    protected void WriteOAuthTomlFields(TomlTable table)
    {
        // Each field is written only when non-blank; otherwise its key is left out of the table.
        if (!string.IsNullOrWhiteSpace(OAuthClientId))
        {
            table["oauth_client_id"] = OAuthClientId;
        }

        if (!string.IsNullOrWhiteSpace(OAuthClientSecret))
        {
            table["oauth_client_secret"] = OAuthClientSecret;
        }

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
    }

    /// <summary>
    /// Always throws NotSupportedException, so any data validation path that asks these credentials
    /// for a SnowflakeAuth fails here.
    /// </summary>
    protected override SnowflakeAuth BuildDataValidationAuth()
        => throw new NotSupportedException("The 'oauth_authorization_code' authenticator is not supported by data validation because its connection DTO cannot carry the required OAuth client, endpoint, scope, and redirect fields.");
}
