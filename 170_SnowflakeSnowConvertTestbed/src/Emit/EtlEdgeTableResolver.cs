using System.Collections;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// Resolves ETL edge table names to indexed items.
/// Name lookup is case-insensitive and tried first; on miss, fallbacks are applied in precedence order.
/// </summary>
/// <typeparam name="T">The item type being indexed.</typeparam>
internal sealed class EtlEdgeTableResolver<T> where T : class
{
    private readonly Dictionary<string, T> _byName = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, List<T>> _byStripped = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, List<T>> _byLastSegment = new(StringComparer.OrdinalIgnoreCase);

    internal EtlEdgeTableResolver(IEnumerable<T> items, Func<T, string> nameOf)
    {
        foreach (T item in items)
        {
            string name = nameOf(item);
            // The first item with a given name wins the exact-name index, and later duplicates are
            // dropped there. All of them still go into the fallback indexes.
            _byName.TryAdd(name, item);
            IndexAppend(_byStripped, IdentifierNormalizer.StripQualifiedName(name), item);
            IndexAppend(_byLastSegment, LastSegment(name), item);
        }
    }

    /// <summary>
    /// Returns the item whose name matches <paramref name="edgeTable"/>, or <c>null</c> if no unambiguous match
    /// exists. Lookups are case-insensitive and applied in this order: (1) exact name, (2) stripped-quote name,
    /// (3) for an unqualified name, the last segment of the indexed names. Ambiguous candidates are skipped.
    /// </summary>
    internal T? Resolve(string edgeTable)
    {
        // 1. Exact name.
        if (_byName.TryGetValue(edgeTable, out T? exact))
        {
            return exact;
        }

        // 2. Stripped-quote: "DB"."SCHEMA"."TABLE" → DB.SCHEMA.TABLE.
        string stripped = IdentifierNormalizer.StripQualifiedName(edgeTable);
        // A key matched by more than one item does not resolve, and lookup falls through to the
        // next rule. An ambiguous stripped name can therefore still resolve through its last
        // segment, but only when the input is unqualified.
        if (IndexWinner(_byStripped, stripped, out T? viaStripped))
        {
            return viaStripped;
        }

        // 3. Last-segment fallback.
        // "TABLE" → match items whose last name segment equals "TABLE" (unique only).
        IReadOnlyList<string> nameParts = IdentifierNormalizer.SplitQualifiedName(edgeTable);
        // Only an unqualified input uses the last-segment index, so a qualified name that misses
        // never matches some other schema's table by its final part.
        if (nameParts.Count == 1 && IndexWinner(_byLastSegment, nameParts[^1], out T? viaLastSegment))
        {
            return viaLastSegment;
        }

        return null;
    }

    private static string LastSegment(string identifier)
    {
        IReadOnlyList<string> parts = IdentifierNormalizer.SplitQualifiedName(identifier);
        // If splitting gives no parts, the whole identifier is used as the key.
        return parts.Count > 0 ? parts[^1] : identifier;
    }

    internal static void IndexAppend(Dictionary<string, List<T>> index, string key, T item)
    {
        if (!index.TryGetValue(key, out List<T>? list))
        {
            index[key] = list = [];
        }

        list.Add(item);
    }

    internal static bool IndexWinner(Dictionary<string, List<T>> index, string key, out T? only)
    {
        // Exactly one candidate counts as a winner. A missing key and several candidates are
        // treated the same way.
        if (index.TryGetValue(key, out List<T>? list) && list.Count == 1)
        {
            only = list[0];
            return true;
        }

        only = null;
        return false;
    }
}
