/*
 * Models a Snowflake connection's credentials and converts them among a driver connection string,
 * a TOML table and a data-validation target, and back from JSON or TOML. Subclasses choose the
 * auth method and supply the authenticator, the credential-cache flag and the secret-bearing
 * parts. BuildBaseConnectionString and BuildBaseToml emit the shared fields, and the subclass
 * appends its own to the returned builder or table. FromToml and DeserializeSubclass go the other
 * way, picking the subclass from the authenticator or authMethod value. TOML reading falls back to
 * Standard when no authenticator is given.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using System.Text;
using System.Text.Json;
using Tomlyn.Model;
using Tomlyn;
using System;
using System.IO;
using System.Diagnostics;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// ConnectionTimeout, Username and Id are declared outside this class; the subclasses shown
/// override ConnectionTimeout so its getter returns a default when _timeout is null.
/// </summary>
public abstract class BaseSnowflakeCredentials : DbCredentials, IDataValidationTargetConnection
{
    public override DbType DbType => DbType.Snowflake;

    /// <summary>
    /// Required at construction; the TOML readers set it to an empty string when the account key is
    /// missing.
    /// </summary>
    public required string Account { get; set; }

    public string? Warehouse { get; set; }

    public string? Host { get; set; }

    /// <summary>
    /// Kept as text and passed through unparsed into both the connection string and TOML.
    /// </summary>
    public string? Port { get; set; }

    public string? Database { get; set; }

    public string? Schema { get; set; }

    public string? Role { get; set; }

    private const string UserRequiredErrorMessage = "User is required for your Snowflake Connection.";

    /// <summary>
    /// Backs the ConnectionTimeout overrides in subclasses; null means use the subclass default,
    /// which is 15 seconds for PAT and 60 for Standard and SSO.
    /// </summary>
    protected int? _timeout;
    protected const int DefaultShortConnectionTimeout = 15;
    protected const int DefaultLongConnectionTimeout = 60;

    /// <summary>
    /// Picks the concrete type from the authMethod property, then deserializes the whole object
    /// into that type, so the remaining properties bind to that subclass's members. Each listed
    /// value maps to one subclass; any other parsed value throws NotSupportedException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static BaseSnowflakeCredentials DeserializeSubclass(Newtonsoft.Json.Linq.JObject json)
    {
        var authType = json["authMethod"]!.ToObject<SnowflakeAuthMethod>();

        return authType switch
        {
            SnowflakeAuthMethod.Standard => json.ToObject<SnowflakeStandardCredentials>()!,
            SnowflakeAuthMethod.ProgrammaticAccessToken => json.ToObject<SnowflakePatCredentials>()!,
            SnowflakeAuthMethod.KeyPair => json.ToObject<SnowflakeKeyPairCredentials>()!,
            SnowflakeAuthMethod.SingleSignOn => json.ToObject<SnowflakeSsoCredentials>()!,
            SnowflakeAuthMethod.OAuth => json.ToObject<SnowflakeOAuthCredentials>()!,
            SnowflakeAuthMethod.OAuthAuthorizationCode => json.ToObject<SnowflakeOAuthAuthCodeCredentials>()!,
            SnowflakeAuthMethod.OAuthClientCredentials => json.ToObject<SnowflakeOAuthClientCredentialsCredentials>()!,
            _ => throw new NotSupportedException($"Unsupported Snowflake auth method: {authType}"),
        };
    }

    /// <summary>
    /// Returns the builder rather than a string so each subclass can append its secret keys before
    /// calling ToString.
    /// </summary>
    protected StringBuilder BuildBaseConnectionString()
    {
        // Every value is trimmed for the connection string only; BuildBaseToml writes the raw,
        // untrimmed values.
        var account = Account.Trim();
        var host = Host?.Trim();
        var username = Username.Trim();
        var port = Port?.Trim();
        var role = Role?.Trim();
        var database = Database?.Trim();
        var warehouse = Warehouse?.Trim();
        var schema = Schema?.Trim();
        var connectionTimeout = ConnectionTimeout?.ToString();

        var builder = new StringBuilder();

        // account and authenticator are always emitted and come first. Every other key is added
        // only when its trimmed value is non-empty, so a whitespace-only Role, for example, leaves
        // no role= entry.
        builder.Append($"account={account};")
            .Append($"authenticator={AuthenticatorForConnectionString};");

        if (!string.IsNullOrEmpty(host))
        {
            // The Host field accepts a user-pasted URL, which can carry a scheme and a "/" path;
            // only the host name is kept, and underscores in its first dotted label become hyphens.
            var uriCandidate = host.Contains("://") ? host : "https://" + host;
            // When parsing succeeds, the scheme, port and path are dropped and only the host name
            // is kept; when it fails, only trailing slashes are removed from the raw text.
            if (Uri.TryCreate(uriCandidate, UriKind.Absolute, out var uri))
            {
                host = uri.Host;
            }
            else
            {
                host = host.TrimEnd('/');
            }

            // Only the first dotted label is rewritten: "a_b.c_d" becomes "a-b.c_d", and a value
            // with no dot, such as "a_b", becomes "a-b" as a whole.
            var dotIndex = host.IndexOf('.');
            var accountLabel = dotIndex < 0 ? host : host[..dotIndex];
            host = accountLabel.Replace('_', '-') + host[accountLabel.Length..];

            builder.Append($"host={host};");
        }


        if (!string.IsNullOrEmpty(username))
        {
            builder.Append($"user={username};");
        }
        if (!string.IsNullOrEmpty(port))
        {
            builder.Append($"port={port};");
        }
        if (!string.IsNullOrEmpty(role))
        {
            builder.Append($"role={role};");
        }
        if (!string.IsNullOrEmpty(database))
        {
            builder.Append($"database={database};");
        }
        // Like the other fields, an empty warehouse is omitted.
        if (!string.IsNullOrEmpty(warehouse))
        {
            builder.Append($"warehouse={warehouse};");
        }
        if (!string.IsNullOrEmpty(schema))
        {
            builder.Append($"schema={schema};");
        }
        // For the subclasses shown, ConnectionTimeout falls back to a default when unset, so this
        // key is always present, e.g. connection_timeout=60; for Standard.
        if (!string.IsNullOrEmpty(connectionTimeout))
        {
            builder.Append($"connection_timeout={connectionTimeout};");
        }

        // Lets the driver cache temporary credentials (SSO and MFA tokens) so that
        // repeated logins don't prompt again.
        if (EnableTemporaryCredentialCache)
        {
            builder.Append("client_store_temporary_credential=true;");
        }

        // Proxy settings go last among the shared keys; the subclass then appends its auth keys
        // after them.
        AppendProxySettings(builder);

        return builder;
    }

    // Forwards the proxy configuration read from environment variables into the connection string.
    private static void AppendProxySettings(StringBuilder builder)
    {
        // A null result means no proxy configuration was found, and nothing is appended.
        var env = SnowflakeProxyEnvironmentReader.TryRead();
        if (env is null) return;
        SnowflakeProxyEnvironmentReader.AppendToConnectionString(builder, env);
    }

    /// <summary>
    /// Builds the base TOML table with the fields common to all credential types.
    /// Subclasses call this and then add their auth-specific fields.
    /// </summary>
    protected TomlTable BuildBaseToml()
    {
        // user and account are always written, even when empty; the optional keys below follow
        // only when non-empty.
        var model = new TomlTable
        {
            ["user"] = Username,
            ["account"] = Account,
        };

        // With the subclasses' default getters this is always set, so a saved TOML records the
        // default (for example 15 for PAT) even if no timeout was chosen.
        if (ConnectionTimeout.HasValue)
        {
            model["connection_timeout"] = ConnectionTimeout.Value;
        }

        if (!string.IsNullOrEmpty(Warehouse))
        {
            model["warehouse"] = Warehouse;
        }
        if (!string.IsNullOrEmpty(Database))
        {
            model["database"] = Database;
        }

        if (!string.IsNullOrEmpty(Schema))
        {
            model["schema"] = Schema;
        }
        if (!string.IsNullOrEmpty(Role))
        {
            model["role"] = Role;
        }
        if (!string.IsNullOrEmpty(Host))
        {
            model["host"] = Host;
        }
        if (!string.IsNullOrEmpty(Port))
        {
            model["port"] = Port;
        }

        return model;
    }

    /// <summary>
    /// Returns the trimmed contents of the file named by token_file_path, or null when that key is
    /// missing or empty. Any read error becomes a NotSupportedException carrying the path and the
    /// original message.
    /// </summary>
    private static string? ReadTokenFromFile(TomlTable table)
    {
        if (table.TryGetValue("token_file_path", out var tokenFilePath) && !string.IsNullOrEmpty(tokenFilePath?.ToString()))
        {
            try
            {
                return File.ReadAllText(tokenFilePath.ToString()!).Trim();
            }
            catch (Exception ex)
            {
                throw new NotSupportedException($"Failed to read token from file: {tokenFilePath}: {ex.Message}");
            }
        }
        return null;
    }


    /// <summary>
    /// A non-null override replaces the stored database; empty optional fields become null so the
    /// validation run omits them. The connection's saved name goes with it, so the validation reads
    /// that connection.
    /// </summary>
    public SnowflakeConnection ToDataValidationTarget(string? targetDatabaseOverride)
    {
        // Because the override uses ??, an empty-string override still replaces Database, and
        // Database itself is passed as it is rather than turned to null. Port and
        // ConnectionTimeout are not carried over.
        return new SnowflakeConnection
        {
            ConnectionName = Id,
            Account = Account,
            Username = Username,
            Database = targetDatabaseOverride ?? Database,
            Schema = !string.IsNullOrEmpty(Schema) ? Schema : null,
            Warehouse = !string.IsNullOrEmpty(Warehouse) ? Warehouse : null,
            Role = !string.IsNullOrEmpty(Role) ? Role : null,
            Host = !string.IsNullOrEmpty(Host) ? Host : null,
            Auth = BuildDataValidationAuth(),
        };
    }

    /// <summary>
    /// Carries only the method name; subclasses with a secret override this to add it, as PAT and
    /// Standard do.
    /// </summary>
    protected virtual SnowflakeAuth BuildDataValidationAuth()
    {
        return new SnowflakeAuth
        {
            Method = MapDataValidationAuthMethod(AuthMethod),
        };
    }

    /// <summary>
    /// Standard and ProgrammaticAccessToken share "username_password_mfa", and the PAT subclass
    /// sends its token in the password slot. Any method not listed throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    protected static string MapDataValidationAuthMethod(SnowflakeAuthMethod authMethod)
    {
        return authMethod switch
        {
            SnowflakeAuthMethod.KeyPair => "snowflake_jwt",
            SnowflakeAuthMethod.SingleSignOn => "externalbrowser",
            SnowflakeAuthMethod.Standard => "username_password_mfa",
            SnowflakeAuthMethod.ProgrammaticAccessToken => "username_password_mfa",
            SnowflakeAuthMethod.OAuth => "oauth",
            SnowflakeAuthMethod.OAuthAuthorizationCode => "oauth_authorization_code",
            SnowflakeAuthMethod.OAuthClientCredentials => "oauth_client_credentials",
            _ => throw new ArgumentOutOfRangeException(nameof(authMethod), authMethod, "Unsupported Snowflake authentication method for data validation"),
        };
    }

    /// <summary>
    /// The auth method this subclass represents; it is what MapDataValidationAuthMethod translates.
    /// </summary>
    public abstract SnowflakeAuthMethod AuthMethod { get; }

    /// <summary>
    /// The authenticator value written into the connection string right after account.
    /// </summary>
    protected abstract string AuthenticatorForConnectionString { get; }

    /// <summary>
    /// When true, BuildBaseConnectionString adds client_store_temporary_credential=true.
    /// </summary>
    protected abstract bool EnableTemporaryCredentialCache { get; }

    /// <summary>
    /// Parses a TOML table into the appropriate Snowflake credential subclass
    /// based on the "authenticator" field.
    /// </summary>
    public static BaseSnowflakeCredentials FromToml(TomlTable table)
    {
        // Missing keys are tolerated: a missing user becomes an empty string and a missing
        // connection_timeout becomes null.
        table.TryGetValue("authenticator", out var authenticatorValue);
        var user = table.TryGetValue("user", out var userValue) ? userValue?.ToString() ?? string.Empty : string.Empty;
        // Convert.ToInt32 accepts a TOML integer or a numeric string, so 30 and "30" both give 30;
        // a non-numeric string or a value outside the int range throws.
        int? connectionTimeout = table.TryGetValue("connection_timeout", out var connectionTimeoutValue) ? Convert.ToInt32(connectionTimeoutValue) : null;

        // Without an authenticator, fall back to standard credentials
        if (authenticatorValue is null)
        {
            if (string.IsNullOrWhiteSpace(user))
            {
                throw new NotSupportedException(UserRequiredErrorMessage);
            }
            return CreateSnowflakeStandardCredentials(table, user, connectionTimeout);
        }

        // An authenticator that is present but does not parse to a SnowflakeAuthMethod is rejected
        // rather than defaulted.
        if (!EnumMemberParser.TryParse<SnowflakeAuthMethod>(authenticatorValue?.ToString(), true, out var authMethod))
        {
            throw new NotSupportedException($"Unable to parse Snowflake authenticator: {authenticatorValue}.");
        }

        // Here the user check depends on RequiresUser, so methods for which it is false accept an
        // empty user; the path without an authenticator above always demands one.
        if (authMethod.RequiresUser() && string.IsNullOrWhiteSpace(user))
        {
            throw new NotSupportedException(UserRequiredErrorMessage);
        }

        // Snowflake and Standard both produce standard credentials; a value that parses but is not
        // listed throws InvalidOperationException.
        return authMethod switch
        {
            SnowflakeAuthMethod.Standard or SnowflakeAuthMethod.Snowflake
                => CreateSnowflakeStandardCredentials(table, user, connectionTimeout),
            SnowflakeAuthMethod.ProgrammaticAccessToken
                => CreateSnowflakePatCredentials(table, user, connectionTimeout),
            SnowflakeAuthMethod.SingleSignOn
                => CreateSnowflakeSsoCredentials(table, user, connectionTimeout),
            SnowflakeAuthMethod.KeyPair
                => CreateSnowflakeKeyPairCredentials(table, user, connectionTimeout),
            SnowflakeAuthMethod.OAuth
                => CreateSnowflakeOAuthCredentials(table, user, connectionTimeout),
            SnowflakeAuthMethod.OAuthAuthorizationCode
                => CreateSnowflakeOAuthAuthCodeCredentials(table, user, connectionTimeout),
            SnowflakeAuthMethod.OAuthClientCredentials
                => CreateSnowflakeOAuthClientCredentialsCredentials(table, user, connectionTimeout),
            _
                => throw new InvalidOperationException($"Invalid authenticator {authMethod}"),
        };
    }

    /// <summary>
    /// Environment.GetEnvironmentVariable returns null when the variable is unset; the caller then
    /// falls back to an empty string.
    /// </summary>
    private static string GetPassKey()
    {
        return Environment.GetEnvironmentVariable("PRIVATE_KEY_PASSPHRASE")!;
    }

    /// <summary>
    /// Order sets precedence: with private_key_file_pwd = "x" and private_key_password = "y", the
    /// passphrase is "x".
    /// </summary>
    private static readonly string[] PrivateKeyPassphraseTomlKeys =
    {
        "private_key_passphrase",
        "private_key_file_pwd",
        "private_key_password",
    };

    /// <summary>
    /// A key that is present but has a null or empty value is skipped, and the search goes on to
    /// the next alias.
    /// </summary>
    private static string? GetTomlPassphrase(TomlTable table)
    {
        foreach (var key in PrivateKeyPassphraseTomlKeys)
        {
            if (!table.TryGetValue(key, out var raw)) continue;
            var value = raw?.ToString();
            if (!string.IsNullOrEmpty(value)) return value;
        }
        return null;
    }

    /// <summary>
    /// Account and Password default to an empty string when absent, and every optional field
    /// defaults to null. Each value goes through ToString, so a TOML number such as port = 443
    /// becomes "443".
    /// </summary>
    private static SnowflakeStandardCredentials CreateSnowflakeStandardCredentials(TomlTable table, string username, int? connectionTimeout) =>
        new()
        {
            Username = username,
            Account = table.TryGetValue("account", out var a) ? a?.ToString() ?? string.Empty : string.Empty,
            Password = table.TryGetValue("password", out var p) ? p?.ToString() ?? string.Empty : string.Empty,
            Passcode = table.TryGetValue("passcode", out var pc) ? pc?.ToString() : null,
            Warehouse = table.TryGetValue("warehouse", out var w) ? w?.ToString() : null,
            Database = table.TryGetValue("database", out var d) ? d?.ToString() : null,
            Schema = table.TryGetValue("schema", out var s) ? s?.ToString() : null,
            Role = table.TryGetValue("role", out var r) ? r?.ToString() : null,
            Host = table.TryGetValue("host", out var h) ? h?.ToString() : null,
            Port = table.TryGetValue("port", out var port) ? port?.ToString() : null,
            ConnectionTimeout = connectionTimeout
        };

    private static SnowflakePatCredentials CreateSnowflakePatCredentials(TomlTable table, string username, int? connectionTimeout)
    {
        // An inline token takes precedence; token_file_path is read only when token is missing or
        // empty.
        var token = table.TryGetValue("token", out var t) ? t?.ToString() ?? string.Empty : string.Empty;
        if (string.IsNullOrEmpty(token))
        {
            token = ReadTokenFromFile(table);
        }
        return new()
        {
            Username = username,
            Account = table.TryGetValue("account", out var a) ? a?.ToString() ?? string.Empty : string.Empty,
            Pat = token!,
            Warehouse = table.TryGetValue("warehouse", out var w) ? w?.ToString() : null,
            Database = table.TryGetValue("database", out var d) ? d?.ToString() : null,
            Schema = table.TryGetValue("schema", out var s) ? s?.ToString() : null,
            Role = table.TryGetValue("role", out var r) ? r?.ToString() : null,
            Host = table.TryGetValue("host", out var h) ? h?.ToString() : null,
            Port = table.TryGetValue("port", out var port) ? port?.ToString() : null,
            ConnectionTimeout = connectionTimeout
        };
    }

    /// <summary>
    /// sso_url is optional and stays null when absent; no secret is read for SSO.
    /// </summary>
    private static SnowflakeSsoCredentials CreateSnowflakeSsoCredentials(TomlTable table, string username, int? connectionTimeout) =>
        new()
        {
            Username = username,
            Account = table.TryGetValue("account", out var a) ? a?.ToString() ?? string.Empty : string.Empty,
            SsoUrl = table.TryGetValue("sso_url", out var u) ? u?.ToString() : null,
            Warehouse = table.TryGetValue("warehouse", out var w) ? w?.ToString() : null,
            Database = table.TryGetValue("database", out var d) ? d?.ToString() : null,
            Schema = table.TryGetValue("schema", out var s) ? s?.ToString() : null,
            Role = table.TryGetValue("role", out var r) ? r?.ToString() : null,
            Host = table.TryGetValue("host", out var h) ? h?.ToString() : null,
            Port = table.TryGetValue("port", out var port) ? port?.ToString() : null,
            ConnectionTimeout = connectionTimeout
        };

    private static SnowflakeKeyPairCredentials CreateSnowflakeKeyPairCredentials(TomlTable table, string username, int? connectionTimeout)
    {
        // Try all known aliases; fall back to the PRIVATE_KEY_PASSPHRASE environment variable.
        var passphrase = GetTomlPassphrase(table) ?? GetPassKey() ?? string.Empty;
        // private_key_file wins over private_key_path; with neither, the path is an empty string.
        return new()
        {
            Username = username,
            Account = table.TryGetValue("account", out var a) ? a?.ToString() ?? string.Empty : string.Empty,
            PrivateKeyPath = table.TryGetValue("private_key_file", out var f) ? f?.ToString()
                : table.TryGetValue("private_key_path", out var f2) ? f2?.ToString()
                : string.Empty,
            PrivateKeyPassphrase = passphrase,
            Warehouse = table.TryGetValue("warehouse", out var w) ? w?.ToString() : null,
            Database = table.TryGetValue("database", out var d) ? d?.ToString() : null,
            Schema = table.TryGetValue("schema", out var s) ? s?.ToString() : null,
            Role = table.TryGetValue("role", out var r) ? r?.ToString() : null,
            Host = table.TryGetValue("host", out var h) ? h?.ToString() : null,
            Port = table.TryGetValue("port", out var port) ? port?.ToString() : null,
            ConnectionTimeout = connectionTimeout
        };
    }

    private static SnowflakeOAuthCredentials CreateSnowflakeOAuthCredentials(TomlTable table, string username, int? connectionTimeout)
    {
        // The file is read before the inline token is checked, so an unreadable token_file_path
        // throws even when token is set. Otherwise a non-empty inline token replaces the file
        // content, and with neither a NotSupportedException is thrown.
        var token = ReadTokenFromFile(table);
        if (table.TryGetValue("token", out var t) && !string.IsNullOrEmpty(t?.ToString()))
        {
            token = t.ToString()!;
        }
        else if (string.IsNullOrEmpty(token))
        {
            throw new NotSupportedException("OAuth authentication requires either 'token' or 'token_file_path' to be set.");
        }

        return new()
        {
            Username = username,
            Account = table.TryGetValue("account", out var a) ? a?.ToString() ?? string.Empty : string.Empty,
            Token = token,
            Warehouse = table.TryGetValue("warehouse", out var w) ? w?.ToString() : null,
            Database = table.TryGetValue("database", out var d) ? d?.ToString() : null,
            Schema = table.TryGetValue("schema", out var s) ? s?.ToString() : null,
            Role = table.TryGetValue("role", out var r) ? r?.ToString() : null,
            Host = table.TryGetValue("host", out var h) ? h?.ToString() : null,
            Port = table.TryGetValue("port", out var port) ? port?.ToString() : null,
            ConnectionTimeout = connectionTimeout
        };
    }

    /// <summary>
    /// These keys only trigger a warning through WarnUnsupportedOAuthKeys; no credential field
    /// reads them.
    /// </summary>
    private static readonly string[] UnsupportedOAuthTomlKeys =
    {
        "oauth_enable_pkce",
        "oauth_disable_pkce",
        "oauth_enable_refresh_tokens",
    };

    /// <summary>
    /// Emits one Trace warning for each listed key present in the table, whatever its value; it
    /// neither throws nor removes the key.
    /// </summary>
    private static void WarnUnsupportedOAuthKeys(TomlTable table)
    {
        foreach (var key in UnsupportedOAuthTomlKeys)
        {
            if (table.ContainsKey(key))
            {
                Trace.TraceWarning(
                    "OAuth connection parameter '{0}' is not supported by the .NET Snowflake driver and will be ignored.",
                    key);
            }
        }
    }

    /// <summary>
    /// Every OAuth field is optional and stays null when absent;
    /// oauth_enable_single_use_refresh_tokens is kept as its text form, not as a bool.
    /// </summary>
    private static SnowflakeOAuthAuthCodeCredentials CreateSnowflakeOAuthAuthCodeCredentials(TomlTable table, string username, int? connectionTimeout)
    {
        WarnUnsupportedOAuthKeys(table);
        return new()
        {
            Username = username,
            Account = table.TryGetValue("account", out var a) ? a?.ToString() ?? string.Empty : string.Empty,
            OAuthClientId = table.TryGetValue("oauth_client_id", out var ci) ? ci?.ToString() : null,
            OAuthClientSecret = table.TryGetValue("oauth_client_secret", out var cs) ? cs?.ToString() : null,
            OAuthScope = table.TryGetValue("oauth_scope", out var s) ? s?.ToString() : null,
            OAuthAuthorizationUrl = table.TryGetValue("oauth_authorization_url", out var au) ? au?.ToString() : null,
            OAuthTokenRequestUrl = table.TryGetValue("oauth_token_request_url", out var tu) ? tu?.ToString() : null,
            OAuthRedirectUri = table.TryGetValue("oauth_redirect_uri", out var ri) ? ri?.ToString() : null,
            OAuthEnableSingleUseRefreshTokens = table.TryGetValue("oauth_enable_single_use_refresh_tokens", out var su) ? su?.ToString() : null,
            Warehouse = table.TryGetValue("warehouse", out var w) ? w?.ToString() : null,
            Database = table.TryGetValue("database", out var d) ? d?.ToString() : null,
            Schema = table.TryGetValue("schema", out var sc) ? sc?.ToString() : null,
            Role = table.TryGetValue("role", out var r) ? r?.ToString() : null,
            Host = table.TryGetValue("host", out var h) ? h?.ToString() : null,
            Port = table.TryGetValue("port", out var port) ? port?.ToString() : null,
            ConnectionTimeout = connectionTimeout
        };
    }

    /// <summary>
    /// Unlike the authorization-code reader, client id and secret default to an empty string rather
    /// than null, and no authorization URL or single-use refresh token setting is read.
    /// </summary>
    private static SnowflakeOAuthClientCredentialsCredentials CreateSnowflakeOAuthClientCredentialsCredentials(TomlTable table, string username, int? connectionTimeout)
    {
        WarnUnsupportedOAuthKeys(table);
        return new()
        {
            Username = username,
            Account = table.TryGetValue("account", out var a) ? a?.ToString() ?? string.Empty : string.Empty,
            OAuthClientId = table.TryGetValue("oauth_client_id", out var ci) ? ci?.ToString() ?? string.Empty : string.Empty,
            OAuthClientSecret = table.TryGetValue("oauth_client_secret", out var cs) ? cs?.ToString() ?? string.Empty : string.Empty,
            OAuthScope = table.TryGetValue("oauth_scope", out var s) ? s?.ToString() : null,
            OAuthTokenRequestUrl = table.TryGetValue("oauth_token_request_url", out var tu) ? tu?.ToString() : null,
            OAuthRedirectUri = table.TryGetValue("oauth_redirect_uri", out var ri) ? ri?.ToString() : null,
            Warehouse = table.TryGetValue("warehouse", out var w) ? w?.ToString() : null,
            Database = table.TryGetValue("database", out var d) ? d?.ToString() : null,
            Schema = table.TryGetValue("schema", out var sc) ? sc?.ToString() : null,
            Role = table.TryGetValue("role", out var r) ? r?.ToString() : null,
            Host = table.TryGetValue("host", out var h) ? h?.ToString() : null,
            Port = table.TryGetValue("port", out var port) ? port?.ToString() : null,
            ConnectionTimeout = connectionTimeout
        };
    }
}
