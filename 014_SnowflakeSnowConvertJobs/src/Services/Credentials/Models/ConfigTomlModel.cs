using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Represents the top-level config.toml structure.
/// Mirrors SourceConnectionsTomlModel — same shape, separate file.
/// </summary>
public class ConfigTomlModel : IConnectionsTomlBaseModel, ITomlModel
{
    private const string DefaultConnectionNameKey = "default_connection_name";
    private const string ConnectionsSectionKey = "connections";

    public string? DefaultConnectionName { get; set; }
    public TomlTable Connections { get; set; } = new();

    /// <summary>
    /// Populates this model from a raw TomlTable parsed from config.toml.
    /// </summary>
    public void FromTomlTable(TomlTable root)
    {
        // The name is taken only when it is a TOML string; any other type is treated as absent.
        if (root.TryGetValue(DefaultConnectionNameKey, out var defaultName) && defaultName is string defaultNameStr)
        {
            DefaultConnectionName = defaultNameStr;
        }
        else
        {
            DefaultConnectionName = null;
        }

        if (root.TryGetValue(ConnectionsSectionKey, out var connectionsValue) && connectionsValue is TomlTable connectionsTable)
        {
            Connections = connectionsTable;
        }
        else
        {
            // Unlike SourceConnectionsTomlModel, a missing or non-table section resets
            // Connections, so connections from an earlier read never carry over.
            Connections = new TomlTable();
        }
    }

    /// <summary>
    /// Converts this model to a TomlTable for writing to config.toml.
    /// </summary>
    public TomlTable ToTomlTable()
    {
        var table = new TomlTable();
        // An empty or null name is left out of the output, so reading it back gives null.
        if (!string.IsNullOrEmpty(DefaultConnectionName))
        {
            table[DefaultConnectionNameKey] = DefaultConnectionName;
        }
        table[ConnectionsSectionKey] = Connections;
        return table;
    }
}
