using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Represents the top-level connections.toml structure.
/// </summary>
public class ConnectionsTomlModel : IConnectionsTomlBaseModel, ITomlModel
{
    public TomlTable Connections { get; set; } = new();

    /// <summary>
    /// Stores the connections.toml file into a Tomlyn TomlTable.
    /// </summary>
    /// <param name="root">The table read with ReadRaw; only its nested tables are kept as connections.</param>
    public void FromTomlTable(TomlTable root)
    {
        // Keeps only nested tables and drops top-level scalars, so writing back through
        // ToTomlTable loses them.
        var connectionTable = new TomlTable();
        foreach (var pair in root)
        {
            if (pair.Value is TomlTable value)
            {
                connectionTable[pair.Key] = value;
            }
        }

        Connections = connectionTable;
    }

    public TomlTable ToTomlTable()
    {
        // Returns the live table rather than a copy, so changes to the result change this model.
        return Connections;
    }
}
