using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// YAML-serializable connection configuration for the test runner config file.
/// This is the external contract — it does not use JSON-specific attributes.
/// </summary>
public class ConnectionConfig
{
    /// <summary>
    /// Null optional fields are omitted when serialized, so the written YAML only carries keys the
    /// chosen mode fills in.
    /// </summary>
    [YamlMember(Alias = "name", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? Name { get; set; }

    /// <summary>Snowflake continuation session token for OOB proxy resume</summary>
    [YamlMember(Alias = "session_token", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? SessionToken { get; set; }

    /// <summary>Snowflake master token from the initial proxy session (required when session_token is set)</summary>
    [YamlMember(Alias = "master_token", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? MasterToken { get; set; }

    /// <summary>Snowflake account identifier (locator or org-account format)</summary>
    [YamlMember(Alias = "account", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? Account { get; set; }

    /// <summary>Snowflake username</summary>
    [YamlMember(Alias = "user", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? User { get; set; }

    /// <summary>
    /// Host, port and database are filled only for credentials mode by ToConnectionConfig.
    /// </summary>
    [YamlMember(Alias = "host", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? Host { get; set; }

    [YamlMember(Alias = "port", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public int? Port { get; set; }

    [YamlMember(Alias = "database", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? Database { get; set; }

    [YamlMember(Alias = "schema", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? Schema { get; set; }

    /// <summary>Snowflake warehouse name for session token (continuation) mode</summary>
    [YamlMember(Alias = "warehouse", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? Warehouse { get; set; }

    /// <summary>Snowflake role name for session token (continuation) mode</summary>
    [YamlMember(Alias = "role", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string? Role { get; set; }

    /// <summary>
    /// Always serialized; defaults to "name" so a config without a mode key is read as
    /// named-connection mode.
    /// </summary>
    [YamlMember(Alias = "mode")]
    public string Mode { get; set; } = "name";
}
