/*
 * Exposes its source handlers and groups staged files into source plans.
 */
namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

public interface ICodeAddSourceClassifier
{
    IReadOnlyList<ICodeAddSourceHandler> Handlers { get; }
    IReadOnlyList<CodeAddSourcePlan> Classify(IReadOnlyList<StagedFile> staged);
}
