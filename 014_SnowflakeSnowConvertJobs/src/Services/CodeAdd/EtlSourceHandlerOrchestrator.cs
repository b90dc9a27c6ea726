/*
 * Moves staged source files through their handlers in phases: it enumerates files under the
 * staging root, classifies them into per-kind plans, prepares the ETL plans and then promotes
 * outputs. Handlers come from the classifier's Handlers list and are matched by plan kind. Each
 * phase walks the plans in order and returns the first failed Result straight away; this code does
 * no rollback of earlier plans. Promotion has two paths: PromoteAllPlansAsync handles plans that
 * need engine input, ETL first, and PromoteNonEnginePlansAsync handles plans that bypass the
 * engine.
 */
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

public sealed class EtlSourceHandlerOrchestrator : IEtlSourceHandlerOrchestrator
{
    private readonly ICodeAddSourceClassifier _classifier;
    public EtlSourceHandlerOrchestrator(ICodeAddSourceClassifier classifier) => _classifier = classifier;
    /// <summary>
    /// Pairs each absolute path found recursively under stagingRoot with its path relative to that
    /// root; a missing root gives an empty list instead of throwing.
    /// </summary>
    public IReadOnlyList<StagedFile> EnumerateStagedFiles(string stagingRoot)
    {
        if (!Directory.Exists(stagingRoot))
        {
            return Array.Empty<StagedFile>();
        }

        // ToList runs the enumeration at once, so the result is a snapshot of the directory at
        // call time.
        return Directory.EnumerateFiles(stagingRoot, "*", SearchOption.AllDirectories)
            .Select(path => new StagedFile(path, Path.GetRelativePath(stagingRoot, path)))
            .ToList();
    }
    public IReadOnlyList<CodeAddSourcePlan> Classify(IReadOnlyList<StagedFile> staged) => _classifier.Classify(staged);
    public async Task<Result> PrepareEtlPlansAsync(
        IReadOnlyList<CodeAddSourcePlan> plans,
        CodeAddContext context,
        CancellationToken cancellationToken
    )
    {
        ICodeAddSourceHandler? etlHandler = null;
        foreach (CodeAddSourcePlan plan in plans)
        {
            // An ETL plan is prepared only if it has claimed or invalid files. The handler is
            // looked up on the first match, so no ETL handler is needed when no plan qualifies.
            if (plan.Kind == CodeSourceKind.Etl && (plan.ClaimedFiles.Count > 0 || plan.InvalidFiles.Count > 0))
            {
                etlHandler ??= GetEtlHandler();
                Result prepared = await etlHandler.PrepareAsync(context, plan, cancellationToken);
                if (!prepared.Ok) return prepared;
            }
        }
        return Result.Success();
    }
    public async Task<Result<IReadOnlyList<CodeAddOutputSummary>>> PromoteEtlPlansAsync(
        IReadOnlyList<CodeAddSourcePlan> plans,
        CodeAddContext context,
        CancellationToken cancellationToken
    )
    {
        List<CodeAddOutputSummary> summaries = [];
        ICodeAddSourceHandler? etlHandler = null;
        foreach (CodeAddSourcePlan plan in plans)
        {
            // Only ETL plans that need engine input are promoted here, and summaries collect in
            // plan order.
            if (plan.Kind == CodeSourceKind.Etl && plan.RequiresEngineInput)
            {
                etlHandler ??= GetEtlHandler();
                Result<CodeAddOutputSummary> promoted = await etlHandler.PromoteOutputsAsync(context, plan, cancellationToken);
                if (!promoted.Ok)
                {
                    return Result<IReadOnlyList<CodeAddOutputSummary>>.Failure(promoted.Error);
                }
                summaries.Add(promoted.Data);
            }
        }
        return Result<IReadOnlyList<CodeAddOutputSummary>>.Success(summaries);
    }
    public async Task<Result<IReadOnlyList<CodeAddOutputSummary>>> PromoteAllPlansAsync(
        IReadOnlyList<CodeAddSourcePlan> plans,
        CodeAddContext context,
        CancellationToken cancellationToken
    )
    {
        List<CodeAddOutputSummary> summaries = [];
        // ETL summaries come first in the list, and an ETL failure returns before any other kind
        // is promoted.
        var eltResult = await PromoteEtlPlansAsync(plans, context, cancellationToken);
        if (!eltResult.Ok) return eltResult;
        summaries.AddRange(eltResult.Data);
        foreach (CodeAddSourcePlan plan in plans)
        {
            if (plan.Kind != CodeSourceKind.Etl && plan.RequiresEngineInput)
            {
                // First throws InvalidOperationException when no handler is registered for the
                // plan's kind.
                Result<CodeAddOutputSummary> promoted = await _classifier.Handlers
                    .First(h => h.Kind == plan.Kind)
                    .PromoteOutputsAsync(context, plan, cancellationToken);
                if (!promoted.Ok)
                {
                    return Result<IReadOnlyList<CodeAddOutputSummary>>.Failure(promoted.Error);
                }
                summaries.Add(promoted.Data);
            }
        }
        return Result<IReadOnlyList<CodeAddOutputSummary>>.Success(summaries);
    }
    public async Task<Result<IReadOnlyList<CodeAddOutputSummary>>> PromoteNonEnginePlansAsync(
        IReadOnlyList<CodeAddSourcePlan> plans,
        CodeAddContext context,
        CancellationToken cancellationToken
    )
    {
        List<CodeAddOutputSummary> summaries = [];
        foreach (CodeAddSourcePlan plan in plans)
        {
            // Covers plans of any kind, ETL included, that skip the engine but still have
            // promotable files.
            if (!plan.RequiresEngineInput && plan.HasPromotableFiles)
            {
                Result<CodeAddOutputSummary> promoted = await _classifier.Handlers
                    .First(h => h.Kind == plan.Kind)
                    .PromoteOutputsAsync(context, plan, cancellationToken);
                if (!promoted.Ok)
                {
                    return Result<IReadOnlyList<CodeAddOutputSummary>>.Failure(promoted.Error);
                }
                summaries.Add(promoted.Data);
            }
        }
        return Result<IReadOnlyList<CodeAddOutputSummary>>.Success(summaries);
    }
    /// <summary>
    /// Throws if the classifier has no ETL handler; it is only called once a plan needs one.
    /// </summary>
    private ICodeAddSourceHandler GetEtlHandler() => _classifier.Handlers.First(h => h.Kind == CodeSourceKind.Etl);
}
