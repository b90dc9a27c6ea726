using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Common.Utils;

/// <summary>
/// Candidate table evaluated for Snowflake Hybrid Table conversion.
/// </summary>
/// <param name="TableName">Table name exactly as it appears in the CREATE TABLE statement.</param>
/// <param name="HasPrimaryKey">True when the table declares a PRIMARY KEY constraint (required for Hybrid Tables).</param>
/// <param name="HasUniqueConstraint">True when the table declares a UNIQUE constraint.</param>
/// <param name="HasForeignKeyConstraint">True when the table declares a FOREIGN KEY constraint.</param>
/// <param name="EstimatedSizeBytes">Estimated table size in bytes, or null if unknown.</param>
/// <param name="SourceComment">
/// Origin marker comment for the table (migration comment), or null when the table has no
/// preceding comment. Matched by Selective mode's source comment patterns.
/// </param>
public sealed record HybridTableCandidate(
    string TableName,
    bool HasPrimaryKey,
    bool HasUniqueConstraint = false,
    bool HasForeignKeyConstraint = false,
    long? EstimatedSizeBytes = null,
    string? SourceComment = null);

/// <summary>
/// Result of evaluating whether a table should be converted to a Snowflake Hybrid Table.
/// </summary>
/// <param name="ShouldConvert">True when the table should be generated as a Hybrid Table.</param>
/// <param name="Reason">Human-readable explanation of the decision.</param>
/// <param name="IsMissingPrimaryKey">
/// True when the table was rejected because it lacks the mandatory PRIMARY KEY.
/// </param>
public sealed record HybridSelectionDecision(
    bool ShouldConvert,
    string Reason,
    bool IsMissingPrimaryKey = false);

/// <summary>
/// Applies the configured <see cref="HybridTableConversionMode"/> to decide whether a table
/// should be generated as a Snowflake Hybrid Table.
/// </summary>
/// <remarks>
/// Hybrid Tables require a PRIMARY KEY and are recommended for tables under 2 TB. This selector
/// decides from the table name, the declared constraints and the estimated size only.
/// </remarks>
public sealed class HybridTableSelector
{
    /// <summary>
    /// Maximum recommended table size for Hybrid Tables: 2 TB (storage and cost guidance from
    /// the Snowflake Hybrid Tables documentation).
    /// </summary>
    public const long HybridTableSizeLimitBytes = 2L * 1024 * 1024 * 1024 * 1024;

    /// <summary>
    /// Matched anywhere in the table segment, e.g. "SALES_AGGREGATE_DAILY".
    /// </summary>
    private const string AnalyticalNameMarker = "AGGREGATE";

    /// <summary>
    /// Table-name prefixes recognized in Auto mode as analytical tables.
    /// </summary>
    private static readonly string[] AnalyticalNamePrefixes = { "FACT_", "DIM_" };

    /// <summary>
    /// Evaluates whether the candidate should be converted to a Hybrid Table according to the
    /// migration configuration.
    /// </summary>
    public HybridSelectionDecision Select(HybridTableCandidate candidate, IMigrationDataService migrationDataService)
    {
        ArgumentNullException.ThrowIfNull(candidate);
        ArgumentNullException.ThrowIfNull(migrationDataService);
        // Checked after the null checks so a null candidate reports the candidate argument, not
        // its name.
        ArgumentException.ThrowIfNullOrEmpty(candidate.TableName);

        HybridTableConversionMode mode = migrationDataService.HybridTableConversionMode;

        return mode switch
        {
            HybridTableConversionMode.Standard
                => NotSelected("Standard mode: Hybrid Table conversion is disabled"),
            HybridTableConversionMode.Hybrid
                => SelectByPrimaryKeyOnly(candidate, "Hybrid mode"),
            HybridTableConversionMode.Selective
                => SelectBySelectiveCriteria(candidate, migrationDataService),
            HybridTableConversionMode.Auto
                => SelectByHeuristics(candidate, GetNameComparer(migrationDataService)),
            _ => NotSelected($"Unrecognized Hybrid Table conversion mode '{mode}'"),
        };
    }

    private static IdentifierNameComparer GetNameComparer(IMigrationDataService migrationDataService)
    {
        return migrationDataService.HybridTableNameComparer;
    }

    private static HybridSelectionDecision SelectByPrimaryKeyOnly(HybridTableCandidate candidate, string modeLabel)
    {
        if (!candidate.HasPrimaryKey)
        {
            return NotSelectedMissingPrimaryKey($"{modeLabel}: table has no PRIMARY KEY (required for Hybrid Tables)");
        }

        return Selected($"{modeLabel}: table has a PRIMARY KEY");
    }

    private static HybridSelectionDecision SelectBySelectiveCriteria(
        HybridTableCandidate candidate,
        IMigrationDataService config)
    {
        IdentifierNameComparer comparer = GetNameComparer(config);

        // Exclude patterns are checked first, so an excluded table is rejected even when it is
        // also on the explicit list or matches an include pattern.
        string? excludeMatch = FindWildcardMatch(candidate.TableName, config.HybridExcludePatterns, comparer);
        if (excludeMatch is not null)
        {
            return NotSelected(
                $"Selective mode: table name matches exclude pattern '{excludeMatch}' (exclude overrides include)");
        }

        string? matchReason = FindSelectiveMatchReason(candidate, config, comparer);
        if (matchReason is null)
        {
            return NotSelected("Selective mode: table does not match any selection criterion");
        }

        // The PRIMARY KEY check comes after matching so the reason says which criterion selected
        // the table before it is rejected.
        if (!candidate.HasPrimaryKey)
        {
            return NotSelectedMissingPrimaryKey($"{matchReason}, but has no PRIMARY KEY (required for Hybrid Tables)");
        }

        return Selected(matchReason);
    }

    private static string? FindSelectiveMatchReason(
        HybridTableCandidate candidate,
        IMigrationDataService config,
        IdentifierNameComparer comparer)
    {
        // The explicit list is checked before include patterns, so its reason wins when both
        // match.
        if (config.HybridTables.Contains(candidate.TableName, comparer))
        {
            return "Selective mode: table is in the explicit Hybrid table list";
        }

        string? includeMatch = FindWildcardMatch(candidate.TableName, config.HybridIncludePatterns, comparer);
        if (includeMatch is not null)
        {
            return $"Selective mode: table name matches include pattern '{includeMatch}'";
        }

        // Source-comment patterns carry free-form origin text; compare them with plain
        // canonicalization instead of the table name comparer.
        string? commentMatch = FindWildcardMatch(
            candidate.SourceComment,
            config.HybridSourceCommentPatterns,
            SnowflakeIdentifierComparer.Canonicalize);
        if (commentMatch is not null)
        {
            return $"Selective mode: source comment matches pattern '{commentMatch}'";
        }

        return null;
    }

    private static HybridSelectionDecision SelectByHeuristics(
        HybridTableCandidate candidate,
        IdentifierNameComparer comparer)
    {
        // A missing PRIMARY KEY is checked first in Auto mode, so it outranks the naming and size
        // rules.
        if (!candidate.HasPrimaryKey)
        {
            return NotSelectedMissingPrimaryKey(
                "Auto mode: table has no PRIMARY KEY (required for Hybrid Tables)");
        }

        string? analyticalMatch = FindAnalyticalNameMarker(candidate.TableName, comparer);
        if (analyticalMatch is not null)
        {
            return NotSelected(
                $"Auto mode: table name matches an analytical-table naming pattern ('{analyticalMatch}')");
        }

        // The limit is inclusive: exactly 2,199,023,255,552 bytes (2 TB) is rejected. An unknown
        // size never blocks selection.
        if (candidate.EstimatedSizeBytes is { } size && size >= HybridTableSizeLimitBytes)
        {
            return NotSelected("Auto mode: table size exceeds the Hybrid Table storage guidance (2 TB)");
        }

        // UNIQUE and FOREIGN KEY constraints only enrich the reason text; they do not affect the
        // decision.
        List<string> signals = [];
        if (candidate.HasUniqueConstraint)
        {
            signals.Add("UNIQUE constraint");
        }

        if (candidate.HasForeignKeyConstraint)
        {
            signals.Add("FOREIGN KEY constraint");
        }

        string signalDetail = signals.Count > 0 ? $" (positive signals: {string.Join(", ", signals)})" : string.Empty;
        return Selected($"Auto mode: table is a heuristic OLTP candidate{signalDetail}");
    }

    private static string? FindAnalyticalNameMarker(string tableName, IdentifierNameComparer comparer)
    {
        // Canonicalized first so quoting or case differences in the name do not hide a marker.
        string canonicalTableName = comparer.Canonicalize(tableName);
        // The marker must match the table's own name (last qualified segment), never a
        // schema qualifier.
        string tableSegment = GetLastIdentifierSegment(canonicalTableName);
        if (tableSegment.Length == 0)
        {
            return null;
        }

        // Analytical-name markers (FACT_ and DIM_ prefixes, an embedded AGGREGATE) are compared
        // against the upper-cased table segment.
        string segmentUpper = tableSegment.ToUpperInvariant();
        // Prefixes are checked before the embedded marker, so "FACT_AGGREGATE" reports "FACT_".
        foreach (string prefix in AnalyticalNamePrefixes)
        {
            if (segmentUpper.StartsWith(prefix, StringComparison.Ordinal))
            {
                return prefix;
            }
        }

        if (!segmentUpper.Contains(AnalyticalNameMarker, StringComparison.Ordinal))
        {
            return null;
        }

        return AnalyticalNameMarker;
    }

    private static string GetLastIdentifierSegment(string canonicalName)
    {
        int lastDot = canonicalName.LastIndexOf('.');
        // A name with no dot is returned whole; "SCHEMA.FACT_X" gives "FACT_X". A trailing dot
        // gives an empty segment.
        return lastDot >= 0 ? canonicalName[(lastDot + 1)..] : canonicalName;
    }

    private static string? FindWildcardMatch(
        string? value,
        IReadOnlySet<string> patterns,
        IdentifierNameComparer comparer)
    {
        return FindWildcardMatch(value, patterns, comparer.Canonicalize);
    }

    private static string? FindWildcardMatch(
        string? value,
        IReadOnlySet<string> patterns,
        Func<string, string> canonicalize)
    {
        // A null or empty value matches nothing, so a table without a source comment never matches
        // comment patterns.
        if (string.IsNullOrEmpty(value) || patterns.Count == 0)
        {
            return null;
        }

        string canonicalValue = canonicalize(value);
        foreach (string pattern in patterns)
        {
            // Patterns come from a set, so when several match, which one is reported depends on
            // set order.
            if (IsWildcardMatch(canonicalValue, CanonicalizeWildcardPattern(pattern, canonicalize)))
            {
                return pattern;
            }
        }

        return null;
    }

    /// <summary>
    /// Canonicalizes the literal (non-wildcard) segments of a pattern, preserving its '*' and
    /// '?' wildcards. A wildcard-free pattern behaves exactly like name-level canonicalization.
    /// </summary>
    private static string CanonicalizeWildcardPattern(string pattern, Func<string, string> canonicalize)
    {
        // Without wildcards the whole pattern is canonicalized like a name, so a plain pattern
        // matches the same as an exact name.
        if (pattern.IndexOfAny(['*', '?']) < 0)
        {
            return canonicalize(pattern);
        }

        System.Text.StringBuilder result = new(pattern.Length);
        System.Text.StringBuilder literal = new();
        void FlushLiteral()
        {
            if (literal.Length == 0)
            {
                return;
            }

            result.Append(canonicalize(literal.ToString()));
            literal.Clear();
        }

        foreach (char c in pattern)
        {
            // Wildcards are copied as they are and the literal run before them is canonicalized on
            // its own, e.g. "fact_*" canonicalizes "fact_" and keeps "*".
            if (c is '*' or '?')
            {
                FlushLiteral();
                result.Append(c);
            }
            else
            {
                literal.Append(c);
            }
        }

        FlushLiteral();
        return result.ToString();
    }

    /// <summary>
    /// Greedy matcher with backtracking to the last '*': '?' matches one character and '*' matches
    /// zero or more. E.g. "A*C" against "ABBC": '*' first takes nothing, then grows one character
    /// at a time until "C" lines up.
    /// </summary>
    private static bool IsWildcardMatch(string value, string pattern)
    {
        int valueIndex = 0;
        int patternIndex = 0;
        int starIndex = -1;
        int starMatchIndex = 0;

        while (valueIndex < value.Length)
        {
            if (patternIndex < pattern.Length &&
                (pattern[patternIndex] == '?' || pattern[patternIndex] == value[valueIndex]))
            {
                valueIndex++;
                patternIndex++;
                continue;
            }

            if (patternIndex < pattern.Length && pattern[patternIndex] == '*')
            {
                starIndex = patternIndex;
                starMatchIndex = valueIndex;
                patternIndex++;
                continue;
            }

            // On a mismatch after a '*', that star takes one more value character and matching
            // resumes just after it.
            if (starIndex != -1)
            {
                patternIndex = starIndex + 1;
                starMatchIndex++;
                valueIndex = starMatchIndex;
                continue;
            }

            return false;
        }

        // Trailing stars can match an empty remainder, so "ABC*" matches "ABC".
        while (patternIndex < pattern.Length && pattern[patternIndex] == '*')
        {
            patternIndex++;
        }

        return patternIndex == pattern.Length;
    }

    private static HybridSelectionDecision Selected(string reason) => new(true, reason);

    private static HybridSelectionDecision NotSelected(string reason) => new(false, reason);

    private static HybridSelectionDecision NotSelectedMissingPrimaryKey(string reason) => new(false, reason, true);
}
