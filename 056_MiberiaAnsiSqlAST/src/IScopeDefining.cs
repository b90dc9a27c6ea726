// Added: the first commit uses this type (in this part and its callers) but does not hold it; written
// from its callers.
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

/// <summary>A node that opens a coverage scope (loop body, branch, handler) for one of its children.</summary>
public interface IScopeDefining
{
    /// <summary>The scope the child opens, or null when it opens none.</summary>
    (CoverageKind, ICompound)? GetScope(ICompound childBelow);
}
