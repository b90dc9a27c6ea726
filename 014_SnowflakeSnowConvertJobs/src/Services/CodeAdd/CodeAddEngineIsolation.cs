using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;
using DomainResult = Snowflake.SnowConvert.Results.Result;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// Keeps non-SQL pre-checks away from CodeAdd's SQL/project state. When the engine still has to run
/// and a pre-check claimed Power BI files or declared files engine-unsafe, the engine gets a
/// filtered input copy: SQL and project/profile files stay at their normal locations while the
/// excluded staging files are omitted.
/// </summary>
public static class CodeAddEngineIsolation
{
    public const string FilteredWorkspaceSuffix = "_engine";
    public const string SqlProjExtension = ".sqlproj";
    public const string PublishProfileExtension = ".publish.xml";

    public static readonly IReadOnlyList<string> SqlProjectFilePatterns =
    [
        "*" + SqlProjExtension,
        "*" + PublishProfileExtension
    ];

    /// <summary>
    /// True when a Power BI pre-check claimed files it can promote.
    /// </summary>
    public static bool PowerBiWasClaimed(IReadOnlyList<CodeAddSourcePlan> plans) =>
        plans.Any(p => p.Kind == CodeSourceKind.PowerBi && p.HasPromotableFiles);

    public static bool RequiresEngine(IReadOnlyList<CodeAddSourcePlan> plans) =>
        plans.Any(static p => p.RequiresEngineInput);

    /// <summary>
    /// True when any pre-check declared staging files that must be kept away from the engine.
    /// </summary>
    public static bool HasEngineExcludedFiles(IReadOnlyList<CodeAddSourcePlan> plans) =>
        plans.Any(p => p.EngineExcludedFiles.Count > 0);

    public static bool RequiresFilteredWorkspace(IReadOnlyList<CodeAddSourcePlan> plans) =>
        RequiresEngine(plans) && (PowerBiWasClaimed(plans) || HasEngineExcludedFiles(plans));

    /// <summary>
    /// Builds the filtered input copy when the plans need one (or when isolation is requested and
    /// the engine runs) and sets it as the context's engine input root. Otherwise the context is
    /// returned unchanged.
    /// </summary>
    public static async Task<Result<CodeAddContext>> WithEngineInputAsync(
        CodeAddContext context, IReadOnlyList<CodeAddSourcePlan> plans,
        IFileSystemService fileSystemService, bool isolate = false)
    {
        // The copy is built when the plans need filtering, or when isolation is asked for and the
        // engine still runs; otherwise the engine reads the raw staging root.
        if (!RequiresFilteredWorkspace(plans) && !(isolate && RequiresEngine(plans)))
        {
            return Result<CodeAddContext>.Success(context);
        }

        var engineRoot = FilteredWorkspacePath(context.RawStagingRoot);
        // Leftovers from an earlier run are removed first, so the copy holds only this run's files
        // even though overwrite is set.
        CleanupFilteredWorkspace(fileSystemService, context.RawStagingRoot);
        List<string> engineInputs;
        // With Power BI claimed, the copy is built up from only the claimed files of plans needing
        // the engine plus every project/profile file; otherwise it is built down from all staged
        // files minus the excluded ones.
        if (PowerBiWasClaimed(plans))
        {
            engineInputs = plans
                .Where(p => p.RequiresEngineInput)
                .SelectMany(p => p.ClaimedFiles)
                .Select(f => f.AbsolutePath)
                .Concat(SqlProjectFilePatterns.SelectMany(pattern => fileSystemService.GetFiles(
                    context.RawStagingRoot, pattern, SearchOption.AllDirectories)))
                .Distinct(StringComparer.Ordinal)
                .ToList();
        }
        else
        {
            // Both paths hand back absolute paths under the staging root, which the copy step
            // below recreates relative to the engine root.
            engineInputs = AllStagedFilesExceptExcluded(context.RawStagingRoot, plans, fileSystemService);
        }

        var staged = await fileSystemService.CopyFilesPreservingStructureAsync(
            context.RawStagingRoot, engineInputs, engineRoot, overwrite: true);
        if (!staged.Ok)
        {
            // A failed copy may leave some files behind, so the partial workspace is removed
            // before the error is returned.
            CleanupFilteredWorkspace(fileSystemService, context.RawStagingRoot);
            return Result<CodeAddContext>.Failure(staged.Error);
        }

        // Only EngineInputRoot changes; RawStagingRoot still points at the unfiltered staging
        // tree.
        return Result<CodeAddContext>.Success(context with { EngineInputRoot = engineRoot });
    }

    /// <summary>
    /// All staged files except those a pre-check declared engine-unsafe, plus any SQL
    /// project/profile files, which are always kept.
    /// </summary>
    private static List<string> AllStagedFilesExceptExcluded(
        string rawStagingRoot, IReadOnlyList<CodeAddSourcePlan> plans,
        IFileSystemService fileSystemService)
    {
        // Both sides go through Path.GetFullPath, so relative segments or separator differences do
        // not let an excluded file slip through.
        var excluded = plans.SelectMany(static p => p.EngineExcludedFiles)
            .Select(static f => Path.GetFullPath(f.AbsolutePath))
            .ToHashSet(StringComparer.Ordinal);
        // Project and profile files are kept even when a pre-check listed them as excluded.
        return fileSystemService.GetFiles(rawStagingRoot, "*", SearchOption.AllDirectories)
            .Where(path => !excluded.Contains(Path.GetFullPath(path)) || IsSqlProjectFile(path))
            .ToList();
    }

    /// <summary>
    /// Matching ignores case, so ".SQLPROJ" and ".Publish.XML" also count.
    /// </summary>
    public static bool IsSqlProjectFile(string path) =>
        path.EndsWith(SqlProjExtension, StringComparison.OrdinalIgnoreCase)
        || path.EndsWith(PublishProfileExtension, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Removes the per-run processed-output directories a filtered input root leaves behind.
    /// </summary>
    public static void CleanupEngineSiblings(IFileSystemService fileSystemService, string engineRoot)
    {
        // The per-run processed-output root is the workspace path plus a suffix (`_Processed`,
        // `_Processed_SSIS`, `_Processed_InfPc`, `_Processed_Dsx`). Derive each candidate name by
        // suffixing rather than `Path.ChangeExtension`, which would treat the workspace timestamp's
        // own `.0` (e.g. `..._v5.0`) as a file extension and compute the wrong sibling.
        fileSystemService.TryDeleteDirectory(engineRoot + "_Processed", recursive: true);
        // Each of these is removed independently, so it does not matter which processed-output
        // directory a given run actually produced.
        fileSystemService.TryDeleteDirectory(engineRoot + "_Processed_SSIS", recursive: true);
        fileSystemService.TryDeleteDirectory(engineRoot + "_Processed_InfPc", recursive: true);
        fileSystemService.TryDeleteDirectory(engineRoot + "_Processed_Dsx", recursive: true);
    }

    /// <summary>
    /// Removes the filtered input copy and the per-run processed-output directories it leaves
    /// behind.
    /// </summary>
    public static void CleanupFilteredWorkspace(
        IFileSystemService fileSystemService, string rawStagingRoot)
    {
        var engineRoot = FilteredWorkspacePath(rawStagingRoot);
        // The siblings are removed before the workspace itself; both steps run even when some
        // directories do not exist.
        CleanupEngineSiblings(fileSystemService, engineRoot);
        fileSystemService.TryDeleteDirectory(engineRoot, recursive: true);
    }

    /// <summary>
    /// Plain string concatenation, so "C:/stage/run" becomes "C:/stage/run_engine" beside the
    /// staging root, never inside it.
    /// </summary>
    public static string FilteredWorkspacePath(string rawStagingRoot) =>
        rawStagingRoot + FilteredWorkspaceSuffix;
}

public sealed record EtlArrangeOnlyPassResult(DomainResult Result, CodeSplitExecutionStage? Stage = null);
