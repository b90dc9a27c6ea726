using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;

/// <summary>
/// Reads the writer-side dedup contract of a DataSet pin from its job record's
/// MetaBag (<c>Sort</c> + <c>SortAdv</c>).
/// The persisted Sort is a flat token list (<c>-key</c> per key) and SortAdv
/// carries the <c>-unique</c> flag.
/// </summary>
public static class DsxDataSetSortKeyReader
{
    private const string SortProperty = "Sort";
    private const string SortAdvProperty = "SortAdv";
    private const string KeyToken = "-key";
    private const string AscendingToken = "-asc";
    private const string DescendingToken = "-desc";
    private const string NullsToken = "-nulls";
    private const string NullsFirstValue = "first";

    /// <summary>
    /// The dedup keys of a write pin — empty unless the pin's SortAdv asserts
    /// <c>-unique</c>. A key without an explicit sort order is ascending.
    /// </summary>
    public static IReadOnlyList<DsxDataSetSortKey> ReadDedupKeys(DsxRecord pin)
    {
        var advanced = ReadMetaBagValue(pin, SortAdvProperty);
        // Without "-unique" anywhere in SortAdv, matched as a case-insensitive substring, the sort
        // keys are not a dedup contract and nothing is returned.
        if (advanced is null || !advanced.Contains("-unique", StringComparison.OrdinalIgnoreCase))
        {
            return Array.Empty<DsxDataSetSortKey>();
        }
        var sort = ReadMetaBagValue(pin, SortProperty);
        if (string.IsNullOrWhiteSpace(sort))
        {
            return Array.Empty<DsxDataSetSortKey>();
        }
        return ParseKeys(sort);
    }

    /// <summary>Parses a flat persisted Sort string into ordered keys.</summary>
    private static IReadOnlyList<DsxDataSetSortKey> ParseKeys(string sort)
    {
        // Splitting on null separators splits on any whitespace and drops empty runs.
        var tokens = sort.Split(null as char[], StringSplitOptions.RemoveEmptyEntries);
        var keys = new List<DsxDataSetSortKey>();
        string? currentColumn = null;
        var isDescending = false;
        var nullsFirst = false;
        var isCaseless = false;

        void Flush()
        {
            if (currentColumn is not null)
            {
                keys.Add(new DsxDataSetSortKey(currentColumn, isDescending, nullsFirst, isCaseless));
            }
        }

        for (var index = 0; index < tokens.Length; index++)
        {
            var token = tokens[index];
            // Each "-key" closes the previous key and resets all options, so a flag applies only
            // to the key it follows.
            if (KeyToken.Equals(token, StringComparison.OrdinalIgnoreCase))
            {
                Flush();
                currentColumn = null;
                isDescending = false;
                nullsFirst = false;
                isCaseless = false;
                // A trailing "-key" with no name leaves the current column null, and the final
                // flush then adds nothing.
                if (index + 1 < tokens.Length)
                {
                    index++;
                    currentColumn = tokens[index];
                }
                continue;
            }
            // Option tokens that come before the first "-key" are ignored.
            if (currentColumn is null)
            {
                continue;
            }
            if ("-ci".Equals(token, StringComparison.OrdinalIgnoreCase))
            {
                isCaseless = true;
            }
            else if (DescendingToken.Equals(token, StringComparison.OrdinalIgnoreCase))
            {
                isDescending = true;
            }
            else if (AscendingToken.Equals(token, StringComparison.OrdinalIgnoreCase))
            {
                isDescending = false;
            }
            else if (NullsToken.Equals(token, StringComparison.OrdinalIgnoreCase) && index + 1 < tokens.Length)
            {
                index++;
                nullsFirst = NullsFirstValue.Equals(tokens[index], StringComparison.OrdinalIgnoreCase);
            }
        }
        // The final flush emits the last key, which no later "-key" closed.
        Flush();
        return keys;
    }

    /// <summary>Reads a meta-property value from the pin's MetaBag by name, or null.</summary>
    private static string? ReadMetaBagValue(DsxRecord pin, string propertyName)
    {
        foreach (var metaProperty in pin.Section("MetaBag", "CMetaProperty"))
        {
            if (!propertyName.Equals(metaProperty.Property("Name"), StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            return metaProperty.Property("Value");
        }
        return null;
    }
}
