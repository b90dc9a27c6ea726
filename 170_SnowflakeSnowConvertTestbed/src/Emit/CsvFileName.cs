using System.Globalization;
using System.Text;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// Derives the CSV file name each emitted table is written under.
/// </summary>
/// <remarks>
/// A table's file is its name with every character outside <c>[A-Za-z0-9_.-]</c> replaced by <c>_</c>, with
/// <c>.csv</c> appended.
/// <para>
/// Two distinct names can collide once sanitised, so <see cref="ForObjects(IReadOnlyList{string})"/> owns that
/// decision: when several sources share a sanitised stem, each of them gets a deterministic <c>__&lt;8-hex&gt;</c>
/// suffix.
/// </para>
/// </remarks>
internal static class CsvFileName
{
    internal const string Extension = ".csv";

    /// <summary>
    /// Sanitises a fully qualified name (<c>DB.SCHEMA.TABLE</c>) into a flat file-name stem. Characters outside
    /// <c>[A-Za-z0-9_.-]</c> — quoted identifiers can carry spaces and punctuation — are mapped to <c>_</c> so the
    /// result is a portable, stage-safe file name. An empty name yields <c>_</c>.
    /// </summary>
    /// <param name="fqn">The fully qualified object name to sanitise.</param>
    /// <returns>
    /// The sanitised stem without any extension. Callers that need uniqueness across a set of names must use
    /// <see cref="ForObjects(IReadOnlyList{string})"/> instead of calling this directly.
    /// </returns>
    public static string Sanitize(string fqn)
    {
        var builder = new StringBuilder(fqn.Length);
        foreach (char ch in fqn)
        {
            builder.Append(IsAllowed(ch) ? ch : '_');
        }

        // A name that is entirely allowed characters comes back unchanged. Only the empty name
        // becomes "_", so the result is never an empty file name.
        return builder.Length > 0 ? builder.ToString() : "_";
    }

    /// <summary>
    /// Derives a unique file name for every distinct source name in <paramref name="objects"/>, where each source
    /// is also the name its stem is derived from.
    /// </summary>
    /// <remarks>
    /// Pass a pair list to <see cref="ForObjects(IReadOnlyList{System.ValueTuple{string,string}})"/> when the two
    /// forms diverge.
    /// </remarks>
    /// <param name="objects">The source names to name files for.</param>
    /// <returns>
    /// A dictionary from each source name to its assigned file name, as described on the pair overload.
    /// </returns>
    public static IReadOnlyDictionary<string, string> ForObjects(IReadOnlyList<string> objects)
    {
        var pairs = new List<(string SnowflakeName, string ReportingName)>();
        // Each name serves as both its source and its reporting form, so grouping and keys come
        // from the same string.
        pairs.AddRange(objects.Select(obj => (obj, obj)));
        return ForObjects(pairs);
    }

    /// <summary>
    /// Derives a unique file name for every distinct source name. The stem is derived from the reporting name;
    /// sources are deduplicated by their source name within each stem.
    /// </summary>
    /// <param name="objects">
    /// A list of <c>(SnowflakeName, ReportingName)</c> pairs. The returned dictionary is keyed on <c>SnowflakeName</c>.
    /// </param>
    /// <returns>
    /// A dictionary from each distinct source name to its assigned file name. A source whose stem no other source
    /// shares gets the bare <c>&lt;stem&gt;.csv</c>; when several sources share a stem, each gets
    /// <c>&lt;stem&gt;__&lt;8-hex&gt;.csv</c> where <c>&lt;8-hex&gt;</c> is a deterministic FNV-1a hash of its source
    /// name. Compared ordinally and case-sensitively.
    /// </returns>
    public static IReadOnlyDictionary<string, string> ForObjects(IReadOnlyList<(string SnowflakeName, string ReportingName)> objects)
    {
        // Group by the sanitised stem, deduplicating by source name within each group.
        var stemGroups = new Dictionary<string, List<string>>(StringComparer.Ordinal);
        foreach ((string source, string reporting) in objects)
        {
            // The grouping stem comes from the reporting name, while dedup and the result key use
            // the source name. Two sources with the same reporting name therefore still collide
            // and both get a hash suffix.
            string stem = Sanitize(reporting);
            if (!stemGroups.TryGetValue(stem, out List<string>? list))
            {
                list = [];
                stemGroups[stem] = list;
            }
            // A source repeated in the input is counted once, so a duplicate alone never forces a
            // suffix.
            if (!list.Contains(source, StringComparer.Ordinal))
            {
                list.Add(source);
            }
        }

        var result = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach ((string stem, List<string> group) in stemGroups)
        {
            // Every member of a colliding group gets a suffix, including the first. The name a
            // source receives depends only on which names share its stem, never on input order.
            bool collide = group.Count > 1;
            foreach (string source in group)
            {
                // With a suffix, "A B" and "A_B" both sanitise to "A_B" and get "A_B__<hash>.csv".
                // Distinct sources could still hash alike, and nothing here checks for that.
                result[source] = collide ? stem + "__" + Hash8(source) + Extension : stem + Extension;
            }
        }

        return result;
    }

    private static bool IsAllowed(char ch)
        => ch is >= 'A' and <= 'Z'
            or >= 'a' and <= 'z'
            or >= '0' and <= '9'
            or '_' or '-' or '.';

    /// <summary>
    /// A 32-bit FNV-1a hash of <paramref name="value"/>'s UTF-8 encoding, rendered as 8 lower-case hex digits.
    /// Deterministic across runs and platforms; used as the stable <c>__&lt;8-hex&gt;</c> disambiguator suffix.
    /// </summary>
    private static string Hash8(string value)
    {
        unchecked
        {
            // These are the FNV-1a 32-bit offset basis and prime, used over UTF-8 bytes. The
            // unchecked block lets the multiply wrap modulo 2^32.
            uint hash = 2166136261u;
            foreach (byte b in Encoding.UTF8.GetBytes(value))
            {
                hash = (hash ^ b) * 16777619u;
            }

            // The fixed "x8" format keeps leading zeros, so the suffix is always exactly 8
            // characters.
            return hash.ToString("x8", CultureInfo.InvariantCulture);
        }
    }
}
