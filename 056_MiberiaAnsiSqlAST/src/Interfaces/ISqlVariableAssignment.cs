// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlVariableAssignment : ISqlCompound
{
    /// <summary>The variables the node assigns (none unless the node says). Added for 125's callers.</summary>
    System.Collections.Generic.IEnumerable<ISqlName> GetAssignedVariableNames() => System.Linq.Enumerable.Empty<ISqlName>();

    /// <summary>The values it assigns to them, in the same order. Added for 125's callers.</summary>
    System.Collections.Generic.IEnumerable<SqlExpr> GetAssignedValues() => System.Linq.Enumerable.Empty<SqlExpr>();
}
