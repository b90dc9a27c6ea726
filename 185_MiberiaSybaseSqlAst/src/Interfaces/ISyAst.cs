// Added: the first commit uses this interface (in its node classes, the parser and callers) but does
// not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast;

/// <summary>The root of every Sybase syntax node.</summary>
public interface ISyAst : ISql
{
}
