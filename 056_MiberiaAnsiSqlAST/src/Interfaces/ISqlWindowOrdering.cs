// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlWindowOrdering : ISqlCompound
{
    /// <summary>The ordering criteria with their commas (032's RESET WHEN rewrite rebuilds the ORDER BY from them).</summary>
    Zenletia.Common.AST.Sequence<SqlOrderByValue, SqlComma> GetOrderingCriteria();
}
