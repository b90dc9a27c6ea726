using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>Produces generated testbed CSV files (orchestration seam).</summary>
public sealed partial class TestbedGenerator
{
    /// <summary>
    /// Runs <see cref="MergeOutputAsync"/> while holding the manifest lock. Files written but not
    /// published are withdrawn afterwards.
    /// </summary>
    private async Task<Result<IReadOnlyList<string>>> MergeOutputUnderManifestLockAsync(
        GenerateRequest request,
        RunOutput output,
        GenerateLocks locks,
        UnpublishedFiles writtenFiles,
        CancellationToken cancellationToken)
    {
        // Acquiring the lock can fail with an error Result, which is returned before any file is
        // touched.
        var locked = await locks.AcquireManifestAsync(cancellationToken);
        if (!locked.TryRead(out var manifestLock, out var error))
            return Result<IReadOnlyList<string>>.Failure(error);
        // The finally block sits inside the using block, so unpublished files are withdrawn before
        // the manifest lock is released.
        using (manifestLock)
        {
            try
            {
                return await MergeOutputAsync(request, output, locks, writtenFiles, cancellationToken);
            }
            finally
            {
                // This runs on success, on failure Results and on exceptions that escape,
                // including cancellation.
                writtenFiles.WithdrawUnlessPublished();
            }
        }
    }

    /// <summary>
    /// Merges one run output with the previous run's manifest, writes the input file stand-ins,
    /// the JSON documents and HTTP answers, the Script Task input files, the manifest and the
    /// ExecLog, and returns the collected warnings.
    /// </summary>
    private async Task<Result<IReadOnlyList<string>>> MergeOutputAsync(
        GenerateRequest request,
        RunOutput output,
        GenerateLocks locks,
        UnpublishedFiles writtenFiles,
        CancellationToken cancellationToken)
    {
        var paths = OutputPathsOf(request.Workspace);
        // The incremental flag, seed and run date are passed so the previous run is read in the
        // same terms as this output.
        var previous = await ReadPreviousRunAsync(
            paths.Manifest, paths.ExecLog, output.Incremental, output.Seed, output.RunDate,
            cancellationToken);
        if (!previous.Ok) return Result<IReadOnlyList<string>>.Failure(previous.Error);
        var state = await _store.ReadAsync(request.Workspace, cancellationToken);
        if (!state.Ok) return Result<IReadOnlyList<string>>.Failure(state.Error);
        // Cluster ids come from the stored state and replace those carried in the merged entries.
        var newestClusterIds = ClusterIdByFile(state.Data, request.ProjectRoot);
        var merged = new List<ManifestEntry>();
        merged.AddRange(MergeManifestEntries(output, request.ProjectRoot, previous.Data.Manifest)
            .Select(entry => WithNewestClusterId(entry, newestClusterIds)));
        IReadOnlyList<ManifestEntry> entries = merged;
        // This builds a map from each CSV path to the distinct objects that write it, taken from
        // both this run's snapshot and the stored state. Paths compare ordinally, but object names
        // compare ignoring case. For example, "Orders" and "ORDERS" both writing a.csv leave one
        // writer for a.csv.
        var writersByCsvPath = TableFiles(output.Snapshot, request.ProjectRoot)
            .Concat(TableFiles(state.Data, request.ProjectRoot))
            .GroupBy(file => file.Path, StringComparer.Ordinal)
            .ToDictionary(
                file => file.Key,
                file => file.Select(writer => writer.Item1.Object)
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .ToArray(),
                StringComparer.Ordinal);
        // Flat inputs go first, before the JSON/HTTP and Script Task inputs.
        InputFileWriteResult flatResult;
        try
        {
            // Writes go through WriteBytesAsync so each file is tracked in writtenFiles. Reads of
            // existing flat files consult the locks and the writer map.
            InputFileWriter inputFiles = new(
                _fileSystem,
                (path, contents, token) => WriteBytesAsync(writtenFiles, path, contents, token),
                (csvPath, path, token) => ReadFlatFileUnlessRewrittenAsync(locks, writersByCsvPath, csvPath, path, token));
            // The hash set holds the CSV paths of this run's own manifest entries, as distinct
            // from those carried over from the previous manifest.
            var written = await inputFiles.WriteAsync(
                output.Snapshot.ConstraintSources,
                output.Snapshot.Tables,
                request.ProjectRoot,
                entries,
                output.ManifestEntries.Select(entry => entry.CsvPath).ToHashSet(StringComparer.Ordinal),
                output.Incremental,
                cancellationToken);
            // On a failed Result this returns at once; the finally in the caller withdraws
            // anything already written.
            if (written.TryRead(out flatResult, out var error) == false)
                return Result<IReadOnlyList<string>>.Failure(error);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            // Only IOException and UnauthorizedAccessException become TBD0006 failures. Any other
            // exception propagates through the caller's finally.
            return Result<IReadOnlyList<string>>.Failure(
                "TBD0006",
                $"Failed to write the testbed's input file stand-ins: {exception.Message}");
        }

        // The JSON and Script Task writers share this delegate, so their files are tracked and
        // withdrawn like the flat inputs.
        Func<string, byte[], CancellationToken, Task> writeBytesAsync =
            (path, contents, token) => WriteBytesAsync(writtenFiles, path, contents, token);
        // Without a RunDate the HTTP run date is used.
        DateOnly manifestRunDate = output.RunDate ?? HttpRunDate();
        JsonResponseWriteResult jsonResult;
        try
        {
            var jsonWriter = new JsonResponseWriter(_fileSystem, writeBytesAsync);
            jsonResult = await jsonWriter.WriteAsync(
                output.Snapshot.Tables,
                output.Snapshot.ConstraintSources,
                output.KeptRows,
                manifestRunDate,
                request.ProjectRoot,
                cancellationToken);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            return Result<IReadOnlyList<string>>.Failure(
                "TBD0006",
                $"Failed to write the testbed's JSON documents and HTTP answers: {exception.Message}");
        }

        ScriptInputFileWriteResult scriptResult;
        try
        {
            ScriptInputFileWriter scriptWriter = new(_fileSystem, writeBytesAsync);
            scriptResult = await scriptWriter.WriteAsync(
                output.Snapshot.Tables,
                output.Snapshot.ConstraintSources,
                output.KeptRows,
                manifestRunDate,
                request.ProjectRoot,
                cancellationToken);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            return Result<IReadOnlyList<string>>.Failure(
                "TBD0006",
                $"Failed to write the testbed's Script Task input files: {exception.Message}");
        }

        // Entries that are not rebuilt every run come first, marked where a stand-in delivers
        // their flat file; the freshly written input entries follow.
        var entriesWithFlatFirst = new List<ManifestEntry>();
        // Entries whose kind is rebuilt every run are dropped here, because the writers' results
        // below supply fresh ones.
        entriesWithFlatFirst.AddRange(flatResult
            .MarkFlatFilesDeliveredByStandIns(entries
                .Where(entry => !RebuiltEveryRun(entry.Kind))));
        entriesWithFlatFirst.AddRange(flatResult.Entries);
        entriesWithFlatFirst.AddRange(jsonResult.Entries);
        entriesWithFlatFirst.AddRange(scriptResult.Entries);
        IReadOnlyList<ManifestEntry> mergedEntries = entriesWithFlatFirst;

        // The CSV file-format text is fixed and does not vary with the run.
        var manifest = new GenerationManifest(
            "TYPE = CSV FIELD_DELIMITER = ',' FIELD_OPTIONALLY_ENCLOSED_BY = '\"' ESCAPE_UNENCLOSED_FIELD = NONE SKIP_HEADER = 1 EMPTY_FIELD_AS_NULL = TRUE NULL_IF = ()",
            ManifestSchemaVersion,
            output.Rows,
            output.RunDate,
            output.Seed,
            mergedEntries);
        try
        {
            // The manifest is written only after all input files have been written successfully.
            await WriteTextAtomicallyAsync(paths.Manifest, ProvenanceManifestWriter.Write(manifest), cancellationToken);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            return Result<IReadOnlyList<string>>.Failure(
                "TBD0006",
                $"Failed to write the testbed manifest: {exception.Message}");
        }
        // The ExecLog is written from this output together with the previous run's statements.
        var result = await WriteExecLogAsync(paths, output, previous.Data.ExecLogStatements);
        if (result.Ok)
        {
            // Marking the files published before returning stops the caller's finally from
            // withdrawing them.
            writtenFiles.MarkPublished();
            var warnings = new List<string>();
            warnings.AddRange(flatResult.Warnings);
            warnings.AddRange(jsonResult.Warnings);
            warnings.AddRange(scriptResult.Warnings);
            // Duplicate-delivery warnings are checked over the final entry list against the flat
            // writer's content sources.
            warnings.AddRange(DuplicateDeliveryWarnings(mergedEntries, flatResult.ContentSourceByCsvPath));
            return Result<IReadOnlyList<string>>.Success(warnings);
        }
        // On an incremental run the previous manifest is put back.
        if (output.Incremental &&
            await TryRestoreManifestAsync(paths.Manifest, previous.Data.ManifestJson) is { } restoreError)
        {
            // The restore failed, so the written files are kept.
            writtenFiles.MarkPublished();
            // Both messages are joined so the caller sees the ExecLog error and the restore error
            // together.
            return Result<IReadOnlyList<string>>.Failure(
                "TBD0006",
                $"{result.Error.Message}; {restoreError}");
        }
        // The restore succeeded, so the files stay unpublished and are withdrawn in the caller's
        // finally.
        if (output.Incremental)
        {
            // The restore succeeded, so the written files are withdrawn.
            return Result<IReadOnlyList<string>>.Failure(result.Error);
        }
        // On a non-incremental run no restore is tried, and the written files are kept even though
        // the ExecLog failed.
        writtenFiles.MarkPublished();
        return Result<IReadOnlyList<string>>.Failure(result.Error);
    }
}
