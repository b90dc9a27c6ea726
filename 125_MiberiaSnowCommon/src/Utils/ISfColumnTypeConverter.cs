using Miberia.AnsiSql.AST;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Common.Utils;

/// <summary>
/// Per-target column type conversion facet for the table-type builders. Command pattern variation point: each target table type owns its type-size rules and alias substitutions here while the shared conversion flow (TryConvert) stays in SqlTableTypeBuilder.
/// </summary>
public interface ISfColumnTypeConverter
{
    /// <summary>
    /// The target table type this converter serves.
    /// </summary>
    SfTableType TargetTableType { get; }

    /// <summary>
    /// Column types with no supported mapping for this target; a non-null result triggers the unsupported-type mapping (SSC-EWI-SFPG0039).
    /// </summary>
    HashSet<SqlType> UnsupportedTypes { get; }

    /// <summary>
    /// Alias-level type substitutions applied before the size rules (for example TEXT becomes Text under Dynamic Iceberg).
    /// </summary>
    Dictionary<SqlTypeAlias, SqlTypeAlias> TypeAliasMappings { get; }

    /// <summary>
    /// Decides the target column type size from the converted type flags; null leaves the size unset for the default column mapping to resolve.
    /// </summary>
    SqlDataTypeSize ConvertTypeSize(SqlType type, SqlDataTypeSize currentSize);
}
