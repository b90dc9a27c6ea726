// Replaces the extension form of the cursor allocation of the maker's Zenletia.Matchine.Runtime (not in the
// first commit): the parse entry points of 001 (Python) put a cursor on a token sequence with
// tokens.MλAlloc(ref cursor) where the cursor is a CursorForEnum<T>. It does what AllocOps.MλAlloc does.
using Zenletia.Matchine.Runtime.Matcher;

namespace Zenletia.Matchine.Runtime.Collections;

public static class EnumerableAllocExtensions
{
    /// <summary>Puts a cursor on all of <paramref name="items"/>; true when there is one.</summary>
    public static bool MλAlloc<T>(this IEnumerable<T> items, ref CursorForEnum<T> cursor)
        => AllocOps.MλAlloc(items, ref cursor);
}
