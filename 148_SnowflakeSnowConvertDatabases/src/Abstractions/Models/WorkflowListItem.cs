/*
 * Immutable workflow summary; end time, error message and affinity may be null.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions.Models;

public record WorkflowListItem(
    string Name,
    string Status,
    DateTime CreationTime,
    DateTime? EndTime,
    string? LastErrorMessage,
    string? Affinity = null
);
