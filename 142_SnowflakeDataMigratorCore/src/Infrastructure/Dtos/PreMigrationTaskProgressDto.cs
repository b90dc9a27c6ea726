using Snowflake.DataMigrator.Core.PreMigration;

namespace Snowflake.DataMigrator.Core.Infrastructure.Dtos;

/// <summary>
/// Pre-migration task progress status.
/// </summary>
/// <remarks>
/// Constructor.
/// </remarks>
/// <param name="name">Pre-migration task name.</param>
/// <param name="status">Operation status.</param>
/// <param name="errorMessage">Error message if some.</param>
public class PreMigrationTaskProgressDto(string name, PreMigrationHandlerStatus status, string errorMessage = "")
{
    /// <summary>
    /// Pre-migration task name.
    /// </summary>
    public string Name { get; } = name;

    /// <summary>
    /// Current pre-migration task execution status.
    /// </summary>
    public string Status { get; } = status.ToString();

    /// <summary>
    /// Error message.
    /// </summary>
    public string ErrorMessage { get; } = errorMessage ?? string.Empty;
}
