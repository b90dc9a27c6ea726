/*
 * Turns a pivot stage definition into pivot groups, each a derived name with the source columns
 * folded into it, and into output columns marked as either pivot or pass-through. Groups come from
 * the serialized string when it yields at least one group, and otherwise from the custom OSH text.
 * TryParse then requires at least one output column whose derivation is Pivot(name), and every
 * such name must match a group; otherwise it returns null. The stage configurator also uses the
 * public sub-record lookup to read pivot_type.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Holds the parser for the OSH-embedded PivotType annotations (PivotSerializedString or
/// PivotCustomOSH sub-records) and the helpers that drive the PivotType configurator.
/// </summary>
public static class DsxPxPivotOshParser
{
    // Pattern for the PivotSerializedString value — pipe-separated tokens, each group is
    // wrapped in {}. The 5th {value} block is the pipe-separated list of column names.
    private static readonly Regex SerializedGroupPattern = new(
        @"\{(?<name>[^}]*)\}\|\{[^}]*\}\|\{[^}]*\}\|\{[^}]*\}\|\{(?<cols>[^}]*)\}\|\{[^}]*\}\|\{[^}]*\}\|\{[^}]*\}",
        RegexOptions.Compiled);

    // Pattern for the raw OSH (PivotCustomOSH) — `-derive 'name' -from 'a' -from 'b' -type 'x'`.
    private static readonly Regex DeriveGroupPattern = new(
        @"-derive\s+'(?<name>[^']+)'\s*(?<froms>(?:-from\s+'[^']+'\s*)+)(?:-type\s+'[^']+')?",
        RegexOptions.Compiled);

    /// <summary>
    /// Pulls each quoted column out of the froms capture of DeriveGroupPattern.
    /// </summary>
    private static readonly Regex FromColumnPattern = new(
        @"-from\s+'(?<col>[^']+)'",
        RegexOptions.Compiled);

    /// <summary>
    /// The pattern is anchored, so the whole trimmed derivation must be Pivot(...), and the
    /// captured name cannot contain ')'.
    /// </summary>
    private static readonly Regex PivotDerivationPattern = new(
        @"^Pivot\((?<name>[^)]+)\)$",
        RegexOptions.Compiled);

    /// <summary>
    /// Parses the serialized pivot definition (or the OSH fallback) stored by the upstream Pivot Enterprise plugin
    /// into a list of pivot groups. Returns null when no usable PivotType configuration is present.
    /// </summary>
    public static DsxPxPivotTransformation? TryParse(StageInfo stage)
    {
        var groups = ParseGroups(stage.Definition);
        if (groups.Count == 0)
        {
            return null;
        }

        // The comparison is ordinal, so output references must match group names exactly,
        // including case.
        var deriveNames = new HashSet<string>(groups.Select(group => group.DeriveName), StringComparer.Ordinal);
        var outputColumns = ParseOutputColumns(stage.OutputPins);
        var pivotColumns = outputColumns.Where(column => column.IsPivot).ToArray();
        if (pivotColumns.Length == 0 ||
            pivotColumns.Any(column => column.PivotDeriveName == null || !deriveNames.Contains(column.PivotDeriveName)))
        {
            return null;
        }

        // MappedOutputColumns keeps the pass-through columns as well, in pin and sub-record order.
        var transformation = new DsxPxPivotTransformation
        {
            Groups = groups,
            MappedOutputColumns = outputColumns
        };
        return transformation;
    }

    /// <summary>Reads a sub-record's `Value` property by its `Name` attribute, or null if missing.</summary>
    public static string? GetNamedSubRecordValue(DsxRecord record, string name)
    {
        // The Name must match exactly with ordinal equality; the first match wins, and null is
        // returned when nothing matches.
        var subRecord = record.SubRecords.FirstOrDefault(subRecord => subRecord.Property("Name") == name);
        return subRecord?.Property("Value");
    }

    private static IReadOnlyList<DsxPxPivotGroup> ParseGroups(DsxRecord definition)
    {
        var serialized = GetNamedSubRecordValue(definition, "PivotSerializedString");
        // A serialized string that yields no groups falls through to the OSH text instead of
        // failing.
        if (!string.IsNullOrWhiteSpace(serialized))
        {
            var groups = ParseSerializedGroups(serialized);
            if (groups.Count > 0)
            {
                return groups;
            }
        }

        var customOsh = GetNamedSubRecordValue(definition, "PivotCustomOSH");
        return string.IsNullOrWhiteSpace(customOsh)
            ? []
            : ParseOshGroups(customOsh);
    }

    // Walk the PivotSerializedString format: `{name}|{0,-1,0,0}|{}|{..}|{cols}|{..}|{b}|{}`.
    private static IReadOnlyList<DsxPxPivotGroup> ParseSerializedGroups(string serialized)
    {
        var groups = new List<DsxPxPivotGroup>();
        // Each match consumes eight brace blocks; matches with a blank name or blank column list
        // are skipped.
        foreach (Match match in SerializedGroupPattern.Matches(serialized))
        {
            var name = match.Groups["name"].Value;
            var cols = match.Groups["cols"].Value;
            if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(cols))
            {
                continue;
            }

            // Entries are trimmed and blanks removed: "a| b |" gives ["a","b"].
            var columns = cols.Split('|', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (columns.Length == 0)
            {
                continue;
            }

            groups.Add(new DsxPxPivotGroup(name, columns));
        }

        return groups;
    }

    // Walk the PivotCustomOSH format: `-derive 'name' -from 'a' -from 'b' -type 'b'`.
    private static IReadOnlyList<DsxPxPivotGroup> ParseOshGroups(string osh)
    {
        var groups = new List<DsxPxPivotGroup>();
        // The -type clause is optional, but each match needs at least one -from.
        foreach (Match match in DeriveGroupPattern.Matches(osh))
        {
            var name = match.Groups["name"].Value;
            var froms = match.Groups["froms"].Value;
            // "-derive 'q' -from 'a' -from 'b'" yields group q with columns [a, b].
            var columns = FromColumnPattern.Matches(froms)
                .Select(fromMatch => fromMatch.Groups["col"].Value)
                .Where(column => !string.IsNullOrWhiteSpace(column))
                .ToArray();

            if (string.IsNullOrWhiteSpace(name) || columns.Length == 0)
            {
                continue;
            }

            groups.Add(new DsxPxPivotGroup(name, columns));
        }

        return groups;
    }

    private static IReadOnlyList<DsxPxPivotOutputColumn> ParseOutputColumns(IReadOnlyCollection<DsxRecord> outputPins)
    {
        var columns = new List<DsxPxPivotOutputColumn>();
        foreach (var outputPin in outputPins)
        {
            foreach (var subRecord in outputPin.SubRecords)
            {
                if (subRecord.Property("SqlType") is null)
                {
                    continue;
                }

                // Columns without a Name are recorded as "NO_NAME".
                var name = subRecord.Property("Name") ?? "NO_NAME";
                var derivation = subRecord.Property("Derivation")?.Trim();

                if (derivation is not null)
                {
                    var pivotMatch = PivotDerivationPattern.Match(derivation);
                    if (pivotMatch.Success)
                    {
                        var deriveName = pivotMatch.Groups["name"].Value;
                        columns.Add(new DsxPxPivotOutputColumn(name, true, deriveName, null));
                        continue;
                    }
                }

                // Any column that is not a Pivot(...) derivation is treated as pass-through.
                var sourceName = ResolvePassThroughSourceName(subRecord, name);
                columns.Add(new DsxPxPivotOutputColumn(name, false, null, sourceName));
            }
        }

        return columns;
    }

    private static string ResolvePassThroughSourceName(DsxSubRecord rec, string outputName)
    {
        var sourceColumn = rec.Property("SourceColumn");
        if (!string.IsNullOrWhiteSpace(sourceColumn))
        {
            return LastSegment(sourceColumn);
        }

        var derivation = rec.Property("Derivation");
        // A Derivation without a dot is ignored here, and the output column's own name is used
        // instead.
        if (!string.IsNullOrWhiteSpace(derivation) && derivation.Contains('.'))
        {
            return LastSegment(derivation);
        }

        return outputName;
    }

    private static string LastSegment(string qualified)
    {
        var index = qualified.LastIndexOf('.');
        // "In.col" gives "col"; a string with no dot, or one that ends with a dot such as "col.",
        // is returned whole.
        return index < 0 || index == qualified.Length - 1
            ? qualified
            : qualified[(index + 1)..];
    }
}
