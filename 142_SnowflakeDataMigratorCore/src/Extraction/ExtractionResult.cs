/*
 * Holds the immutable outcome of extracting one table. It records the status, stage path, elapsed
 * time, row count, strategy name and an optional error, all set once through the primary
 * constructor. The three static factories fix the status and error text, so callers only supply
 * the measured values.
 */
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Enums;

namespace Snowflake.DataMigrator.Core.Extraction;

public class ExtractionResult(TableMetadata tableMetadata, string stagePath, ExtractionStatus status, TimeSpan duration, long totalRows, string strategy, string? error = null)
{
    public ExtractionStatus Status { get; } = status;
    public string StagePath { get; } = stagePath;
    public TimeSpan Duration { get; } = duration;
    public long TotalRows { get; } = totalRows;
    public string? Error { get; } = error;
    public string Strategy { get; } = strategy;
    public TableMetadata TableMetadata { get; } = tableMetadata;

    public static ExtractionResult Success(TableMetadata tableMetadata, string stagePath, TimeSpan duration, long extractedRows, string strategyName)
        => new(tableMetadata, stagePath, ExtractionStatus.Success, duration, extractedRows, strategyName);

    /// <summary>
    /// Unlike Success, strategyName comes before duration here, and errorMessage becomes Error.
    /// </summary>
    public static ExtractionResult Failure(TableMetadata tableMetadata, string stagePath, string strategyName, TimeSpan duration, long extractedRows, string errorMessage)
        => new(tableMetadata, stagePath, ExtractionStatus.Failure, duration, extractedRows, strategyName, errorMessage);

    /// <summary>
    /// Error is always set to a fixed cancellation message, so among the factories only Success
    /// leaves it null.
    /// </summary>
    public static ExtractionResult Cancelled(TableMetadata tableMetadata, string stagePath, TimeSpan duration, string strategyName, long totalRows)
        => new(tableMetadata, stagePath, ExtractionStatus.Cancelled, duration, totalRows, strategyName, "Extraction was cancelled");
}
