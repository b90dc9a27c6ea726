/*
 * Translates a whole flow into one Snowflake scripting statement. The topology is validated once,
 * then the flow is offered to each imported pipeline in ascending Order, and the first result that
 * is not null is returned with its extra orchestration units. If every pipeline declines, the base
 * compositor composes the flow. Translating a single transformation is handed straight to the
 * compositor.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Entry point for INFORMATICA-family ETL-to-Snowflake translation. Tries
/// InfPC-specific optimized compositions (e.g. the sequence-fan-out pipeline)
/// in <see cref="IInfPcScriptingPipeline.Order"/> sequence and falls back to the base
/// <see cref="IInfPcScriptingCompositor"/> for generic translation when none
/// match.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrToSnowflakeTranslator))]
public class InfPcSnowflakeScriptTranslator : IEtlIrToSnowflakeTranslator
{
    private readonly IReadOnlyList<IInfPcScriptingPipeline> pipelines;
    private readonly IInfPcScriptingCompositor compositor;

    [ImportingConstructor]
    public InfPcSnowflakeScriptTranslator(
        [ImportMany("InfPcToDbtAndSnowflakeScripting")] IEnumerable<IInfPcScriptingPipeline> pipelines,
        [Import("InfPcToDbtAndSnowflakeScripting")] IInfPcScriptingCompositor compositor)
    {
        ArgumentNullException.ThrowIfNull(pipelines);
        ArgumentNullException.ThrowIfNull(compositor);
        // The pipelines are sorted once here. OrderBy is stable, so pipelines with equal Order
        // keep their import order.
        var orderedPipelines = new List<IInfPcScriptingPipeline>();
        orderedPipelines.AddRange(pipelines.OrderBy(pipeline => pipeline.Order));
        this.pipelines = orderedPipelines.AsReadOnly();
        this.compositor = compositor;
    }

    public (ISqlStatement Sql, IReadOnlyCollection<ISnowflakeEtlOrchestrationUnit> OrchestratorUnit) TranslateDataFlow(
        IEnumerable<Transformation> transformations,
        IEtlIrToSnowflakeContext context)
    {
        // The flow is materialized once, so validation and every pipeline see the same list
        // without enumerating the input again.
        var transformationList = transformations.ToList();

        // The whole flow's topology is validated once, before any pipeline composes it.
        if (transformationList.Any())
        {
            // An empty flow skips validation but still goes through the pipelines and the
            // fallback.
            compositor.ValidateTopology(transformationList, context);
        }

        foreach (var pipeline in pipelines)
        {
            var pipelineResult = pipeline.TryCompose(transformationList, context);
            // A null result means the pipeline declines this flow, so the next one is tried.
            if (pipelineResult is not { } matched)
            {
                continue;
            }

            return (matched.Statement, matched.ExtraUnits);
        }

        // This is reached only when no pipeline matched the flow.
        return compositor.Compose(transformationList, context);
    }

    public SnowflakeTranslationResult Translate(
        Transformation transformation,
        IEtlIrToSnowflakeContext context) =>
        compositor.Translate(transformation, context);
}
