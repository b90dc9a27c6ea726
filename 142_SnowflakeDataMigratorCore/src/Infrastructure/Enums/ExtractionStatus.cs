namespace Snowflake.DataMigrator.Core.Infrastructure.Enums;

/// <summary>
/// Outcome of extracting one table.
/// </summary>
public enum ExtractionStatus
{
    Success,
    Failure,
    Cancelled
}
