using System.IO.Abstractions;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// A CSV in a table's testbed folder whose name is neither a table's expected file name nor the
/// file name of a flat-file layout in that folder. Such a CSV is invisible to generate's file
/// writing and to prepare's load, which resolve names per table rather than by scanning the folder.
/// </summary>
/// <param name="TableObject">The table the CSV sits under, published object name.</param>
/// <param name="RelativePath">POSIX path relative to the workload-generation root.</param>
/// <param name="ExpectedFileName">The file name generate and load expect for that table.</param>
/// <param name="Adoptable">True when a table without content layout and without its own CSV
/// would take this file over.</param>
/// <param name="NamedAfterTable">True when the adopting table was matched by the file's name
/// (any case) rather than as the folder's only remaining candidate.</param>
internal sealed record StrayTableCsv(
    string TableObject,
    string RelativePath,
    string ExpectedFileName,
    bool Adoptable = false,
    bool NamedAfterTable = false);

/// <summary>
/// Finds CSVs in testbed folders that do not follow the names <c>testbed generate</c> and
/// <c>testbed prepare</c> expect, and reports which table, if any, would adopt each of them.
/// </summary>
internal static class StrayTableCsvFinder
{
    internal const string StrayCsvWarning = "is not named as generate expects";

    public static IReadOnlyList<StrayTableCsv> Find(
        IFileSystem fileSystem,
        string projectRoot,
        IReadOnlyList<TestbedTableState> workloadTables,
        IReadOnlyDictionary<string, string> fileNames,
        IScaiLogger? logger = null)
    {
        var strays = new List<StrayTableCsv>();
        foreach (var folder in workloadTables
                     .SelectMany(table => table.ArtifactsPath is { } path ? [(path, table)] : Array.Empty<(string path, TestbedTableState table)>())

                     .GroupBy(entry => entry.path, entry => entry.table, StringComparer.OrdinalIgnoreCase))
        {
            // Folders are grouped ignoring case, so tables whose paths differ only in case share
            // one scan.
            var directory = fileSystem.Path.Combine(projectRoot, folder.Key, "testbed");
            if (!fileSystem.Directory.Exists(directory))
            {
                continue;
            }

            // A folder whose tables all have a flat-file layout is skipped.
            if (folder.FirstOrDefault(table => table.FlatFile is null) is not { } owner)
            {
                continue;
            }

            var expected = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var table in folder)
            {
                // The indexer throws when a table in the folder has no entry in fileNames.
                expected.Add(fileNames[table.Object]);
                // A flat-file name that SafeFileName rejects adds nothing, so a CSV with that raw
                // name is reported as stray.
                if (table.FlatFile is { } layout && TestbedGenerator.SafeFileName(layout.FileName) is { } flatName)
                {
                    expected.Add(flatName);
                }
            }

            // Only the file name is compared, ignoring case, against every expected name in the
            // folder.
            var mismatched = ListCsvFiles(fileSystem, directory, logger)
                .Where(file => !expected.Contains(fileSystem.Path.GetFileName(file)))
                .ToList();
            if (mismatched.Count == 0)
            {
                continue;
            }

            // Candidates are tables with no content layout whose expected CSV does not exist yet.
            var candidates = folder
                .Where(table => table.FlatFile is null &&
                                table.ExcelFile is null &&
                                table.JsonDocument is null &&
                                !fileSystem.File.Exists(fileSystem.Path.Combine(directory, fileNames[table.Object])))
                .ToArray();
            var adopters = AdoptersByName(fileSystem, mismatched, candidates);
            var otherName = mismatched.Where(file => !adopters.ContainsKey(file)).ToArray();
            // Tables still unclaimed after matching by name.
            var singleCandidate = candidates.Where(table => adopters.Values.All(adopter => adopter.Table != table)).ToArray();
            // A nameless fallback happens only when exactly one stray and exactly one table
            // remain; any other count leaves the strays to the owner.
            if (otherName.Length == 1 && singleCandidate.Length == 1)
            {
                adopters[otherName[0]] = (singleCandidate[0], false);
            }

            foreach (var file in mismatched)
            {
                var relative = PosixPath.RelativeTo(fileSystem.Path, projectRoot, file);
                // Adopted strays name their adopting table; the rest name the folder owner and are
                // marked not adoptable.
                strays.Add(adopters.TryGetValue(file, out var adopter)
                    ? new StrayTableCsv(adopter.Table.Object, relative, fileNames[adopter.Table.Object], true, adopter.NamedAfterTable)
                    : new StrayTableCsv(owner.Object, relative, fileNames[owner.Object]));
            }
        }

        // Ordinal sort on the relative path keeps the order of warnings stable across runs and
        // platforms.
        return [.. strays.OrderBy(stray => stray.RelativePath, StringComparer.Ordinal)];
    }

    /// <summary>
    /// Adoptable strays are said to be skipped only by load, because a scoped generate takes them
    /// over; the rest are skipped by both.
    /// </summary>
    public static string Warning(StrayTableCsv stray) =>
        $"CSV '{stray.RelativePath}' in the testbed folder of '{stray.TableObject}' {StrayCsvWarning} " +
        (stray.Adoptable
            ? $"'{stray.ExpectedFileName}', so load ignores it; a scoped 'scai testbed generate' that includes " +
              $"'{stray.TableObject}' adopts it, or rename it to '{stray.ExpectedFileName}'."
            : $"'{stray.ExpectedFileName}', so generate and load ignore it; rename it to " +
              $"'{stray.ExpectedFileName}' or delete it.");

    private static Dictionary<string, (TestbedTableState Table, bool NamedAfterTable)> AdoptersByName(
        IFileSystem fileSystem,
        IReadOnlyList<string> strayFiles,
        IReadOnlyList<TestbedTableState> candidates)
    {
        var claims = new List<(string File, TestbedTableState Table)>();
        foreach (var table in candidates)
        {
            // Matching uses the object name plus ".csv", not fileNames, so it works for a table
            // whose expected name differs.
            var ownName = table.Object + ".csv";
            claims.AddRange(strayFiles
                .Where(file => string.Equals(fileSystem.Path.GetFileName(file), ownName, StringComparison.OrdinalIgnoreCase))
                .Select(file => (file, table)));
        }

        // Bipartite matches only: a file equal to several object names, or an object owning
        // several files, is never adopted.
        return claims
            .Where(claim => claims.Count(other => other.File == claim.File) == 1 &&
                            claims.Count(other => other.Table == claim.Table) == 1)
            .ToDictionary(
                claim => claim.File,
                claim => (claim.Table, NamedAfterTable: true),
                StringComparer.Ordinal);
    }

    private static IEnumerable<string> ListCsvFiles(IFileSystem fileSystem, string directory, IScaiLogger? logger)
    {
        try
        {
            // The list is materialised inside the try, so an error during enumeration is caught
            // here and not later by the caller.
            return [.. fileSystem.Directory.EnumerateFiles(directory)
                .Where(file => string.Equals(fileSystem.Path.GetExtension(file), ".csv", StringComparison.OrdinalIgnoreCase))];
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            logger?.Warn(
                "Testbed generate: a testbed folder could not be listed, so a stray CSV in it is not reported.",
                new Dictionary<string, object?>
                {
                    ["path"] = directory,
                    ["error"] = exception.Message,
                    ["exception"] = exception.ToString()
                });
            // An unreadable folder reports nothing and does not stop the scan of the other
            // folders.
            return Array.Empty<string>();
        }
    }
}
