// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Zenletia.Common.AST;

namespace Miberia.RS.Sql.Ast;

/// <summary>A clause of ALTER DATASHARE (ADD/REMOVE TABLE, SCHEMA, FUNCTION, SET ...).</summary>
public interface IRSDataShareClause : IRSCompound
{
}
