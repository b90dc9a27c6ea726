namespace Snowflake.DataMigrator.Core.Infrastructure.Dtos;
/// <summary>
/// Wraps the stage information on Snowflake platform for SQLServer sourcePlatform.
/// </summary>
public class StageDetailsDto
{
    /// <summary>
    /// Gets the name of the current stage file format.
    /// </summary>
    public required string FileFormat { get; init; }

    /// <summary>
    /// Gets the type of the current stage file format.
    /// </summary>
    public required string Type { get; init; }
}
