/*
 * Turns a DataStage job into dbt artifacts by compiling its transformations through a shared
 * DbtCompilationPipeline. ProcessJob first names the staging models for every connector source in
 * the DAG. It then collects translation results in topological order, building a fresh generation
 * context for each transformation, while all of them share one expression-translation instance.
 * Each transformation's override model names are rewritten to consolidated names before the
 * collected results are shrunk, deduplicated and rendered. Pending report entries are registered
 * only after rendering, and the artifacts are packaged as a dbt result.
 */
using Microsoft.Extensions.Logging;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataFlowStrategy;

/// <summary>
/// Generates dbt project artifacts from a DataStage Job by compiling its transformations
/// into dbt models through <see cref="DbtCompilationPipeline"/>.
/// </summary>
[Export(typeof(IDsxDataFlowStrategy))]
[ExportMetadata("OutputTarget", EtlOutputTarget.Dbt)]
public class DsxDbtDataFlowStrategy : IDsxDataFlowStrategy
{
    private readonly IEtlIrToDbtTranslator dbtTranslator;
    private readonly ILogger logger;
    private readonly IMigrationDataService migrationDataService;
    /// <summary>
    /// Built once in the constructor and reused for every job this strategy processes.
    /// </summary>
    private readonly DbtCompilationPipeline compilationPipeline;

    /// <summary>
    /// MEF supplies the dependencies; because the SaveEtlDotDag import allows a default, the flag
    /// is false when nothing exports it.
    /// </summary>
    [ImportingConstructor]
    public DsxDbtDataFlowStrategy(
        IEtlIrToDbtTranslator dbtTranslator,
        ILogger logger,
        IDbtArtifactDagBuilder dbtArtifactDagBuilder,
        IMigrationDataService migrationDataService,
        [Import("SaveEtlDotDag", AllowDefault = true)] bool saveEtlDotDag = false)
    {
        // Fails fast with ArgumentNullException before these two are handed to the pipeline or
        // kept as a field.
        System.ArgumentNullException.ThrowIfNull(dbtArtifactDagBuilder);
        System.ArgumentNullException.ThrowIfNull(migrationDataService);

        this.dbtTranslator = dbtTranslator;
        this.logger = logger;
        this.migrationDataService = migrationDataService;
        this.compilationPipeline = new DbtCompilationPipeline(
            dbtTranslator,
            logger,
            dbtArtifactDagBuilder,
            saveEtlDotDag);
    }

    public DsxJobProcessingResult ProcessJob(IDsxJobProcessingContext context)
    {
        // The factory selects this strategy by output target, not by context type, so any other
        // context implementation is rejected with an ArgumentException naming its runtime type.
        var dbtContext = context as DsxDbtJobProcessingContext
            ?? throw new ArgumentException(
                $"DsxDbtDataFlowStrategy requires DsxDbtJobProcessingContext, got {context.GetType().Name}.");

        // Staging names are built from every connector source node in the DAG, before collection
        // begins, so that each per-transformation context sees the same complete name set.
        DsxStagingModelNames stagingModelNames = DsxStagingModelNames.Build(
            dbtContext.TransformationDag.Nodes
                .Select(node => node.Element)
                .OfType<DsxConnectorSourceTransformation>());

        // A single instance is passed into every generation context created below, so state it
        // gathers is shared across the whole job.
        DsxExpressionTranslation expressionTranslation = new();
        // The factory lambda runs once per transformation in topological order and stamps that
        // transformation's Id into its context; mapResults then post-processes that
        // transformation's results with the same context.
        DbtCollectedTranslation<DsxSpecificDbtGenerationContext> collected = compilationPipeline.Collect(
            dbtContext.ExecutionOrder.TopologicalOrder,
            (currentTransformation) => new DsxSpecificDbtGenerationContext(
                dbtContext.PathInfo,
                dbtContext.DbtProjectContext,
                dbtContext.TransformationDag,
                dbtContext.ReportsBuilder,
                dbtContext.FileSystemService,
                currentTransformation.Id,
                dbtContext.JobName,
                dbtContext.AllDefinitions,
                stagingModelNames,
                expressionTranslation,
                dbtContext.ConsolidatedModelNames),
            mapResults: (_, result, conversionContext) => ResolveOverrideModelNames(result, conversionContext));

        // Rendering needs everything collected first; the consolidate flag comes from the
        // migration settings.
        DbtCompilationResult result = compilationPipeline.ShrinkDedupAndRender(
            collected,
            migrationDataService.ConsolidateDbtProjects,
            dbtContext.TransformationDag,
            dbtContext.PathInfo.OutputPath,
            dbtContext.JobName);

        // Runs once per job, after collection and rendering have finished.
        dbtContext.ReportsBuilder.RegisterPendingEntries();

        // FromDbt leaves SnowflakeScriptBody null, so callers see IsDbtProject true and
        // IsSnowflakeScript false.
        return DsxJobProcessingResult.FromDbt(
            new EtlDbtProjectContents(
                result.Artifacts,
                ProjectHeaderComment: "## dbt project for datastage job"),
            result.FileFormatScripts,
            result.StageModels);
    }

    /// <summary>
    /// Rewrites the array in place and returns that same array; any element that is not an
    /// IntermediateQueryForDbt with an override name is left untouched.
    /// </summary>
    private static ITranslationResult[] ResolveOverrideModelNames(
        ITranslationResult[] results,
        DsxSpecificDbtGenerationContext context)
    {
        for (int i = 0; i < results.Length; i++)
        {
            // The property pattern matches only a non-null OverrideName, which is what lets the
            // null-forgiving operator below hold.
            if (results[i] is IntermediateQueryForDbt { OverrideName: string } iq)
            {
                // The with expression produces a copy with the resolved name, and that copy
                // replaces the original array slot.
                results[i] = iq with
                {
                    OverrideName = context.ResolveConsolidatedModelName(
                        iq.Transformation,
                        iq.OverrideName!,
                        context.GetReferencedModelKind(iq.Transformation)),
                };
            }
        }

        return results;
    }
}
