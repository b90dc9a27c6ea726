using System.Globalization;
using System.IO.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

public sealed record RunDatePin(DateOnly? RunDate = null, DateOnly? RepinnedFrom = null, DateTime? SourceNow = null, string? Warning = null)
{
    /// <summary>The result of declining to talk to the source at all.</summary>
    internal static readonly RunDatePin NotPinned = new();
}

/// <summary>
/// The run-date enforcement step: before a run-date-pinned testbed is regenerated, compare the date it was
/// generated for against THE SOURCE'S OWN CLOCK — not the workstation's — and, only when they disagree, re-run
/// the generator with the source's day passed through. When they agree the testbed is left alone and no
/// generator runs.
/// </summary>
/// <remarks>
/// <b>The clock is the source's, never the workstation's: NO LOCAL-CLOCK FALLBACK.</b> When <c>readSourceNow</c>
/// cannot be answered, the testbed stays pinned to its own committed date and a warning naming that date is
/// reported.
/// </remarks>
public sealed class RunDateRepinner
{
    private readonly IStateStore _store;
    private readonly TestbedGenerator _generator;
    private readonly IFileSystem _fileSystem;

    public RunDateRepinner(TestbedGenerator generator, IFileSystem? fileSystem = null)
        : this(generator, fileSystem, new TestbedStateStore(fileSystem)) { }

    internal RunDateRepinner(TestbedGenerator generator, IFileSystem? fileSystem, IStateStore store)
    {
        _generator = generator;
        _fileSystem = fileSystem ?? new FileSystem();
        _store = store;
    }

    /// <summary>Runs the guard. Failure is a <b>blocking</b> outcome: an unverified clock may re-pin nothing.</summary>
    public async Task<Result<RunDatePin>> RepinAsync(
        string projectRoot,
        string workspace,
        SourceDialect? sourceDialect,
        Func<CancellationToken, Task<Result<DateTime>>> readSourceNow,
        CancellationToken cancellationToken = default)
    {
        // A missing manifest yields null and counts as not pinned, while a read or parse failure
        // stops the step.
        Result<GenerationManifest?> readManifest = await ReadManifestAsync(workspace, cancellationToken);
        if (!readManifest.TryRead(out var manifest, out var error)) return Result<RunDatePin>.Failure(error);
        // With no recorded run date there is nothing to compare, so the source clock is never
        // read.
        if (manifest?.RunDate is not { } pinned) return Result<RunDatePin>.Success(RunDatePin.NotPinned);

        Result<DateTime> readNow = await readSourceNow(cancellationToken);
        // A clock that cannot be read is a success carrying a warning, not a failure; the pinned
        // date is kept and nothing is regenerated.
        if (!readNow.TryRead(out var sourceNow, out var clockError))
        {
            return Result<RunDatePin>.Success(RunDatePin.NotPinned with
            {
                RunDate = pinned,
                Warning = clockError.Message + " The testbed stays pinned to " + Format(pinned) + ", the day it was generated for.",
            });
        }

        // Anchored at the SOURCE's now — never reintroduce a local clock here.
        var sourceDay = DateOnly.FromDateTime(sourceNow);
        // Only the day is compared, so a source time later on the same day leaves the testbed
        // untouched and no generator runs.
        if (sourceDay == pinned)
        {
            return Result<RunDatePin>.Success(new RunDatePin(pinned, null, sourceNow, null));
        }

        // Rows and seed are carried over from the manifest, so the rebuild differs only in its run
        // date.
        var regenerated = await _generator.GenerateAsync(
            new GenerateRequest(projectRoot, workspace)
            {
                Rows = manifest.Rows,
                Seed = manifest.Seed,
                RunDate = sourceDay,
                SourceDialect = sourceDialect,
            },
            null,
            cancellationToken);
        // A failed regeneration blocks; the pin is not moved to the source's day.
        if (!regenerated.TryRead(out _, out var generateError)) return Result<RunDatePin>.Failure(generateError);

        // RepinnedFrom keeps the old date so the caller can report the move, for example from
        // 2024-03-01 to 2024-03-02.
        return Result<RunDatePin>.Success(new RunDatePin(sourceDay, pinned, sourceNow, null));
    }

    /// <summary>
    /// Reads the committed manifest for the run-date check. Absent → <c>null</c> (a brand-new workspace); unreadable
    /// → <c>TBD0006</c>; unparseable → blocking <c>TBD0029</c>.
    /// </summary>
    private async Task<Result<GenerationManifest?>> ReadManifestAsync(string workspace, CancellationToken cancellationToken)
    {
        string manifestPath = _fileSystem.Path.Combine(
            _store.ResolveStateDirectory(workspace),
            "manifest.json");
        // An absent file means a new workspace, not an error.
        if (!_fileSystem.File.Exists(manifestPath)) return Result<GenerationManifest?>.Success(null);

        string json;
        // Only I/O and permission errors become TBD0006; any other exception propagates.
        try { json = await _fileSystem.File.ReadAllTextAsync(manifestPath, cancellationToken); }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        { return Result<GenerationManifest?>.Failure("TBD0006", "Failed to read the testbed manifest: " + ex.Message); }

        if (!ProvenanceManifestReader.TryParse(json, out var manifest, out var reason))
        {
            return Result<GenerationManifest?>.Failure("TBD0029",
                $"The load stopped at its run-date check, before loading any table: the testbed manifest '{manifestPath}' " +
                $"could not be parsed ({reason}). Re-run 'scai testbed generate' to rewrite it, then " +
                "'scai testbed load'.");
        }
        return Result<GenerationManifest?>.Success(manifest);
    }

    /// <summary>The source's day as stored: a run date is compared and printed as yyyy-MM-dd, never localized.</summary>
    private static string Format(DateOnly day) => day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
}
