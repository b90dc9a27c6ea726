// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (085 SqlSelectLoader and DataOriginColumnLoader read the alias and its expression).
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlColumnAlias : ISqlCompound
{
    /// <summary>The alias the column is given.</summary>
    string GetAliasName();

    /// <summary>The aliased expression.</summary>
    SqlExpr GetExpression();
}
