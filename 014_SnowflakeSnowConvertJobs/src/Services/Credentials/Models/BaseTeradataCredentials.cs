/*
 * Holds the Teradata connection fields shared by the standard and LDAP credential subclasses, plus
 * their conversion to and from JSON, TOML and connection strings. Reading from JSON and from TOML
 * both dispatch on the auth method to build the matching subclass. The subclasses supply the
 * password through GetPassword, reuse BuildConnectionString and BuildBaseToml, and add their own
 * auth_method and password keys. Port stays a string throughout and becomes an integer only in
 * ParsePort.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Teradata authentication base class. Subclasses exist for the standard and LDAP methods.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class BaseTeradataCredentials : DbCredentials
{
    protected const string TeradataDefaultPort = "1025";

    public override DbType DbType => DbType.Teradata;

    public required string Host { get; set; }

    public required string Database { get; set; }

    public string? Port { get; set; }

    public abstract TeradataAuthMethod AuthMethod { get; }

    protected abstract string GetPassword();

    /// <summary>
    /// Deserializes a Teradata credentials object based on the authMethod discriminator in the JSON.
    /// </summary>
    public static BaseTeradataCredentials DeserializeSubclass(JObject json)
    {
        // A missing authMethod throws instead of defaulting. A value that converts to an enum
        // member with no case below throws NotSupportedException. The chosen subclass is then
        // bound from the whole JSON object.
        var authMethodToken = json["authMethod"]
            ?? throw new System.InvalidOperationException("Missing 'authMethod' in Teradata credentials JSON");

        var authMethod = authMethodToken.ToObject<TeradataAuthMethod>();
        return authMethod switch
        {
            TeradataAuthMethod.Standard => json.ToObject<TeradataStandardCredentials>()!,
            TeradataAuthMethod.Ldap => json.ToObject<TeradataLdapCredentials>()!,
            _ => throw new System.NotSupportedException($"Unsupported Teradata auth method: {authMethod}")
        };
    }

    /// <summary>
    /// Builds a key=value string with DbConnectionStringBuilder, adding the optional parts only
    /// when they are set, so a blank Port or an absent timeout is left out. A semicolon is appended
    /// to the builder's output, and the string is returned as an already completed task.
    /// </summary>
    protected Task<string> BuildConnectionString(string? authenticationMechanism = null)
    {
        var builder = new System.Data.Common.DbConnectionStringBuilder
        {
            ["Data Source"] = Host,
            ["Database"] = Database,
            ["User ID"] = Username,
            ["Password"] = GetPassword()
        };

        if (!string.IsNullOrWhiteSpace(authenticationMechanism))
        {
            builder["Authentication Mechanism"] = authenticationMechanism;
        }

        if (!string.IsNullOrWhiteSpace(Port))
        {
            builder["Port Number"] = Port;
        }

        if (ConnectionTimeout.HasValue)
        {
            builder["Connection Timeout"] = ConnectionTimeout.Value;
        }

        return Task.FromResult(builder.ConnectionString + ";");
    }

    /// <summary>
    /// When Port is null or whitespace this returns 1025. A non-numeric Port makes int.Parse throw
    /// FormatException, which propagates to the caller.
    /// </summary>
    protected int ParsePort() =>
        string.IsNullOrWhiteSpace(Port) ? int.Parse(TeradataDefaultPort) : int.Parse(Port);

    protected Tomlyn.Model.TomlTable BuildBaseToml()
    {
        var table = new Tomlyn.Model.TomlTable
        {
            ["user"] = Username,
            ["host"] = Host,
            ["database"] = Database
        };

        // Port is written whenever it is non-empty, and the timeout only when it has a value, so
        // an unset port stays absent from the file.
        if (!string.IsNullOrEmpty(Port))
        {
            table["port"] = Port;
        }

        if (ConnectionTimeout.HasValue)
        {
            table["connection_timeout"] = ConnectionTimeout.Value;
        }

        return table;
    }

    /// <summary>
    /// Returns null instead of throwing on any problem: an auth_method that does not parse, an enum
    /// value without a case, or any exception while reading the table.
    /// </summary>
    public static BaseTeradataCredentials? FromToml(Tomlyn.Model.TomlTable table)
    {
        try
        {
            var authMethodStr = table["auth_method"]?.ToString();
            var username = table["user"]?.ToString() ?? string.Empty;
            // The connection_timeout key is optional. A value Convert.ToInt32 cannot handle,
            // whether non-numeric or out of int range, throws into the catch below and yields
            // null.
            var connectionTimeout = table.TryGetValue("connection_timeout", out var ct) ? Convert.ToInt32(ct) : (int?)null;

            if (!EnumMemberParser.TryParse<TeradataAuthMethod>(authMethodStr, true, out var authMethod))
                return null;

            return authMethod switch
            {
                TeradataAuthMethod.Standard => CreateStandardCredentials(table, username, connectionTimeout),
                TeradataAuthMethod.Ldap => CreateLdapCredentials(table, username, connectionTimeout),
                _ => null
            };
        }
        catch (System.Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Both factories read the same keys. An absent or null host, database or password falls back
    /// to an empty string, while an absent port stays null so ParsePort later supplies 1025.
    /// </summary>
    private static TeradataStandardCredentials CreateStandardCredentials(
        Tomlyn.Model.TomlTable table, string username, int? connectionTimeout)
    {
        return new TeradataStandardCredentials
        {
            Username = username,
            Host = table.TryGetValue("host", out var host) ? host?.ToString() ?? string.Empty : string.Empty,
            Database = table.TryGetValue("database", out var db) ? db?.ToString() ?? string.Empty : string.Empty,
            Password = table.TryGetValue("password", out var pwd) ? pwd?.ToString() ?? string.Empty : string.Empty,
            Port = table.TryGetValue("port", out var port) ? port?.ToString() : null,
            ConnectionTimeout = connectionTimeout
        };
    }

    private static TeradataLdapCredentials CreateLdapCredentials(
        Tomlyn.Model.TomlTable table, string username, int? connectionTimeout)
    {
        var creds = new TeradataLdapCredentials
        {
            Username = username,
            Host = table.TryGetValue("host", out var host) ? host?.ToString() ?? string.Empty : string.Empty,
            Database = table.TryGetValue("database", out var db) ? db?.ToString() ?? string.Empty : string.Empty,
            Password = table.TryGetValue("password", out var pwd) ? pwd?.ToString() ?? string.Empty : string.Empty,
            Port = table.TryGetValue("port", out var port) ? port?.ToString() : null,
            ConnectionTimeout = connectionTimeout
        };

        return creds;
    }
}
