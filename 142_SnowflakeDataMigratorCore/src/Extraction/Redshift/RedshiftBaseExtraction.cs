using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Configuration;

namespace Snowflake.DataMigrator.Core.Extraction.Redshift;

/// <summary>
/// Shared base for Redshift strategies; keeps the timeout settings used by subclasses for UNLOAD
/// commands.
/// </summary>
public abstract class RedshiftBaseExtraction : IExtractionStrategy
{
    public abstract string Name { get; }

    /// <summary>
    /// Unload records based on configured FileFormat a given table to a specified stage (file) path.
    /// </summary>
    /// <returns>
    /// The extraction result, including the stage path that holds the unloaded records.
    /// </returns>
    public abstract Task<ExtractionResult> ExtractAsync(TableMetadata tableMetadata,
        CancellationToken cancellationToken = default);

    protected readonly TimeoutConfiguration _timeoutConfiguration;

    protected RedshiftBaseExtraction(TimeoutConfiguration timeoutConfiguration)
    {
        _timeoutConfiguration = timeoutConfiguration;
    }

    /// <summary>
    /// A table with no columns cannot build a SELECT list, so it never qualifies.
    /// </summary>
    public virtual bool Qualifies(TableMetadata tableMetadata)
    {
        return tableMetadata.Columns.Any();
    }
}
