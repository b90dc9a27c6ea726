using Snowflake.DataMigrator.Core.Infrastructure.Dtos;

namespace Snowflake.DataMigrator.Core.Extraction;

/// <summary>
/// Extracts the requested tables and yields one result per table as it finishes.
/// </summary>
public interface IExtractionService
{
    IAsyncEnumerable<ExtractionResult> ExtractTablesAsync(IReadOnlyCollection<TableDto> tables, CancellationToken cancellationToken = default);
}
