// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (056 SqlTableElementList).
namespace Miberia.AnsiSql.AST;

/// <summary>A table element that holds a table constraint inside it (a dialect's constraint wrapper).</summary>
public interface ISqlWrappedTableConstraintElement
{
    SqlTableConstraint GetWrappedTableConstraint();
}
