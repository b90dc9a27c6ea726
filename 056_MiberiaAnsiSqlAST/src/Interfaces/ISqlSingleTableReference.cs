// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlSingleTableReference : ISqlCompound
{
    /// <summary>The name of the table the reference reads (its implementers hold it; 181, 099, 186 and others call it).</summary>
    SqlName GetBaseTableName();

    /// <summary>The alias the table is given (null when it has none; 010's lineage reads it).</summary>
    ISqlName GetTableAlias();
}
