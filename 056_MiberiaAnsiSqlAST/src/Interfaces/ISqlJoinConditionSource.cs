// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlJoinConditionSource : ISqlCompound
{
    /// <summary>The condition that pairs the rows (125's TestbedJoinEdgeCollector).</summary>
    SqlExpr GetJoinCondition();

    /// <summary>The join type written, or null when the source declares none.</summary>
    SqlJoinType GetDeclaredJoinType();
}
