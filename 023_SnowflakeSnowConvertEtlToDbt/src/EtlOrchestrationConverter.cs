// Written for this build from its callers (DsxOrchestrationConverter, InfPcWorkletOrchestrationConverter and
// the runners that call ConvertOrchestrators); the first commit does not hold IEtlOrchestrationConverter or
// EtlOrchestrationConverter. Only the members called or overridden are here.
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>Converts the orchestrators of a source (packages, sequence jobs, worklets) to Snowflake orchestration units.</summary>
public interface IEtlOrchestrationConverter<TOrchestrator, in TContext>
    where TContext : IOrchestrationConversionContext
{
    /// <summary>
    /// The units of <paramref name="orchestrators"/>, in their order; <paramref name="recordTaskDetail"/> is
    /// called once per orchestrator with the assessment builder that collected its issues.
    /// </summary>
    IEnumerable<ISnowflakeEtlOrchestrationUnit> ConvertOrchestrators(
        IEnumerable<TOrchestrator> orchestrators,
        TContext context,
        Action<TOrchestrator, IEtlAssessmentBuilderForPipelineContainer>? recordTaskDetail = null);

    /// <summary>The unit of each orchestrator with its name and assessment builder.</summary>
    IEnumerable<OrchestrationConversionResult> ConvertOrchestratorsWithDetails(IEnumerable<TOrchestrator> orchestrators, TContext context);
}

/// <summary>
/// Gives each orchestrator its own assessment builder (of the platform's <see cref="Category"/>) and has the
/// platform's <see cref="IEtlOrchestratorConverter{TOrchestrator, TContext}"/> convert it.
/// </summary>
public abstract class EtlOrchestrationConverter<TOrchestrator, TContext> : IEtlOrchestrationConverter<TOrchestrator, TContext>
    where TContext : IOrchestrationConversionContext
{
    private readonly ILogger logger;
    private readonly IEtlOrchestratorConverter<TOrchestrator, TContext> orchestratorConverter;

    protected EtlOrchestrationConverter(ILogger logger, IEtlOrchestratorConverter<TOrchestrator, TContext> orchestratorConverter)
    {
        this.logger = logger;
        this.orchestratorConverter = orchestratorConverter;
    }

    /// <summary>The assessment category of the orchestrators ("SequenceJob", "Worklet" ...).</summary>
    protected abstract string Category { get; }

    protected abstract IEtlAssessmentBuilderForPipelineContainer CreateAssessmentBuilderForOrchestrator(TOrchestrator orchestrator, TContext context);

    public IEnumerable<ISnowflakeEtlOrchestrationUnit> ConvertOrchestrators(
        IEnumerable<TOrchestrator> orchestrators,
        TContext context,
        Action<TOrchestrator, IEtlAssessmentBuilderForPipelineContainer>? recordTaskDetail = null)
    {
        var orchestratorList = orchestrators.ToList();
        var results = ConvertOrchestratorsWithDetails(orchestratorList, context).ToList();
        for (var i = 0; i < results.Count; i++)
        {
            recordTaskDetail?.Invoke(orchestratorList[i], results[i].AssessmentBuilder);
            yield return results[i].Unit;
        }
    }

    /// <summary>The orchestrator's name is that of its unit's file without extension ("wf_load.sql" gives "wf_load").</summary>
    public virtual IEnumerable<OrchestrationConversionResult> ConvertOrchestratorsWithDetails(IEnumerable<TOrchestrator> orchestrators, TContext context)
    {
        foreach (var orchestrator in orchestrators)
        {
            var assessmentBuilder = CreateAssessmentBuilderForOrchestrator(orchestrator, context);
            var unit = orchestratorConverter.Convert(orchestrator, context, assessmentBuilder);
            // The tasks, connection managers and variables the converter registered become the file's report rows.
            assessmentBuilder.RegisterPendingEntries();
            logger?.LogDebug("Converted {Category} orchestrator to {FileName}", Category, unit.FileName);
            yield return new OrchestrationConversionResult(Path.GetFileNameWithoutExtension(unit.FileName), unit, assessmentBuilder);
        }
    }
}
