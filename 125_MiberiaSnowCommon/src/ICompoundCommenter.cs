using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common;

/// <summary>
/// Enables commenting out of a TCompound, Declare or similar given extensibility requirement
/// arises from
/// </summary>
public interface ICompoundCommenter<in TCompound,  in TContext>
    where TCompound : ICompound
    where TContext : ISearchState
{
    /// <summary>
    /// When this returns true, reason gives the issue to report for the commented-out code.
    /// </summary>
    bool HasToBeCommentedOut(TCompound compound, TContext context, out IssueName reason);
}
