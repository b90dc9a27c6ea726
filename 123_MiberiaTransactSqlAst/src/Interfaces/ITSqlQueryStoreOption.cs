// Added: the first commit uses this interface (in its node classes, the parser and callers) but does
// not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

/// <summary>An option of the QUERY_STORE setting of ALTER DATABASE SET.</summary>
public interface ITSqlQueryStoreOption : ISqlCompound
{
}
