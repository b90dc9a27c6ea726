// Miberia.Common.Collections.ArrayList<T> is not in the first commit: the comment filters of the parsers
// (136 CommentsFilter, 124 CommentsFilter and the other languages') collect comments in it (Add,
// AddRange, indexer, Count, RemoveRange, Clear), and the transformation contexts hand out the ancestors of
// the node being visited as an ArrayList<Compound>.Array (SearchState.GetParents(): indexer, Count,
// foreach, FirstOrDefault(context, predicate), Any(context, predicate); 032, 099, 125, 186). The library
// depends on nothing, so the framework can use it; the comment-sequence conversion ToCmtSeq, which needs
// the framework's node types, is in the framework (stubs/Zenletia.Common/Collections).
using System.Collections;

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

    /// <summary>A fixed, read-only copy of the list's items.</summary>
    public Array ToFixedArray() => new Array(ToArray());

    /// <summary>A fixed run of items (a snapshot that later changes of its source do not affect).</summary>
    public sealed class Array : IReadOnlyList<T>
    {
        private readonly T[] items;

        /// <summary>An empty array.</summary>
        public static Array Empty { get; } = new Array(System.Array.Empty<T>());

        public Array(T[] items)
        {
            this.items = items ?? System.Array.Empty<T>();
        }

        public T this[int index] => items[index];

        public int Count => items.Length;

        /// <summary>The first item for which <paramref name="predicate"/> holds (given <paramref name="context"/>), or the default.</summary>
        public T FirstOrDefault<TContext>(TContext context, Func<TContext, T, bool> predicate)
        {
            foreach (var item in items)
                if (predicate(context, item))
                    return item;
            return default;
        }

        /// <summary>Whether <paramref name="predicate"/> holds for an item (given <paramref name="context"/>).</summary>
        public bool Any<TContext>(TContext context, Func<TContext, T, bool> predicate)
        {
            foreach (var item in items)
                if (predicate(context, item))
                    return true;
            return false;
        }

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)items).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
