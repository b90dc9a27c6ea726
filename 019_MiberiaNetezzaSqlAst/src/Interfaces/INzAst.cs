// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Netezza.Sql.Ast;

/// <summary>The root of every Netezza syntax node.</summary>
public interface INzAst : IPgAst
{
}
