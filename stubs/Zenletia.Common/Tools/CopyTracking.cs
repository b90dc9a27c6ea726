// Replaces Zenletia.Common.Tools.ICopyTrackerTokenSource of the maker's framework (not in the first
// commit): what Copy(...) methods of nodes tell about the copies they make (Compound.TrackCopy).
using Zenletia.Common.AST;

namespace Zenletia.Common.Tools;

/// <summary>Is told of every copy made of a node (e.g. a transformation that maps copies to originals).</summary>
public interface ICopyTrackerTokenSource
{
    /// <summary><paramref name="copy"/> was made from <paramref name="original"/>.</summary>
    void OnCopy(Compound original, Compound copy);
}
