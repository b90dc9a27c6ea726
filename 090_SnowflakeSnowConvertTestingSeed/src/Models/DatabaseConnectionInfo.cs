using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Connection information for database execution. Supports connection by name or session token.
/// </summary>
public class DatabaseConnectionInfo
{
    /// <summary>
    /// Connection mode constant for session token authentication
    /// </summary>
    public const string SessionTokenKey = "session_token";

    /// <summary>
    /// Connection mode constant for master token authentication
    /// </summary>
    public const string MasterTokenKey = "master_token";

    /// <summary>
    /// Connection mode constant for account
    /// </summary>
    public const string AccountKey = "account";

    /// <summary>
    /// Connection mode constant for user
    /// </summary>
    public const string UserKey = "user";

    /// <summary>
    /// Connection mode constant for role key
    /// </summary>
    public const string RoleKey = "role";

    /// <summary>
    /// Connection mode constant for warehouse key
    /// </summary>
    public const string WarehouseKey = "warehouse";

    /// <summary>
    /// Connection mode constant for host key
    /// </summary>
    public const string HostKey = "host";

    /// <summary>
    /// Connection mode constant for port key
    /// </summary>
    public const string PortKey = "port";

    /// <summary>
    /// Connection mode constant for database key
    /// </summary>
    public const string DatabaseKey = "database";

    /// <summary>
    /// The connection identifier. Used as the connection name in Name mode
    /// or as a label/identifier in Session token mode.
    /// </summary>
    public string? ConnectionId { get; set; }

    /// <summary>
    /// The connection mode that determines how the connection should be established.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public ConnectionMode Mode { get; set; }

    /// <summary>
    /// Additional connection properties that vary by mode.
    /// For SessionToken mode: { "session_token": "...", "master_token": "...", "account": "...", "user": "..." }
    /// </summary>
    public Dictionary<string, string>? AdditionalProperties { get; set; }

    /// <summary>
    /// Creates a new instance for connection by name (current behavior).
    /// </summary>
    /// <param name="connectionName">The connection name</param>
    /// <returns>A new <see cref="DatabaseConnectionInfo" /> instance</returns>
    public static DatabaseConnectionInfo CreateNamed(string connectionName)
    {
        return new DatabaseConnectionInfo
        {
            ConnectionId = connectionName,
            Mode = ConnectionMode.Name
        };
    }

    /// <summary>
    /// Creates a new instance for connection by existing session token (OOB proxy).
    /// </summary>
    /// <param name="sessionToken">The session token from the proxy output</param>
    /// <param name="masterToken">The master token from the initial proxy session or /setup response</param>
    /// <param name="account">The Snowflake account identifier</param>
    /// <param name="user">The Snowflake username</param>
    /// <param name="role">The Snowflake role name (optional, default: NULL)</param>
    /// <param name="warehouse">The Snowflake warehouse name (optional, default: NULL)</param>
    /// <returns>A new <see cref="DatabaseConnectionInfo" /> instance</returns>
    public static DatabaseConnectionInfo CreateSessionToken(
        string sessionToken,
        string masterToken,
        string account,
        string user,
        string? role = null,
        string? warehouse = null)
    {
        // The four required keys always go in; role and warehouse are added only when non-empty so
        // ToConnectionConfig leaves them null and they are omitted from YAML.
        var properties = new Dictionary<string, string>
        {
            [SessionTokenKey] = sessionToken,
            [MasterTokenKey] = masterToken,
            [AccountKey] = account,
            [UserKey] = user
        };
        if (!string.IsNullOrEmpty(role))
        {
            properties[RoleKey] = role;
        }
        if (!string.IsNullOrEmpty(warehouse))
        {
            properties[WarehouseKey] = warehouse;
        }
        // The identifier joins account and user with a dot, e.g. account "acme" and user "bob"
        // give "acme.bob".
        return new DatabaseConnectionInfo
        {
            ConnectionId = account + "." + user, // Use account.user as the identifier
            Mode = ConnectionMode.SessionToken,
            AdditionalProperties = properties
        };
    }

    /// <summary>
    /// Creates a new instance for fixture extraction BEFORE the OOB proxy runs,
    /// using a placeholder connection name.
    /// </summary>
    /// <param name="placeholderName">The placeholder connection name</param>
    /// <returns>A new <see cref="DatabaseConnectionInfo" /> instance</returns>
    public static DatabaseConnectionInfo CreatePlaceholder(string placeholderName)
    {
        // Same shape as CreateNamed; Validate passes as long as the placeholder name is not blank.
        return new DatabaseConnectionInfo
        {
            ConnectionId = placeholderName,
            Mode = ConnectionMode.Name
        };
    }

    /// <summary>
    /// Converts this connection info to a <see cref="ConnectionConfig" /> instance.
    /// </summary>
    /// <returns>A <see cref="ConnectionConfig" /> instance</returns>
    public ConnectionConfig ToConnectionConfig()
    {
        // Mode is always written; only the fields for the active mode are copied below.
        var config = new ConnectionConfig { Mode = ModeToString(Mode) };

        if (Mode == ConnectionMode.Name)
        {
            // A null ConnectionId becomes an empty string so the name key is still emitted in name
            // mode.
            config.Name = ConnectionId ?? string.Empty;
        }
        else if (Mode == ConnectionMode.SessionToken && AdditionalProperties != null)
        {
            // Missing keys leave the matching field null, so it is omitted on serialization; no
            // validation happens here.
            if (AdditionalProperties.TryGetValue(SessionTokenKey, out var tok)) config.SessionToken = tok;
            if (AdditionalProperties.TryGetValue(MasterTokenKey, out var mtok)) config.MasterToken = mtok;
            if (AdditionalProperties.TryGetValue(AccountKey, out var acct)) config.Account = acct;
            if (AdditionalProperties.TryGetValue(UserKey, out var usr)) config.User = usr;
            if (AdditionalProperties.TryGetValue(RoleKey, out var role)) config.Role = role;
            if (AdditionalProperties.TryGetValue(WarehouseKey, out var warehouse)) config.Warehouse = warehouse;
        }
        else if (Mode == ConnectionMode.Credentials && AdditionalProperties != null)
        {
            if (AdditionalProperties.TryGetValue(HostKey, out var host)) config.Host = host;
            // A port that does not parse as an integer is dropped silently and Port stays null.
            if (AdditionalProperties.TryGetValue(PortKey, out var portStr) && int.TryParse(portStr, out var port))
                config.Port = port;
            if (AdditionalProperties.TryGetValue(DatabaseKey, out var db)) config.Database = db;
            if (AdditionalProperties.TryGetValue(UserKey, out var usr)) config.User = usr;
        }

        return config;
    }

    /// <summary>
    /// Validates the connection info for consistency.
    /// </summary>
    /// <exception cref="InvalidOperationException">Thrown when validation fails</exception>
    public void Validate()
    {
        // Credentials mode is not checked here; only session-token and name modes have rules.
        if (Mode == ConnectionMode.SessionToken)
        {
            ValidateSessionTokenMode();
        }
        else if (Mode == ConnectionMode.Name && string.IsNullOrWhiteSpace(ConnectionId))
        {
            throw new InvalidOperationException("ConnectionId is required for 'name' mode.");
        }
    }

    private void ValidateSessionTokenMode()
    {
        if (AdditionalProperties == null)
        {
            throw new InvalidOperationException("AdditionalProperties is required for 'session_token' mode.");
        }

        // A key present with a blank value counts as missing.
        var hasSessionToken = AdditionalProperties.TryGetValue(SessionTokenKey, out var sessionToken) &&
                              !string.IsNullOrWhiteSpace(sessionToken);
        var hasMasterToken = AdditionalProperties.TryGetValue(MasterTokenKey, out var masterToken) &&
                             !string.IsNullOrWhiteSpace(masterToken);

        // The three checks split the token cases so the error names the token actually missing;
        // both present is the only passing case.
        if (!hasSessionToken && !hasMasterToken)
        {
            throw new InvalidOperationException(
                "Session token mode requires both 'session_token' and 'master_token' in AdditionalProperties.");
        }

        if (hasSessionToken && !hasMasterToken)
        {
            throw new InvalidOperationException(
                "When using a session token, you must provide the corresponding master token.");
        }

        if (hasMasterToken && !hasSessionToken)
        {
            throw new InvalidOperationException(
                "When using a master token, you must provide the corresponding session token.");
        }

        // Account and user must be present and non-blank; role and warehouse stay optional.
        if (!AdditionalProperties.ContainsKey(AccountKey) ||
            string.IsNullOrWhiteSpace(AdditionalProperties[AccountKey]))
        {
            throw new InvalidOperationException("Session token mode requires 'account' in AdditionalProperties.");
        }

        if (!AdditionalProperties.ContainsKey(UserKey) || string.IsNullOrWhiteSpace(AdditionalProperties[UserKey]))
        {
            throw new InvalidOperationException("Session token mode requires 'user' in AdditionalProperties.");
        }
    }

    /// <summary>
    /// Session-token mode writes "session_token", the same string as the property key, and other
    /// modes fall back to their lower-cased enum name.
    /// </summary>
    private static string ModeToString(ConnectionMode mode) => mode switch
    {
        ConnectionMode.Name => "name",
        ConnectionMode.SessionToken => SessionTokenKey,
        ConnectionMode.Credentials => "credentials",
        _ => mode.ToString().ToLowerInvariant()
    };
}
