/*
 * Mutable view of nullable project defaults for Snowflake warehouse, database, schema, connection,
 * role, source connection and affinity, edited through the ApplyDefaults callback.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Project.Models;

public interface IProjectDefaultsTarget
{
    string? SnowflakeWarehouse { get; set; }

    string? SnowflakeDatabase { get; set; }

    string? SnowflakeSchema { get; set; }

    string? SnowflakeConnection { get; set; }

    string? SourceConnection { get; set; }

    string? SnowflakeRole { get; set; }

    string? DefaultAffinity { get; set; }
}
