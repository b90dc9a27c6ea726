using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;

namespace Snowflake.DataMigrator.Core.Analyzers;

/// <summary>
/// Reads the source metadata (columns, row counts and sizes) of the tables to migrate and keeps it
/// for the extraction step.
/// </summary>
public interface ITableAnalyzer
{
    /// <summary>
    /// The analyzed table, or null when the table was not analyzed.
    /// </summary>
    TableMetadata GetTable(string schema, string name);

    Task AnalyzeTablesAsync(IReadOnlyCollection<TableDto> tables);
}
