using Snowflake.SnowConvert.Testbed.Emit;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// List helpers for merging enrichment entries. A match is replaced wholesale, so the
/// last entry for a key wins.
/// </summary>
internal static class EnrichmentListExtensions
{
    /// <summary>Inserts <paramref name="item"/>, replacing the first element <paramref name="keyMatch"/> accepts.</summary>
    internal static void UpsertBy<T>(this List<T> list, T item, Predicate<T> keyMatch)
    {
        // Only the first match is replaced, so later duplicates already in the list remain; with
        // no match, the item is appended at the end.
        var index = list.FindIndex(keyMatch);
        if (index >= 0)
        {
            list[index] = item;
        }
        else
        {
            list.Add(item);
        }
    }
}
