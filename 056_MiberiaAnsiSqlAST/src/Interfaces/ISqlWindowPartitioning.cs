// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlWindowPartitioning : ISqlCompound
{
    /// <summary>The partition expressions, without the commas (032's RESET WHEN rewrite reads them).</summary>
    System.Collections.Generic.IEnumerable<SqlExpr> GetPartitionElements();
}
