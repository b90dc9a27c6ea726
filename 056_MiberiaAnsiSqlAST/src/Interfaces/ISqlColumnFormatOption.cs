// Added: the first commit uses this interface (117 TdFormatDataTypeAttribute implements it; 085
// ColumnSymbolLoaderLogic reads FormatValue) but does not hold it; written from its callers. An ANSI-level
// role: 117 holds a copy of the same interface until it takes this one.
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

/// <summary>A column option that carries a FORMAT phrase.</summary>
public interface ISqlColumnFormatOption : ISqlCompound
{
    /// <summary>The format string, without quotes.</summary>
    string FormatValue { get; }
}
