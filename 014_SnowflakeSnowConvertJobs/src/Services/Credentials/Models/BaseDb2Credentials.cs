using Newtonsoft.Json.Linq;
using System.Diagnostics.CodeAnalysis;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Base class for IBM Db2 credentials. Keeps the abstract base <c>DbCredentials</c>
/// contract (<c>Username</c>, <c>ConnectionTimeout</c>) and selects the concrete
/// subclass by auth method.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class BaseDb2Credentials : DbCredentials
{
    /// <summary>
    /// Standard DB2 listener port, used when the credentials profile omits `port`.
    /// </summary>
    protected const string Db2DefaultPort = "50000";

    /// <summary>
    /// Gets the DB2 authentication method.
    /// </summary>
    public abstract Db2AuthMethod AuthMethod { get; }

    /// <inheritdoc />
    public override Snowflake.SnowConvert.Databases.Abstractions.DbType DbType => Snowflake.SnowConvert.Databases.Abstractions.DbType.Db2;

    /// <summary>
    /// Deserializes the concrete DB2 credentials subclass selected by <c>authMethod</c>.
    /// Called from <see cref="DbCredentials.DeserializeSubclass"/> with the full top-level
    /// JSON object.
    /// </summary>
    public static BaseDb2Credentials DeserializeSubclass(JObject json)
    {
        // A missing authMethod key fails loudly here rather than falling through to the switch; an
        // unknown value is rejected by the default arm below.
        var authMethod = (json["authMethod"] ?? throw new InvalidOperationException("Missing 'authMethod' in DB2 credentials JSON"))
                        .ToObject<Db2AuthMethod>();

        // Only Standard is mapped, so any new Db2AuthMethod member throws NotSupportedException
        // until a case is added here.
        return authMethod switch
        {
            Db2AuthMethod.Standard => json.ToObject<Db2StandardCredentials>()!,
            _ => throw new NotSupportedException($"Unsupported DB2 auth method: {authMethod}")
        };
    }

    /// <summary>Builds the ToToml() table for the base DB2 fields common to all auth methods.</summary>
    protected TomlTable BuildBaseToml()
    {
        // The key names written here must match those FromToml reads back, or a saved profile will
        // not round-trip.
        var table = new TomlTable { ["user"] = Username };

        if (ConnectionTimeout.HasValue)
        {
            table["connection_timeout"] = ConnectionTimeout.Value;
        }

        return table;
    }

    /// <summary>
    /// Factory method to create a DB2 credentials subclass from a TOML table.
    /// Supports:
    /// - Standard (credentials-based) authentication
    /// </summary>
    /// <param name="table">The TOML table containing DB2 credentials</param>
    /// <returns>The appropriate DB2 credentials subclass based on auth_method</returns>
    public static BaseDb2Credentials? FromToml(TomlTable table)
    {
        // Any failure, including a missing auth_method or user key or a connection_timeout that
        // Convert.ToInt32 cannot convert, turns into null instead of an exception.
        try
        {
            var authMethod = table["auth_method"]?.ToString();
            var username = table["user"]?.ToString() ?? string.Empty;

            int? connectionTimeout = table.TryGetValue("connection_timeout", out var timeout)
                ? Convert.ToInt32(timeout) : null;

            // Accepts either the EnumMember value or the enum name, ignoring case.
            if (!EnumMemberParser.TryParse<Db2AuthMethod>(authMethod, true, out var parsedAuthMethod))
            {
                return null;
            }

            // Unlike the Oracle loader, a DB2 profile with a blank user does not load at all.
            if (string.IsNullOrWhiteSpace(username))
            {
                return null;
            }

            return parsedAuthMethod switch
            {
                Db2AuthMethod.Standard => CreateStandardCredentials(table, username, connectionTimeout),
                _ => null
            };
        }
        catch (Exception)
        {
            return null;
        }
    }

    private static Db2StandardCredentials CreateStandardCredentials(
        TomlTable table, string username, int? connectionTimeout)
    {
        // A blank or missing port falls back to 50000 just below, so Port is never empty after
        // loading.
        var resolvedPort = table.TryGetValue("port", out var port) ? port?.ToString() ?? string.Empty : string.Empty;

        return new Db2StandardCredentials
        {
            Username = username,
            ConnectionTimeout = connectionTimeout,
            Host = table.TryGetValue("host", out var host) ? host?.ToString() ?? string.Empty : string.Empty,
            Port = string.IsNullOrWhiteSpace(resolvedPort) ? Db2DefaultPort : resolvedPort,
            Database = table.TryGetValue("database", out var database) ? database?.ToString() ?? string.Empty : string.Empty,
            Password = table.TryGetValue("password", out var password) ? password?.ToString() ?? string.Empty : string.Empty
        };
    }
}
