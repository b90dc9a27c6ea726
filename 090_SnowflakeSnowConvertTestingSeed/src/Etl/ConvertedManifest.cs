/*
 * Indexes the "tables" array of a JSON manifest by table name, so callers can fetch the entries
 * that apply to one code unit. Parse builds the index once from the JSON text. TablesFor looks up
 * both of a unit's names using the same EtlYaml.ColumnMatchKey normalization and returns the hits
 * in manifest order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>Per-table entries of a converter-authored JSON manifest, keyed by table name.</summary>
internal sealed class ConvertedManifest
{
    /// <summary>
    /// Each list holds pairs of (1-based position in the tables array, detached entry). The
    /// dictionary built by Parse compares keys ignoring case.
    /// </summary>
    private readonly Dictionary<string, List<(int TableIndex, JsonElement Table)>> byTable;

    private ConvertedManifest(Dictionary<string, List<(int TableIndex, JsonElement Table)>> byTable) => this.byTable = byTable;

    internal static readonly ConvertedManifest Empty = new(new());

    /// <summary>Returns the manifest entries matching the unit's source or target name, in manifest order.</summary>
    internal IEnumerable<JsonElement> TablesFor(Snowflake.SnowConvert.CodeUnitRegistry.CodeUnit depUnit)
    {
        // Source and target names may share a key, and each entry is returned only once. For
        // example, if the target matches position 1 and the source matches position 3, the result
        // is entry 1 and then entry 3.
        return new[] { depUnit.Source?.Name, depUnit.Target?.Name }.Where(name => !string.IsNullOrWhiteSpace(name))
            .Select(name => EtlYaml.ColumnMatchKey(name!))
            .Distinct(System.StringComparer.OrdinalIgnoreCase)
            .SelectMany(key => byTable.TryGetValue(key, out var tables) ? tables : new List<(int TableIndex, JsonElement Table)>())
            .DistinctBy(entry => entry.TableIndex)
            .OrderBy(entry => entry.TableIndex)
            .Select(entry => entry.Table);
    }

    internal static ConvertedManifest Parse(string json)
    {
        using var document = JsonDocument.Parse(json);
        if (document.RootElement.ValueKind != JsonValueKind.Object ||
            !document.RootElement.TryGetProperty("tables", out var tables) ||
            tables.ValueKind != JsonValueKind.Array)
        {
            // A root that is not an object, or that lacks a "tables" array, yields no entries.
            // Malformed JSON instead throws from JsonDocument.Parse.
            return Empty;
        }

        var byTable = new Dictionary<string, List<(int, JsonElement)>>(System.StringComparer.OrdinalIgnoreCase);
        var tableIndex = 0;
        foreach (var table in tables.EnumerateArray())
        {
            // The counter is incremented before the check, so skipped elements still take a
            // position and positions start at 1.
            tableIndex++;
            if (table.ValueKind == JsonValueKind.Object &&
                table.TryGetProperty("table", out var name) &&
                name.ValueKind == JsonValueKind.String)
            {
                var key = EtlYaml.ColumnMatchKey(name.GetString()!);
                if (!byTable.TryGetValue(key, out var entries))
                {
                    byTable[key] = entries = new List<(int, JsonElement)>();
                }

                // Clone detaches the element from the document, which is disposed when Parse
                // returns.
                entries.Add((tableIndex, table.Clone()));
            }
        }

        return new ConvertedManifest(byTable);
    }
}
