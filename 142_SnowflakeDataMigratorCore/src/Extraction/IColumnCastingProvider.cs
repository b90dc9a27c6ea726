using Snowflake.DataMigrator.Core.Infrastructure;

namespace Snowflake.DataMigrator.Core.Extraction;

/// <summary>
/// Builds the select-list expression of each column, casting the types that cannot be moved as
/// they are.
/// </summary>
public interface IColumnCastingProvider
{
    List<string> GetCastExpressions(IReadOnlyCollection<ColumnMetadata> columns);
}
