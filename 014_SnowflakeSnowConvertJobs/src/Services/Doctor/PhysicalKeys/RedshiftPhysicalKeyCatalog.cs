/*
 * Reads the first sort-key column and the distribution style of a Redshift table from
 * svv_table_info. It then turns both raw strings into column names. Wrappers such as AUTO(...),
 * INTERLEAVED(...) and KEY(...) are stripped, and unrecognised forms yield null.
 */
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.PhysicalKeys;

/// <summary>
/// Redshift exposes the first sort-key component and the distribution strategy in SVV metadata.
/// </summary>
public sealed partial class RedshiftPhysicalKeyCatalog : PhysicalKeyCatalog
{
    /// <summary>
    /// "table" is quoted because TABLE is a reserved word in Redshift SQL.
    /// </summary>
    private const string Query = "SELECT sortkey1 AS {0}, diststyle AS {1} FROM svv_table_info WHERE schema = '{2}' AND \"table\" = '{3}'";

    private RedshiftPhysicalKeyCatalog()
    {
    }

    public override string BuildQuery(string? database, string schema, string table) =>
        string.Format(Query, PruneColumnAlias, DistributionColumnAlias, Literal(schema), Literal(table));

    public override string? ParsePruneColumn(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return null;
        }

        var text = value.Trim();
        // AUTO(SORTKEY) gives null; AUTO(SORTKEY(order_date)) gives "order_date".
        var auto = AutoSortKeyPattern().Match(text);
        if (auto.Success)
        {
            var autoColumn = auto.Groups["col"].Success ? auto.Groups["col"].Value.Trim() : null;
            return string.IsNullOrWhiteSpace(autoColumn) ? null : autoColumn;
        }

        // INTERLEAVED(region, order_date) gives "region", the first token after skipping the
        // keyword tokens.
        var interleaved = InterleavedSortKeyPattern().Match(text);
        if (interleaved.Success)
        {
            var interleavedColumns = interleaved.Groups["col"].Success ? interleaved.Groups["col"].Value.Trim() : null;
            return string.IsNullOrWhiteSpace(interleavedColumns)
                ? null
                : FirstIdentifierToken(interleavedColumns, "INTERLEAVED", "COMPOUND");
        }

        // A compound key takes its first non-keyword identifier. Text with no identifier token,
        // such as digits only, is returned whole.
        return FirstIdentifierToken(text, "INTERLEAVED", "COMPOUND") ?? text;
    }

    public override string? ParseDistributionColumn(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return null;
        }

        // Only KEY(col) or AUTO(KEY(col)) names a column; EVEN, ALL and AUTO(ALL) yield null.
        var distKeyMatch = DistKeyPattern().Match(value.Trim());
        if (!distKeyMatch.Success)
        {
            return null;
        }

        // The capture can carry trailing spaces before the closing parenthesis, hence the Trim.
        var column = distKeyMatch.Groups["col"].Value.Trim();
        return string.IsNullOrWhiteSpace(column) ? null : column;
    }

    [GeneratedRegex(@"^AUTO\s*\(\s*SORTKEY\s*(?:\(\s*(?<col>[^)]*?)\s*\))?\s*\)\s*$", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase)]
    private static partial Regex AutoSortKeyPattern();

    [GeneratedRegex(@"^INTERLEAVED\s*\(\s*(?<col>.*)\s*\)\s*$", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase)]
    private static partial Regex InterleavedSortKeyPattern();

    [GeneratedRegex(@"^(?:AUTO\s*\(\s*)?KEY\s*\(\s*(?<col>[^)]+)\s*\)\s*\)?\s*$", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase)]
    private static partial Regex DistKeyPattern();

    /// <summary>
    /// Singleton instance.
    /// </summary>
    public static RedshiftPhysicalKeyCatalog Instance { get; } = new();
}
