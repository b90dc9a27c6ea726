// Added: the first commit uses this interface (Teradata expression nodes and 108 TdsIdent implement it; 125
// NamingUtils reads GetName and GetExpression) but does not hold it; written from its callers.
// It is an ANSI-level role (its callers in 108/125 are not Teradata-SQL-specific) and belongs in 056, which does
// not hold it either; it stands here until 056 has it.
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

/// <summary>A node that names something inside a statement (not a unit of its own in the code-unit lists).</summary>
public interface INonTopLevelUnit : IAst
{
    /// <summary>The name of the node, or null when it has none.</summary>
    string GetName();

    /// <summary>The expression standing for the node when it has no name, or null.</summary>
    SqlExpr GetExpression();
}
