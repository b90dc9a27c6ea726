/*
 * Handler for one source kind. It claims files from the available staged set into a plan, prepares
 * that plan, and promotes the plan's outputs into the main project.
 */
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

public interface ICodeAddSourceHandler
{
    CodeSourceKind Kind { get; }

    CodeAddSourcePlan ClassifyFiles(IReadOnlyList<StagedFile> available);

    Task<Result> PrepareAsync(CodeAddContext context, CodeAddSourcePlan plan, CancellationToken cancellationToken);

    /// <summary>Writes this plan's outputs into the main project.</summary>
    Task<Result<CodeAddOutputSummary>> PromoteOutputsAsync(
    CodeAddContext context, CodeAddSourcePlan plan, CancellationToken cancellationToken);
}
