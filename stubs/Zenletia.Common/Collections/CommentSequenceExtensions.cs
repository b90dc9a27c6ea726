// Replaces ArrayListExtensions.ToCmtSeq, which the comment filters of the parsers (136, 124 and the other
// languages' CommentsFilter) call on the comments they collect (namespace Miberia.Common.Collections, the
// product's own collection library). The library depends on nothing, as the framework uses it; this
// conversion needs the framework's node types, so it lives here, in the namespace its callers import.
using Zenletia.Common.AST;

namespace Miberia.Common.Collections;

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
