// Miberia.Common.Collections.ArrayList<T> is not in the first commit: the comment filters of the parsers
// (136 CommentsFilter, 124 CommentsFilter and the other languages') collect comments in it (Add,
// AddRange, indexer, Count, RemoveRange, Clear) and turn a run of it into a comment sequence (ToCmtSeq).
using Zenletia.Common.AST;

namespace Miberia.Common.Collections;

/// <summary>A growable list.</summary>
public class ArrayList<T> : List<T>
{
    public ArrayList()
    {
    }

    public ArrayList(IEnumerable<T> items)
        : base(items)
    {
    }

    /// <summary>
    /// An empty list with room for <paramref name="capacity"/> items (140 Workspace.Builder copies a set
    /// into one). <paramref name="exactCapacity"/>: the room is exactly the capacity asked (a List's is).
    /// </summary>
    public ArrayList(int capacity, bool exactCapacity)
        : base(capacity)
    {
    }

    /// <summary>The item at <paramref name="index"/>, by reference (valid until the list grows).</summary>
    public ref T GetRef(int index)
    {
        if ((uint)index >= (uint)Count)
            throw new ArgumentOutOfRangeException(nameof(index));
        return ref System.Runtime.InteropServices.CollectionsMarshal.AsSpan(this)[index];
    }
}

public static class ArrayListExtensions
{
    /// <summary>The <paramref name="count"/> comments from index <paramref name="start"/> as a sequence.</summary>
    public static Sequence<IComment> ToCmtSeq(this IList<IComment> comments, int start, int count)
    {
        var items = new List<IComment>(Math.Max(count, 0));
        for (int i = start; i < start + count && i < comments.Count; i++)
            items.Add(comments[i]);
        return new Sequence<IComment>(items);
    }
}
