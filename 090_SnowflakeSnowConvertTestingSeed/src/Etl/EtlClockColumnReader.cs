/*
 * Reads the clock_columns.json manifest from an ETL unit's converted output and, for a dependent
 * unit, lists the columns to leave out of a comparison. Load returns the parsed manifest, and Read
 * then queries it per dependent unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Etl.Platforms;

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

internal sealed class EtlClockColumnReader
{
    internal const string FileName = "clock_columns.json";

    private const string ColumnsKey = "columns";

    private readonly ConvertedManifestReader manifests;

    public EtlClockColumnReader(ConvertedManifestReader manifests) => this.manifests = manifests;

    internal ConvertedManifest Load(CodeUnit etlUnit, string? projectRoot) => manifests.Load(
        etlUnit,
        projectRoot,
        FileName,
        "clockColumnManifest",
        manifest => $"Could not read the clock-column manifest '{manifest}'; its columns are not excluded from the comparison");

    /// <summary>
    /// Collects string entries from each matching table's "columns" array in manifest order. It
    /// skips non-strings, blanks and case-insensitive repeats, so the first spelling wins. For
    /// example, ["TS", "ts", " ", 5] gives ["TS"]. An empty manifest gives an empty list.
    /// </summary>
    internal static IReadOnlyList<string> Read(ConvertedManifest manifest, CodeUnit depUnit)
    {
        var columns = new List<string>();
        foreach (var entry in manifest.TablesFor(depUnit))
        {
            if (entry.TryGetProperty(ColumnsKey, out var array) && array.ValueKind == JsonValueKind.Array)
            {
                foreach (var column in array.EnumerateArray())
                {
                    if (column.ValueKind == JsonValueKind.String &&
                        !string.IsNullOrWhiteSpace(column.GetString()) &&
                        !columns.Contains(column.GetString()!, StringComparer.OrdinalIgnoreCase))
                    {
                        columns.Add(column.GetString()!);
                    }
                }
            }
        }
        return columns;
    }
}
