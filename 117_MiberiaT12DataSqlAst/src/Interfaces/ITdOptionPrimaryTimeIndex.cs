// Added: the first commit uses this interface (the primary-time-index option nodes implement it; TdPrimaryTimeIndex holds a list of them) but does not hold it; written from its callers.
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>An option inside the parentheses of PRIMARY TIME INDEX (TIMECODE/TIMEBUCKET/COLUMNS/SEQUENCED ...).</summary>
public interface ITdOptionPrimaryTimeIndex : ISqlCompound
{
}
