// Added: the first commit uses this interface (in its node classes, the parser and callers) but does
// not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

/// <summary>The body of ALTER DATABASE SCOPED CONFIGURATION (SET option, CLEAR PROCEDURE_CACHE).</summary>
public interface ITSqlAlterDatabaseScopedBody : ISqlCompound
{
}
