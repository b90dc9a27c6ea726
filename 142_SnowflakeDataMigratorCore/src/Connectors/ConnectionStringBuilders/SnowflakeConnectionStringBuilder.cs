/*
 * Parses a Snowflake connection string into typed properties, validates it once in the
 * constructor, and writes it back out through Build for the chosen authenticator. The constructor
 * reads each key through GetValue, then enforces the user rule and the authenticator list, so any
 * instance that exists holds one of the seven accepted authenticators. Build hands key-pair, token
 * and the three OAuth authenticators to their own builders, and builds MFA and SSO itself. Every
 * path writes its mandatory opening, then calls AppendCommonParameters, which ends with
 * AppendProxyParameters. The two OAuth code-style flows also call AppendOAuthParameters, each with
 * a different spelling of the OAuth keys.
 */
using System.Data.Common;
using System.Text;

namespace Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;

public class SnowflakeConnectionStringBuilder : IConnectionStringBuilder
{
    private const string SSO_AUTHENTICATOR = "externalbrowser";
    private const string KEY_PAIR_AUTHENTICATOR = "snowflake_jwt";
    private const string MFA_AUTHENTICATOR = "username_password_mfa";
    private const string PAT_AUTHENTICATOR = "programmatic_access_token";
    private const string OAUTH_AUTHENTICATOR = "oauth";
    private const string OAUTH_AUTHORIZATION_CODE_AUTHENTICATOR = "oauth_authorization_code";
    private const string OAUTH_CLIENT_CREDENTIALS_AUTHENTICATOR = "oauth_client_credentials";
    /// <summary>
    /// Case-insensitive, so an authenticator such as "SNOWFLAKE_JWT" passes validation. Build
    /// compares with OrdinalIgnoreCase too, so such a value reaches the matching builder.
    /// </summary>
    private readonly HashSet<string> _validAuthenticators =
        new(StringComparer.OrdinalIgnoreCase) { MFA_AUTHENTICATOR, SSO_AUTHENTICATOR, KEY_PAIR_AUTHENTICATOR, PAT_AUTHENTICATOR, OAUTH_AUTHENTICATOR, OAUTH_AUTHORIZATION_CODE_AUTHENTICATOR, OAUTH_CLIENT_CREDENTIALS_AUTHENTICATOR };
    private const string PARAM_ACCOUNT = "account";
    private const string PARAM_USER = "user";
    private const string PARAM_WAREHOUSE = "warehouse";
    private const string PARAM_DATABASE = "database";
    private const string PARAM_DB = "db";
    private const string PARAM_PORT = "port";
    private const string PARAM_SCHEME = "scheme";
    private const string PARAM_PRIVATE_KEY_FILE = "private_key_file";
    private const string PARAM_PRIVATE_KEY_PASSPHRASE = "private_key_passphrase";
    private const string PARAM_PRIVATE_KEY_PWD = "private_key_pwd";
    private const string PARAM_AUTHENTICATOR = "authenticator";
    private const string PARAM_INSECURE_MODE = "insecuremode";
    private const string PARAM_SCHEMA = "schema";
    private const string PARAM_PASSWORD = "password";
    private const string PARAM_HOST = "host";
    private const string PARAM_ROLE = "role";
    private const string PARAM_TOKEN = "token";
    private const string PARAM_PASSCODE = "passcode";
    private const string PARAM_PASSCODE_IN_PASSWORD = "passcode_in_password";
    private const string PARAM_CONNECTION_TIMEOUT = "connection_timeout";
    private const string PARAM_CLIENT_STORE_TEMP_CREDENTIAL = "CLIENT_STORE_TEMPORARY_CREDENTIAL";

    /// <summary>
    /// Used both to read OAuth values and, for the authorization-code flow, to write them. Because
    /// DbConnectionStringBuilder looks keys up case-insensitively, input written with the
    /// lower-case spelling is read through these names as well.
    /// </summary>
    private static readonly OAuthPropertyNames DocumentedOAuthProperties = new(
        ClientId: "oauthClientId",
        ClientSecret: "oauthClientSecret",
        Scope: "oauthScope",
        AuthorizationUrl: "oauthAuthorizationUrl",
        TokenRequestUrl: "oauthTokenRequestUrl",
        RedirectUri: "oauthRedirectUri",
        EnableSingleUseRefreshTokens: "oauthEnableSingleUseRefreshTokens");

    /// <summary>
    /// Used only when writing output for the client-credentials flow. Input is never read through
    /// these names.
    /// </summary>
    private static readonly OAuthPropertyNames LegacyOAuthProperties = new(
        ClientId: "oauthclientid",
        ClientSecret: "oauthclientsecret",
        Scope: "oauthscope",
        AuthorizationUrl: "oauthauthorizationurl",
        TokenRequestUrl: "oauthtokenrequesturl",
        RedirectUri: "oauthredirecturi",
        EnableSingleUseRefreshTokens: "oauthenablesingleuserefreshtokens");

    private const string PARAM_USE_PROXY = "useproxy";
    private const string PARAM_PROXY_HOST = "proxyhost";
    private const string PARAM_PROXY_PORT = "proxyport";
    private const string PARAM_PROXY_USER = "proxyuser";
    private const string PARAM_PROXY_PASSWORD = "proxypassword";
    private const string PARAM_NON_PROXY_HOSTS = "nonproxyhosts";

    public string Account { get; }
    public string User { get; }
    public string Warehouse { get; }
    public string Database { get; }
    public string Authenticator { get; }
    public string Schema { get; }
    public string Password { get; }
    public string Role { get; }
    public string Host { get; }
    public string Port { get; }
    public string Scheme { get; }
    public string PrivateKeyPath { get; }
    public string PrivateKeyPassPhrase { get; }
    public string InsecureMode { get; }
    public string Token { get; }
    public string Passcode { get; }
    public bool PasscodeInPassword { get; }
    public string TimeoutSeconds { get; }

    public string OAuthClientId { get; }
    public string OAuthClientSecret { get; }
    public string OAuthScope { get; }
    public string OAuthAuthorizationUrl { get; }
    public string OAuthTokenRequestUrl { get; }
    public string OAuthRedirectUri { get; }
    public string OAuthEnableSingleUseRefreshTokens { get; }

    public string UseProxy { get; }
    public string ProxyHost { get; }
    public string ProxyPort { get; }
    public string ProxyUser { get; }
    public string ProxyPassword { get; }
    public string NonProxyHosts { get; }

    /// <summary>
    /// True only for username_password_mfa, compared case-insensitively.
    /// </summary>
    public bool PromptsForMfaOnEveryLogin =>
        string.Equals(Authenticator, MFA_AUTHENTICATOR, StringComparison.OrdinalIgnoreCase);

    public SnowflakeConnectionStringBuilder(string connectionString)
    {
        // Rejects null, empty and whitespace-only input before any parsing happens.
        if (string.IsNullOrWhiteSpace(connectionString))
        {
            throw new ArgumentException("Connection string cannot be null or empty.",
                nameof(connectionString));
        }

        // The connection string is parsed by the framework builder, which splits keys and values
        // and removes quoting. Malformed input throws here, before any key is read.
        DbConnectionStringBuilder builder = new() { ConnectionString = connectionString };

        // Account and authenticator are the only keys read as required. A missing one throws from
        // GetValue with the key's name in the message.
        Account = GetValue(builder, PARAM_ACCOUNT, true);
        User = GetValue(builder, PARAM_USER);
        Warehouse = GetValue(builder, PARAM_WAREHOUSE);
        // Falls back to "db" only when "database" is absent. A present but empty "database"
        // returns an empty string, so "db" is not consulted.
        Database = GetValue(builder, PARAM_DATABASE) ?? GetValue(builder, PARAM_DB);
        Port = GetValue(builder, PARAM_PORT);
        Scheme = GetValue(builder, PARAM_SCHEME);
        PrivateKeyPath = GetValue(builder, PARAM_PRIVATE_KEY_FILE);
        // Takes the passphrase from either key, with "private_key_passphrase" winning when both
        // are present.
        PrivateKeyPassPhrase = GetValue(builder, PARAM_PRIVATE_KEY_PASSPHRASE)
                               ?? GetValue(builder, PARAM_PRIVATE_KEY_PWD);
        Authenticator = GetValue(builder, PARAM_AUTHENTICATOR, true);
        InsecureMode = GetValue(builder, PARAM_INSECURE_MODE);
        Schema = GetValue(builder, PARAM_SCHEMA);
        Password = GetValue(builder, PARAM_PASSWORD);
        Host = GetValue(builder, PARAM_HOST);
        Role = GetValue(builder, PARAM_ROLE);
        Token = GetValue(builder, PARAM_TOKEN);
        Passcode = GetValue(builder, PARAM_PASSCODE);
        // Only a value equal to "true", ignoring case, sets the flag. Values such as "1" or "yes"
        // leave it false.
        string? passcodeInPasswordRaw = GetValue(builder, PARAM_PASSCODE_IN_PASSWORD);
        PasscodeInPassword = !string.IsNullOrWhiteSpace(passcodeInPasswordRaw) &&
                             passcodeInPasswordRaw.Equals("true", StringComparison.OrdinalIgnoreCase);
        TimeoutSeconds = GetValue(builder, PARAM_CONNECTION_TIMEOUT);

        OAuthClientId = GetValue(builder, DocumentedOAuthProperties.ClientId);
        OAuthClientSecret = GetValue(builder, DocumentedOAuthProperties.ClientSecret);
        OAuthScope = GetValue(builder, DocumentedOAuthProperties.Scope);
        OAuthAuthorizationUrl = GetValue(builder, DocumentedOAuthProperties.AuthorizationUrl);
        OAuthTokenRequestUrl = GetValue(builder, DocumentedOAuthProperties.TokenRequestUrl);
        OAuthRedirectUri = GetValue(builder, DocumentedOAuthProperties.RedirectUri);
        OAuthEnableSingleUseRefreshTokens = GetValue(builder, DocumentedOAuthProperties.EnableSingleUseRefreshTokens);

        UseProxy = GetValue(builder, PARAM_USE_PROXY);
        ProxyHost = GetValue(builder, PARAM_PROXY_HOST);
        ProxyPort = GetValue(builder, PARAM_PROXY_PORT);
        ProxyUser = GetValue(builder, PARAM_PROXY_USER);
        ProxyPassword = GetValue(builder, PARAM_PROXY_PASSWORD);
        NonProxyHosts = GetValue(builder, PARAM_NON_PROXY_HOSTS);

        // Runs before the authenticator check. For example, "account=a;authenticator=foo" fails
        // here with the user message, because an unknown authenticator is not an OAuth flow and so
        // requires a user.
        if (RequiresUser() && string.IsNullOrWhiteSpace(User))
        {
            throw new ArgumentException(
                $"The connection string must contain a value for '{PARAM_USER}'.");
        }

        // After this check, Build can treat any authenticator it has not handed to a dedicated
        // builder as either MFA or SSO.
        if (!IsValidAuthenticator())
        {
            throw new ArgumentException(
                $"Invalid Authenticator. Must be '{MFA_AUTHENTICATOR}', '{SSO_AUTHENTICATOR}', '{PAT_AUTHENTICATOR}', '{KEY_PAIR_AUTHENTICATOR}', '{OAUTH_AUTHENTICATOR}', '{OAUTH_AUTHORIZATION_CODE_AUTHENTICATOR}', or '{OAUTH_CLIENT_CREDENTIALS_AUTHENTICATOR}'.");
        }
    }

    /// <summary>
    /// A missing key returns null, or throws when required is set. A key that is present returns
    /// its text even when that text is empty, so callers treat empty and missing alike through
    /// IsNullOrWhiteSpace.
    /// </summary>
    private static string? GetValue(DbConnectionStringBuilder builder, string key, bool required = false)
    {
        if (builder.TryGetValue(key, out object? value))
        {
            return value?.ToString();
        }

        return required
            ? throw new ArgumentException($"The connection string must contain a value for '{key}'.")
            : null;
    }

    /// <summary>
    /// Serializes the stored values again rather than returning the input, so keys are renamed,
    /// reordered or quoted according to the authenticator. Only externalbrowser and
    /// username_password_mfa reach the shared code below the dispatch.
    /// </summary>
    public string Build()
    {
        if (string.Equals(Authenticator, KEY_PAIR_AUTHENTICATOR, StringComparison.OrdinalIgnoreCase))
        {
            return BuildKeyPairAuthenticator();
        }

        if (string.Equals(Authenticator, PAT_AUTHENTICATOR, StringComparison.OrdinalIgnoreCase))
        {
            return BuildProgrammaticAccessTokenAuthenticator();
        }

        if (string.Equals(Authenticator, OAUTH_AUTHENTICATOR, StringComparison.OrdinalIgnoreCase))
        {
            return BuildOAuthAuthenticator();
        }

        if (string.Equals(Authenticator, OAUTH_AUTHORIZATION_CODE_AUTHENTICATOR, StringComparison.OrdinalIgnoreCase))
        {
            return BuildOAuthAuthorizationCodeAuthenticator();
        }

        if (string.Equals(Authenticator, OAUTH_CLIENT_CREDENTIALS_AUTHENTICATOR, StringComparison.OrdinalIgnoreCase))
        {
            return BuildOAuthClientCredentialsAuthenticator();
        }

        // Start with the mandatory parameters
        StringBuilder sb = new($"{PARAM_ACCOUNT}={Account};" +
                               $"{PARAM_USER}={User};" +
                               $"{PARAM_AUTHENTICATOR}={Authenticator}");

        // Warehouse goes right after the mandatory head in every builder, ahead of the common
        // parameters.
        if (!string.IsNullOrWhiteSpace(Warehouse))
        {
            sb.Append($";{PARAM_WAREHOUSE}={Warehouse}");
        }

        // For example, account=acct1, user=u1 and authenticator=externalbrowser give
        // "account=acct1;user=u1;authenticator=externalbrowser;CLIENT_STORE_TEMPORARY_CREDENTIAL=true".
        // MFA gets no such entry here.
        if (string.Equals(Authenticator, SSO_AUTHENTICATOR, StringComparison.OrdinalIgnoreCase))
        {
            // SSO only
            sb.Append(";CLIENT_STORE_TEMPORARY_CREDENTIAL=true");
        }

        // Everything optional, including password and proxy settings, is added by this call and
        // never written in Build itself.
        AppendCommonParameters(sb);

        return sb.ToString();
    }

    /// <summary>
    ///     Appends optional parameters that are common to most authentication methods.
    /// </summary>
    /// <param name="sb">The StringBuilder to append to.</param>
    private void AppendCommonParameters(StringBuilder sb)
    {
        // Optional parameters
        if (!string.IsNullOrWhiteSpace(Database))
        {
            // Read from "database" or "db" but always emitted under the shorter "db" key.
            sb.Append($";{PARAM_DB}={Database}");
        }

        // Each optional key is written only when it holds non-whitespace text, so an empty input
        // value disappears from the output.
        if (!string.IsNullOrWhiteSpace(Schema))
        {
            sb.Append($";{PARAM_SCHEMA}={Schema}");
        }

        if (!string.IsNullOrWhiteSpace(Password))
        {
            // The password is wrapped in double quotes, and embedded quotes are doubled so the
            // value survives separators. For example, the parsed value a"b is written as
            // password="a""b".
            sb.Append($";{PARAM_PASSWORD}=\"{Password.Replace("\"", "\"\"")}\"");
        }

        if (!string.IsNullOrWhiteSpace(Host))
        {
            // The host is wrapped in quotes, but embedded quotes are left as they are.
            sb.Append($";{PARAM_HOST}=\"{Host}\"");
        }

        if (!string.IsNullOrWhiteSpace(Port))
        {
            sb.Append($";{PARAM_PORT}={Port}");
        }

        if (!string.IsNullOrWhiteSpace(Scheme))
        {
            sb.Append($";{PARAM_SCHEME}={Scheme}");
        }

        if (!string.IsNullOrWhiteSpace(Role))
        {
            sb.Append($";{PARAM_ROLE}={Role}");
        }

        // Written only for the value "true", ignoring case, and always in lower case. Any other
        // value is dropped.
        if (!string.IsNullOrWhiteSpace(InsecureMode) && InsecureMode.Equals("true", StringComparison.OrdinalIgnoreCase))
        {
            sb.Append(";insecuremode=true");
        }

        if (!string.IsNullOrWhiteSpace(Passcode))
        {
            sb.Append($";{PARAM_PASSCODE}={Passcode}");
        }

        // Emitted from the parsed boolean, so the output always reads "true" whatever casing the
        // input used.
        if (PasscodeInPassword)
        {
            sb.Append(";passcode_in_password=true");
        }

        if (!string.IsNullOrWhiteSpace(TimeoutSeconds))
        {
            sb.Append($";{PARAM_CONNECTION_TIMEOUT}={TimeoutSeconds}");
        }

        // Proxy keys always come last among the common parameters.
        AppendProxyParameters(sb);
    }

    /// <summary>
    /// Copies each proxy value verbatim under its lower-case key, without quoting, and only when
    /// the value has non-whitespace text.
    /// </summary>
    private void AppendProxyParameters(StringBuilder sb)
    {
        if (!string.IsNullOrWhiteSpace(UseProxy))
        {
            sb.Append($";{PARAM_USE_PROXY}={UseProxy}");
        }

        if (!string.IsNullOrWhiteSpace(ProxyHost))
        {
            sb.Append($";{PARAM_PROXY_HOST}={ProxyHost}");
        }

        if (!string.IsNullOrWhiteSpace(ProxyPort))
        {
            sb.Append($";{PARAM_PROXY_PORT}={ProxyPort}");
        }

        if (!string.IsNullOrWhiteSpace(ProxyUser))
        {
            sb.Append($";{PARAM_PROXY_USER}={ProxyUser}");
        }

        if (!string.IsNullOrWhiteSpace(ProxyPassword))
        {
            sb.Append($";{PARAM_PROXY_PASSWORD}={ProxyPassword}");
        }

        if (!string.IsNullOrWhiteSpace(NonProxyHosts))
        {
            sb.Append($";{PARAM_NON_PROXY_HOSTS}={NonProxyHosts}");
        }
    }

    /// <summary>
    ///     Builds a connection string configured for Snowflake key-pair authentication.
    /// </summary>
    /// <returns>
    ///     A semicolon separated Snowflake connection string that includes account, user and key-pair authenticator detail.
    /// </returns>
    /// <exception cref="ArgumentException">Thrown when the private key path is not provided.</exception>
    /// <remarks>
    ///     Fields for this authenticator:
    ///     - private_key_file: Path to the private key file (required).
    ///     - private_key_passphrase: Passphrase for the private key file (optional).
    /// </remarks>
    private string BuildKeyPairAuthenticator()
    {
        // Validate for empty Private Key Path
        if (string.IsNullOrWhiteSpace(PrivateKeyPath))
        {
            // Checked only when Build runs, not in the constructor, so an instance without a key
            // file can exist until it is serialized.
            throw new ArgumentException("private_key_file is required for key pair authenticator.");
        }

        // The canonical lower-case authenticator is written here, whatever casing the input used.
        StringBuilder sb = new($"{PARAM_ACCOUNT}={Account}" +
                               $";{PARAM_USER}={User}" +
                               $";{PARAM_AUTHENTICATOR}={KEY_PAIR_AUTHENTICATOR}");

        if (!string.IsNullOrWhiteSpace(Warehouse))
        {
            sb.Append($";{PARAM_WAREHOUSE}={Warehouse}");
        }

        // Common parameters come before the key entries, so a password supplied alongside a key
        // pair is written as well.
        AppendCommonParameters(sb);

        // The path is quoted without escaping, while the passphrase below has embedded quotes
        // doubled. The passphrase is always written under the "private_key_pwd" key, whichever key
        // it was read from.
        sb.Append($";{PARAM_PRIVATE_KEY_FILE}=\"{PrivateKeyPath}\"");
        if (!string.IsNullOrWhiteSpace(PrivateKeyPassPhrase))
        {
            sb.Append($";{PARAM_PRIVATE_KEY_PWD}=\"{PrivateKeyPassPhrase.Replace("\"", "\"\"")}\"");
        }

        return sb.ToString();
    }

    /// <summary>
    ///     Builds a connection string that configures Snowflake for programmatic access token authentication.
    /// </summary>
    /// <returns>
    ///     A Snowflake connection string containing the account, user, warehouse (if specified), authenticator, and token.
    /// </returns>
    /// <exception cref="ArgumentException">Thrown when the token argument is not specified.</exception>
    private string BuildProgrammaticAccessTokenAuthenticator()
    {
        // Validated lazily at Build time, like the key file, and the token is written unquoted.
        if (string.IsNullOrWhiteSpace(Token))
        {
            throw new ArgumentException("token argument is required for programmatic access token authenticator.");
        }

        // Start with the mandatory parameters
        StringBuilder sb = new($"{PARAM_ACCOUNT}={Account};" +
                               $"{PARAM_USER}={User};" +
                               $"{PARAM_AUTHENTICATOR}={PAT_AUTHENTICATOR};" +
                               $"{PARAM_TOKEN}={Token}");
        // The token sits in the mandatory head, so the warehouse and the common parameters follow
        // it.
        if (!string.IsNullOrWhiteSpace(Warehouse))
        {
            sb.Append($";{PARAM_WAREHOUSE}={Warehouse}");
        }

        AppendCommonParameters(sb);

        return sb.ToString();
    }

    /// <summary>
    ///     Builds the Snowflake connection string for the <c>authenticator=oauth</c> (Access Token) flow.
    /// </summary>
    /// <exception cref="ArgumentException">Thrown when the token is not specified.</exception>
    private string BuildOAuthAuthenticator()
    {
        // Unlike the other two OAuth flows, this one writes no client, scope or URL keys, only the
        // token.
        if (string.IsNullOrWhiteSpace(Token))
        {
            throw new ArgumentException("token is required for OAuth authenticator.");
        }

        // UserSegment supplies its own trailing semicolon, so an absent user leaves no empty
        // "user=" entry and no doubled separator.
        StringBuilder sb = new($"{PARAM_ACCOUNT}={Account};" +
                               $"{UserSegment()}" +
                               $"{PARAM_AUTHENTICATOR}={OAUTH_AUTHENTICATOR};" +
                               $"{PARAM_TOKEN}={Token}");

        if (!string.IsNullOrWhiteSpace(Warehouse))
        {
            sb.Append($";{PARAM_WAREHOUSE}={Warehouse}");
        }

        // This flow adds the temporary-credential flag directly, because it never calls
        // AppendOAuthParameters.
        sb.Append(";CLIENT_STORE_TEMPORARY_CREDENTIAL=true");

        AppendCommonParameters(sb);

        return sb.ToString();
    }

    /// <summary>
    ///     Builds the Snowflake connection string for the <c>authenticator=oauth_authorization_code</c> flow,
    ///     using the documented OAuth property names.
    /// </summary>
    private string BuildOAuthAuthorizationCodeAuthenticator()
    {
        // Has no Build-time check of its own. The constructor has already required a user for this
        // flow, so UserSegment is never empty here.
        StringBuilder sb = new($"{PARAM_ACCOUNT}={Account};" +
                               $"{UserSegment()}" +
                               $"{PARAM_AUTHENTICATOR}={OAUTH_AUTHORIZATION_CODE_AUTHENTICATOR}");

        if (!string.IsNullOrWhiteSpace(Warehouse))
        {
            sb.Append($";{PARAM_WAREHOUSE}={Warehouse}");
        }

        // The OAuth keys are written in the documented camelCase spelling, before the common
        // parameters.
        AppendOAuthParameters(sb, DocumentedOAuthProperties);
        AppendCommonParameters(sb);

        return sb.ToString();
    }

    /// <summary>
    ///     Builds the Snowflake connection string for the <c>authenticator=oauth_client_credentials</c> flow,
    ///     using the legacy lower-case OAuth property names.
    /// </summary>
    /// <exception cref="ArgumentException">Thrown when the OAuth client id or client secret is not specified.</exception>
    private string BuildOAuthClientCredentialsAuthenticator()
    {
        // Client id and secret are checked only at Build time. For the other OAuth flows these
        // values are optional.
        if (string.IsNullOrWhiteSpace(OAuthClientId))
        {
            throw new ArgumentException("oauthclientid is required for OAuth Client Credentials authenticator.");
        }
        if (string.IsNullOrWhiteSpace(OAuthClientSecret))
        {
            throw new ArgumentException("oauthclientsecret is required for OAuth Client Credentials authenticator.");
        }

        // The user is optional here, because RequiresUser exempts this flow in the constructor.
        StringBuilder sb = new($"{PARAM_ACCOUNT}={Account};" +
                               $"{UserSegment()}" +
                               $"{PARAM_AUTHENTICATOR}={OAUTH_CLIENT_CREDENTIALS_AUTHENTICATOR}");

        if (!string.IsNullOrWhiteSpace(Warehouse))
        {
            sb.Append($";{PARAM_WAREHOUSE}={Warehouse}");
        }

        // The same stored OAuth values are written under the lower-case key spelling for this
        // flow.
        AppendOAuthParameters(sb, LegacyOAuthProperties);
        AppendCommonParameters(sb);

        return sb.ToString();
    }

    /// <summary>
    /// Writes whichever of the seven OAuth values hold text, under the key spelling chosen by the
    /// caller, and copies each value verbatim.
    /// </summary>
    private void AppendOAuthParameters(StringBuilder sb, OAuthPropertyNames names)
    {
        if (!string.IsNullOrWhiteSpace(OAuthClientId))
        {
            sb.Append($";{names.ClientId}={OAuthClientId}");
        }
        if (!string.IsNullOrWhiteSpace(OAuthClientSecret))
        {
            sb.Append($";{names.ClientSecret}={OAuthClientSecret}");
        }
        if (!string.IsNullOrWhiteSpace(OAuthScope))
        {
            sb.Append($";{names.Scope}={OAuthScope}");
        }
        if (!string.IsNullOrWhiteSpace(OAuthAuthorizationUrl))
        {
            sb.Append($";{names.AuthorizationUrl}={OAuthAuthorizationUrl}");
        }
        if (!string.IsNullOrWhiteSpace(OAuthTokenRequestUrl))
        {
            sb.Append($";{names.TokenRequestUrl}={OAuthTokenRequestUrl}");
        }
        if (!string.IsNullOrWhiteSpace(OAuthRedirectUri))
        {
            sb.Append($";{names.RedirectUri}={OAuthRedirectUri}");
        }
        if (!string.IsNullOrWhiteSpace(OAuthEnableSingleUseRefreshTokens))
        {
            sb.Append($";{names.EnableSingleUseRefreshTokens}={OAuthEnableSingleUseRefreshTokens}");
        }

        // Written unconditionally, so both callers get the flag even when no OAuth value was
        // supplied.
        sb.Append(";CLIENT_STORE_TEMPORARY_CREDENTIAL=true");
    }

    /// <summary>
    ///     Checks if the Authenticator is one of <c>username_password_mfa</c>, <c>externalbrowser</c>,
    ///     <c>snowflake_jwt</c>, <c>programmatic_access_token</c>, <c>oauth</c>, <c>oauth_authorization_code</c>
    ///     or <c>oauth_client_credentials</c>.
    /// </summary>
    /// <returns><c>true</c> if the Authenticator is valid, <c>false</c> otherwise.</returns>
    private bool IsValidAuthenticator()
    {
        // Runs after the user check in the constructor, so a null Authenticator cannot get here,
        // because GetValue already threw for a missing key.
        return _validAuthenticators.Contains(Authenticator);
    }

    /// <summary>
    ///     Identifies the OAuth flows (<c>authenticator=oauth</c>, <c>oauth_authorization_code</c> and
    ///     <c>oauth_client_credentials</c>).
    /// </summary>
    private bool IsOAuthFlow()
    {
        // Case-insensitive, matching how Build dispatches to the OAuth builders.
        return string.Equals(Authenticator, OAUTH_AUTHENTICATOR, StringComparison.OrdinalIgnoreCase) ||
               string.Equals(Authenticator, OAUTH_AUTHORIZATION_CODE_AUTHENTICATOR, StringComparison.OrdinalIgnoreCase) ||
               string.Equals(Authenticator, OAUTH_CLIENT_CREDENTIALS_AUTHENTICATOR, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    ///     A user is required for all non-OAuth authenticators and for the <c>oauth_authorization_code</c> flow.
    /// </summary>
    private bool RequiresUser()
    {
        // For example, oauth and oauth_client_credentials return false, while
        // oauth_authorization_code, the four non-OAuth authenticators and any unrecognised value
        // return true.
        return !IsOAuthFlow() || string.Equals(Authenticator, OAUTH_AUTHORIZATION_CODE_AUTHENTICATOR, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    ///     Returns the optional <c>user=...</c> connection string segment (including its trailing semicolon), or
    ///     an empty string when no user is configured for an OAuth flow.
    /// </summary>
    private string UserSegment()
    {
        // Whitespace-only users are treated as absent, the same as null.
        return string.IsNullOrWhiteSpace(User) ? string.Empty : $"{PARAM_USER}={User};";
    }

    /// <summary>
    ///     The OAuth property names used by Snowflake's OAuth flows, either in the documented camelCase form
    ///     or in the legacy lower-case form.
    /// </summary>
    private sealed record OAuthPropertyNames(
        string ClientId,
        string ClientSecret,
        string Scope,
        string AuthorizationUrl,
        string TokenRequestUrl,
        string RedirectUri,
        string EnableSingleUseRefreshTokens);
}
