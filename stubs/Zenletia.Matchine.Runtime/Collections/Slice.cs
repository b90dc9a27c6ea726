// Replaces Zenletia.Matchine.Runtime.Collections.Slice<T> and the fragment helpers of the maker's framework
// (not in the first commit): a run of items of a token list, taken by a rule.
namespace Zenletia.Matchine.Runtime.Collections;

/// <summary>The items of a list between two indexes (start included, end excluded).</summary>
public readonly struct Slice<T> : IReadOnlyList<T>
{
    private readonly IList<T> items;
    private readonly int start;
    private readonly int end;

    public Slice(IList<T> items, int start, int end)
    {
        this.items = items;
        this.start = Math.Max(start, 0);
        this.end = Math.Max(end, this.start);
    }

    public int Count => items == null ? 0 : end - start;

    public T this[int index] => items[start + index];

    /// <summary>This slice followed by <paramref name="other"/>.</summary>
    public Slice<T> Concat(Slice<T> other)
    {
        if (Count == 0)
            return other;
        if (other.Count == 0)
            return this;
        if (ReferenceEquals(items, other.items) && end == other.start)
            return new Slice<T>(items, start, other.end);
        var list = new List<T>(this);
        list.AddRange(other);
        return new Slice<T>(list, 0, list.Count);
    }

    public List<T> ToList() => new List<T>(this);

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = start; i < end; i++)
            yield return items[i];
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
}

/// <summary>Makes fragments of token lists.</summary>
public static class FragmentExtensions
{
    /// <summary>A fragment of all the items (a list is used as it is, other sequences are copied).</summary>
    public static Fragment<T> ToFragment<T>(this IEnumerable<T> items)
        => new Fragment<T>(items as IList<T> ?? items.ToList());

    /// <summary>True when a rule result stands for a failed match (null, or a nullable without value).</summary>
    public static bool IsFail<T>(this T value) => value.MλIsFail();

    /// <summary>True when a rule result stands for a failed match (null, or a nullable without value).</summary>
    public static bool MλIsFail<T>(this T value) => value is null;

    /// <summary>True when a rule result stands for a failed match (null, or a nullable without value).</summary>
    public static bool λIsFail<T>(this T value) => value.MλIsFail();

    /// <summary>True when a rule result stands for a failed match (the spelling of DB2's hand-written rules: <c>r.MλFailure()</c>).</summary>
    public static bool MλFailure<T>(this T value) => value.MλIsFail();

    /// <summary>True when a rule result stands for a successful match (not null): the negation of IsFail.</summary>
    public static bool IsNotFail<T>(this T value) => !value.MλIsFail();

    /// <summary>True when a rule result stands for a failed match (the short spelling of hand-written rules: <c>r.φ()</c>).</summary>
    public static bool φ<T>(this T value) => value.MλIsFail();

    /// <summary>Cuts <paramref name="list"/> back to <paramref name="length"/> items (null is left alone).</summary>
    public static void SetLength<T>(this IList<T> list, int length) => Bindings.SetLength(list, length);

    /// <summary>The items from index <paramref name="start"/> up to the cursor's current item.</summary>
    public static void CreateSlice<T>(this Cursor<T> cursor, int start, out Slice<T> slice)
    {
        slice = default;
        cursor.CreateSlice(start, ref slice);
    }

    /// <summary>Puts a new cursor on <paramref name="fragment"/> into <paramref name="cursor"/>; true when there is one.</summary>
    public static bool MλAlloc<T>(this Fragment<T> fragment, out CursorForFragment<T> cursor)
    {
        cursor = default;
        return fragment.MλAlloc(ref cursor);
    }
}
