/*
 * Keeps the issue lists stored on registered code units in step with the converted files on disk,
 * and runs the conversion engine's resync over code units whose files were modified. Issue sync
 * loads every code unit from the registry, optionally narrows them by converted path, scans each
 * resolved file for issues and writes all results in one batch update. Resync first reads the
 * registry's unsynced changes, keeps only the "modified" ones, writes the changes to a temporary
 * JSON file for the engine and waits for the engine to finish. It then refreshes issues for the
 * converted files that took part.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry.Models;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeSync;

public class CodeSyncService : ICodeSyncService
{
    private readonly IIssuesService _issuesService;
    private readonly ICodeUnitRegistryProvider _registryProvider;
    private readonly ICodeWorkflowService _codeWorkflowService;
    private readonly IProjectService _projectService;
    private readonly ILogger<CodeSyncService> _logger;

    public CodeSyncService(IIssuesService issuesService, ICodeUnitRegistryProvider registryProvider, ICodeWorkflowService codeWorkflowService, IProjectService projectService, ILogger<CodeSyncService> logger)
    {
        _issuesService = issuesService;
        _registryProvider = registryProvider;
        _codeWorkflowService = codeWorkflowService;
        _projectService = projectService;
        _logger = logger;
    }

    public void SyncIssues(string projectPath, IReadOnlyList<string> updatedFiles)
    {
        // An empty list returns before the registry is read. Failures here are only logged,
        // because this method returns nothing.
        if (updatedFiles.Count == 0) return;

        var allCodeUnitsResult = _registryProvider.FindAll(projectPath);
        if (!allCodeUnitsResult.Ok || allCodeUnitsResult.Data == null)
        {
            _logger.LogWarning("Failed to load code units for issue sync: {Error}", allCodeUnitsResult.Error?.Message);
            return;
        }

        // The filter holds the paths exactly as the caller passed them and compares them
        // case-insensitively against the converted path stored in the registry, before that path
        // is resolved. Callers must therefore pass paths in the registry's stored form.
        var updatedFilesSet = new HashSet<string>(updatedFiles, StringComparer.OrdinalIgnoreCase);
        SyncIssuesForCodeUnits(projectPath, allCodeUnitsResult.Data, updatedFilesSet);
    }

    public Result SyncIssuesForAllRegisteredFiles(string projectPath)
    {
        var allCodeUnitsResult = _registryProvider.FindAll(projectPath);
        if (!allCodeUnitsResult.Ok)
        {
            return Result.Failure(allCodeUnitsResult.Error!);
        }

        // Unlike SyncIssues, missing data counts as success here, with nothing to refresh.
        if (allCodeUnitsResult.Data == null)
        {
            _logger.LogWarning("Registry returned no code-unit data; nothing to refresh.");
            return Result.Success();
        }

        SyncIssuesForCodeUnits(projectPath, allCodeUnitsResult.Data, filter: null);
        return Result.Success();
    }

    /// <summary>
    /// A null filter means every code unit that has a converted path is refreshed.
    /// </summary>
    private void SyncIssuesForCodeUnits(string projectPath, IReadOnlyList<CodeUnit> codeUnits, HashSet<string>? filter)
    {
        var updates = new List<(string CodeUnitId, IDictionary<string, object?> Data)>();

        foreach (var codeUnit in codeUnits)
        {
            var convertedPath = codeUnit.Files?.Converted?.Path;
            if (string.IsNullOrEmpty(convertedPath)) continue;
            if (filter != null && !filter.Contains(convertedPath)) continue;

            // Relative converted paths resolve against the project root. For example,
            // "Output/a.sql" under "/proj" becomes "/proj/Output/a.sql".
            var fullPath = Path.IsPathRooted(convertedPath)
                ? convertedPath
                : Path.GetFullPath(Path.Combine(projectPath, convertedPath));

            var issues = _issuesService.FindIssuesInFile(fullPath).ToList();
            // The whole "issues" value is replaced with the current scan, so a file with no issues
            // stores an empty list and clears older ones.
            updates.Add((codeUnit.Id, new Dictionary<string, object?> { ["issues"] = issues }));
        }

        if (updates.Count > 0)
        {
            // All updates go in one call. A failed write is logged and not returned.
            var result = _registryProvider.UpdateBatch(projectPath, updates);
            if (!result.Ok)
            {
                _logger.LogWarning("Failed to update code unit issues during sync: {Error}", result.Error?.Message);
            }
        }
    }

    public Result<ResyncResult> ResyncCodeUnits(string projectPath)
    {
        var (syncable, unsyncedChanges, findError) = FindModifiedCodeUnits(projectPath);
        if (findError is not null)
            return Result<ResyncResult>.Failure(findError);
        // Only modified changes count. When there are none, the engine is not run and an empty
        // result is returned.
        if (syncable.Count == 0)
            return Result<ResyncResult>.Success(new ResyncResult([]));

        var engineResult = RunEngineResync(projectPath, unsyncedChanges!);
        if (!engineResult.Ok)
            return Result<ResyncResult>.Failure(engineResult.Error!);

        var convertedPaths = syncable
            .Where(u => string.Equals(u.FileType, "converted", StringComparison.OrdinalIgnoreCase))
            .Select(u => u.Path)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();

        // The refresh runs after the engine succeeds. Its exceptions are caught so that a failed
        // refresh does not turn a completed resync into a failure.
        if (convertedPaths.Count > 0)
        {
            try
            {
                SyncIssues(projectPath, convertedPaths);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed to refresh issues after engine resync; signature/dependency updates were still written.");
            }
        }

        return Result<ResyncResult>.Success(new ResyncResult(syncable));
    }

    private (List<ResyncedCodeUnit> Syncable, SourceCodeChanges? UnsyncedChanges, Error? Error) FindModifiedCodeUnits(string projectPath)
    {
        var unsyncedChangesResult = _registryProvider.FindUnsyncedChanges(projectPath);
        if (!unsyncedChangesResult.Ok)
            return ([], null, unsyncedChangesResult.Error);

        var unsyncedChanges = unsyncedChangesResult.Data!;
        // Flattens the per-code-unit change lists and keeps only entries whose change type is
        // "modified", compared case-insensitively. For example, {"u1": [modified source, modified
        // converted, added x]} yields two entries for u1.
        var syncable = unsyncedChanges.CodeUnitChanges
            .SelectMany(kvp => kvp.Value
                .Where(fc => string.Equals(fc.ChangeType, "modified", StringComparison.OrdinalIgnoreCase))
                .Select(fc => new ResyncedCodeUnit(kvp.Key, fc.Path, fc.FileType)))
            .ToList();

        return (syncable, unsyncedChanges, null);
    }

    private Result RunEngineResync(string projectPath, SourceCodeChanges unsyncedChanges)
    {
        var metadataResult = _projectService.LoadProjectMetadata(projectPath);
        if (!metadataResult.Ok || metadataResult.Data == null)
            return Result.Failure(metadataResult.Error);

        // The changes file is written before the try block, so a failed write propagates without
        // any cleanup running.
        var paths = _projectService.GetPaths(projectPath);
        var unsyncedChangesFilePath = WriteChangesFile(unsyncedChanges, paths);
        try
        {
            var executionRequest = new CodeResyncExecutionRequest(
                metadataResult.Data.SourceDialect,
                paths.Source,
                paths,
                unsyncedChangesFilePath);

            // The async engine call is waited on synchronously, so this method blocks until the
            // resync ends.
            return _codeWorkflowService.RunResyncAsync(executionRequest).GetAwaiter().GetResult();
        }
        finally
        {
            // The temporary changes file is deleted whether the engine succeeds, fails or throws.
            if (unsyncedChangesFilePath is not null && File.Exists(unsyncedChangesFilePath))
                File.Delete(unsyncedChangesFilePath);
        }
    }

    private static string? WriteChangesFile(SourceCodeChanges unsyncedChanges, CurrentProjectPaths paths)
    {
        // Returns null when there are neither code-unit changes nor untracked files, and the
        // request then carries no changes file.
        if (unsyncedChanges.CodeUnitChanges.Count == 0 && unsyncedChanges.UntrackedFiles.Count == 0)
            return null;

        var syncDir = Path.Combine(paths.Snowflake, ".sync");
        Directory.CreateDirectory(syncDir);
        // The file name is fixed, so each call overwrites the previous file in the .sync folder.
        var path = Path.Combine(syncDir, "resync-changes.json");
        var json = JsonSerializer.Serialize(unsyncedChanges, new JsonSerializerOptions { WriteIndented = true });
        File.WriteAllText(path, json);
        return path;
    }
}
