// Added: the first commit uses this interface (its node classes implement it; 063's type solver tests for
// it) but does not hold it; written from its callers.
using Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>The root of every Teradata SQL syntax node.</summary>
public interface IT12DataAst : IAst
{
}
