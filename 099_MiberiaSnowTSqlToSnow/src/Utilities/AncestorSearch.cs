using Zenletia.Common.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Ancestor arrays are searched by reference identity and by type, from a given position forward.
/// </summary>
public static class AncestorSearch
{
    /// <summary>
    /// Locates <paramref name="node"/> inside an ancestor array. Returns
    /// <c>-1</c> when the node is not an ancestor.
    /// </summary>
    public static int IndexOf(ArrayList<Compound>.Array ancestors, Compound node)
    {
        for (var index = 0; index < ancestors.Count; index++)
        {
            // Reference comparison is used so a structurally equal but different node is not taken
            // as a match.
            if (ReferenceEquals(ancestors[index], node))
            {
                return index;
            }
        }

        return -1;
    }

    /// <summary>
    /// Scans ancestors forward from <paramref name="index"/> and returns the nearest node of type
    /// <typeparamref name="T"/>, or <c>default</c> when none is found. <paramref name="index"/> is updated
    /// to either the matching ancestor index or <c>ancestors.Count</c> when the search hits the end.
    /// </summary>
    public static T? FindNextAncestor<T>(ArrayList<Compound>.Array ancestors, ref int index)
        where T : class
    {
        // The search starts after index, never at it, so passing the index of a match moves on to
        // the next one; passing -1 starts from the first ancestor.
        for (var next = index + 1; next < ancestors.Count; next++)
        {
            if (ancestors[next] is T match)
            {
                index = next;
                return match;
            }
        }

        // Setting index to Count lets a later call with the same variable stop at once.
        index = ancestors.Count;
        return null;
    }
}
