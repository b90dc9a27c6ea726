// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlQualifiedName : ISqlCompound
{
    /// <summary>The qualifier part of the name (left of the last dot).</summary>
    ISqlName GetLeftPart();

    /// <summary>The last part of the name (right of the last dot).</summary>
    ISqlName GetRightPart();
}
