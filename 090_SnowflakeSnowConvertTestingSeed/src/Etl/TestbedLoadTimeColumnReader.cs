// Not in the first commit: written from its caller (EtlTestSeedEmitter.ExcludedValueColumns) and the
// testbed manifest that 170 writes (.scai/testbed/manifest.json: tables[] with source_/target_
// database, schema and name, and columns[] with name and is_identity).
using System.IO.Abstractions;
using System.Text.Json;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>
/// Reads from the testbed manifest the columns of a table whose values the database assigns when
/// rows are loaded (identity columns): they differ between the source and the Snowflake run, so
/// the comparison excludes them.
/// </summary>
internal sealed class TestbedLoadTimeColumnReader
{
    private readonly IFileSystem fileSystem;
    private readonly IScaiLogger logger;

    public TestbedLoadTimeColumnReader(IFileSystem fileSystem, IScaiLogger logger)
    {
        this.fileSystem = fileSystem;
        this.logger = logger;
    }

    /// <summary>
    /// The load-time columns of <paramref name="depUnit"/>'s table; none when the project has no
    /// testbed manifest, the manifest cannot be read, or it does not list the table.
    /// </summary>
    public IReadOnlyList<string> Read(CodeUnit depUnit, string projectRoot)
    {
        if (string.IsNullOrEmpty(projectRoot))
        {
            return [];
        }

        var path = fileSystem.Path.Combine(projectRoot, ".scai", "testbed", "manifest.json");
        if (!fileSystem.File.Exists(path))
        {
            return [];
        }

        try
        {
            using var document = JsonDocument.Parse(fileSystem.File.ReadAllText(path));
            if (!document.RootElement.TryGetProperty("tables", out var tables) || tables.ValueKind != JsonValueKind.Array)
            {
                return [];
            }

            var columns = new List<string>();
            foreach (var table in tables.EnumerateArray().Where(t => IsTableOf(t, depUnit)))
            {
                if (!table.TryGetProperty("columns", out var array) || array.ValueKind != JsonValueKind.Array)
                {
                    continue;
                }

                foreach (var column in array.EnumerateArray())
                {
                    if (column.TryGetProperty("is_identity", out var identity) && identity.ValueKind == JsonValueKind.True
                        && column.TryGetProperty("name", out var name) && name.ValueKind == JsonValueKind.String
                        && !string.IsNullOrWhiteSpace(name.GetString())
                        && !columns.Contains(name.GetString()!, StringComparer.OrdinalIgnoreCase))
                    {
                        columns.Add(name.GetString()!);
                    }
                }
            }

            return columns;
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or JsonException)
        {
            logger.Error("ETL seed: could not read the testbed manifest '" + path + "'; its load-time columns are not excluded from the comparison", ex);
            return [];
        }
    }

    /// <summary>Whether a manifest entry names the unit's table, on the source or the target side.</summary>
    private static bool IsTableOf(JsonElement table, CodeUnit unit) =>
        Names(table, "source", unit.Source?.Database, unit.Source?.Schema, unit.Source?.Name)
        || Names(table, "target", unit.Target?.Database, unit.Target?.Schema, unit.Target?.Name);

    private static bool Names(JsonElement table, string side, string? database, string? schema, string? name)
    {
        if (string.IsNullOrWhiteSpace(name) || !Same(table, side + "_name", name))
        {
            return false;
        }

        // A part the unit does not record does not rule the entry out.
        return (string.IsNullOrWhiteSpace(schema) || Same(table, side + "_schema", schema))
            && (string.IsNullOrWhiteSpace(database) || Same(table, side + "_database", database));
    }

    private static bool Same(JsonElement table, string property, string value) =>
        table.TryGetProperty(property, out var element)
        && element.ValueKind == JsonValueKind.String
        && string.Equals(EtlYaml.ColumnMatchKey(element.GetString()!), EtlYaml.ColumnMatchKey(value), StringComparison.OrdinalIgnoreCase);
}
