using Tomlyn.Model;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// A TOML file that can be read from and written back to its root table.
/// </summary>
public interface ITomlModel
{
    void FromTomlTable(TomlTable root);

    TomlTable ToTomlTable();
}

/// <summary>
/// A connections file: its connections by name, each a TOML table; the file is read and
/// written as a whole (<see cref="ITomlModel"/>).
/// </summary>
public interface IConnectionsTomlBaseModel : ITomlModel
{
    TomlTable Connections { get; set; }
}
