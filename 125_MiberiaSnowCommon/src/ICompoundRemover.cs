using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Snow.Common;

/// <summary>
/// Enables removal of a TCompoound, Declare or similar given extensibility requirement
/// arises from
/// </summary>
public interface ICompoundRemover<in TCompound,  in TContext>
    where TCompound : ICompound
    where TContext : ISearchState
{
    /// <summary>
    /// Returns true when the compound should be dropped from the output.
    /// </summary>
    bool HasToBeRemoved(TCompound compound, TContext ctx);
}
