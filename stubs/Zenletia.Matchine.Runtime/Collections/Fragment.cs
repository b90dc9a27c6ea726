// Replaces Zenletia.Matchine.Runtime.Collections.Fragment<T> and Cursor<T> of the maker's framework (not
// in the first commit): the view of a token list a generated rule parses, and the cursor it walks it with.
//
// How a rule uses them: the rule allocates a cursor on its fragment (fragment.MλAlloc(ref cursor)); the
// cursor starts before the fragment's first item, MoveNext steps to the next one and Value is the item
// there. To call a sub-rule the rule saves the position (Save), creates a fragment that starts after the
// current item (CreateFragment) and passes it on. A sub-rule that succeeds reports how far it got to its
// fragment (SyncParent) and the caller takes that position over (Sync) and drops its save point (Commit);
// when the sub-rule fails the caller goes back to the save point (Rollback). Restore goes back to the
// last save point and keeps it; Reset goes to a position noted earlier from RootIndex.
namespace Zenletia.Matchine.Runtime.Collections;

/// <summary>
/// A run of a token list that a rule parses: the items after <see cref="RootIndex"/> up to the end of
/// the list (or of the enclosing fragment). It also holds how far the last successful parse of it got.
/// </summary>
public class Fragment<T> : IReadOnlyList<T>
{
    internal readonly IList<T> items;
    internal readonly int root;
    internal readonly int limit;
    internal int end;

    /// <summary>A fragment of all items of <paramref name="items"/>.</summary>
    public Fragment(IList<T> items)
        : this(items, -1, items.Count)
    {
    }

    /// <summary>
    /// A fragment of the items of <paramref name="items"/> after index <paramref name="root"/> and
    /// before index <paramref name="limit"/>.
    /// </summary>
    public Fragment(IList<T> items, int root, int limit)
    {
        this.items = items;
        this.root = root;
        this.limit = limit;
        end = root;
    }

    /// <summary>The index (in the whole list) of the position before the first item.</summary>
    public int RootIndex => root;

    /// <summary>The index (in the whole list) of the last item a successful parse consumed.</summary>
    public int EndIndex => end;

    /// <summary>The list the fragment is a run of.</summary>
    public IList<T> Items => items;

    /// <summary>The number of items in the fragment.</summary>
    public int Count => limit - root - 1;

    /// <summary>The item at <paramref name="index"/>, counted from the fragment's first item.</summary>
    public T this[int index] => items[root + 1 + index];

    /// <summary>
    /// The number of items, counting at most <paramref name="atMost"/> (a test for "at least n items").
    /// </summary>
    public int GetCount(int atMost) => Math.Min(Count, atMost);

    public int GetCount() => Count;

    /// <summary>The first item, or the default value when the fragment is empty.</summary>
    public T First() => Count > 0 ? this[0] : default;

    /// <summary>Puts a new cursor on this fragment into <paramref name="cursor"/>; true when there is one.</summary>
    public bool MλAlloc(ref CursorForFragment<T> cursor)
    {
        cursor.c = new Cursor<T>(this);
        return true;
    }

    /// <summary>A new cursor on this fragment.</summary>
    public CursorForFragment<T> MλAlloc()
    {
        var cursor = default(CursorForFragment<T>);
        MλAlloc(ref cursor);
        return cursor;
    }

    private FragmentCursor<T> active;

    /// <summary>
    /// Puts a new cursor on this fragment into <paramref name="cursor"/> and makes it the fragment's
    /// own: <see cref="Reset"/> and <see cref="SyncParent"/> then act on it. True when there is one.
    /// </summary>
    public bool Match(out FragmentCursor<T> cursor)
    {
        cursor = active = new FragmentCursor<T>(this);
        return true;
    }

    /// <summary>Puts the fragment's own cursor (see <see cref="Match"/>) at a position noted from RootIndex.</summary>
    public void Reset(int rootIndex) => active?.Reset(rootIndex);

    /// <summary>Records the position of the fragment's own cursor (see <see cref="Match"/>) as how far the parse got.</summary>
    public void SyncParent()
    {
        if (active != null)
            end = active.RootIndex;
    }

    public bool Alloc(out CursorForFragment<T> cursor)
    {
        cursor = default;
        return MλAlloc(ref cursor);
    }

    public bool λAlloc(out CursorForFragment<T> cursor) => Alloc(out cursor);

    public bool Allocate(out CursorForFragment<T> cursor) => Alloc(out cursor);

    /// <summary>A new cursor on this fragment.</summary>
    public CursorForFragment<T> Allocate() => MλAlloc();

    public bool AcquireCursor(ref CursorForFragment<T> cursor) => MλAlloc(ref cursor);

    /// <summary>A new cursor on this fragment.</summary>
    public Cursor<T> CreateCursor() => new Cursor<T>(this);

    /// <summary>
    /// A new cursor on this fragment for a hand-written rule that holds it in a using declaration
    /// (<c>using var matcher = s.Cursor;</c>): disposing it records its position as how far the parse got.
    /// </summary>
    public FragmentCursor<T> Cursor => new FragmentCursor<T>(this);

    public Cursor<T> GetCursor() => new Cursor<T>(this);

    /// <summary>Records that a parse of this fragment consumed up to index <paramref name="index"/>.</summary>
    public void SetEnd(int index) => end = index;

    /// <summary>The items a successful parse consumed.</summary>
    public Slice<T> Consumed() => new Slice<T>(items, root + 1, end + 1);

    // Hand-written rules (144's T-SQL rules) parse a fragment without a cursor: New() hands out a
    // fragment for a sub-rule that starts where the rule has got so far (after what the last sub-rule
    // consumed), Root() notes that position, and the noted position's Commit publishes the progress as
    // this fragment's parse end while Rollback goes back to it.
    private Fragment<T> lastChild;
    private int handPosition = int.MinValue;

    /// <summary>Where a hand-written rule has got so far: after what its last successful sub-rule consumed.</summary>
    internal int HandPosition
    {
        get
        {
            if (handPosition == int.MinValue)
                handPosition = root;
            if (lastChild != null && lastChild.end > handPosition)
                handPosition = lastChild.end;
            return handPosition;
        }
        set
        {
            handPosition = value;
            lastChild = null;
        }
    }

    /// <summary>A fragment of the items after the position a hand-written rule has got to, for a sub-rule.</summary>
    public Fragment<T> New()
    {
        lastChild = new Fragment<T>(items, HandPosition, limit);
        return lastChild;
    }

    /// <summary>Notes the position a hand-written rule has got to (see <see cref="FragmentRoot{T}"/>).</summary>
    public FragmentRoot<T> Root() => new FragmentRoot<T>(this, HandPosition);

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = root + 1; i < limit; i++)
            yield return items[i];
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
}

/// <summary>
/// A position a hand-written rule noted on its fragment (<see cref="Fragment{T}.Root"/>): Commit keeps what
/// the sub-rules consumed since and records it as the fragment's parse end; Rollback goes back to the
/// noted position.
/// </summary>
public sealed class FragmentRoot<T>
{
    private readonly Fragment<T> fragment;
    private readonly int position;

    internal FragmentRoot(Fragment<T> fragment, int position)
    {
        this.fragment = fragment;
        this.position = position;
    }

    public void Commit() => fragment.SetEnd(fragment.HandPosition);

    public void Rollback()
    {
        fragment.HandPosition = position;
        fragment.SetEnd(position);
    }
}

/// <summary>
/// A cursor a fragment hands out as its own (<see cref="Fragment{T}.Match"/>, <see cref="Fragment{T}.Cursor"/>);
/// members as <see cref="Cursor{T}"/>. Disposing it records its position in the fragment (as SyncParent).
/// </summary>
public sealed class FragmentCursor<T> : IDisposable
{
    private Cursor<T> c;

    internal FragmentCursor(Fragment<T> fragment)
    {
        c = new Cursor<T>(fragment);
    }

    public int RootIndex => c.RootIndex;
    public T Value => c.Value;
    public T Current => c.Value;
    public bool MoveNext() => c.MoveNext();
    public void Reset(int index) => c.Reset(index);
    public void Save() => c.Save();
    public void Rollback() => c.Rollback();
    public void Commit() => c.Commit();
    public void Restore() => c.Restore();
    public Fragment<T> CreateFragment() => c.CreateFragment();
    public void Sync() => c.Sync();
    public void SyncParent() => c.SyncParent();

    /// <summary>A fragment of the items after the current one for a sub-rule (<paramref name="name"/> names the grammar block).</summary>
    public void Fragment(string name, out Fragment<T> fragment) => fragment = c.CreateFragment();

    public void Dispose() => c.SyncParent();
}

/// <summary>
/// A position in a fragment with a stack of save points. It is a value type held in a local of the rule
/// (<see cref="CursorForFragment{T}.c"/>), so a default cursor is harmless.
/// </summary>
public struct Cursor<T>
{
    private Fragment<T> fragment;
    private int index;
    private int[] saves;
    private int saveCount;
    private Fragment<T> child;
    private bool forked;

    public Cursor(Fragment<T> fragment)
    {
        this.fragment = fragment;
        index = fragment.root;
        saves = null;
        saveCount = 0;
        child = null;
        forked = false;
    }

    /// <summary>The fragment the cursor walks.</summary>
    public readonly Fragment<T> Fragment => fragment;

    /// <summary>The index (in the whole list) of the current item; before MoveNext, the fragment's root.</summary>
    public readonly int RootIndex => index;

    /// <summary>The item at the current position (default before the first MoveNext).</summary>
    public readonly T Value => fragment != null && index > fragment.root && index < fragment.limit ? fragment.items[index] : default;

    public readonly T Current => Value;

    /// <summary>The item at the current position (the generated code's short name).</summary>
    public readonly T I => Value;

    /// <summary>The item <paramref name="offset"/> places after the current one (default past the fragment's end;
    /// a negative offset may reach the items before the fragment, e.g. -1 at its first item).</summary>
    public readonly T GetRelativeItem(int offset)
    {
        int i = index + offset;
        return fragment != null && i >= 0 && i < fragment.limit ? fragment.items[i] : default;
    }

    /// <summary>Puts the item <paramref name="offset"/> places after the current one into <paramref name="item"/>; true when there is one.</summary>
    public readonly bool GetRelativeItem(int offset, ref T item)
    {
        int i = index + offset;
        if (fragment == null || i < 0 || i >= fragment.limit)
            return false;
        item = fragment.items[i];
        return true;
    }

    /// <summary>Steps to the next item; false (and no move) at the end of the fragment.</summary>
    public bool MoveNext()
    {
        if (fragment == null || index + 1 >= fragment.limit)
            return false;
        index++;
        forked = false;
        return true;
    }

    /// <summary>Goes to a position noted from <see cref="RootIndex"/>.</summary>
    public void Reset(int index)
    {
        if (fragment != null)
            this.index = index;
        forked = false;
    }

    /// <summary>Pushes the current position as a save point.</summary>
    public void Save()
    {
        saves ??= new int[4];
        if (saveCount == saves.Length)
            Array.Resize(ref saves, saveCount * 2);
        saves[saveCount++] = index;
    }

    /// <summary>Pushes the current position as a save point; always true.</summary>
    public bool TrySave()
    {
        Save();
        return true;
    }

    /// <summary>Goes back to the last save point and drops it.</summary>
    public void Rollback()
    {
        if (saveCount > 0)
            index = saves[--saveCount];
    }

    /// <summary>Drops the last save point and keeps the position.</summary>
    public void Commit()
    {
        if (saveCount > 0)
            saveCount--;
    }

    /// <summary>Goes back to the last save point and keeps it.</summary>
    public void Restore()
    {
        if (saveCount > 0)
            index = saves[saveCount - 1];
    }

    /// <summary>A fragment of the items after the current one, for a sub-rule.</summary>
    public Fragment<T> CreateFragment()
    {
        child = new Fragment<T>(fragment.items, index, fragment.limit);
        forked = false;
        return child;
    }

    /// <summary>
    /// A fragment of the items after the current one for a sub-rule that a hand-written rule calls as
    /// the last step of its test (<c>Rule(cursor.MδForkFragment()) is var r &amp;&amp; ... cursor.SyncParent()</c>):
    /// as <see cref="CreateFragment"/>, and <see cref="SyncParent"/> then reports how far the sub-rule got.
    /// </summary>
    public Fragment<T> ForkFragment()
    {
        CreateFragment();
        forked = true;
        return child;
    }

    /// <summary>Takes over the position the last sub-rule reached in the fragment made by <see cref="CreateFragment"/>.</summary>
    public void Sync()
    {
        if (child != null)
            index = child.end;
        forked = false;
    }

    /// <summary>Reports the current position to the fragment the cursor walks (the rule succeeded).</summary>
    public readonly void SyncParent()
    {
        // A cursor still at the root keeps the end a recovery on the fragment recorded (TryRecover(in s), then SyncParent).
        if (fragment != null && (forked || index != fragment.root))
            fragment.end = forked && child != null ? child.end : index;
    }

    /// <summary>The items from index <paramref name="start"/> up to the current item.</summary>
    public readonly void CreateSlice(int start, ref Slice<T> slice)
        => slice = new Slice<T>(fragment.items, start, index + 1);
}
