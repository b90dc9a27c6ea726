// Added: the first commit uses this interface (in its node classes, the parser and callers) but does
// not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

/// <summary>The table hints of a table reference (WITH (hint, ...) or the older (hint) form).</summary>
public interface ITSqlTableHints : ISqlCompound
{
}
