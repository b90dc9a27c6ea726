using System.Text.RegularExpressions;

namespace Miberia.Snow.PowerBIRepointing;

// Splices "<param>." concatenations in front of each identified cross-database token.
// Skips matches inside SQL comments (-- .. EOL).
public static class PbiCrossDatabaseSplicer
{
    public static string SpliceForeignDatabaseReferences(
        string migratedSql,
        IReadOnlyList<ForeignDatabaseReference> foreignRefs,
        PbiDatabaseParameterResolver resolver)
    {
        // With no references the SQL is returned as it is, and comments are not scanned.
        if (foreignRefs.Count == 0)
        {
            return migratedSql;
        }

        var commentRanges = FindCommentRanges(migratedSql);
        var insertions = new List<(int Index, string Text)>();

        foreach (var reference in foreignRefs)
        {
            var paramName = resolver.ResolveParameterName(reference.SourceDbName);
            // The inserted text closes the current M string, joins the parameter, and reopens it.
            // For example, with parameter SF_DB_NAME, SALES.dbo.T becomes " & SF_DB_NAME &
            // ".SALES.dbo.T, assuming the SQL sits inside an M string literal.
            var insertText = "\" & " + paramName + " & \".";

            var pattern = BuildBoundarySafePattern(reference.SearchText);
            // All matches are found in the original text, before any insertion, so the offsets
            // they give stay in that text's terms.
            foreach (Match match in pattern.Matches(migratedSql))
            {
                if (IsWithinAnyRange(match.Index, commentRanges))
                {
                    continue;
                }
                insertions.Add((match.Index, insertText));
            }
        }

        if (insertions.Count == 0)
        {
            return migratedSql;
        }

        // Apply in descending order so earlier indices remain valid
        var result = migratedSql;
        // Inserting from the end leaves the earlier offsets unchanged. Two references matching at
        // the same offset would both be inserted.
        foreach (var (index, text) in insertions.OrderByDescending(insertion => insertion.Index))
        {
            result = result.Insert(index, text);
        }

        return result;
    }

    // (?<![\w.])   — not preceded by word char or dot (avoids matching mid-identifier or extra qualified parts)
    // Escape      — regex-escapes the token (e.g. '[')
    // \.          — matches the dot after the database identifier (SearchText omits it)
    private static Regex BuildBoundarySafePattern(string searchText)
    {
        var escaped = Regex.Escape(searchText);
        return new Regex(
            @"(?<![\w.])" + escaped + @"\.",
            RegexOptions.IgnoreCase);
    }

    // Returns [start, end) ranges for every SQL comment (-- .. EOL) in the text.
    // Used to prevent splicing inside comments.
    private static List<(int Start, int End)> FindCommentRanges(string text)
    {
        var ranges = new List<(int, int)>();
        var searchFrom = 0;

        while (searchFrom <= text.Length)
        {
            // Any "--" counts as a comment start, including one inside a string literal, and the
            // comment runs to the end of that line. Block comments are not recognised.
            var commentStart = text.IndexOf("--", searchFrom, StringComparison.Ordinal);
            if (commentStart < 0)
            {
                break;
            }

            var lineEnd = text.IndexOf('\n', commentStart);
            var commentEnd = lineEnd < 0 ? text.Length : lineEnd;
            ranges.Add((commentStart, commentEnd));

            // The search restarts just past the newline. At the end of the text this is Length+1,
            // which ends the loop.
            searchFrom = commentEnd + 1;
        }

        return ranges;
    }

    private static bool IsWithinAnyRange(int index, IReadOnlyList<(int Start, int End)> ranges)
    {
        foreach (var range in ranges)
        {
            if (index >= range.Start && index < range.End)
            {
                return true;
            }
        }
        return false;
    }
}
