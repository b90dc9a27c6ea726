using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;

/// <summary>
/// Represents a Snowflake credential field with TOML key and value accessor.
/// </summary>
public class SnowflakeCredentialField
{
    /// <summary>The TOML key name for this field.</summary>
    public string Name { get; }
    /// <summary>
    /// The selector reads this field's value from a credentials object. It returns null when the
    /// value is absent or when the object is not the subtype that carries the field.
    /// </summary>
    private readonly Func<BaseSnowflakeCredentials, string?> _selector;

    /// <summary>
    /// The constructor is private, so the static instances below are the only fields that exist.
    /// Equality is by reference, which lets HashSet lookups and Remove(Username) match the shared
    /// instances.
    /// </summary>
    private SnowflakeCredentialField(string tomlKey, Func<BaseSnowflakeCredentials, string?> selector)
    {
        // Name holds the configuration key and is also what ToString returns. More than one field
        // can share a key. For example, Pat and OAuthToken both use "token", and the
        // client-credentials and authorization-code client fields both use "oauth_client_id" and
        // "oauth_client_secret". Name therefore does not identify a single field on its own.
        Name = tomlKey;
        // Selectors for the common fields read base-class properties and work on any credentials
        // subtype. The auth-method fields use an "as" cast, so a mismatched subtype yields null
        // instead of throwing.
        _selector = selector;
    }

    /// <summary>
    /// Gets the value of this field from the given credentials object.
    /// </summary>
    public string? GetValue(BaseSnowflakeCredentials credentials) => _selector(credentials);
    
    /// <summary>
    /// Gets the string representation of the field.
    /// </summary>
    public override string ToString() => Name;

    // ==================== Common Fields ====================
    
    /// <summary>Snowflake account identifier.</summary>
    public static readonly SnowflakeCredentialField Account =
        new("account", c => c.Account);
    
    /// <summary>Username for Snowflake authentication.</summary>
    public static readonly SnowflakeCredentialField Username =
        new("user", c => c.Username);
    
    /// <summary>Warehouse to use for query execution.</summary>
    public static readonly SnowflakeCredentialField Warehouse =
        new("warehouse", c => c.Warehouse);
    
    /// <summary>Default database to connect to.</summary>
    public static readonly SnowflakeCredentialField Database =
        new("database", c => c.Database);
    
    /// <summary>Default schema to use.</summary>
    public static readonly SnowflakeCredentialField Schema =
        new("schema", c => c.Schema);
    
    /// <summary>Role to assume for authentication.</summary>
    public static readonly SnowflakeCredentialField Role =
        new("role", c => c.Role);
    
    /// <summary>Host URL override (optional).</summary>
    public static readonly SnowflakeCredentialField Host =
        new("host", c => c.Host);

    // ==================== Auth Method Fields ====================
    
    /// <summary>Password for standard authentication.</summary>
    public static readonly SnowflakeCredentialField Password =
        new("password", c => (c as SnowflakeStandardCredentials)?.Password);
    
    /// <summary>Programmatic access token.</summary>
    public static readonly SnowflakeCredentialField Pat =
        new("token", c => (c as SnowflakePatCredentials)?.Pat);
    
    /// <summary>Path to private key file for key-pair authentication.</summary>
    public static readonly SnowflakeCredentialField PrivateKeyPath =
        new("private_key_file", c => (c as SnowflakeKeyPairCredentials)?.PrivateKeyPath);
    
    /// <summary>Passphrase for encrypted private key.</summary>
    public static readonly SnowflakeCredentialField PrivateKeyPassphrase =
        new("private_key_passphrase", c => (c as SnowflakeKeyPairCredentials)?.PrivateKeyPassphrase);
    
    /// <summary>SSO URL for single sign-on authentication.</summary>
    public static readonly SnowflakeCredentialField SsoUrl =
        new("sso_url", c => (c as SnowflakeSsoCredentials)?.SsoUrl);
    
    /// <summary>OAuth token.</summary>
    public static readonly SnowflakeCredentialField OAuthToken =
        new("token", c => (c as SnowflakeOAuthCredentials)?.Token);
    
    /// <summary>OAuth client ID for client credentials flow.</summary>
    public static readonly SnowflakeCredentialField OAuthClientId =
        new("oauth_client_id", c => (c as SnowflakeOAuthClientCredentialsCredentials)?.OAuthClientId);
    
    /// <summary>OAuth client secret for client credentials flow.</summary>
    public static readonly SnowflakeCredentialField OAuthClientSecret =
        new("oauth_client_secret", c => (c as SnowflakeOAuthClientCredentialsCredentials)?.OAuthClientSecret);
    
    /// <summary>OAuth client ID for authorization code flow.</summary>
    public static readonly SnowflakeCredentialField OAuthAuthorizationCodeClientId =
        new("oauth_client_id", c => (c as SnowflakeOAuthAuthCodeCredentials)?.OAuthClientId);
    
    /// <summary>OAuth client secret for authorization code flow.</summary>
    public static readonly SnowflakeCredentialField OAuthAuthorizationCodeClientSecret =
        new("oauth_client_secret", c => (c as SnowflakeOAuthAuthCodeCredentials)?.OAuthClientSecret);
    
    /// <summary>OAuth scope for authorization code flow.</summary>
    public static readonly SnowflakeCredentialField OAuthAuthorizationCodeScope =
        new("oauth_scope", c => (c as SnowflakeOAuthAuthCodeCredentials)?.OAuthScope);
    
    /// <summary>OAuth authorization URL for authorization code flow.</summary>
    public static readonly SnowflakeCredentialField OAuthAuthorizationCodeAuthorizationUrl =
        new("oauth_authorization_url", c => (c as SnowflakeOAuthAuthCodeCredentials)?.OAuthAuthorizationUrl);
    
    /// <summary>OAuth token request URL for authorization code flow.</summary>
    public static readonly SnowflakeCredentialField OAuthAuthorizationCodeTokenRequestUrl =
        new("oauth_token_request_url", c => (c as SnowflakeOAuthAuthCodeCredentials)?.OAuthTokenRequestUrl);
}
