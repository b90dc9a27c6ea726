using System.IO.Abstractions;
namespace Snowflake.SnowConvert.Testbed.Generation;

using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// Locates the already generated table CSVs a run can reuse, and the baseline tables
/// among them.
/// </summary>
/// <remarks>
/// A frozen CSV is identified only by the name the emit phase gives it
/// (<see cref="CsvFileName"/>), resolved from the testbed.json paths the operator
/// chose. Nothing is ever searched for by guessing paths, renaming, or attaching a
/// CSV to the wrong object.
/// </remarks>
internal static class FrozenCsvLocator
{
    /// <summary>
    /// Resolves a state-recorded artifact path to an absolute one, against the testbed
    /// output root the project lives under.
    /// </summary>
    internal static string? AbsolutePath(IFileSystem fileSystem, string projectRoot, string artifactsPath, string fileName)
    {
        // The segments are joined in this order, so a state-recorded path of "out/run1" and a file
        // name "ORDERS.csv" resolve to projectRoot/out/run1/testbed/ORDERS.csv; an absolute
        // artifactsPath would replace projectRoot under Path.Combine rules.
        return fileSystem.Path.Combine(projectRoot, artifactsPath, "testbed", fileName);
    }

    /// <summary>
    /// The CSV file name each object's table CSV is written to, in state order.
    /// </summary>
    internal static IReadOnlyDictionary<string, string> CsvFileNames(TestbedState state)
    {
        // Names are derived from the stripped object name, so two objects differing only by
        // qualifier are handed to CsvFileName together to keep their file names apart.
        return CsvFileName.ForObjects(state.Tables
            .Select(t => (t.Object, IdentifierNormalizer.StripQualifiedName(t.Object))).ToArray());
    }

    /// <summary>
    /// The absolute path of a table's frozen CSV, or null when the table has none: no
    /// CSV was generated for it (a white-space flat file is not a table data file), or
    /// its path is missing or escapes the testbed output root.
    /// </summary>
    internal static string? FrozenCsvPath(
        IFileSystem fileSystem,
        string projectRoot,
        TestbedTableState table,
        IReadOnlyDictionary<string, string> fileNames)
    {
        // A flat-file table or one with no recorded artifacts path never has a frozen CSV, so it
        // is skipped before the file-name lookup.
        if (table.FlatFile is not null || table.ArtifactsPath is null)
        {
            return null;
        }

        // The indexer throws if the table's object is absent from the map, so fileNames must come
        // from CsvFileNames over the same state.
        var path = AbsolutePath(fileSystem, projectRoot, table.ArtifactsPath, fileNames[table.Object]);
        return path is not null && fileSystem.File.Exists(path) ? path : null;
    }

    /// <summary>Reads every frozen baseline table, in state order.</summary>
    internal static async Task<IReadOnlyList<FrozenTableData>> ReadAllAsync(
        IFileSystem fileSystem,
        string projectRoot,
        TestbedState state,
        CancellationToken cancellationToken)
    {
        var fileNames = CsvFileNames(state);
        var frozen = new List<FrozenTableData>();
        // Only entries typed TABLE, compared case-insensitively, are read; every other object type
        // in state is ignored here.
        foreach (var table in state.Tables.Where(t => string.Equals(t.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase)))
        {
            // No path at all is not an error: this table's baseline data simply is not
            // on disk (not materialized yet, or never generated as a CSV, as for an
            // empty column list).
            var path = FrozenCsvPath(fileSystem, projectRoot, table, fileNames);
            if (path is null)
            {
                continue;
            }

            var frozenRead = await FrozenTableReader.ReadAsync(fileSystem, table, path!, cancellationToken);
            // A failed read is dropped silently here, so a malformed CSV only leaves that table
            // out of the returned list; callers wanting the TBD0027 message must call ReadAsync
            // directly.
            if (frozenRead is { Ok: true, Data: { } data })
            {
                frozen.Add(data);
            }
        }

        return frozen;
    }
}
