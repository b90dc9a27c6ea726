// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (085 MergeStatementScopeLoader reads the source table and its alias).
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlMergeUsingTableSource : ISqlCompound
{
    /// <summary>The name of the table the MERGE reads from (null when the source is not a table).</summary>
    ISqlName GetUsingTable();

    /// <summary>The alias of the source (null when it has none).</summary>
    ISqlName GetUsingAlias();
}
