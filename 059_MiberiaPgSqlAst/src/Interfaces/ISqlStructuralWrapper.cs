// Added: the first commit uses this interface (PgStat, the statement wrapper, implements it) but does not
// hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

/// <summary>A node that only wraps another node (a statement and its terminator) and adds no meaning of its own.</summary>
public interface ISqlStructuralWrapper : ISql
{
}
