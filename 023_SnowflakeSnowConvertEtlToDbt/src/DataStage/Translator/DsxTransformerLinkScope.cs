using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using Snowflake.Ds.DsBasicExpr.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;

/// <summary>
/// Scopes a BasicTransformer expression to the dataflow link it appears in.
///
/// DataStage writes column references bare or as <c>LINK.COLUMN</c>. When the
/// column belongs to the link's stream, the <c>LINK.</c> prefix is stripped so
/// the reference reads as the bare column. References inside quoted literals are
/// left untouched, and nothing changes when the link name or the stream columns
/// are missing.
/// </summary>
public static class DsxTransformerLinkScope
{
    // Compiled patterns, cached per link name and stream column list.
    private static readonly ConcurrentDictionary<string, CompiledUnqualify> UnqualifyPatterns =
        new(StringComparer.Ordinal);

    /// <summary>
    /// Returns the expression unchanged, or null, when the expression or link name is empty, or
    /// when no stream column name is non-empty.
    /// </summary>
    public static string? Unqualify(
        string? expression,
        string? linkName,
        IReadOnlyList<string> streamColumnNames)
    {
        if (string.IsNullOrEmpty(expression) ||
            string.IsNullOrEmpty(linkName) ||
            !HasStreamColumn(streamColumnNames))
        {
            return expression;
        }

        // The cache key contains the link and every column, so different column lists never share
        // a compiled pattern.
        var pattern = UnqualifyPatterns.GetOrAdd(
            CacheKey(linkName, streamColumnNames),
            _ => CompileUnqualify(linkName, streamColumnNames));
        return pattern.Pattern.Replace(expression, match =>
        {
            // A match inside a quoted literal is text, not a column reference.
            if (IsInsideQuotedLiteral(expression, match.Index))
            {
                return match.Value;
            }

            // Matching ignores case, so map the column back to its declared spelling.
            var column = match.Groups["col"].Value;
            // The fallback only applies if the lookup misses; the match comes from the
            // alternation, so a canonical entry normally exists.
            return pattern.Canonical.TryGetValue(column, out var canonical) ? canonical : column;
        });
    }

    private sealed class CompiledUnqualify
    {
        public CompiledUnqualify(Regex pattern, Dictionary<string, string> canonical)
        {
            Pattern = pattern;
            Canonical = canonical;
        }

        public Regex Pattern { get; }
        public Dictionary<string, string> Canonical { get; }
    }

    /// <summary>
    /// Scans from the start and skips each quoted span in turn. An opener is ', " or \, and it
    /// closes at the next copy of the same character. The scan has no escape handling, so a doubled
    /// quote ends one span and starts another.
    /// </summary>
    private static bool IsInsideQuotedLiteral(string expression, int index)
    {
        var cursor = 0;
        while (cursor < index)
        {
            var open = expression[cursor];
            if (open != '\'' && open != '"' && open != '\\')
            {
                cursor++;
                continue;
            }

            var close = expression.IndexOf(open, cursor + 1);
            if (close < 0)
            {
                // Unterminated: the literal runs to the end, so everything after is inside it.
                return true;
            }

            // The match start counts as inside if it falls between an opener and its closer.
            if (index <= close)
            {
                return true;
            }

            cursor = close + 1;
        }

        return false;
    }

    private static bool HasStreamColumn(IReadOnlyList<string> streamColumnNames)
    {
        foreach (var column in streamColumnNames)
        {
            if (!string.IsNullOrEmpty(column))
            {
                return true;
            }
        }

        return false;
    }

    // The key holds every input that CompileUnqualify reads.
    private static string CacheKey(string linkName, IReadOnlyList<string> streamColumnNames) =>
        linkName + "\n" + string.Join('\n', streamColumnNames);

    private static CompiledUnqualify CompileUnqualify(string linkName, IReadOnlyList<string> streamColumnNames)
    {
        // Case-insensitive keys keep the first spelling of each column, so ID and id collapse into
        // one entry whose canonical form is the first one declared.
        var byLength = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in streamColumnNames)
        {
            if (!string.IsNullOrEmpty(column))
            {
                byLength.TryAdd(column, column);
            }
        }

        var columns = new List<string>(byLength.Keys);
        // Longest names go first so the alternation prefers them. For example, with columns A and
        // AB, L.AB matches AB instead of stopping at A.
        columns.Sort((left, right) => right.Length.CompareTo(left.Length));
        var alternation = string.Join('|', columns.ConvertAll(Regex.Escape));
        // Escape the link name so it matches literally.
        var pattern = new Regex(
            $@"(?<![A-Za-z0-9_]){Regex.Escape(linkName)}\s*\.\s*(?<col>{alternation})(?![A-Za-z0-9_])",
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
        return new CompiledUnqualify(pattern, byLength);
    }

    /// <summary>
    /// Parses a constraint and returns the stream columns it references that are
    /// not in <paramref name="alreadyProjected"/>.
    /// </summary>
    /// <returns>The stream columns the constraint needs that are not projected yet (in first-seen order), or empty if none.</returns>
    public static IReadOnlyList<string> MissingConstraintColumns(
        string constraint,
        string? linkName,
        IReadOnlyList<string> streamColumnNames,
        ISet<string> alreadyProjected)
    {
        // An unparsable constraint or an empty column list yields no missing columns rather than
        // an error.
        DsBasicExprExpression? ast = DsBasicExpressionAst.TryParse(constraint);
        if (ast == null || streamColumnNames.Count == 0)
        {
            return Array.Empty<string>();
        }

        var byIdentity = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in streamColumnNames)
        {
            if (!string.IsNullOrEmpty(column))
            {
                byIdentity.TryAdd(column, column);
            }
        }

        var missing = new List<string>();
        // seen keeps first-seen order and stops a column that appears several times from being
        // added twice.
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var identifier in DsBasicExpressionAst.CollectIdentifierTexts(ast))
        {
            // A reference qualified with a different link is skipped, because it does not belong
            // to this stream.
            if (ColumnFromIdentifier(identifier, linkName) is not { } column)
            {
                continue;
            }

            if (!byIdentity.TryGetValue(column, out var canonical))
            {
                // Not a link column -- a job parameter, a ##EE$... environment
                // variable, or a DataStage macro applied bare in the constraint.
                continue;
            }

            if (!alreadyProjected.Contains(canonical) && seen.Add(canonical))
            {
                missing.Add(canonical);
            }
        }

        return missing;
    }

    // The last segment names the column; when a link name is given, the prefix
    // before the last dot must match it. A leading or trailing dot yields no column.
    private static string? ColumnFromIdentifier(string identifier, string? linkName)
    {
        var dot = identifier.LastIndexOf('.');
        if (dot < 0)
        {
            return identifier;
        }

        if (dot == 0 || dot == identifier.Length - 1)
        {
            return null;
        }

        // The prefix is everything before the last dot, so A.B.C needs the link name A.B to match.
        var prefix = identifier[..dot];
        // With no link name, any prefix is accepted and only the last segment counts.
        if (!string.IsNullOrEmpty(linkName) &&
            !string.Equals(prefix, linkName, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        return identifier[(dot + 1)..];
    }
}
