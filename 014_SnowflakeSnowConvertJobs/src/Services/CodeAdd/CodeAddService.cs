/*
 * Adds an input folder or file to a project in stages. It checks the input path and the database
 * options, copies the input into a timestamped raw staging folder, and drops byte-identical copies
 * and .ispac entries that repeat loose files. What remains is classified into plans. A dry run
 * then only plans database assignments; otherwise USE headers are written into an isolated engine
 * copy, the handlers are prepared in two passes, the engine arranges and assesses the input, and
 * plans outside the engine are promoted directly. source/ and the registry are copied to
 * source_bkp/ and registry_bkp/ before they change, and an engine, promotion or decision-record
 * failure rolls back staging and engine outputs and restores those copies. On success, conversion
 * state is reconciled for units that existed before, and added units are told apart from updated
 * ones by comparing registry ids from before and after the add.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Spectre.Console;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Jobs.Services.Reports;
using Snowflake.SnowConvert.Jobs.Services.FileManagement.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd
{
    /// <summary>
    ///     Adds a folder or a single file to a project: stages it, classifies the
    ///     staged files, optionally gives SQL files a database, and hands the
    ///     input to the conversion engine (<see
    ///     cref="ICodeWorkflowService.RunArrangeAndAssessAsync"/>) to arrange it
    ///     and refresh the code unit registry.
    /// </summary>
    public sealed class CodeAddService : ICodeAddService
    {
        /// <summary>
        /// Caps how many unit ids the reconcile warning names; with 8 failed ids it lists the first
        /// 5 and appends " and 3 more".
        /// </summary>
        private const int MaxReportedUnitIds = 5;
        /// <summary>
        /// Fallback text for logs and warnings when a failed result carries no error message.
        /// </summary>
        private const string UnknownError = "Unknown error";

        private readonly IFileSystemService _fileSystemService;
        private readonly ICodeWorkflowService _codeWorkflowService;
        /// <summary>
        /// Read before the add, after the assess pass and after the add, and written when
        /// conversion state is reconciled.
        /// </summary>
        private readonly ICodeUnitRegistryProvider _registryProvider;
        private readonly IProjectService _projectService;
        /// <summary>
        /// Classifies staged files into plans and also supplies the Handlers list that
        /// PrepareHandlersAsync picks a handler from by plan kind.
        /// </summary>
        private readonly ICodeAddSourceClassifier _classifier;
        /// <summary>
        /// Enumerates the staged files, prepares ETL plans, and promotes either only the plans
        /// outside the engine or all plans, depending on the call.
        /// </summary>
        private readonly IEtlSourceHandlerOrchestrator _etlOrchestrator;
        private readonly IAnsiConsole _console;
        private readonly ILogger<CodeAddService> _logger;

        /// <summary>
        /// Only stores the injected services; none is checked for null here, and none of the fields
        /// is reassigned after construction.
        /// </summary>
        public CodeAddService(
            IFileSystemService fileSystemService,
            ICodeWorkflowService codeWorkflowService,
            ICodeUnitRegistryProvider registryProvider,
            IProjectService projectService,
            ICodeAddSourceClassifier classifier,
            IEtlSourceHandlerOrchestrator etlOrchestrator,
            IAnsiConsole console,
            ILogger<CodeAddService> logger)
        {
            _fileSystemService = fileSystemService;
            _codeWorkflowService = codeWorkflowService;
            _registryProvider = registryProvider;
            _projectService = projectService;
            _classifier = classifier;
            _etlOrchestrator = etlOrchestrator;
            _console = console;
            _logger = logger;
        }

        /// <summary>
        ///     Validates the input and the database options, stages the input under a
        ///     timestamped folder in <c>artifacts/source/</c>, classifies the staged
        ///     files, runs the engine or promotes the files directly, and writes the
        ///     decision record. On failure the project source and registry are
        ///     restored from their backups.
        /// </summary>
        public async Task<Result<CodeAddResult>> AddAsync(CodeAddRequest request, CancellationToken cancellationToken)
        {
            // The dialect decides which source extensions count as supported, and later whether
            // the engine may split code into the new project structure.
            var dialect = request.ProjectMetadata.SourceDialect;
            var supported = _codeWorkflowService.GetSupportedSourceExtensions(dialect);
            // Any error from the guard ends the add before anything is copied or staged.
            var inputCheck = CodeAddInputGuard.RejectUnsupported(request.AbsoluteInputPath, dialect, supported, request.ProjectRoot);
            if (inputCheck.Error is { } inputError)
            {
                return Result<CodeAddResult>.Failure(inputError);
            }

            // Runs before staging, so bad --database or --dry-run combinations leave nothing on
            // disk.
            var databaseOptionsCheck = ValidateDatabaseOptions(request);
            if (!databaseOptionsCheck.Ok)
            {
                return Result<CodeAddResult>.Failure(databaseOptionsCheck.Error!);
            }

            CurrentProjectPaths projectPaths = _projectService.GetPaths(request.ProjectRoot);
            // Both flags are taken before the copy. A rollback uses them to clear source/ and
            // artifacts/ only when they held nothing before, and an empty source/ is never backed
            // up.
            bool sourceWasEmptyBeforeAdd = IsDirectoryEffectivelyEmpty(projectPaths.Source);
            bool artifactsWereEmptyBeforeAdd = IsDirectoryEffectivelyEmpty(projectPaths.Artifacts);
            // The registry lives in a "registry" subfolder of the registry path; the same path is
            // built again for the dbt routing entry at the end.
            string registryDir = Path.Combine(projectPaths.Registry, "registry");
            // An empty registry is neither read nor backed up; a failed add clears it again
            // instead of restoring it.
            bool registryWasEmptyBeforeAdd = IsDirectoryEffectivelyEmpty(registryDir);

            // Starts empty, so a skipped or failed load leaves no ids, and every unit touched by
            // the add then counts as added.
            IReadOnlyList<CodeUnit> idsBeforeAddUnits = Array.Empty<CodeUnit>();
            // An empty or missing registry counts as a successful read with zero units, which
            // later also skips reconciliation.
            Result registryBefore = registryWasEmptyBeforeAdd
                ? Result.Success()
                : LoadRegistryUnits(request.ProjectRoot, out idsBeforeAddUnits);
            // A failed read does not stop the add; the failure is logged here, makes the reconcile
            // step report a warning instead of running, and sets RegistryUnreadableBeforeAdd in
            // the result.
            if (!registryBefore.Ok)
            {
                _logger.LogWarning(
                    "Failed to load code units before add command; every unit updated by it counts as added: {Error}",
                    registryBefore.Error?.Message ?? UnknownError);
            }

            // Units without an id are dropped by OfType, and ids are compared ordinally, so ids
            // differing only in case are distinct.
            HashSet<string> idsBeforeAdd = idsBeforeAddUnits
                .Select(u => u.Id)
                .OfType<string>()
                .ToHashSet(StringComparer.Ordinal);

            // One timestamp names both the raw staging folder and the decision record of this run.
            string timestamp = LogReportHelper.GetFileTimestamp();
            string runInputPath = Path.Combine(projectPaths.ArtifactsSourceRaw, timestamp);

            ReportStatus($"Adding files from: {request.AbsoluteInputPath}");
            ReportStatus($"Destination: {runInputPath}");

            // Taken before any copy, so every unit the engine writes during this add has an
            // updatedAt at or after it; FindAddedCodeUnits filters on that.
            DateTime startTimeUtc = DateTime.UtcNow;

            // The returned count is the number of files copied into the new staging folder and
            // becomes the running FilesCopied value.
            Result<int> copyResult = await _fileSystemService.CopyPathToDirectoryAsync(request.AbsoluteInputPath, runInputPath);
            if (!copyResult.Ok)
            {
                return Result<CodeAddResult>.Failure(copyResult.Error!);
            }

            int copiedFilesCount = copyResult.Data;
            ReportStatus($"Code copied ({copiedFilesCount} {(copiedFilesCount == 1 ? "file" : "files")})");

            // An empty input removes its staging folder and returns success with an all-zero
            // result; source/, artifacts/ and the registry are not touched.
            if (copiedFilesCount == 0)
            {
                ReportWarning($"No files were found under '{request.AbsoluteInputPath}'. Nothing was added.");
                _fileSystemService.TryDeleteDirectory(runInputPath, recursive: true);
                return Result<CodeAddResult>.Success(BuildEmptyResult(startTimeUtc));
            }

            // This context points at raw staging; the isolation step may later return one whose
            // StagingRoot is a separate engine copy.
            var entryContext = new CodeAddContext(request, runInputPath, projectPaths);
            // Enumerated once; the two skip methods below replace this list through their ref
            // parameter so later steps never see deleted files.
            var entryFiles = _etlOrchestrator.EnumerateStagedFiles(runInputPath);
            // Maps the --database / --database-map values onto the staged files; a failure
            // discards the staging folder before returning.
            var databaseAssignmentsResult = CodeAddDatabaseAssignments.Resolve(request.Databases, entryFiles);
            if (!databaseAssignmentsResult.Ok)
            {
                _fileSystemService.TryDeleteDirectory(runInputPath, recursive: true);
                return Result<CodeAddResult>.Failure(databaseAssignmentsResult.Error!);
            }
            var databaseAssignments = databaseAssignmentsResult.Data!;

            // Each skip lowers the copied count. With 10 files copied, 2 identical copies deleted
            // and 1 archive left with no entries, FilesCopied becomes 7; ArchivesRemoved counts
            // archives, because each archive is one staged file.
            var skippedIdenticalCopies = SkipIdenticalCopies(ref entryFiles, databaseAssignments);
            copiedFilesCount -= skippedIdenticalCopies.Count;
            var ispacSkips = SkipIspacCopies(ref entryFiles);
            copiedFilesCount -= ispacSkips.ArchivesRemoved;
            // Both kinds of skipped copies are reported through the single SkippedIdenticalCopies
            // list of the result.
            skippedIdenticalCopies = [.. skippedIdenticalCopies, .. ispacSkips.SkippedEntries];
            // Classification runs after both skips, so no plan claims a deleted file.
            var entryPlans = _classifier.Classify(entryFiles);

            if (request.DryRun)
            {
                // A dry run only plans the database assignments on the staged
                // input and removes the staged copy again.
                var plannedDatabasesResult = ApplyDatabaseAssignments(
                    runInputPath,
                    entryPlans,
                    databaseAssignments,
                    request.ProjectMetadata.SourceDialect,
                    write: false);
                // Staging is deleted before the result is checked, so a failed or a successful dry
                // run leaves nothing staged.
                _fileSystemService.TryDeleteDirectory(runInputPath, recursive: true);
                if (!plannedDatabasesResult.Ok)
                {
                    return Result<CodeAddResult>.Failure(plannedDatabasesResult.Error!);
                }

                ReportDatabaseAssignments(plannedDatabasesResult.Data!, dryRun: true);
                // A dry run reports how many files would be copied and the planned assignments,
                // but no engine run, added files or code units.
                return Result<CodeAddResult>.Success(BuildEmptyResult(startTimeUtc) with
                {
                    FilesCopied = copiedFilesCount, DatabaseAssignments = plannedDatabasesResult.Data!, DryRun = true,
                });
            }

            // First preparation pass: the orchestrator prepares ETL plans and the non-SQL handlers
            // run against raw staging. SQL handlers wait for the second pass, which runs against
            // the possibly isolated engine context.
            Result entryPrepare = await PrepareHandlersAsync(entryContext, entryPlans, cancellationToken, includeSql: false);
            if (!entryPrepare.Ok)
            {
                _fileSystemService.TryDeleteDirectory(runInputPath, recursive: true);
                return Result<CodeAddResult>.Failure(entryPrepare.Error!);
            }

            // Runs before the engine input is built, so isolation starts from the staged set as
            // this helper leaves it.
            CodeAddStagingSupport.RemoveInvalidStagedFiles(entryPlans, _fileSystemService, _logger);
            // A separate engine copy is requested only when database assignments exist, because
            // writing USE headers must not change the raw staged input.
            var isolation = await CodeAddEngineIsolation.WithEngineInputAsync(
                entryContext,
                entryPlans,
                _fileSystemService,
                isolate: !databaseAssignments.IsEmpty);
            if (!isolation.Ok)
            {
                _fileSystemService.TryDeleteDirectory(runInputPath, recursive: true);
                return Result<CodeAddResult>.Failure(isolation.Error!);
            }

            CodeAddContext context = isolation.Data!;
            IReadOnlyList<CodeAddDatabaseAssignment> appliedDatabaseAssignments = Array.Empty<CodeAddDatabaseAssignment>();
            // Headers are written only when there is something to assign and at least one plan
            // feeds the engine; otherwise nothing would read them.
            if (!databaseAssignments.IsEmpty && CodeAddEngineIsolation.RequiresEngine(entryPlans))
            {
                // Equal roots mean no separate copy was made, and writing headers would change raw
                // staging, so the add fails with INT0002 after cleaning up.
                if (string.Equals(
                    context.StagingRoot,
                    context.RawStagingRoot,
                    StringComparison.Ordinal))
                {
                    _fileSystemService.TryDeleteDirectory(runInputPath, recursive: true);
                    CodeAddEngineIsolation.CleanupFilteredWorkspace(_fileSystemService, runInputPath);
                    return Result<CodeAddResult>.Failure(
                        "INT0002",
                        "Database assignments must change the engine's copy of the input, but it was not isolated from raw staging.");
                }

                // Unlike the dry run, this pass writes into the engine's copy and reads paths
                // relative to StagingRoot.
                var engineDatabasesResult = ApplyDatabaseAssignments(
                    context.StagingRoot,
                    entryPlans,
                    databaseAssignments,
                    request.ProjectMetadata.SourceDialect,
                    write: true);
                if (!engineDatabasesResult.Ok)
                {
                    _fileSystemService.TryDeleteDirectory(runInputPath, recursive: true);
                    CodeAddEngineIsolation.CleanupFilteredWorkspace(_fileSystemService, runInputPath);
                    return Result<CodeAddResult>.Failure(engineDatabasesResult.Error!);
                }

                // The applied list feeds the console report, the duplicate evidence lookup, the
                // decision record and the result.
                appliedDatabaseAssignments = engineDatabasesResult.Data!;
                ReportDatabaseAssignments(appliedDatabaseAssignments, dryRun: false);
            }

            // Plans that need a filtered workspace require that the engine root differs from raw
            // staging; when the two are the same, the add stops with ADD0005.
            if (CodeAddEngineIsolation.RequiresFilteredWorkspace(entryPlans)
                && string.Equals(
                    context.StagingRoot,
                    context.RawStagingRoot,
                    StringComparison.Ordinal))
            {
                return Result<CodeAddResult>.Failure(
                    "ADD0005",
                    "Files the engine must not see were staged, but the engine input was not isolated from raw staging.");
            }

            // Second preparation pass: sqlOnly skips the orchestrator and every non-SQL plan, so
            // only SQL handlers run, now against the engine context.
            Result prepareResult = await PrepareHandlersAsync(context, entryPlans, cancellationToken, includeSql: true, sqlOnly: true);
            if (!prepareResult.Ok)
            {
                _fileSystemService.TryDeleteDirectory(runInputPath, recursive: true);
                // When isolation made a separate engine root, it is removed too; raw staging was
                // already deleted above.
                if (!string.Equals(context.StagingRoot, context.RawStagingRoot, StringComparison.Ordinal))
                {
                    _fileSystemService.TryDeleteDirectory(context.StagingRoot, recursive: true);
                }

                return Result<CodeAddResult>.Failure(prepareResult.Error!);
            }

            // Invalid files come from the classifier's plans and are subtracted to tell whether
            // anything usable remains.
            int skippedFilesCount = entryPlans.Sum(p => p.InvalidFiles.Count);
            // With 3 files copied and all 3 invalid, nothing reaches source/, so no backup is
            // taken.
            bool sourceModified = copiedFilesCount > skippedFilesCount;
            bool hasEnginePlans = CodeAddEngineIsolation.RequiresEngine(entryPlans);
            // True for plans with promotable files that bypass the engine; these are promoted
            // after any engine run.
            bool hasNonEnginePlans = entryPlans.Any(p => p.HasPromotableFiles && !p.RequiresEngineInput);

            // source/ is backed up before it is changed, so a failed add can restore it.
            string sourceBackupPath = Path.Combine(request.ProjectRoot, "source_bkp");
            SourceDialect currentDialect = request.ProjectMetadata.SourceDialect;
            // Files may leave source/ when the engine will split code into the new structure, that
            // is when the input is not already split and the dialect supports it, or when
            // non-engine plans are promoted.
            bool copyWouldRemoveFiles = (!request.CodeAlreadySplit
                    && SourceDialectExtensions.SupportsNewProjectStructure(currentDialect))
                || hasNonEnginePlans;
            // A backup is taken only if all three hold; for example an already-split input of a
            // dialect with the new structure and no non-engine plans copies nothing away, so no
            // backup is needed.
            bool createSourceBackup =
                sourceModified
                && !sourceWasEmptyBeforeAdd
                && copyWouldRemoveFiles;
            bool sourceBackupCreated = false;
            if (createSourceBackup)
            {
                ReportStatus("Backing up existing source/ to source_bkp/ ...");
                Result backupResult = await TryCreateDirectoryBackupAsync(projectPaths.Source, sourceBackupPath);
                if (!backupResult.Ok)
                {
                    // A backup failure stops the add before source/ or the registry is changed.
                    return Result<CodeAddResult>.Failure(backupResult.Error!);
                }
                sourceBackupCreated = true;
            }

            // The registry is backed up as well, so a failed add can restore it.
            string registryBackupPath = Path.Combine(request.ProjectRoot, "registry_bkp");
            bool registryBackupCreated = false;
            // The registry changes only when the engine runs or plans are promoted, so only then
            // is a backup needed.
            if (hasEnginePlans || hasNonEnginePlans)
            {
                // An empty registry has nothing to keep; RestoreRegistryAsync clears it instead of
                // restoring it.
                if (!registryWasEmptyBeforeAdd)
                {
                    Result registryBackupResult = await TryCreateDirectoryBackupAsync(registryDir, registryBackupPath);
                    if (!registryBackupResult.Ok)
                    {
                        // source/ is still unchanged at this point, so its fresh backup is simply
                        // deleted rather than restored.
                        if (sourceBackupCreated)
                        {
                            _fileSystemService.TryDeleteDirectory(sourceBackupPath, recursive: true);
                        }

                        return Result<CodeAddResult>.Failure(registryBackupResult.Error!);
                    }
                    registryBackupCreated = true;
                }
            }

            // The engine arranges and assesses the input for the project's source dialect.
            bool engineRan = false;
            // Stays Succeeded when the engine does not run, as for input with only non-engine
            // plans.
            CodeSplitExecutionStage engineStage = CodeSplitExecutionStage.Succeeded;
            var perSourceSummaries = new List<CodeAddOutputSummary>();
            var skippedDuplicates = new List<CodeAddSkippedDuplicate>();
            // With a backup, a relative path counts as existing before the add only if the file in
            // source/ still has the same content hash as its backup copy. Without one, nothing
            // counts as existing. Duplicate resolution uses this test.
            Func<string, bool> existedBeforeAdd = sourceBackupCreated
                ? relativePath => IsUnchangedSinceBackup(projectPaths.Source, sourceBackupPath, relativePath)
                : static _ => false;
            // The engine pass may arrange, assess, promote and resolve duplicates; it adds to
            // perSourceSummaries and skippedDuplicates in place.
            if (hasEnginePlans)
            {
                Result engineResult;
                try
                {
                    (engineResult, engineStage) = await RunEngineAsync(
                        context,
                        entryPlans,
                        perSourceSummaries,
                        skippedDuplicates,
                        existedBeforeAdd,
                        DatabaseOfInput(context.RawStagingRoot, appliedDatabaseAssignments),
                        cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    // On cancellation the add rolls back and restores like a failure, then
                    // rethrows so the caller still sees the cancellation.
                    RollbackAfterEngineFailure(projectPaths, context, sourceWasEmptyBeforeAdd, artifactsWereEmptyBeforeAdd);
                    if (sourceBackupCreated)
                    {
                        await TryRestoreFromBackupAsync(projectPaths.Source, sourceBackupPath);
                    }

                    await RestoreRegistryAsync(registryDir, registryBackupPath, registryBackupCreated, registryWasEmptyBeforeAdd);
                    throw;
                }

                // A failed engine pass undoes staging and engine outputs, restores source/ if
                // backed up, and restores or clears the registry before returning the error.
                if (!engineResult.Ok)
                {
                    RollbackAfterEngineFailure(projectPaths, context, sourceWasEmptyBeforeAdd, artifactsWereEmptyBeforeAdd);
                    if (sourceBackupCreated)
                    {
                        await TryRestoreFromBackupAsync(projectPaths.Source, sourceBackupPath);
                    }

                    await RestoreRegistryAsync(registryDir, registryBackupPath, registryBackupCreated, registryWasEmptyBeforeAdd);
                    return Result<CodeAddResult>.Failure(engineResult.Error!);
                }

                // After a successful run with a separate engine root, the filtered workspace next
                // to raw staging is cleaned up; raw staging itself is kept for the added-file
                // listing.
                if (!string.Equals(context.StagingRoot, context.RawStagingRoot, StringComparison.Ordinal))
                {
                    CodeAddEngineIsolation.CleanupFilteredWorkspace(_fileSystemService, context.RawStagingRoot);
                }

                engineRan = true;
            }
            // Runs after the engine when both kinds of plan are present, so the summaries list
            // engine sources first.
            if (hasNonEnginePlans)
            {
                Result<IReadOnlyList<CodeAddOutputSummary>> promote;
                try
                {
                    // Promotes only the plans outside the engine; cancellation and failure follow
                    // the same rollback as the engine pass.
                    promote = await _etlOrchestrator.PromoteNonEnginePlansAsync(entryPlans, context, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    RollbackAfterEngineFailure(projectPaths, context, sourceWasEmptyBeforeAdd, artifactsWereEmptyBeforeAdd);
                    if (sourceBackupCreated)
                    {
                        await TryRestoreFromBackupAsync(projectPaths.Source, sourceBackupPath);
                    }

                    await RestoreRegistryAsync(registryDir, registryBackupPath, registryBackupCreated, registryWasEmptyBeforeAdd);
                    throw;
                }

                if (!promote.Ok)
                {
                    RollbackAfterEngineFailure(projectPaths, context, sourceWasEmptyBeforeAdd, artifactsWereEmptyBeforeAdd);
                    if (sourceBackupCreated)
                    {
                        await TryRestoreFromBackupAsync(projectPaths.Source, sourceBackupPath);
                    }

                    await RestoreRegistryAsync(registryDir, registryBackupPath, registryBackupCreated, registryWasEmptyBeforeAdd);
                    return Result<CodeAddResult>.Failure(promote.Error!);
                }

                perSourceSummaries.AddRange(promote.Data!);
            }

            // Only an engine run rebuilds the registry, so only then is conversion state of
            // earlier units put back.
            if (engineRan)
            {
                ReconcileConversionStateAfterAssess(request.ProjectRoot, registryBefore, idsBeforeAddUnits);
            }

            // The policy text "keep" marks a duplicate settled by --keep; if none was, the option
            // had no effect and the user is told.
            if (request.Keep.Count > 0 && skippedDuplicates.All(static s => s.Policy != "keep"))
            {
                ReportWarning("--keep was not needed: no object of this input is defined in more than one file.");
            }

            // Written only after the engine and promotion have succeeded; a failure still rolls
            // back the whole add, including the engine's changes.
            var decisionRecordResult = CodeAddDecisionRecord.Write(
                _fileSystemService,
                request.ProjectRoot,
                timestamp,
                request.AbsoluteInputPath,
                appliedDatabaseAssignments,
                skippedDuplicates);
            if (!decisionRecordResult.Ok)
            {
                RollbackAfterEngineFailure(projectPaths, context, sourceWasEmptyBeforeAdd, artifactsWereEmptyBeforeAdd);
                if (sourceBackupCreated)
                {
                    await TryRestoreFromBackupAsync(projectPaths.Source, sourceBackupPath);
                }

                await RestoreRegistryAsync(registryDir, registryBackupPath, registryBackupCreated, registryWasEmptyBeforeAdd);
                return Result<CodeAddResult>.Failure(decisionRecordResult.Error!);
            }

            // Backups are discarded only once nothing can fail and need them anymore.
            if (sourceBackupCreated)
            {
                _fileSystemService.TryDeleteDirectory(sourceBackupPath, recursive: true);
            }
            if (registryBackupCreated)
            {
                _fileSystemService.TryDeleteDirectory(registryBackupPath, recursive: true);
            }

            // The engine paths print their own success lines, so this line appears only when
            // non-engine plans alone ran.
            if (!hasEnginePlans && hasNonEnginePlans)
            {
                ReportSuccess("Source code processed successfully.");
            }

            // Lists whatever is still under the raw staging folder; if that folder no longer
            // exists, the list is empty.
            IReadOnlyList<AddedFileEntry> addedFiles = EnumerateAddedFileEntries(runInputPath);

            // Units updated since the start of the add count as added unless they
            // were already registered before it; those count as updated.
            (IReadOnlyList<CodeUnit> addedUnits, int updatedByAddCount) = FindAddedCodeUnits(request.ProjectRoot, startTimeUtc, idsBeforeAdd);

            // Registering the dbt routing entry is best effort: I/O or permission errors are
            // logged and the add still succeeds.
            try
            {
                DbtProjectRegistrar.TryRegisterDbtProject(
                    Path.Combine(projectPaths.Registry, "registry"),
                    projectPaths.Source,
                    _logger);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                _logger.LogWarning(ex, "Could not write the dbt routing entry to the registry; continuing.");
            }

            // FilesCopied is the count after identical copies and emptied .ispac archives were
            // subtracted, and InvalidFiles gathers every plan's invalid files.
            return Result<CodeAddResult>.Success(new CodeAddResult(
                FilesCopied: copiedFilesCount,
                EngineRan: engineRan,
                EngineStage: engineStage,
                StartTimeUtc: startTimeUtc,
                EndTimeUtc: DateTime.UtcNow,
                AddedFiles: addedFiles,
                AddedCodeUnits: addedUnits,
                PerSourceSummaries: perSourceSummaries,
                InvalidFiles: entryPlans.SelectMany(p => p.InvalidFiles).ToList())
            {
                SkippedIdenticalCopies = skippedIdenticalCopies,
                DifferingIspacPackages = ispacSkips.DifferingPackages,
                SkippedDuplicates = skippedDuplicates,
                CodeUnitsUpdated = updatedByAddCount,
                RegistryUnreadableBeforeAdd = !registryBefore.Ok,
                DatabaseAssignments = appliedDatabaseAssignments,
                DecisionRecordPath = decisionRecordResult.Data!,
            });
        }

        /// <summary>Deletes staged files that are byte-identical to another staged
        /// file and removes them from <paramref name="staged"/>. A file without its
        /// own USE header is compared under the database assigned to it. A scan
        /// failure keeps every file.</summary>
        private IReadOnlyList<CodeAddSkippedCopy> SkipIdenticalCopies(
            ref IReadOnlyList<StagedFile> staged,
            CodeAddDatabaseAssignments assigned)
        {
            IReadOnlyList<CodeAddSkippedCopy> identical;
            try
            {
                // The key function reads each file's bytes. A file with an assignment and no USE
                // header yields its assigned database; every other file, including one that
                // declares its own database, yields the empty string.
                identical = CodeAddIdenticalCopyFilter.FindIdenticalCopies(
                    staged,
                    _fileSystemService,
                    f =>
                    {
                        // The positional pattern only matches when an assignment exists and only
                        // its database is used; the source and columns are discarded.
                        if (assigned.For(f.RelativePath) is var (database, _, _)
                            && CodeAddDatabaseHeader.DeclaredDatabase(
                                CodeAddDatabaseHeader.ReadAllBytes(f.AbsolutePath, _fileSystemService)) is null)
                        {
                            return database;
                        }

                        return string.Empty;
                    });
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                // A scan error skips nothing: the empty list leaves the staged set and
                // copiedFilesCount unchanged.
                _logger.LogError(ex, "code add could not scan staged files for identical copies; keeping all files");
                return [];
            }

            // Each deletion is tried on its own; a copy that cannot be deleted stays staged and is
            // not reported as skipped.
            var skipped = new List<CodeAddSkippedCopy>(identical.Count);
            foreach (var copy in identical)
            {
                try
                {
                    _fileSystemService.DeleteFile(copy.AbsolutePath);
                    skipped.Add(copy);
                }
                catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
                {
                    _logger.LogError(ex, "Failed to delete identical staged copy {Path}; keeping it", copy.AbsolutePath);
                }
            }

            // Nothing deleted means no warning and no change to the caller's list.
            if (skipped.Count == 0)
            {
                return skipped;
            }

            var skippedPaths = skipped.Select(c => c.AbsolutePath).ToHashSet(StringComparer.Ordinal);
            // Assigning the ref parameter hands the shorter list back to AddAsync, which matches
            // files by absolute path with ordinal comparison.
            staged = staged.Where(f => !skippedPaths.Contains(f.AbsolutePath)).ToList();

            ReportWarning($"Skipped {skipped.Count} identical {(skipped.Count == 1 ? "copy" : "copies")} (same bytes as a file already in this input):");
            foreach (var copy in skipped)
            {
                _console.MarkupLine($"[yellow]    {copy.RelativePath.EscapeMarkup()} -> same as {copy.SameAsRelativePath.EscapeMarkup()}[/]");
            }

            _logger.LogInformation(
                "code add skipped {Count} byte-identical copies: {Copies}",
                skipped.Count,
                string.Join("; ", skipped.Select(c => c.RelativePath + " = " + c.SameAsRelativePath)));

            return skipped;
        }

        /// <summary>Drops entries of staged <c>.ispac</c> archives that are
        /// byte-identical to loose files of this input; archives left empty leave
        /// the staged set. Packages that differ from their loose namesakes are kept
        /// and reported.</summary>
        private IspacCopySkips SkipIspacCopies(ref IReadOnlyList<StagedFile> staged)
        {
            // Produces one plan per staged archive; a failed or empty scan keeps every archive
            // whole and warns that packages may be added twice.
            var scan = CodeAddIspacCopyFilter.Plan(staged, _fileSystemService);
            if (!scan.Ok || scan.Data is null)
            {
                _logger.LogError("code add could not scan staged .ispac archives for copies; keeping them whole: {Error}", scan.Error?.Message);
                ReportWarning($"Could not check .ispac archives for copies of loose packages ({scan.Error?.Message}); their packages may be added twice.");
                return new IspacCopySkips(Array.Empty<CodeAddSkippedCopy>(), 0, Array.Empty<CodeAddDifferingIspacPackage>());
            }

            var skipped = new List<CodeAddSkippedCopy>();
            var differing = new List<CodeAddDifferingIspacPackage>();
            var removed = new HashSet<string>(StringComparer.Ordinal);
            // Differing packages are collected before Apply runs, so they are reported even when
            // editing that archive fails.
            foreach (var plan in scan.Data)
            {
                differing.AddRange(plan.DifferingPackages);
                // A failure skips only this archive: its entries are not reported as skipped and
                // it stays in the staged set.
                var applied = CodeAddIspacCopyFilter.Apply(plan, _fileSystemService, _logger);
                if (!applied.Ok)
                {
                    _logger.LogError("Failed to drop copies from staged archive {Path}; keeping it whole: {Error}", plan.Archive.AbsolutePath, applied.Error?.Message);
                    ReportWarning($"Could not drop copies of loose packages from {plan.Archive.RelativePath} ({applied.Error?.Message}); its packages may be added twice.");
                    continue;
                }

                skipped.AddRange(plan.SkippedEntries);
                // An archive whose entries were all copies leaves the staged set; AddAsync
                // subtracts the number of such archives from the copied count.
                if (plan.RemoveArchive)
                {
                    removed.Add(plan.Archive.AbsolutePath);
                }
            }

            if (removed.Count > 0)
            {
                staged = staged.Where(f => !removed.Contains(f.AbsolutePath)).ToList();
            }

            if (skipped.Count > 0)
            {
                ReportWarning($"Skipped {skipped.Count} {(skipped.Count == 1 ? "file" : "files")} inside .ispac archives (same bytes as a loose file already in this input):");
                foreach (var copy in skipped)
                {
                    _console.MarkupLine($"[yellow]    {copy.RelativePath.EscapeMarkup()} -> same as {copy.SameAsRelativePath.EscapeMarkup()}[/]");
                }

                _logger.LogInformation(
                    "code add skipped {Count} .ispac entries identical to loose files: {Copies}",
                    skipped.Count,
                    string.Join("; ", skipped.Select(c => c.RelativePath + " = " + c.SameAsRelativePath)));
            }

            if (differing.Count > 0)
            {
                ReportWarning($"{differing.Count} {(differing.Count == 1 ? "package inside an .ispac archive differs" : "packages inside .ispac archives differ")} from the loose package of the same name; both copies are added:");
                foreach (var package in differing)
                {
                    _console.MarkupLine($"[yellow]    {package.ArchiveEntryPath.EscapeMarkup()} differs from {package.LooseRelativePath.EscapeMarkup()}[/]");
                }

                _logger.LogWarning(
                    "code add kept {Count} .ispac packages that differ from their loose namesakes: {Packages}",
                    differing.Count,
                    string.Join("; ", differing.Select(d => d.ArchiveEntryPath + " != " + d.LooseRelativePath)));
            }

            // Returns skipped entries, the number of archives removed and the differing packages
            // for the result and the copied count.
            return new IspacCopySkips(skipped, removed.Count, differing);
        }

        // database options only apply to SQL Server inputs that are not added as
        // already split, and a dry run needs them
        private static Result ValidateDatabaseOptions(CodeAddRequest request)
        {
            // Without database options the add is valid unless it is a dry run, because a dry run
            // only plans database assignments.
            if (request.Databases.IsEmpty)
            {
                return request.DryRun
                    ? Result.Failure(
                        "ADD0028",
                        ("Option", "--dry-run"),
                        ("Reason", "it plans database assignments, so pass --database or --database-map with it"))
                    : Result.Success();
            }

            // The checks run in order and all fail with ADD0028: dry run without databases, then a
            // non-SQL Server dialect, then an already-split input.
            if (request.ProjectMetadata.SourceDialect != SourceDialect.SqlServer)
            {
                return Result.Failure(
                    "ADD0028",
                    ("Option", "--database / --database-map"),
                    ("Reason",
                     $"code add gives a file its database with a USE header, which only SQL Server sources have; " +
                     $"this project is {request.ProjectMetadata.SourceDialect}"));
            }

            return request.CodeAlreadySplit
                ? Result.Failure(
                    "ADD0028",
                    ("Option", "--database / --database-map"),
                    ("Reason",
                     "--code-already-split adds the files as they are, so they cannot be given a database; put USE <database> at the top of each file, or add the input without --code-already-split"))
                : Result.Success();
        }

        /// <summary>Gives every staged SQL file with an assignment its database,
        /// unless the file declares its own with a USE header. Files the engine
        /// reports as unsupported and .sqlproj files are left out. With
        /// <paramref name="write"/> set, the header is written into the file.</summary>
        private Result<IReadOnlyList<CodeAddDatabaseAssignment>> ApplyDatabaseAssignments(
            string root,
            IReadOnlyList<CodeAddSourcePlan> plans,
            CodeAddDatabaseAssignments assigned,
            SourceDialect dialect,
            bool write)
        {
            // If the engine cannot list unsupported files, the set stays empty and no file is
            // excluded on that ground.
            var unsupported = _codeWorkflowService.FindUnsupportedSourceFiles(root, dialect);
            var handled = (unsupported is { Ok: true, Data: { } handledFiles }
                    ? handledFiles
                    : Array.Empty<string>())
                .Select(ProjectPathUtils.ToPosixPath)
                .ToHashSet(StringComparer.Ordinal);

            var assignments = new List<CodeAddDatabaseAssignment>();
            // Files are visited in ordinal POSIX path order, so the returned list and the report
            // come out the same on every run.
            foreach (var file in plans
                         .Where(p => p.Kind == CodeSourceKind.Sql)
                         .SelectMany(p => p.ClaimedFiles)
                         .OrderBy(f => ProjectPathUtils.ToPosixPath(f.RelativePath), StringComparer.Ordinal))
            {
                var relative = ProjectPathUtils.ToPosixPath(file.RelativePath);
                // A file is skipped when it has no assignment, when the engine does not support
                // it, or when it is a .sqlproj file.
                if (assigned.For(relative) is not var (assignedDb, source, columns)
                    || handled.Contains(relative)
                    || CodeAddEngineIsolation.IsSqlProjectFile(relative))
                {
                    continue;
                }

                // root is raw staging for a dry run and the engine copy when writing, so headers
                // never land in raw staging.
                var path = Path.Combine(root, relative.Replace('/', Path.DirectorySeparatorChar));
                try
                {
                    var bytes = CodeAddDatabaseHeader.ReadAllBytes(path, _fileSystemService);
                    var declared = CodeAddDatabaseHeader.DeclaredDatabase(bytes);
                    if (declared is not null)
                    {
                        // the file's own header wins; a different assignment is
                        // kept alongside so the report can flag it
                        var conflicting = !string.Equals(declared, assignedDb, StringComparison.OrdinalIgnoreCase);
                        // The file keeps its own database with source "file"; a differing
                        // assignment is recorded in AssignedDatabase, and an equal one, compared
                        // without case, is not.
                        assignments.Add(new CodeAddDatabaseAssignment(relative, declared, "file", columns, conflicting ? assignedDb : null));
                        continue;
                    }

                    if (write)
                    {
                        // The whole file is rewritten as the header followed by the bytes read
                        // above.
                        using var stream = _fileSystemService.OpenWrite(path);
                        stream.Write(CodeAddDatabaseHeader.Prepend(bytes, assignedDb));
                    }

                    // source is the value from the assignment, which DescribeSource shows as
                    // --database-map or --database.
                    assignments.Add(new CodeAddDatabaseAssignment(relative, assignedDb, source, columns, null));
                }
                catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
                {
                    // The first I/O or permission error ends the loop with ADD0031 naming the
                    // file.
                    return Result<IReadOnlyList<CodeAddDatabaseAssignment>>.Failure(
                        "ADD0031", ("Path", relative), ("Error", ex.Message));
                }
            }

            return Result<IReadOnlyList<CodeAddDatabaseAssignment>>.Success(assignments);
        }

        private void ReportDatabaseAssignments(
            IReadOnlyList<CodeAddDatabaseAssignment> assignments,
            bool dryRun)
        {
            // The same report serves dry runs and applied runs; only the verb and the per-file
            // listing differ.
            string verb = dryRun ? "would get" : "got";
            ReportStatus($"Databases: {assignments.Count} SQL {(assignments.Count == 1 ? "file" : "files")} {verb} a database:");
            // Groups by database without case, then counts each group by source. Three files for
            // Sales, two from the map and one from the option, print as "Sales: 2 from
            // --database-map, 1 from --database", since "map" sorts before "option".
            foreach (var group in assignments
                         .GroupBy(a => a.Database, StringComparer.OrdinalIgnoreCase)
                         .OrderBy(static g => g.Key, StringComparer.OrdinalIgnoreCase))
            {
                string sources = string.Join(
                    ", ",
                    group.GroupBy(a => a.Source, StringComparer.Ordinal)
                        .OrderBy(static g => g.Key, StringComparer.Ordinal)
                        .Select(static g => $"{g.Count()} from {DescribeSource(g.Key)}"));
                _console.MarkupLine($"[teal]    {group.Key.EscapeMarkup()}: {sources.EscapeMarkup()}[/]");
            }

            // Only a dry run lists every file with its database and where that came from.
            if (dryRun)
            {
                foreach (var assignment in assignments)
                {
                    _console.MarkupLine(
                        $"[dim]    {assignment.InputPath.EscapeMarkup()} -> {assignment.Database.EscapeMarkup()} ({DescribeSource(assignment.Source).EscapeMarkup()})[/]");
                }
            }

            // a file that declares its own database keeps it
            var conflicting = assignments.Where(static a => a.AssignedDatabase is not null).ToList();
            if (conflicting.Count > 0)
            {
                ReportWarning(
                    $"{conflicting.Count} {(conflicting.Count == 1 ? "file declares" : "files declare")} a database other than the one assigned; the file's own USE is kept:");
                foreach (var assignment in conflicting)
                {
                    _console.MarkupLine(
                        $"[yellow]    {assignment.InputPath.EscapeMarkup()}: USE {assignment.Database.EscapeMarkup()}, assigned {assignment.AssignedDatabase!.EscapeMarkup()}[/]");
                }
            }

            _logger.LogInformation(
                "code add database assignments ({Mode}): {Assignments}",
                dryRun ? "dry run" : "applied",
                string.Join("; ", assignments.Select(a => $"{a.InputPath}={a.Database} ({a.Source})")));
        }

        /// <summary>
        /// Maps internal source keys to the option names shown to the user; an unknown key is shown
        /// as it is.
        /// </summary>
        private static string DescribeSource(string source) => source switch
        {
            "map" => "--database-map",
            "option" => "--database",
            "file" => "the file's own USE",
            _ => source,
        };

        /// <summary>
        /// Applied assignments are looked up by input path first; any other path falls back to
        /// reading the USE header of that file in raw staging. Duplicate evidence uses this to show
        /// each file's database.
        /// </summary>
        private Func<string, (string Database, string Source)> DatabaseOfInput(
            string rawStagingRoot,
            IReadOnlyList<CodeAddDatabaseAssignment> assignments)
        {
            var byPath = assignments.ToDictionary(a => a.InputPath, StringComparer.Ordinal);
            return inputPath => byPath.TryGetValue(inputPath, out var assignment)
                ? (assignment.Database, assignment.Source)
                : CodeAddDatabaseHeader.DeclaredDatabaseOf(
                    Path.Combine(rawStagingRoot, inputPath.Replace('/', Path.DirectorySeparatorChar)),
                    _fileSystemService,
                    _logger);
        }

        /// <summary>
        /// Turns a --keep path into the form duplicate resolution compares against. A relative path
        /// only gets forward slashes; an absolute one is made relative to source/ or the input.
        /// </summary>
        private string NormalizeKeep(string keep, string absoluteInputPath, string sourceRoot)
        {
            if (!Path.IsPathRooted(keep))
            {
                return ProjectPathUtils.ToPosixPath(keep);
            }

            string absolute = Path.GetFullPath(keep);
            // For a single input file the anchor is its folder, so a keep path inside that folder
            // is made relative to it.
            string inputAnchor = _fileSystemService.DirectoryExists(absoluteInputPath)
                ? absoluteInputPath
                : Path.GetDirectoryName(absoluteInputPath) ?? absoluteInputPath;
            // project source is checked first, then the input
            foreach ((string root, string prefix) in new[] { (sourceRoot, "source/"), (inputAnchor, string.Empty) })
            {
                // A relative path starting with ".." lies outside root, and a rooted result means
                // root is on another volume; either way the next root is tried. With source at
                // /p/source, /p/source/a/b.sql becomes "source/a/b.sql"; with input /in, /in/x.sql
                // becomes "x.sql".
                string relative = Path.GetRelativePath(root, absolute);
                if (!relative.StartsWith("..", StringComparison.Ordinal)
                    && !Path.IsPathRooted(relative))
                {
                    return prefix + ProjectPathUtils.ToPosixPath(relative);
                }
            }

            // outside both the input and source/: passed through unchanged
            return keep;
        }

        /// <summary>
        ///     Lets each plan's handler stage its inputs (<c>PrepareAsync</c>). ETL
        ///     plans are prepared by the orchestrator first unless only SQL plans
        ///     are requested.
        /// </summary>
        private async Task<Result> PrepareHandlersAsync(
            CodeAddContext context,
            IReadOnlyList<CodeAddSourcePlan> plans,
            CancellationToken ct,
            bool includeSql,
            bool sqlOnly = false)
        {
            // The orchestrator prepares every ETL plan in one call, and its failure stops
            // preparation before any handler runs.
            if (!sqlOnly)
            {
                Result resolve = await _etlOrchestrator.PrepareEtlPlansAsync(plans, context, ct);
                if (!resolve.Ok)
                {
                    return resolve;
                }
            }
            foreach (var plan in plans)
            {
                if (plan.Kind == CodeSourceKind.Etl)
                {
                    continue; // handled by the orchestrator above
                }
                // The first call (includeSql false) runs non-SQL handlers, and the second (sqlOnly
                // true) runs SQL handlers alone, so each handler is prepared exactly once across
                // both calls.
                if ((sqlOnly && plan.Kind != CodeSourceKind.Sql)
                    || (!includeSql && plan.Kind == CodeSourceKind.Sql))
                {
                    continue;
                }
                // First throws when no handler has the plan's kind; preparation stops at the first
                // handler that fails.
                var handler = _classifier.Handlers.First(h => h.Kind == plan.Kind);
                var prepare = await handler.PrepareAsync(context, plan, ct);
                if (!prepare.Ok)
                {
                    return Result.Failure(prepare.Error!);
                }
            }
            return Result.Success();
        }

        private async Task<(Result Result, CodeSplitExecutionStage Stage)> RunEngineAsync(
            CodeAddContext context,
            IReadOnlyList<CodeAddSourcePlan> plans,
            List<CodeAddOutputSummary> perSourceSummaries,
            List<CodeAddSkippedDuplicate> skippedDuplicates,
            Func<string, bool> existedBeforeAdd,
            Func<string, (string Database, string Source)> databaseOfInput,
            CancellationToken ct)
        {
            // The project type may be changed on the request's metadata here and is then written
            // back through PersistProjectMetadata.
            CodeAddRequest request = context.Request;
            SourceDialect dialect = request.ProjectMetadata.SourceDialect;
            CurrentProjectPaths projectPaths = context.ProjectPaths;

            // code that is already split is only assessed
            if (request.CodeAlreadySplit)
            {
                return await RunAssessOnlyAsync(context, plans, perSourceSummaries, ct);
            }

            // dialects without the new project structure are added as
            // code-conversion-only projects
            if (!SourceDialectExtensions.SupportsNewProjectStructure(dialect))
            {
                // Dialects without the new project structure are marked code-conversion-only and
                // saved before any arrange runs; this path never calls the SQL arrange engine.
                request.ProjectMetadata.ProjectType = ProjectType.CodeConversionOnly;
                PersistProjectMetadata(request);
                var (downgradePlanResult, downgradeArrangeStage) = await RunEtlArrangeEnginePassIfNeededAsync(
                    context,
                    plans,
                    codeConversionOnly: true);
                if (!downgradePlanResult.Ok)
                {
                    // A failed pass without a stage is reported as ArrangeFailed.
                    return (downgradePlanResult, downgradeArrangeStage ?? CodeSplitExecutionStage.ArrangeFailed);
                }

                var (downgradePromoteResult, downgradePromoteStage) = await PromoteAllHandlersAsync(
                    context, plans, perSourceSummaries, ct);
                if (!downgradePromoteResult.Ok)
                {
                    return (downgradePromoteResult, downgradePromoteStage);
                }

                ReportSuccess("Source code processed successfully.");
                return (Result.Success(), CodeSplitExecutionStage.Succeeded);
            }

            // The finally clause removes engine output for every outcome of the full pass,
            // exceptions included.
            try
            {
                var (planResult, arrangeStage) = await RunEtlArrangeEnginePassIfNeededAsync(
                    context,
                    plans,
                    codeConversionOnly: request.ProjectMetadata.IsCodeConversionOnly);
                if (!planResult.Ok)
                {
                    return (planResult, arrangeStage ?? CodeSplitExecutionStage.ArrangeFailed);
                }

                // With no SQL plan needing the engine but supported ETL files present, the files
                // are promoted and only the registry is assessed, skipping the arrange-and-assess
                // run.
                if (!plans.Any(p => p.Kind == CodeSourceKind.Sql && p.RequiresEngineInput)
                    && CodeAddEtlArrangeSupport.HasSupportedEtlFiles(plans))
                {
                    var (assessPromoteResult, assessPromoteStage) = await PromoteAllHandlersAsync(context, plans, perSourceSummaries, ct);
                    if (!assessPromoteResult.Ok)
                    {
                        return (assessPromoteResult, assessPromoteStage);
                    }
                    return await RunRegistryAssessPassAsync(context);
                }

                // Arranges from the engine staging root and assesses source/. The lambda promotes
                // every plan and adds to perSourceSummaries; the workflow decides when to invoke
                // it.
                var engineResult = await RunWithSpinnerAsync(
                    "Processing source files...",
                    () => _codeWorkflowService.RunArrangeAndAssessAsync(new CodeSplitExecutionRequest(
                        SourceDialect: dialect,
                        ArrangeInputPath: context.StagingRoot,
                        AssessmentInputPath: projectPaths.Source,
                        ProjectPaths: projectPaths,
                        CodeConversionOnly: request.ProjectMetadata.IsCodeConversionOnly,
                        async () => (await PromoteAllHandlersAsync(context, plans, perSourceSummaries, ct)).Result,
                        SourceId: request.SourceId,
                        AdditionalParameters: CodeAddEtlArrangeSupport.BuildAdditionalParameters(
                            plans),
                        SkipSqlArrange: false,
                        CancellationToken: ct)));

                // A successful call can still report a stage that asks for the
                // code-conversion-only layout; the staging is then removed and the add fails with
                // ADD0011 and the engine's reason.
                if (engineResult.Ok &&
                    engineResult.Data is { } engineData &&
                    engineData.Stage.ShouldFallbackToCodeConversionOnlyLayout())
                {
                    CleanupStagingAfterArrangeFailure(context.StagingRoot, context.RawStagingRoot);

                    return (Result.Failure(
                        "ADD0011",
                        engineData.ErrorReason),
                        engineData.Stage);
                }

                if (!engineResult.Ok)
                {
                    // Only an error the duplicate parser recognizes is routed to duplicate
                    // resolution; any other failure maps to ArrangeFailed.
                    if (CodeAddDuplicateObjects.TryParse(engineResult.Error, out var duplicates))
                    {
                        return await ResolveDuplicatesAsync(
                            context, plans, engineResult.Error!, duplicates, existedBeforeAdd, databaseOfInput, skippedDuplicates);
                    }

                    return (Result.Failure(engineResult.Error!), CodeSplitExecutionStage.ArrangeFailed);
                }

                // A completed split marks the project as Full.
                request.ProjectMetadata.ProjectType = ProjectType.Full;
                PersistProjectMetadata(request);

                ReportArrangeWarnings(engineResult.Data?.Details);

                ReportSuccess("Split code completed successfully.");
                ReportSuccess("Code unit registry generated successfully.");
                ReportSuccess("Source code processed successfully.");

                // The stage reported by the engine is kept; Succeeded is used only when the engine
                // returned no data.
                return (Result.Success(), engineResult.Data?.Stage ?? CodeSplitExecutionStage.Succeeded);
            }
            finally
            {
                EngineOutputCleanup.TryCleanup(request.ProjectRoot, _logger);
            }
        }

        private async Task<(Result Result, CodeSplitExecutionStage Stage)> ResolveDuplicatesAsync(
            CodeAddContext context,
            IReadOnlyList<CodeAddSourcePlan> plans,
            Error duplicateError,
            IReadOnlyList<DuplicateObjectGroup> duplicates,
            Func<string, bool> existedBeforeAdd,
            Func<string, (string Database, string Source)> databaseOfInput,
            List<CodeAddSkippedDuplicate> skippedDuplicates)
        {
            CodeAddRequest request = context.Request;
            CurrentProjectPaths projectPaths = context.ProjectPaths;
            // Only files claimed by SQL plans are traced as possible origins of the duplicated
            // objects.
            var sqlFiles = plans
                .Where(p => p.Kind == CodeSourceKind.Sql)
                .SelectMany(p => p.ClaimedFiles)
                .ToList();
            var origins = CodeAddDuplicateOrigins.Trace(
                duplicates, projectPaths.Source, sqlFiles, _fileSystemService, _logger);
            var keep = request.Keep.Select(k => NormalizeKeep(k, request.AbsoluteInputPath, projectPaths.Source)).ToList();
            // Combines the --keep paths, the pre-existing-file test and, with KeepFirst dedup, a
            // keep-first rule to decide which file of each duplicate group is skipped.
            var traced = CodeAddDuplicateObjects.Resolve(
                duplicates,
                existedBeforeAdd,
                origins,
                keep,
                keepFirst: request.Dedup == CodeAddDedupMode.KeepFirst);
            if (!traced.Ok)
            {
                return (Result.Failure(traced.Error!), CodeSplitExecutionStage.AssessmentFailed);
            }

            var unresolved = traced.Data!.Unresolved;
            // Any group left unresolved fails the add; the error carries a keep-first hint,
            // evidence per group and the --keep values that matched nothing.
            if (unresolved.Count > 0)
            {
                var evidenceGroups = CodeAddDuplicateEvidence.Describe(unresolved, origins, existedBeforeAdd, databaseOfInput);
                return (Result.Failure(CodeAddDuplicateEvidence.UnresolvedError(
                    CodeAddDuplicateObjects.WithResolutionHint(
                        duplicateError,
                        CodeAddDuplicateObjects.PlanKeepFirst(
                            unresolved,
                            existedBeforeAdd,
                            origins)),
                    evidenceGroups,
                    unusedKeeps: traced.Data.UnusedKeeps)),
                    CodeSplitExecutionStage.AssessmentFailed);
            }

            var skips = traced.Data.Skips;
            // Skipped files are deleted from source/ before assessing again, so the registry is
            // rebuilt without them.
            var removedResult = CodeAddDuplicateObjects.RemoveSkippedFromSource(skips, projectPaths.Source, _fileSystemService, _logger);
            if (!removedResult.Ok)
            {
                return (removedResult, CodeSplitExecutionStage.AssessmentFailed);
            }

            // The engine processor is reset before the second assess run; a reset failure returns
            // AssessmentActivationFailed.
            var reset = _codeWorkflowService.ResetEngineProcessor();
            if (!reset.Ok)
            {
                return (reset, CodeSplitExecutionStage.AssessmentActivationFailed);
            }

            // Only assess runs here, over source/; the arranged output already sits there.
            var registered = await RunWithSpinnerAsync(
                "Updating code unit registry without the duplicate files...",
                () => _codeWorkflowService.RunAssessOnlyAsync(new CodeAssessmentExecutionRequest(
                    SourceDialect: request.ProjectMetadata.SourceDialect,
                    AssessmentInputPath: projectPaths.Source,
                    ProjectPaths: projectPaths,
                    SourceId: request.SourceId,
                    CodeConversionOnly: request.ProjectMetadata.IsCodeConversionOnly,
                    AdditionalParameters: null,
                    Progress: null)));
            if (!registered.Ok)
            {
                return (Result.Failure(registered.Error!), CodeSplitExecutionStage.AssessmentFailed);
            }

            request.ProjectMetadata.ProjectType = ProjectType.Full;
            PersistProjectMetadata(request);

            CodeAddDuplicateObjects.Report(skips, _console, _logger);
            // Adding to the shared list lets AddAsync check --keep use, write the decision record
            // and report the skips.
            skippedDuplicates.AddRange(skips);

            ReportSuccess("Split code completed successfully.");
            ReportSuccess("Code unit registry generated successfully.");
            ReportSuccess("Source code processed successfully.");

            return (Result.Success(), registered.Data?.Stage ?? CodeSplitExecutionStage.Succeeded);
        }

        // arranges only the ETL sources that need it; other files are left for assess
        private async Task<(Result Result, CodeSplitExecutionStage? Stage)> RunEtlArrangeEnginePassIfNeededAsync(
            CodeAddContext context,
            IReadOnlyList<CodeAddSourcePlan> plans,
            bool codeConversionOnly)
        {
            // The pass returns a nullable stage; callers map a null stage on failure to
            // ArrangeFailed.
            EtlArrangeOnlyPassResult pass = await CodeAddEtlArrangeSupport.RunEtlArrangeOnlyPassAsync(
                _codeWorkflowService,
                plans,
                context.Request.ProjectMetadata.SourceDialect,
                context.StagingRoot,
                context.ProjectPaths.Source,
                context.ProjectPaths,
                codeConversionOnly,
                _console,
                _logger,
                context.Request.ProjectRoot,
                resolveInformaticaParametersPmRoot: context.Request.ResolveInformaticaParametersPmRoot);

            return (pass.Result, pass.Stage);
        }

        private async Task<(Result Result, CodeSplitExecutionStage Stage)> RunAssessOnlyAsync(
            CodeAddContext context,
            IReadOnlyList<CodeAddSourcePlan> plans,
            List<CodeAddOutputSummary> perSourceSummaries,
            CancellationToken ct)
        {
            CodeAddRequest request = context.Request;

            // Already-split input is never split: ETL sources that need it are arranged, every
            // plan is promoted, and then the registry is assessed.
            var (planResult, arrangeStage) = await RunEtlArrangeEnginePassIfNeededAsync(
                context,
                plans,
                request.ProjectMetadata.IsCodeConversionOnly);
            if (!planResult.Ok)
            {
                return (planResult, arrangeStage ?? CodeSplitExecutionStage.ArrangeFailed);
            }

            var (promoteResult, promoteStage) = await PromoteAllHandlersAsync(context, plans, perSourceSummaries, ct);
            if (!promoteResult.Ok)
            {
                return (promoteResult, promoteStage);
            }

            // Engine output cleanup wraps only the assess pass; the arrange and promote steps
            // above are outside it.
            try
            {
                return await RunRegistryAssessPassAsync(context);
            }
            finally
            {
                EngineOutputCleanup.TryCleanup(request.ProjectRoot, _logger);
            }
        }

        private async Task<(Result Result, CodeSplitExecutionStage Stage)> RunRegistryAssessPassAsync(CodeAddContext context)
        {
            CodeAddRequest request = context.Request;
            CurrentProjectPaths projectPaths = context.ProjectPaths;
            // Assesses everything in source/, not just the new input, so the registry reflects the
            // whole project.
            Result<CodeSplitExecutionResult> engineResult = await RunWithSpinnerAsync(
                "Updating code unit registry...",
                () => _codeWorkflowService.RunAssessOnlyAsync(new CodeAssessmentExecutionRequest(
                    SourceDialect: request.ProjectMetadata.SourceDialect,
                    AssessmentInputPath: projectPaths.Source,
                    ProjectPaths: projectPaths,
                    SourceId: request.SourceId,
                    CodeConversionOnly: request.ProjectMetadata.IsCodeConversionOnly,
                    AdditionalParameters: null,
                    Progress: null)));

            if (!engineResult.Ok)
            {
                return (Result.Failure(engineResult.Error!), CodeSplitExecutionStage.AssessmentFailed);
            }

            // The project type follows the dialect: Full where the new structure is supported,
            // code-conversion-only otherwise.
            request.ProjectMetadata.ProjectType = SourceDialectExtensions.SupportsNewProjectStructure(request.ProjectMetadata.SourceDialect)
                ? ProjectType.Full
                : ProjectType.CodeConversionOnly;
            PersistProjectMetadata(request);

            ReportSuccess("Code unit registry generated successfully.");
            ReportSuccess("Source code processed successfully.");
            return (Result.Success(), engineResult.Data?.Stage ?? CodeSplitExecutionStage.Succeeded);
        }

        private async Task<(Result Result, CodeSplitExecutionStage Stage)> PromoteAllHandlersAsync(
            CodeAddContext context,
            IReadOnlyList<CodeAddSourcePlan> plans,
            List<CodeAddOutputSummary> perSourceSummaries,
            CancellationToken ct)
        {
            Result<IReadOnlyList<CodeAddOutputSummary>> promote =
                await _etlOrchestrator.PromoteAllPlansAsync(plans, context, ct);
            if (!promote.Ok)
            {
                // Any promotion failure is reported with the PostArrangeFailed stage.
                return (Result.Failure(promote.Error!), CodeSplitExecutionStage.PostArrangeFailed);
            }

            perSourceSummaries.AddRange(promote.Data!);
            return (Result.Success(), CodeSplitExecutionStage.Succeeded);
        }

        private void PersistProjectMetadata(CodeAddRequest request)
        {
            // Copies the in-memory project type into the shared metadata; a failed write is only
            // logged and does not fail the add.
            ProjectType? projectType = request.ProjectMetadata.ProjectType;
            Result updated = _projectService.UpdateSharedProjectMetadata(
                request.ProjectRoot,
                shared => shared.ProjectType = projectType);
            if (!updated.Ok)
            {
                _logger.LogWarning("Unable to persist project metadata. Reason: {Reason}", updated.Error?.Message ?? UnknownError);
            }
        }

        // a file is unchanged only if it exists in both places with the same
        // content hash
        private bool IsUnchangedSinceBackup(string sourceRoot, string backupRoot, string relativePath)
        {
            // Relative paths arrive with forward slashes and are turned into native separators
            // before being joined to both roots.
            string native = relativePath.Replace('/', Path.DirectorySeparatorChar);
            string backup = Path.Combine(backupRoot, native);
            string current = Path.Combine(sourceRoot, native);
            try
            {
                // A file missing from either place counts as changed, so it is treated as new by
                // duplicate resolution.
                return _fileSystemService.FileExists(backup)
                    && _fileSystemService.FileExists(current)
                    && string.Equals(
                        CodeAddContentHash.OfFile(_fileSystemService, backup),
                        CodeAddContentHash.OfFile(_fileSystemService, current),
                        StringComparison.Ordinal);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                _logger.LogWarning(ex, "Could not compare {Path} with its backup; treating it as new", relativePath);
                return false;
            }
        }

        private async Task<Result> TryCreateDirectoryBackupAsync(string sourcePath, string backupPath)
        {
            // A leftover backup is removed first, because the copy is made with
            // AllowNonEmptyDestination false.
            _fileSystemService.TryDeleteDirectory(backupPath, recursive: true);
            Result<int> copy = await _fileSystemService.CopyDirectoryAsync(new CopyOperationParams
            {
                Source = sourcePath,
                Destination = backupPath,
                AllowNonEmptyDestination = false,
                DeleteSourceAfterCopy = false,
            });
            return copy.Ok ? Result.Success() : Result.Failure(copy.Error!);
        }

        private async Task RestoreRegistryAsync(string registryDir, string registryBackupPath, bool backupCreated, bool wasEmptyBeforeAdd)
        {
            // A backup is restored; without one, a registry that was empty before the add is
            // cleared; otherwise the registry is left as it is.
            if (backupCreated)
            {
                await TryRestoreFromBackupAsync(registryDir, registryBackupPath);
            }
            else if (wasEmptyBeforeAdd
                     && _fileSystemService.DirectoryExists(registryDir)
                     && !_fileSystemService.TryClearDirectoryContents(registryDir))
            {
                _logger.LogWarning(
                    "Could not clear {RegistryDir} after a failed add; units it registered may need manual cleanup",
                    registryDir);
            }
        }

        private async Task TryRestoreFromBackupAsync(string targetPath, string backupPath)
        {
            // Without a backup there is nothing to restore and the target is left as it is.
            if (!_fileSystemService.DirectoryExists(backupPath))
            {
                return;
            }

            // the copy overlays targetPath, so it is removed first
            if (!_fileSystemService.TryDeleteDirectory(targetPath, recursive: true))
            {
                _logger.LogWarning("Could not fully remove {TargetPath} before restore; it may need manual cleanup", targetPath);
            }
            // AllowNonEmptyDestination is true because the delete above may have left part of the
            // target behind.
            Result<int> result = await _fileSystemService.CopyDirectoryAsync(new CopyOperationParams
            {
                Source = backupPath,
                Destination = targetPath,
                AllowNonEmptyDestination = true,
                DeleteSourceAfterCopy = false,
            });
            if (!result.Ok)
            {
                _logger.LogWarning(
                    "Could not restore {TargetPath} from {BackupPath}: {Error}. It may need manual cleanup",
                    targetPath,
                    backupPath,
                    result.Error?.Message ?? result.Error?.Code ?? "unknown");
            }
            else
            {
                // The backup is deleted only after a successful restore; a failed restore keeps it
                // on disk.
                _fileSystemService.TryDeleteDirectory(backupPath, recursive: true);
            }
        }

        /// <summary>
        ///     Undo a failed engine pass: remove the staging folders and engine
        ///     outputs, and clear artifacts/ and source/ when they were empty before
        ///     the add. Restoring the backups is left to the caller.
        /// </summary>
        private void RollbackAfterEngineFailure(
            CurrentProjectPaths projectPaths,
            CodeAddContext context,
            bool sourceWasEmptyBeforeAdd,
            bool artifactsWereEmptyBeforeAdd)
        {
            // Clears contents rather than deleting the folders, so source/ and artifacts/ still
            // exist after a rollback of a first add.
            CleanupStagingAfterArrangeFailure(context.StagingRoot, context.RawStagingRoot);
            EngineOutputCleanup.TryCleanup(projectPaths.ProjectRoot, _logger);

            if (artifactsWereEmptyBeforeAdd)
            {
                _fileSystemService.TryClearDirectoryContents(projectPaths.Artifacts);
            }

            if (sourceWasEmptyBeforeAdd)
            {
                _fileSystemService.TryClearDirectoryContents(projectPaths.Source);
            }
        }

        // removes the engine input and, when it differs, the raw staging folder
        private void CleanupStagingAfterArrangeFailure(string engineRoot, string? rawStagingRoot = null)
        {
            // Siblings of the engine root are cleaned first; the engine root itself is deleted
            // only when it is a separate copy.
            CodeAddEngineIsolation.CleanupEngineSiblings(_fileSystemService, engineRoot);
            if (!string.Equals(engineRoot, rawStagingRoot, StringComparison.Ordinal))
            {
                _fileSystemService.TryDeleteDirectory(engineRoot, recursive: true);
            }

            // With no raw root given, the engine root is treated as the raw root and deleted in
            // this second step.
            string raw = rawStagingRoot ?? engineRoot;
            CodeAddEngineIsolation.CleanupEngineSiblings(_fileSystemService, raw);
            _fileSystemService.TryDeleteDirectory(raw, recursive: true);
        }

        // restores the conversion state that the engine's rebuild of the registry
        // dropped for units that existed before the add
        private void ReconcileConversionStateAfterAssess(
            string projectRoot,
            Result unitsBeforeAddRead,
            IReadOnlyList<CodeUnit> unitsBeforeAdd)
        {
            // Without a trustworthy list of earlier units, conversion state cannot be matched, so
            // only a warning is shown.
            if (!unitsBeforeAddRead.Ok)
            {
                ReportRegistryReadFailure(unitsBeforeAddRead, "before the add");
                return;
            }

            if (unitsBeforeAdd.Count == 0)
            {
                return; // first add: nothing converted could exist
            }

            // The registry is read again after the engine rebuilt it, so old and new units can be
            // compared.
            Result read = LoadRegistryUnits(projectRoot, out var unitsAfterAdd);
            if (!read.Ok)
            {
                ReportRegistryReadFailure(read, "after the assess pass");
                return;
            }

            // Builds one update per unit whose earlier conversion state must be written back; none
            // means nothing to do.
            var updates = CodeAddConversionStateRestorer.BuildUpdates(unitsBeforeAdd, unitsAfterAdd);
            if (updates.Count == 0)
            {
                return;
            }

            // All updates go in one batch written with hash checksums; each update's Item1 is the
            // unit id used in warnings.
            Result<BatchResult> restored = _registryProvider.UpdateBatch(
                projectRoot,
                updates,
                new WriteOptions { ChecksumMode = ChecksumMode.Hash });

            // a write without a result restored nothing and is reported as failed
            if (!restored.Ok || restored.Data is null)
            {
                _logger.LogWarning(
                    "code add could not reconcile conversion state on {Total} existing units: {Error}",
                    updates.Count,
                    restored.Error?.Message ?? UnknownError);
                ReportReconcileWriteFailure(updates.Select(static u => u.Item1).ToList());
                return;
            }

            // The batch may succeed overall while single units fail; those ids alone are logged
            // and reported.
            IReadOnlyList<BatchFailure> failed = restored.Data.Failed;
            if (failed.Count == 0)
            {
                return;
            }

            foreach (var failure in failed)
            {
                _logger.LogWarning("code add could not reconcile conversion state on unit {Id}: {Error}", failure.Id, failure.Error?.Message ?? UnknownError);
            }

            ReportReconcileWriteFailure(failed.Select(static f => f.Id).ToList());
        }

        // names up to MaxReportedUnitIds of the units whose status could not be restored
        private void ReportReconcileWriteFailure(IReadOnlyList<string> failedIds)
        {
            // With 8 failed ids the warning names the first 5 and adds " and 3 more"; with 5 or
            // fewer, no suffix.
            string sample = string.Join(", ", failedIds.Take(MaxReportedUnitIds));
            string more = failedIds.Count > MaxReportedUnitIds
                ? $" and {failedIds.Count - MaxReportedUnitIds} more"
                : string.Empty;
            ReportWarning($"Could not update the conversion status of {failedIds.Count} existing code {(failedIds.Count == 1 ? "unit" : "units")} ({sample}{more}); convert may leave them pending.");
        }

        private void ReportRegistryReadFailure(Result read, string when)
        {
            _logger.LogWarning("code add could not read the code unit registry {When}: {Error}", when, read.Error?.Message ?? UnknownError);
            // The console warning is generic, and the phase and error go to the log only.
            ReportWarning("Could not read the code unit registry; convert may leave existing code units pending.");
        }

        private Result LoadRegistryUnits(string projectRoot, out IReadOnlyList<CodeUnit> units)
        {
            // On success null data becomes an empty list; on failure the list is empty and the
            // error is returned.
            Result<IReadOnlyList<CodeUnit>> result = _registryProvider.FindAll(projectRoot);
            units = result.Ok
                ? result.Data ?? Array.Empty<CodeUnit>()
                : Array.Empty<CodeUnit>();
            return result.Ok ? Result.Success() : Result.Failure(result.Error!);
        }

        private (IReadOnlyList<CodeUnit> Added, int UpdatedByAdd)
            FindAddedCodeUnits(
                string projectRoot,
                DateTime trackingSinceUtc,
                IReadOnlySet<string> idsBeforeAdd)
        {
            // The round-trip "O" format gives an ISO 8601 timestamp, so the filter compares
            // against the exact start of the add.
            FindOptions findOptions = new()
            {
                Filter = $"updatedAt >= '{trackingSinceUtc:O}'",
            };

            Result<IReadOnlyList<CodeUnit>> findResult = _registryProvider.FindAll(projectRoot, findOptions);
            if (!findResult.Ok || findResult.Data is null)
            {
                _logger.LogWarning(
                    "Failed to load code units after add command: {Error}",
                    findResult.Error?.Message ?? UnknownError);
                return ([], 0);
            }

            // A unit without an id cannot match an earlier one and counts as added.
            List<CodeUnit> added = findResult.Data
                .Where(u => u.Id is null || !idsBeforeAdd.Contains(u.Id))
                .ToList();
            // Units found but known before the add count as updated; 7 found with 4 known ids give
            // 3 added and 4 updated.
            return (added, findResult.Data.Count - added.Count);
        }

        /// <summary>
        /// Messages are escaped so brackets in paths are not read as console markup.
        /// </summary>
        private void ReportStatus(string message) =>
            _console.MarkupLine("[teal]" + message.EscapeMarkup() + "[/]");

        private void ReportWarning(string message) =>
            _console.MarkupLine("[yellow]⚠ " + message.EscapeMarkup() + "[/]");

        private void ReportSuccess(string message) =>
            _console.MarkupLine("[bold green]✓ " + message.EscapeMarkup() + "[/]");

        private void ReportArrangeWarnings(IReadOnlyDictionary<string, string> details) =>
            CodeAddEtlArrangeSupport.ReportArrangeWarnings(_console, _logger, details);

        /// <summary>
        /// Shows a spinner while the work runs and returns the work's own result.
        /// </summary>
        private Task<Result<T>> RunWithSpinnerAsync<T>(string message, Func<Task<Result<T>>> work) =>
            _console.Status()
                .Spinner(Spinner.Known.Dots)
                .SpinnerStyle(Style.Parse("teal bold"))
                .StartAsync(message, _ => work());

        /// <summary>
        /// Reads the disk directly rather than through the file system service; paths are relative
        /// to the staging folder and keep native separators.
        /// </summary>
        private static IReadOnlyList<AddedFileEntry> EnumerateAddedFileEntries(string runInputPath)
        {
            if (!Directory.Exists(runInputPath))
            {
                return Array.Empty<AddedFileEntry>();
            }
            return Directory
                .EnumerateFiles(runInputPath, "*", SearchOption.AllDirectories)
                .Select(path =>
                {
                    var info = new FileInfo(path);
                    return new AddedFileEntry(
                        FileName: info.Name,
                        RelativePath: Path.GetRelativePath(runInputPath, path),
                        FileSizeBytes: info.Length);
                })
                .ToList();
        }

        /// <summary>
        /// A missing folder counts as empty, while any entry, even an empty subfolder, counts as
        /// content.
        /// </summary>
        private static bool IsDirectoryEffectivelyEmpty(string path) =>
            !Directory.Exists(path)
            || !Directory.EnumerateFileSystemEntries(path).Any();

        /// <summary>
        /// Used when the input is empty and as the base of the dry-run result, which overrides
        /// FilesCopied, DatabaseAssignments and DryRun.
        /// </summary>
        private static CodeAddResult BuildEmptyResult(System.DateTime startTimeUtc) =>
            new(
                FilesCopied: 0,
                EngineRan: false,
                EngineStage: CodeSplitExecutionStage.Succeeded,
                StartTimeUtc: startTimeUtc,
                EndTimeUtc: System.DateTime.UtcNow,
                AddedFiles: Array.Empty<AddedFileEntry>(),
                AddedCodeUnits: Array.Empty<CodeUnit>(),
                PerSourceSummaries: Array.Empty<CodeAddOutputSummary>(),
                InvalidFiles: Array.Empty<CodeAddInvalidFile>());

        /// <summary>Entries dropped from staged .ispac archives, the number of
        /// archives removed from the staged set, and the packages that differ from
        /// their loose namesakes.</summary>
        private sealed record IspacCopySkips(
            IReadOnlyList<CodeAddSkippedCopy> SkippedEntries,
            int ArchivesRemoved,
            IReadOnlyList<CodeAddDifferingIspacPackage> DifferingPackages);
    }
}
