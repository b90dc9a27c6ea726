// Replaces Zenletia.Matchine.Runtime.CursorForFragment<T>, CursorForEnum<T> and MatcherOps of the maker's
// framework (not in the first commit): the cursor boxes a generated rule declares as a local and the
// binding operations it collects repeated items with.
using Zenletia.Matchine.Runtime.Collections;

namespace Zenletia.Matchine.Runtime;

/// <summary>
/// The cursor of a rule that parses a fragment: <c>var cursor = default(CursorForFragment&lt;Token&gt;);
/// if (s.MλAlloc(ref cursor)) ... cursor.c.MoveNext() ...</c>. The members forward to <see cref="c"/>.
/// </summary>
public struct CursorForFragment<T>
{
    /// <summary>The cursor itself.</summary>
    public Cursor<T> c;

    /// <summary>
    /// Other names the generated code gives the cursor itself (<c>cursor.Core.Save()</c>,
    /// <c>cursor.Root.RootIndex</c>, <c>cursor.State</c>, <c>cursor.LD</c>, <c>cursor.__</c>, <c>cursor._</c>): references to
    /// <see cref="c"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.UnscopedRef] public ref Cursor<T> Core => ref c;
    [System.Diagnostics.CodeAnalysis.UnscopedRef] public ref Cursor<T> Root => ref c;
    [System.Diagnostics.CodeAnalysis.UnscopedRef] public ref Cursor<T> State => ref c;
    [System.Diagnostics.CodeAnalysis.UnscopedRef] public ref Cursor<T> LD => ref c;
    [System.Diagnostics.CodeAnalysis.UnscopedRef] public ref Cursor<T> __ => ref c;
    [System.Diagnostics.CodeAnalysis.UnscopedRef] public ref Cursor<T> _ => ref c;
    [System.Diagnostics.CodeAnalysis.UnscopedRef] public ref Cursor<T> Cursor => ref c;
    [System.Diagnostics.CodeAnalysis.UnscopedRef] public ref Cursor<T> cursor => ref c;

    public readonly int RootIndex => c.RootIndex;
    public readonly T Value => c.Value;
    public readonly T Current => c.Value;
    public bool MoveNext() => c.MoveNext();
    public void Reset(int index) => c.Reset(index);
    public void Save() => c.Save();
    public bool TrySave() => c.TrySave();
    public void Rollback() => c.Rollback();
    public void Commit() => c.Commit();
    public void Restore() => c.Restore();
    public Fragment<T> CreateFragment() => c.CreateFragment();
    /// <summary>The fragment for a sub-rule called as the last test of a hand-written rule (see <see cref="Cursor{T}.ForkFragment"/>).</summary>
    public Fragment<T> MδForkFragment() => c.ForkFragment();
    public void Sync() => c.Sync();
    public readonly void SyncParent() => c.SyncParent();
    public readonly void CreateSlice(int start, ref Slice<T> slice) => c.CreateSlice(start, ref slice);
    public readonly bool GetRelativeItem(int offset, ref T item) => c.GetRelativeItem(offset, ref item);

    /// <summary>Releases the cursor (its position and save points) when the rule is done with it.</summary>
    public void MλFree(int rootIndex) => c = default;

    // The generated code of some parsers (144's T-SQL rules) names the cursor operations with the
    // "Mλ"/"λ" prefix of the runtime's generated members: the same operations.
    public readonly T MλValue => c.Value;
    public readonly T λValue => c.Value;
    public readonly int MλRootIndex => c.RootIndex;
    public readonly int MλRoot => c.RootIndex;
    public readonly bool MλGetRelativeItem(int offset, ref T item) => c.GetRelativeItem(offset, ref item);
    public bool MλMoveNext() => c.MoveNext();
    public void MλReset(int index) => c.Reset(index);
    public void MλSave() => c.Save();
    public void MλRollback() => c.Rollback();
    public void MλCommit() => c.Commit();
    public void MλRestore() => c.Restore();
    public Fragment<T> MλCreateFragment() => c.CreateFragment();
    public void MλSync() => c.Sync();
    public readonly void MλSyncParent() => c.SyncParent();
    public void MλSaveState() => c.Save();
    public void MλRestoreState() => c.Restore();
}

/// <summary>
/// The cursor of a rule that parses a whole token sequence (the start rule):
/// <c>AllocOps.MλAlloc(tokens, ref cursor)</c>. The members forward to <see cref="c"/>.
/// </summary>
public struct CursorForEnum<T>
{
    /// <summary>The cursor itself.</summary>
    public Cursor<T> c;

    /// <summary>
    /// Other names the generated code gives the cursor itself (<c>cursor.Core.Save()</c>,
    /// <c>cursor.Root.RootIndex</c>, <c>cursor.State</c>, <c>cursor.LD</c>, <c>cursor.__</c>, <c>cursor._</c>): references to
    /// <see cref="c"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.UnscopedRef] public ref Cursor<T> Core => ref c;
    [System.Diagnostics.CodeAnalysis.UnscopedRef] public ref Cursor<T> Root => ref c;
    [System.Diagnostics.CodeAnalysis.UnscopedRef] public ref Cursor<T> State => ref c;
    [System.Diagnostics.CodeAnalysis.UnscopedRef] public ref Cursor<T> LD => ref c;
    [System.Diagnostics.CodeAnalysis.UnscopedRef] public ref Cursor<T> __ => ref c;
    [System.Diagnostics.CodeAnalysis.UnscopedRef] public ref Cursor<T> _ => ref c;

    public readonly int RootIndex => c.RootIndex;
    public readonly T Value => c.Value;
    public readonly T Current => c.Value;
    public bool MoveNext() => c.MoveNext();
    public void Reset(int index) => c.Reset(index);
    public void Save() => c.Save();
    public void Rollback() => c.Rollback();
    public void Commit() => c.Commit();
    public void Restore() => c.Restore();
    public Fragment<T> CreateFragment() => c.CreateFragment();
    public void Sync() => c.Sync();
    public readonly void SyncParent() => c.SyncParent();
}

/// <summary>Operations of the generated rules on the values they bind.</summary>
public static class MatcherOps
{
    /// <summary>Appends <paramref name="item"/> to <paramref name="list"/>, making the list on first use.</summary>
    public static void AddBinding<TList, TItem>(ref IList<TList> list, TItem item) where TItem : TList
        => Bindings.Add(ref list, item);

    /// <summary>Cuts <paramref name="list"/> back to <paramref name="length"/> items (undoes items bound by a backtracked attempt).</summary>
    public static void SetLength<T>(IList<T> list, int length) => Bindings.SetLength(list, length);

    /// <summary>Puts the item <paramref name="offset"/> places after the cursor's current one into <paramref name="item"/>.</summary>
    public static bool GetRelativeItem<T>(ref Cursor<T> cursor, int offset, ref T item) => cursor.GetRelativeItem(offset, ref item);

    public static bool GetRelativeItem<T>(ref CursorForFragment<T> cursor, int offset, ref T item) => cursor.c.GetRelativeItem(offset, ref item);

    /// <summary>True when a rule result stands for a failed match (no value).</summary>
    public static bool MλIsFail<T>(T value) => value is null;

    /// <summary>True when a rule result stands for a failed match (no value).</summary>
    public static bool Fail<T>(T value) => value is null;
}

/// <summary>The list operations behind every MatcherOps.</summary>
public static class Bindings
{
    public static void Add<TList, TItem>(ref IList<TList> list, TItem item) where TItem : TList
    {
        list ??= new List<TList>();
        list.Add(item);
    }

    public static void SetLength<T>(IList<T> list, int length)
    {
        if (list == null)
            return;
        if (list is List<T> l)
        {
            if (l.Count > length)
                l.RemoveRange(length, l.Count - length);
            return;
        }
        while (list.Count > length)
            list.RemoveAt(list.Count - 1);
    }
}
