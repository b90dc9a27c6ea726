/*
 * Drives code-add for ETL sources: it lists the files under a staging root, classifies them into
 * plans, prepares ETL plans, and promotes plan outputs.
 */
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

public interface IEtlSourceHandlerOrchestrator
{
    IReadOnlyList<StagedFile> EnumerateStagedFiles(string stagingRoot);

    IReadOnlyList<CodeAddSourcePlan> Classify(IReadOnlyList<StagedFile> staged);

    Task<Result> PrepareEtlPlansAsync(
        IReadOnlyList<CodeAddSourcePlan> plans,
        CodeAddContext context,
        CancellationToken cancellationToken);

    Task<Result<IReadOnlyList<CodeAddOutputSummary>>> PromoteEtlPlansAsync(
        IReadOnlyList<CodeAddSourcePlan> plans,
        CodeAddContext context,
        CancellationToken cancellationToken);

    /// <summary>
    /// Promotion comes in three scopes: ETL plans only, all plans, or non-engine plans. Each scope
    /// returns a list of output summaries.
    /// </summary>
    Task<Result<IReadOnlyList<CodeAddOutputSummary>>> PromoteAllPlansAsync(
        IReadOnlyList<CodeAddSourcePlan> plans,
        CodeAddContext context,
        CancellationToken cancellationToken);

    Task<Result<IReadOnlyList<CodeAddOutputSummary>>> PromoteNonEnginePlansAsync(
        IReadOnlyList<CodeAddSourcePlan> plans, CodeAddContext context, CancellationToken cancellationToken);
}
