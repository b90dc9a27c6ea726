// Replaces SequenceInstance<T> of the maker's framework Zenletia.Common.AST (not in the first commit): a list that
// is filled item by item and then turned into a Sequence<T> (076's PyEmit.EmptyStat builds comment lists with it).
namespace Zenletia.Common.AST;

/// <summary>A growable list of items that becomes a <see cref="Sequence{T}"/>.</summary>
public class SequenceInstance<T> : List<T>
{
    /// <summary>The items added so far, as a sequence.</summary>
    public Sequence<T> ToSeq() => new Sequence<T>(this);
}
