/*
 * Claims staged Power BI template files and copies them into two project folders, the Power BI
 * source folder and the Power BI artifacts folder, treating the pair as one unit. ClassifyFiles
 * selects files by extension, PrepareAsync only reports how many were claimed, and
 * PromoteOutputsAsync does the work: a conflict preflight, then a copy into source, then a copy
 * into artifacts. Before each copy, destination files that already exist are backed up into a
 * per-call temporary journal directory. If a copy fails or the call is cancelled,
 * RestoreJournalAsync deletes newly created files and copies the backups back. The journal is
 * deleted at the end unless a restore itself failed, in which case it is left on disk.
 */
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.FileManagement.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;

using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd.Handlers;

/// <summary>
/// Handles staged Power BI files.
/// </summary>
/// <param name="fileSystemService">The file-system service used for validation and copy operations.</param>
/// <param name="console">The console used for user-visible feedback.</param>
public sealed class PowerBiCodeAddSourceHandler(IFileSystemService fileSystemService, IAnsiConsole console) : ICodeAddSourceHandler
{
    /// <summary>
    /// Gets the exact filename extension claimed by this handler.
    /// </summary>
    public const string PbitExtension = ".pbit";
    /// <summary>
    /// Caps the conflict list in the ADD0007 failure; with 13 conflicts, the first 10 are listed
    /// followed by "... and 3 more".
    /// </summary>
    private const int MaxConflictsToDisplay = 10;
    private readonly IFileSystemService _fileSystemService = fileSystemService;
    private readonly IAnsiConsole _console = console;

    /// <inheritdoc />
    public CodeSourceKind Kind => CodeSourceKind.PowerBi;

    /// <inheritdoc />
    public CodeAddSourcePlan ClassifyFiles(IReadOnlyList<StagedFile> available)
    {
        // The extension is taken from the absolute path and compared ignoring case, so
        // "Report.PBIT" is claimed but "report.pbit.bak" is not, because its extension is ".bak".
        // Unmatched files are simply left out of this plan.
        var paths = available
            .Where(file => Path.GetExtension(file.AbsolutePath).Equals(PbitExtension, StringComparison.OrdinalIgnoreCase))
            .ToList();

        return new CodeAddSourcePlan(CodeSourceKind.PowerBi, paths, []);
    }

    /// <inheritdoc />
    public Task<Result> PrepareAsync(CodeAddContext context, CodeAddSourcePlan plan, CancellationToken cancellationToken)
    {
        if (plan.ClaimedFiles.Count > 0)
        {
            // A count of 1 gives "file" and 2 or more give "files"; a count of zero never reaches
            // this line, so nothing is printed.
            var fileWord = plan.ClaimedFiles.Count == 1 ? "file" : "files";
            _console.MarkupLine($"[teal]Power BI files identified ({plan.ClaimedFiles.Count} {fileWord})[/]");
        }

        return Task.FromResult(Result.Success());
    }

    /// <inheritdoc />
    public async Task<Result<CodeAddOutputSummary>> PromoteOutputsAsync(
        CodeAddContext context,
        CodeAddSourcePlan plan,
        CancellationToken cancellationToken)
    {
        var sourceDest = context.ProjectPaths.SourcePowerBi;
        var artifactsDest = context.ProjectPaths.ArtifactsPowerBi;

        // With nothing claimed, the method reports zero files and touches neither destination.
        if (plan.ClaimedFiles.Count == 0)
        {
            return Result<CodeAddOutputSummary>.Success(
                new CodeAddOutputSummary(CodeSourceKind.PowerBi, 0, sourceDest));
        }

        // Checked before any copying, so a cancellation here throws without needing a rollback.
        cancellationToken.ThrowIfCancellationRequested();

        // Preflight the whole add before copying when overwrite is disabled. Existing
        // destinations are a business conflict, not an infrastructure failure.
        var preflight = PreflightDestinations(plan, sourceDest, artifactsDest, context.Request.Overwrite);
        if (!preflight.Ok)
        {
            return Result<CodeAddOutputSummary>.Failure(preflight.Error);
        }

        // Keep replaced destination content outside both promotion destinations until the
        // overall promotion has succeeded; rollback restores the previous bytes from here.
        var journalRoot = Path.Combine(
            Path.GetTempPath(),
            $"scai-pbi-journal-{Guid.NewGuid():N}");
        // Destination paths that did not exist before this call; rollback deletes them.
        var created = new List<string>();
        // Destination files that existed before this call, each with the journal folder holding
        // its backup. This list and the created list are shared by both copy steps, so a failure
        // in the artifacts copy also undoes the source copy.
        var overwritten = new List<(string Destination, string RelativePath, string BackupRoot)>();
        // Cleared whenever a restore fails, which keeps the journal directory and its backups on
        // disk.
        var cleanupJournal = true;

        try
        {
            // The source folder is written first. On failure, the copy error is returned only if
            // rollback succeeds; otherwise the rollback error replaces it.
            var sourceCopy = await CopyTreeWithJournalAsync(
                context.RawStagingRoot, plan, sourceDest, journalRoot, "source", created, overwritten);
            if (!sourceCopy.Ok)
            {
                var sourceRestore = await RestoreJournalAsync(created, overwritten);
                if (!sourceRestore.Ok)
                {
                    cleanupJournal = false;
                    return Result<CodeAddOutputSummary>.Failure(sourceRestore.Error);
                }

                return Result<CodeAddOutputSummary>.Failure(sourceCopy.Error);
            }

            // A cancellation between the two copies is caught below, which rolls back the
            // completed source copy.
            cancellationToken.ThrowIfCancellationRequested();
            var artifactsCopy = await CopyTreeWithJournalAsync(
                context.RawStagingRoot, plan, artifactsDest, journalRoot, "artifacts", created, overwritten);
            if (!artifactsCopy.Ok)
            {
                var artifactsRestore = await RestoreJournalAsync(created, overwritten);
                if (!artifactsRestore.Ok)
                {
                    cleanupJournal = false;
                    return Result<CodeAddOutputSummary>.Failure(artifactsRestore.Error);
                }

                return Result<CodeAddOutputSummary>.Failure(artifactsCopy.Error);
            }

            _console.MarkupLine(
                $"[bold green]✓ Power BI files copied to {sourceDest.EscapeMarkup()} and {artifactsDest.EscapeMarkup()}.[/]");
            return Result<CodeAddOutputSummary>.Success(
                new CodeAddOutputSummary(CodeSourceKind.PowerBi, plan.ClaimedFiles.Count, sourceDest));
        }
        catch (OperationCanceledException)
        {
            // Rolls back, then rethrows so the caller still sees the cancellation. If the rollback
            // fails, a failure result is returned instead of the exception.
            var restore = await RestoreJournalAsync(created, overwritten);
            if (!restore.Ok)
            {
                cleanupJournal = false;
                return Result<CodeAddOutputSummary>.Failure(restore.Error);
            }

            throw;
        }
        finally
        {
            if (cleanupJournal)
            {
                // Runs after success, after a failure and before a rethrow alike.
                _fileSystemService.TryDeleteDirectory(journalRoot, recursive: true);
            }
        }
    }

    /// <summary>
    /// When overwrite is on, nothing counts as a conflict. Otherwise each claimed relative path is
    /// checked under both roots and listed under a display prefix such as "source/BI/PowerBI"
    /// (joined with the platform separator), so one file can appear twice.
    /// </summary>
    private Result PreflightDestinations(
        CodeAddSourcePlan plan,
        string sourceDest,
        string artifactsDest,
        bool overwrite)
    {
        if (overwrite)
        {
            return Result.Success();
        }

        var conflicts = new List<string>();
        CollectConflicts(plan, sourceDest, Path.Combine("source", "BI", "PowerBI"), conflicts);
        CollectConflicts(plan, artifactsDest, Path.Combine("artifacts", "BI", "PowerBI"), conflicts);

        if (conflicts.Count == 0)
        {
            return Result.Success();
        }

        var conflictList = conflicts.Count > MaxConflictsToDisplay
            ? string.Join("\n", conflicts.Take(MaxConflictsToDisplay)) + $"\n... and {conflicts.Count - MaxConflictsToDisplay} more"
            : string.Join("\n", conflicts);

        return Result.Failure("ADD0007", ("ConflictingFiles", conflictList));
    }

    private void CollectConflicts(
        CodeAddSourcePlan plan,
        string destinationRoot,
        string displayPrefix,
        List<string> conflicts)
    {
        foreach (var file in plan.ClaimedFiles)
        {
            var destinationPath = Path.Combine(destinationRoot, file.RelativePath);
            // An existing directory at the target path is reported as a conflict, just like an
            // existing file.
            if (_fileSystemService.FileExists(destinationPath) ||
                _fileSystemService.DirectoryExists(destinationPath))
            {
                conflicts.Add(Path.Combine(displayPrefix, file.RelativePath));
            }
        }
    }

    /// <summary>
    /// Records every claimed file as either overwritten or created before anything is copied, so
    /// both lists reflect the state before the copy. Existing files are backed up under
    /// journalRoot/journalName with their paths relative to the destination kept. The separate
    /// journalName stops source and artifacts backups of the same relative path from colliding.
    /// Then all claimed files are copied from baseRoot with overwrite on.
    /// </summary>
    private async Task<Result> CopyTreeWithJournalAsync(
        string baseRoot,
        CodeAddSourcePlan plan,
        string destination,
        string journalRoot,
        string journalName,
        List<string> created,
        List<(string Destination, string RelativePath, string BackupRoot)> overwritten)
    {
        var backupRoot = Path.Combine(journalRoot, journalName);
        var backupPaths = new List<string>();

        foreach (var file in plan.ClaimedFiles)
        {
            var destinationPath = Path.Combine(destination, file.RelativePath);
            // Only an existing file is backed up. An existing directory at this path is recorded
            // as created, and rollback later skips it because its FileExists check fails.
            if (_fileSystemService.FileExists(destinationPath))
            {
                backupPaths.Add(destinationPath);
                overwritten.Add((destination, file.RelativePath, backupRoot));
            }
            else
            {
                created.Add(destinationPath);
            }
        }

        if (backupPaths.Count > 0)
        {
            var backup = await _fileSystemService.CopyFilesPreservingStructureAsync(
                destination,
                backupPaths,
                backupRoot,
                overwrite: true);
            if (!backup.Ok)
            {
                return Result.Failure(backup.Error);
            }
        }

        // The copy runs only after any backup succeeded, so every overwritten file already has its
        // backup in the journal.
        var copy = await _fileSystemService.CopyFilesPreservingStructureAsync(
            baseRoot,
            plan.ClaimedFiles.Select(f => f.AbsolutePath),
            destination,
            overwrite: true);

        return copy.Ok ? Result.Success() : Result.Failure(copy.Error);
    }

    /// <summary>
    /// Rollback first deletes those created paths that now exist. It then groups overwritten
    /// entries by destination and backup root, which gives one group for source and one for
    /// artifacts, and copies each group's backups back over its destination. The FileExists filter
    /// drops entries whose backup was never written, for example when the backup step failed. The
    /// first failed group stops the loop and returns its error.
    /// </summary>
    private async Task<Result> RestoreJournalAsync(
        List<string> created,
        List<(string Destination, string RelativePath, string BackupRoot)> overwritten)
    {
        foreach (var path in created)
        {
            if (_fileSystemService.FileExists(path))
            {
                _fileSystemService.DeleteFile(path);
            }
        }

        var restoreGroups = overwritten
            .GroupBy(entry => (entry.Destination, entry.BackupRoot));
        foreach (var group in restoreGroups)
        {
            var restorePaths = group
                .Select(entry => Path.Combine(entry.BackupRoot, entry.RelativePath))
                .Where(_fileSystemService.FileExists)
                .ToList();
            if (restorePaths.Count == 0)
            {
                continue;
            }

            var restore = await _fileSystemService.CopyFilesPreservingStructureAsync(
                group.Key.BackupRoot,
                restorePaths,
                group.Key.Destination,
                overwrite: true);
            if (!restore.Ok)
            {
                return Result.Failure(restore.Error);
            }
        }

        return Result.Success();
    }
}
