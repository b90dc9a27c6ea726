// Added: the first commit uses this interface (in its node classes, the parser and callers) but does
// not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

/// <summary>The QUERY_STORE setting of ALTER DATABASE SET (ON with options, OFF, CLEAR).</summary>
public interface ITSqlQueryStoreOptionList : ISqlCompound
{
}
