namespace Snowflake.SnowConvert.Testbed.Emit;

internal static class IdentifierNormalizer
{
    /// <summary>
    /// Opener order matters only for lookup; '"' and '`' close on the same char they open on.
    /// </summary>
    private static readonly (char Open, char Close)[] Delimiters =
        { ('[', ']'), ('"', '"'), ('`', '`') };

    /// <summary>Returns the close char if open opens a delimited identifier, otherwise <c>'\0'</c>.</summary>
    private static char CloseFor(char open)
    {
        foreach (var (o, c) in Delimiters)
        {
            if (o == open) return c;
        }

        // '\0' means the char opens nothing; callers compare against NotADelimiter, which must
        // keep this same value.
        return '\0';
    }

    public static string StripPart(string identifier)
    {
        // A single char cannot be both opener and closer, so a lone '"' or '[' is returned
        // unchanged rather than becoming empty.
        if (identifier.Length < 2) return identifier;
        var close = CloseFor(identifier[0]);
        // Both ends must match one delimiter pair; "[abc" or "[abc\"" is returned as written.
        if (close == '\0' || identifier[^1] != close) return identifier;

        // Only the matching close char is unescaped, so "[a]]b]" becomes "a]b" and "\"x\"\"y\""
        // becomes x"y; an open bracket inside a bracketed part stays as written.
        return identifier[1..^1].Replace(new string(close, 2), close.ToString());
    }

    public static string? StripPartOrNull(string? identifier)
    {
        // Null, empty and whitespace-only inputs all map to null, and so does a pair of delimiters
        // with nothing between, like "[]".
        if (string.IsNullOrWhiteSpace(identifier)) return null;
        var stripped = StripPart(identifier.Trim());
        return string.IsNullOrEmpty(stripped) ? null : stripped;
    }

    /// <summary>
    /// Returns <paramref name="fqn"/> with every delimiter removed from each segment, runs of
    /// whitespace collapsed to single-spaces, and <c>.</c> re-inserted between parts. Typical
    /// use: strip an FQN's per-segment delimiters so downstream matching against another
    /// delimiter-free FQN succeeds (e.g. keyed lookups). Does not lowercase, so it stays
    /// suitable for error messages and identifier-case-preserving contexts. Works for any
    /// number of segments (1, 2, 3+). CTE references (single-segment) are passed through.
    /// </summary>
    public static string StripQualifiedName(string fqn)
    {
        // Whitespace inside a delimited part is kept, not collapsed; only the spaces around each
        // part are trimmed.
        return string.IsNullOrEmpty(fqn) ? fqn : string.Join(".", SplitQualifiedName(fqn));
    }

    /// <summary>
    /// Trimmed, delimiter-free and lowercased form of <paramref name="raw"/> for comparisons.
    /// </summary>
    public static string NormalizeForComparison(string raw) =>
        StripQualifiedName(raw.Trim()).ToLowerInvariant();

    private const char NotADelimiter = '\0';

    /// <summary>
    /// Canonical name key for keyed lookup collections: the qualified name with every
    /// per-segment delimiter removed, segments joined by the U+0001 sentinel, and uppercased
    /// (so [dbo].[customers], dbo.customers and "DBO"."CUSTOMERS" share a key).
    /// </summary>
    public static string NameKey(string name) =>
        string.Join('\x1', SplitQualifiedName(name.Trim()))
              .ToUpperInvariant();

    /// <summary>
    /// Returns <paramref name="fqn"/> split into its dot-separated parts with per-segment
    /// delimiters removed for matching (e.g. <c>[dbo].[tbl]</c> → <c>["dbo", "tbl"]</c>). Both
    /// single-char and doubled-char (<c>[ ]]</c>, <c>" "</c>, <c>` `</c>) escape forms are
    /// recognized. CTE references and other unqualified names return as a single element.
    /// </summary>
    public static IReadOnlyList<string> SplitQualifiedName(string fqn)
    {
        var parts = new List<string>();
        var start = 0;
        var dotIdx = NextSeparator(fqn, start);
        while (dotIdx >= 0)
        {
            // Each part is trimmed before stripping so "[dbo] . [tbl]" yields "dbo" and "tbl"; an
            // empty part from ".." or a trailing dot is kept as an empty string.
            parts.Add(StripPart(fqn[start..dotIdx].Trim()));
            start = dotIdx + 1;
            dotIdx = NextSeparator(fqn, start);
        }
        // The final part is always added, so the result has at least one element, even for an
        // empty input.
        parts.Add(StripPart(fqn[start..].Trim()));
        return parts;
    }

    /// <summary>
    /// Splits <paramref name="fqn"/> at its last separator dot into the prefix and the last part,
    /// both left as written. Returns <c>null</c> when there is no separator.
    /// </summary>
    public static (string Prefix, string Last)? SplitLastPart(string fqn)
    {
        var lastDot = -1;
        // Each search resumes one past the previous dot, so the loop ends once no separator
        // remains and lastDot holds the final one.
        for (var dotIdx = NextSeparator(fqn, 0); dotIdx >= 0; dotIdx = NextSeparator(fqn, dotIdx + 1))
        {
            lastDot = dotIdx;
        }

        // Prefix and last part keep their delimiters; "[dbo].[a.b]" gives ("[dbo]", "[a.b]").
        return lastDot >= 0 ? (fqn[..lastDot], fqn[(lastDot + 1)..]) : null;
    }

    /// <summary>
    /// Returns true when the trailing <paramref name="suffixParts"/> (case-insensitively, after
    /// removing per-segment delimiters) equal the trailing parts of
    /// <paramref name="qualifiedName"/>. The suffix-match rule used across the testbed for
    /// matching a qualified name (the SELECT <c>FROM</c> source, an INSERT target, etc.)
    /// against an entity address (a Constraints row's parent/child, a LargeObjects member's
    /// Schema + Name, …) without requiring the fully-qualified name to alias. Suffix matching
    /// is the chosen semantics: a name with more parts has extra prefix qualification (a DB
    /// prefix), which is correct, and a name with fewer parts is treated as a match if its
    /// trailing parts agree with the entity address - this assumes no schema collision within
    /// the source package, which holds for converted SQL Server tables.
    /// </summary>
    public static bool EndsWithSegments(string qualifiedName, IReadOnlyList<string> suffixParts)
        => EndsWithSegments(SplitQualifiedName(qualifiedName), suffixParts);

    /// <summary>Pre-split overload: same rule as the string overload, but reuses an already-built part list.</summary>
    public static bool EndsWithSegments(IReadOnlyList<string> parts, IReadOnlyList<string> suffixParts)
        => suffixParts.Count > 0
           && parts.Count >= suffixParts.Count
           && parts.TakeLast(suffixParts.Count).SequenceEqual(suffixParts, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Last dot-separated part of <paramref name="qualifiedName"/>, honoring the same
    /// <c>[ ]]</c>/<c>" "</c>/<c>` `</c> delimiter escapes as <see cref="SplitQualifiedName"/>
    /// (a bare <c>LastIndexOf('.')</c> would return a segment's trailing escape quote for a name
    /// like <c>[dbo].[weird.name]</c>). A single input gets its one part.
    /// </summary>
    public static string LastPart(string qualifiedName)
    {
        var parts = SplitQualifiedName(qualifiedName);
        // SplitQualifiedName never returns an empty list, so indexing the last element is always
        // valid.
        return parts[^1];
    }

    /// <summary>
    /// Returns true when <paramref name="left"/> and <paramref name="right"/> refer to the same
    /// table per SQL Server's partially-qualified-name resolution: trailing dot-separated parts
    /// are compared case-insensitively (ordinal) starting from the rightmost, and the comparison
    /// covers as many trailing parts as both names provide. <c>SELECT * FROM EMPLOYEE</c>
    /// binds to a user table named <c>SAMPLE_DB.dbo.EMPLOYEE</c> because the single-part
    /// reference can still resolve to the catalog's only candidate.
    /// </summary>
    public static bool SameTableBySuffix(string left, string right)
        => SameTableBySuffix(SplitQualifiedName(left), SplitQualifiedName(right));

    /// <summary>Pre-split overload: same rule as the string overload, but reuses already-built part lists.</summary>
    public static bool SameTableBySuffix(IReadOnlyList<string> left, IReadOnlyList<string> right)
    {
        // Only as many trailing parts as both names have are compared, so "EMPLOYEE" matches
        // "SAMPLE_DB.dbo.EMPLOYEE" but "a.EMPLOYEE" does not match "b.EMPLOYEE".
        var overlap = Math.Min(left.Count, right.Count);
        // An empty last part, as from "dbo." or "", never matches anything, even another empty
        // name.
        if (overlap == 0 || left[^1].Length == 0 || right[^1].Length == 0) return false;
        for (var i = 1; i <= overlap; i++)
        {
            if (!string.Equals(left[^i], right[^i], StringComparison.OrdinalIgnoreCase)) return false;
        }

        return true;
    }

    /// <summary>
    /// Splits a <c>[db].[schema].[object].[column]</c> text into the table-identifier prefix
    /// (everything before the last top-level dot) and the final part (the column) - using the
    /// same delimiter-aware rules as <see cref="SplitQualifiedName"/>, so a column whose quoted
    /// name contains a dot reads correctly. Returns an empty table part and the whole text as
    /// the column when there is no separator.
    /// </summary>
    public static (string TablePart, string ColumnPart) SplitTableAndColumn(string reference)
    {
        // Unlike SplitLastPart, no separator gives an empty table part rather than null.
        var lastTopLevelDotIndex = LastTopLevelDot(reference);
        return lastTopLevelDotIndex < 0
            ? (string.Empty, reference)
            : (reference[..lastTopLevelDotIndex], reference[(lastTopLevelDotIndex + 1)..]);
    }

    /// <summary>
    /// Index of the last separator dot that lies outside any of the recognized delimiter forms
    /// (<c>[..]</c> with <c>]]</c>, <c>".."</c> with <c>""</c>, <c>`..`</c> with <c>``</c>), or
    /// <c>-1</c> when <paramref name="fqn"/> has no separator. Single char class shared with
    /// <see cref="StripPart"/>: the same forms are recognized for both stripping and scanning.
    /// </summary>
    private static int LastTopLevelDot(string fqn)
    {
        var lastTopLevelDot = -1;
        var openClose = NotADelimiter;
        for (var i = 0; i < fqn.Length; i++)
        {
            var ch = fqn[i];
            if (openClose == NotADelimiter)
            {
                // A segment opens on any recognized opener, even mid-part, and a dot inside it is
                // not a separator until the matching close char is seen.
                if (CloseFor(ch) != NotADelimiter) openClose = CloseFor(ch);
                else if (ch == '.') lastTopLevelDot = i;
            }
            else if (ch == openClose)
            {
                // Doubled close char ("" / ]] / ``) is the escape for a literal close char - stay inside.
                if (i + 1 < fqn.Length && fqn[i + 1] == openClose) i++;
                else openClose = NotADelimiter;
            }
        }

        return lastTopLevelDot;
    }

    /// <summary>
    /// Index of the first separator dot at or after <paramref name="start"/>, where "separator" means
    /// outside any of the recognized delimiter forms (<c>[..]</c>, <c>"..."</c>, <c>`..`</c>). Doubled
    /// close chars inside a delimited segment (e.g. <c>]]</c> in <c>[col]]b]</c>) are treated as the
    /// escape for a literal close char and stay inside the same segment. Returns <c>-1</c> when no
    /// separator is found. Single char class shared with <see cref="LastTopLevelDot"/> and
    /// <see cref="StripPart"/>.
    /// </summary>
    private static int NextSeparator(string fqn, int start)
    {
        var openClose = NotADelimiter;
        for (var i = start; i < fqn.Length; i++)
        {
            var ch = fqn[i];
            if (openClose == NotADelimiter)
            {
                // Same scan as LastTopLevelDot but returning at the first dot; scanning starts
                // unquoted at start, so start must not fall inside a delimited segment.
                if (CloseFor(ch) != NotADelimiter) openClose = CloseFor(ch);
                else if (ch == '.') return i;
            }
            else if (ch == openClose)
            {
                // Doubled close char ("" / ]] / ``) is the escape for a literal close char - stay inside.
                if (i + 1 < fqn.Length && fqn[i + 1] == openClose) i++;
                else openClose = NotADelimiter;
            }
        }

        return -1;
    }
}
