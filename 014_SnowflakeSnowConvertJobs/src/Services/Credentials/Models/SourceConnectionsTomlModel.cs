using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Represents the top-level source_connections.toml structure.
/// Contains an optional default_connection_name field and a connections table.
/// </summary>
public class SourceConnectionsTomlModel : IConnectionsTomlBaseModel, ITomlModel
{
    private const string DefaultConnectionNameKey = "default_connection_name";
    private const string ConnectionsSectionKey = "connections";

    public string? DefaultConnectionName { get; set; }
    public TomlTable Connections { get; set; } = new();

    /// <summary>
    /// Populates this model from a raw TomlTable parsed from source_connections.toml.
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

        // When the section is missing, Connections keeps its earlier value rather than being
        // reset, unlike ConfigTomlModel.
        if (root.TryGetValue(ConnectionsSectionKey, out var connectionsValue) && connectionsValue is TomlTable connectionsTable)
        {
            Connections = connectionsTable;
        }
    }

    /// <summary>
    /// Converts this model to a TomlTable for writing to source_connections.toml.
    /// </summary>
    public TomlTable ToTomlTable()
    {
        var table = new TomlTable();
        // An empty or null name is left out, so reading the file back gives null.
        if (!string.IsNullOrEmpty(DefaultConnectionName))
        {
            table[DefaultConnectionNameKey] = DefaultConnectionName;
        }
        // Always written, even when empty, so the section exists in the output file.
        table[ConnectionsSectionKey] = Connections;
        return table;
    }
}
