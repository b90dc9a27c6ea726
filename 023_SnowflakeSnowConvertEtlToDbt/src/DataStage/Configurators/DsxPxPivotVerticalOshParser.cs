/*
 * Turns a vertical PxPivot stage into a DsxPxPivotVerticalTransformation, or returns null when its
 * contract can't be decoded. TryParse reads the group-key names and the array size from the
 * VerticalPivotCustomOSH text. ParseOutputColumns then sorts each output column into a group key
 * or a pivot value with a 1-based position. If any column can't be placed, the whole parse fails.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Parses the semantic contract of a vertical PxPivot stage from its extracted property
/// bag. Group-key columns, the <c>VerticalPivotCustomOSH</c> group tokens and array size
/// must all be decoded and consistent with the output contract, otherwise the stage is
/// left for the generic unsupported-issue fallback rather than guessed.
/// </summary>
public static class DsxPxPivotVerticalOshParser
{
    /// <summary>
    /// Captures each -group name, with or without single quotes, so "-group 'CUST_ID'" yields
    /// CUST_ID.
    /// </summary>
    private static readonly Regex GroupTokenPattern = new(
        @"-group\s+'?(?<name>[^\s']+)'?",
        RegexOptions.Compiled);

    /// <summary>
    /// Only the first -array occurrence is read, because Match is used rather than Matches.
    /// </summary>
    private static readonly Regex ArraySizePattern = new(
        @"-array\s+(?<size>\d+)",
        RegexOptions.Compiled);

    /// <summary>
    /// The derivation must be exactly VerticalPivot(name) with nothing around it. The name can't
    /// contain ')'.
    /// </summary>
    private static readonly Regex PivotDerivationPattern = new(
        @"^VerticalPivot\((?<name>[^)]+)\)$",
        RegexOptions.Compiled);

    /// <summary>
    /// Splits "AMT_2" into base AMT and position 2. A suffix starting with 0, such as "AMT_0",
    /// doesn't match.
    /// </summary>
    private static readonly Regex ValueFamilySuffixPattern = new(
        @"^(?<base>.+)_(?<pos>[1-9]\d*)$",
        RegexOptions.Compiled);

    public static DsxPxPivotVerticalTransformation? TryParse(StageInfo stage)
    {
        var customOsh = DsxPxPivotOshParser.GetNamedSubRecordValue(
            stage.Definition,
            "VerticalPivotCustomOSH");

        if (string.IsNullOrWhiteSpace(customOsh))
        {
            return null;
        }

        var groupTokens = GroupTokenPattern.Matches(customOsh);

        var groupColumns = groupTokens
            .Select(match => match.Groups["name"].Value)
            .Where(name => !string.IsNullOrWhiteSpace(name))
            .ToArray();

        var arraySizeMatch = ArraySizePattern.Match(customOsh);

        // The result needs at least one group key and an -array option.
        if (groupColumns.Length == 0 || !arraySizeMatch.Success)
        {
            return null;
        }

        var arraySize = int.Parse(arraySizeMatch.Groups["size"].Value, CultureInfo.InvariantCulture);

        // An array size of 0 or 1 is rejected, since there is nothing to pivot.
        if (arraySize <= 1)
        {
            return null;
        }

        var mappedColumns = ParseOutputColumns(stage.OutputPins, groupColumns, arraySize);

        // The parse is also rejected when every column is a group key, because then no pivot value
        // exists.
        if (mappedColumns is null || !mappedColumns.Any(column => column.IsPivotValue))
        {
            return null;
        }

        return new DsxPxPivotVerticalTransformation
        {
            GroupColumns = groupColumns,
            ArraySize = arraySize,
            MappedOutputColumns = mappedColumns,
        };
    }

    private static IReadOnlyList<DsxPxPivotVerticalOutputColumn>? ParseOutputColumns(
        IReadOnlyCollection<DsxRecord> outputPins,
        IReadOnlyList<string> groupNames,
        int arraySize)
    {
        // Group names are matched ordinally, so case counts.
        var groups = new HashSet<string>(groupNames, StringComparer.Ordinal);

        var rawColumns = new List<(string Name, string? Derivation)>();
        foreach (var outputPin in outputPins)
        {
            foreach (var column in outputPin.SubRecords)
            {
                // Only sub-records that carry a SqlType count as columns, and all other
                // sub-records are skipped.
                if (column.Property("SqlType") != null)
                {
                    var name = column.Property("Name") ?? "NO_NAME";
                    var derivation = column.Property("Derivation")?.Trim();
                    rawColumns.Add((name, derivation));
                }
            }
        }

        // The first pass collects every derivation name up front, so family checks in the second
        // pass work whatever order the columns come in.
        var pivotedBases = new HashSet<string>(StringComparer.Ordinal);
        foreach (var raw in rawColumns)
        {
            if (raw.Derivation is null) continue;
            var derivationMatch = PivotDerivationPattern.Match(raw.Derivation);
            if (derivationMatch.Success)
            {
                pivotedBases.Add(derivationMatch.Groups["name"].Value);
            }
        }

        var mappedColumns = new List<DsxPxPivotVerticalOutputColumn>();
        foreach (var raw in rawColumns)
        {
            // A column whose derivation is missing, or is not VerticalPivot(...), fails the whole
            // parse.
            var derivationMatch = raw.Derivation is null ? null : PivotDerivationPattern.Match(raw.Derivation);
            if (derivationMatch is null || !derivationMatch.Success)
            {
                return null;
            }

            var derivationName = derivationMatch.Groups["name"].Value;

            // The group-key check runs first, so a group column is never read as a family member
            // even if its name has a suffix.
            if (groups.Contains(derivationName))
            {
                mappedColumns.Add(new DsxPxPivotVerticalOutputColumn(raw.Name, false, null, null, derivationName));
                continue;
            }

            // With AMT, AMT_1 and AMT_2 present, AMT_1 maps to position 2 and AMT_2 to position 3.
            // With arraySize 3, an AMT_3 would give position 4 and fail.
            var highPositionMatch = ValueFamilySuffixPattern.Match(derivationName);
            if (highPositionMatch.Success && pivotedBases.Contains(highPositionMatch.Groups["base"].Value))
            {
                var pivotPosition = int.Parse(highPositionMatch.Groups["pos"].Value, CultureInfo.InvariantCulture) + 1;
                if (pivotPosition > arraySize)
                {
                    return null;
                }

                mappedColumns.Add(new DsxPxPivotVerticalOutputColumn(
                    raw.Name,
                    true,
                    highPositionMatch.Groups["base"].Value,
                    pivotPosition,
                    null));
                continue;
            }

            // The unsuffixed base takes position 1, but only when an "_1" sibling exists. A
            // suffixed name whose base is absent also ends up here, so "X_1" alone looks for
            // "X_1_1" and fails.
            if (!pivotedBases.Contains(derivationName + "_1"))
            {
                return null;
            }

            mappedColumns.Add(new DsxPxPivotVerticalOutputColumn(raw.Name, true, derivationName, 1, null));
        }

        return mappedColumns;
    }
}
