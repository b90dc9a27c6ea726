// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlCoverableElement : ISqlCompound
{
    /// <summary>The coverage kind the element counts as, or null when it counts as none.</summary>
    CoverageKind? CoverageKind { get; }

    /// <summary>What the element does to the objects it touches.</summary>
    CoverageTraits CoverageTraits { get; }
}
