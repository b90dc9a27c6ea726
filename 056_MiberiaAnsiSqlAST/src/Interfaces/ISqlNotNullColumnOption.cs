// Added: the first commit uses this interface (117 TdNotNullAttribute implements it; 085 SqlColumnLoader
// and 032 read IsNotNull) but does not hold it; written from its callers. An ANSI-level role: 117 holds a
// copy of the same interface until it takes this one.
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

/// <summary>A column option that says whether the column is NOT NULL.</summary>
public interface ISqlNotNullColumnOption : ISqlCompound
{
    /// <summary>True for NOT NULL.</summary>
    bool IsNotNull { get; }
}
