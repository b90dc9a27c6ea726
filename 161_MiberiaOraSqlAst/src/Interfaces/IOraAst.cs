// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

/// <summary>The root of every Oracle SQL syntax node (own node classes and those that extend ANSI ones).</summary>
public interface IOraAst : ISql
{
}
