// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlPivotInItem : ISqlCompound
{
    /// <summary>Whether the item carries an AS alias.</summary>
    bool ContainsAs();
}
