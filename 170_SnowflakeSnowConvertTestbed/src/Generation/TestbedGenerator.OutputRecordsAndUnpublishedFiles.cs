using System.Collections.Concurrent;
using System.IO.Abstractions;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

public sealed partial class TestbedGenerator
{
    private sealed record RunOutput(
        TestbedState Snapshot,
        IReadOnlyList<FrozenTableData> FrozenTables,
        IReadOnlyDictionary<string, IReadOnlyList<RowBranchProvenance>> FrozenBranchCredits,
        IReadOnlyList<ManifestEntry> ManifestEntries,
        ExecLogOutput ExecLog,
        int Seed,
        int? Rows,
        DateOnly? RunDate,
        bool Incremental,
        IReadOnlyDictionary<string, TableData> KeptRows);

    private sealed record ExecLogOutput(IReadOnlyList<string> Statements, string CoverageReport);

    /// <summary>
    /// The fixed locations a run writes beside the manifest. Kept together because generation
    /// removes a previous run's exec-log files when it does not write the current ones, and that
    /// removal must draw on the same names everywhere.
    /// </summary>
    private sealed record OutputPaths(string Manifest, string ExecLog, string ExecLogCoverage);

    /// <summary>
    /// Identifies what an earlier run wrote at one CSV path: the path itself, and for an Excel
    /// workbook the sheet within it. Several manifest entries share a path and differ only by
    /// sheet, so the path alone does not say what was already written.
    /// </summary>
    private readonly record struct ManifestFileKey(string CsvPath, string? Sheet)
    {
        /// <summary>
        /// The explicit init properties restate the positional members unchanged, so equality still
        /// compares both path and sheet.
        /// </summary>
        public string CsvPath { get; init; } = CsvPath;
        public string? Sheet { get; init; } = Sheet;

        public static ManifestFileKey Of(ManifestEntry entry)
        {
            // Sheet is set only for Excel entries; other entries at one path compare equal
            // whatever their object name.
            return new ManifestFileKey(entry.CsvPath, IsExcelFile(entry) ? entry.Object : null);
        }
    }

    /// <summary>
    /// Tracks the data files a run first writes, so that a run which fails leaves them as it
    /// found them. When <paramref name="withdrawUnpublished"/> is off, only the record is kept:
    /// the contents the run wrote survive partial completion.
    /// </summary>
    private sealed class UnpublishedFiles(IFileSystem fileSystem, IScaiLogger? logger, bool withdrawUnpublished) : IDisposable
    {
        private readonly ConcurrentDictionary<string, string?> _files = new(StringComparer.Ordinal);
        private bool _published;

        /// <summary>
        /// Before the first write of a path, the existing file is copied aside so a failed run can
        /// put it back; later writes of the same path keep that first copy, which is what the run
        /// found.
        /// </summary>
        public async Task WriteAsync(string path, Func<string, Task> writeTemporary)
        {
            string? previousCopy = null;
            // The copy is made only when withdrawal is on, the path is not yet tracked and a file
            // already exists; a path with no file records null, meaning withdrawal deletes it.
            if (withdrawUnpublished && !_files.ContainsKey(path) && fileSystem.File.Exists(path))
            {
                previousCopy = path + "." + Guid.NewGuid().ToString("N") + PreviousCopySuffix;
                fileSystem.File.Copy(path, previousCopy);
            }

            try
            {
                await WriteThroughTemporaryAsync(fileSystem, path, writeTemporary);
            }
            catch
            {
                DeleteCopy(previousCopy);
                throw;
            }

            // A concurrent writer may have tracked the path first; its copy then stands for what
            // the run found, and this one is redundant.
            if (!_files.TryAdd(path, previousCopy))
            {
                DeleteCopy(previousCopy);
            }
        }

        public void MarkPublished()
        {
            _published = true;
        }

        public void Dispose()
        {
            WithdrawUnlessPublished();
        }

        /// <summary>
        /// Each path is claimed through TryRemove, so a path is restored or its copy deleted once
        /// even when this is called again or from several callers.
        /// </summary>
        public void WithdrawUnlessPublished()
        {
            foreach (var path in _files.Keys)
            {
                if (!_files.TryRemove(path, out var previousCopy))
                {
                    // Another caller withdrew it first.
                    continue;
                }

                // Once published, or with withdrawal off, the written contents stay and only the
                // kept copy is removed.
                if (_published || !withdrawUnpublished)
                {
                    DeleteCopy(previousCopy);
                }
                else
                {
                    Withdraw(path, previousCopy);
                }
            }
        }

        /// <summary>
        /// Failures are logged rather than thrown so every tracked path still gets its turn, and
        /// each file left behind is reported with what to do about it.
        /// </summary>
        private void Withdraw(string path, string? previousCopy)
        {
            try
            {
                if (previousCopy is null)
                {
                    fileSystem.File.Delete(path);
                }
                else
                {
                    // Overwriting puts the kept copy back over whatever the run wrote, and the
                    // move consumes the copy so no separate delete is needed.
                    fileSystem.File.Move(previousCopy, path, overwrite: true);
                }
            }
            catch (Exception failure) when (failure is IOException or UnauthorizedAccessException)
            {
                var properties = new Dictionary<string, object>
                {
                    ["path"] = path,
                    ["error"] = failure.Message
                };
                if (previousCopy is not null)
                {
                    properties["previousCopy"] = previousCopy;
                }

                logger?.Warn(previousCopy is null
                    ? "Testbed generate: a file the failed run wrote could not be deleted and is not in " +
                      "the manifest, so a later run may reuse it under another seed. Delete it before " +
                      "generating again: '" + path + "'."
                    : "Testbed generate: a file the failed run replaced could not be put back, so it no " +
                      "longer matches the manifest. Its previous contents are kept at " +
                      $"'{previousCopy}': '{path}'.",
                    properties);
            }
        }

        /// <summary>
        /// A null copy means nothing was kept; a copy that cannot be deleted is only reported, as
        /// the data file itself is already correct.
        /// </summary>
        private void DeleteCopy(string? previousCopy)
        {
            if (previousCopy is null)
            {
                return;
            }

            try
            {
                fileSystem.File.Delete(previousCopy);
            }
            catch (Exception failure) when (failure is IOException or UnauthorizedAccessException)
            {
                logger?.Warn(
                    "Testbed generate: the copy kept of a file this run replaced could not be deleted: " +
                    $"'{previousCopy}'.",
                    new Dictionary<string, object>
                    {
                        ["path"] = previousCopy,
                        ["error"] = failure.Message
                    });
            }
        }
    }

    private sealed record StagedArtifact(string Path, string Description, string Contents)
    {
        /// <summary>
        /// Each artifact gets its own random temporary and backup names, so two staged writes of
        /// one path never share either file.
        /// </summary>
        public string TemporaryPath { get; } = Path + "." + Guid.NewGuid().ToString("N") + ".tmp";
        public string BackupPath { get; } = Path + "." + Guid.NewGuid().ToString("N") + PreviousCopySuffix;
    }
}
