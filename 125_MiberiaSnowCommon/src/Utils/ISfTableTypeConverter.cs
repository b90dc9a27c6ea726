using Miberia.AnsiSql.AST;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Common.Utils;

/// <summary>
/// Common contract for the create-table conversion variants. Command pattern variation point mirroring SfPipeline and SfIdentifierResolver: Default and Dynamic Iceberg still share the one SqlCreateTableVisitor walk, while Hybrid Execution Tables (#1653) owns its own table-section handling and drops the convert-time partition-expression prune.
/// </summary>
public interface ISfTableTypeConverter
{
    /// <summary>
    /// The target table type this converter serves.
    /// </summary>
    SfTableType TargetType { get; }

    /// <summary>
    /// Whether this converter owns the given table's sections; returning false lets the conversion dispatch pick another converter.
    /// </summary>
    bool IsApplicable(SqlCreateTable table, SqlTableAnalyzer tableAnalyzer);

    /// <summary>
    /// Converts a create-table visitor result for the target table type.
    /// </summary>
    SqlCreateTable Convert(SqlCreateTable table, ToSnowContext context);
}
