using Snowflake.DataMigrator.Core.Infrastructure;

namespace Snowflake.DataMigrator.Core.Extraction;

/// <summary>
/// One way of extracting a table's rows to the stage.
/// </summary>
public interface IExtractionStrategy
{
    /// <summary>
    /// Human readable name of the strategy, reported with each result.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// True when this strategy can extract the table.
    /// </summary>
    bool Qualifies(TableMetadata tableMetadata);

    Task<ExtractionResult> ExtractAsync(TableMetadata tableMetadata, CancellationToken cancellationToken = default);
}
