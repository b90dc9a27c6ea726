// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (085 SqlTableCreationAlternativeLoader reads the table the new one is made from).
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlTableCreationAlternative : ISqlCompound
{
    /// <summary>The name of the table the new table is made from (LIKE, CLONE, COPY ...).</summary>
    SqlName GetSourceTable();
}
