/*
 * Turns an Informatica PowerCenter mapping into DBT artifacts, and is exported through MEF as the
 * strategy for the DBT output target. ProcessMapping first collects generation results by walking
 * the mapping's transformations in topological order. It then either stops early, when the
 * migration registry holds a direct-copy or relational insert-select plan for the mapping, or
 * shrinks, deduplicates and renders the collected output into artifacts. Both paths register the
 * pending report entries before returning. Reusable transformations are handed straight to the
 * injected converter.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.DataFlowStrategy;

/// <summary>
/// Informatica PowerCenter DBT data flow strategy that converts the mapping transformation DAG into
/// DBT project artifacts.
/// </summary>
[Export(typeof(IInfPcDataFlowStrategy))]
[ExportMetadata("OutputTarget", EtlOutputTarget.Dbt)]
[method: ImportingConstructor]
public class InfPcDbtDataFlowStrategy(
    IEtlIrToDbtTranslator dbtTranslator,
    ILogger logger,
    IDbtArtifactDagBuilder dbtArtifactDagBuilder,
    IInfPcReusableTransformationConverter infPcReusableTransformationConverter,
    IInfPcMigrationRegistry migrationRegistry,
    Miberia.Snow.Assessment.IMigrationDataService migrationDataService,
    [Import("SaveEtlDotDag", AllowDefault = true)]
    bool saveEtlDotDag = false)
    : IInfPcDataFlowStrategy
{
    private readonly IEtlIrToDbtTranslator dbtTranslator =
        dbtTranslator ?? throw new ArgumentNullException(nameof(dbtTranslator));
    private readonly ILogger logger = logger ?? throw new ArgumentNullException(nameof(logger));
    private readonly IDbtArtifactDagBuilder dbtArtifactDagBuilder =
        dbtArtifactDagBuilder ?? throw new ArgumentNullException(nameof(dbtArtifactDagBuilder));
    private readonly bool saveEtlDotDag = saveEtlDotDag;

    private readonly Miberia.Snow.Assessment.IMigrationDataService migrationDataService = migrationDataService ?? throw new ArgumentNullException(nameof(migrationDataService));
    private readonly IInfPcReusableTransformationConverter infPcReusableTransformationConverter = infPcReusableTransformationConverter;
    private readonly IInfPcMigrationRegistry migrationRegistry =
        migrationRegistry ?? throw new ArgumentNullException(nameof(migrationRegistry));

    /// <summary>
    /// The pipeline reuses the same translator, logger, DAG builder and dot-DAG flag. Field
    /// initializers run in declaration order, so a null dependency checked above throws before this
    /// pipeline is built.
    /// </summary>
    private readonly DbtCompilationPipeline compilationPipeline = new(
        dbtTranslator, logger, dbtArtifactDagBuilder, saveEtlDotDag);

    public InfPcMappingProcessingResult ProcessMapping(IInfPcMappingProcessingContext context)
    {
        // Only the DBT context carries the fields used below, such as DbtProjectContext and
        // ConsolidatedModelNames. Any other context, for example the scripting one, is rejected
        // with its runtime type named in the message.
        if (context is not InfPcDbtMappingProcessingContext dbtContext)
        {
            throw new ArgumentException(
                $"{nameof(InfPcDbtDataFlowStrategy)} requires {nameof(InfPcDbtMappingProcessingContext)}, got {context.GetType().Name}.",
                nameof(context));
        }

        // Both lookups are built once per mapping and shared by every per-transformation
        // generation context created in the factory below.
        var instanceTableNames = InfPcAstUtilities.BuildInstanceTableNameLookup(dbtContext.Mapping.Instances);
        var lookupPackagePrefixes = InfPcAstUtilities.BuildLookupPackagePrefixes(dbtContext.TransformationDag.Nodes);
        // The factory runs once per transformation in topological order. Each context differs only
        // in its transformation Id; the mapping name, DAG, project context and lookups are shared.
        var pipelineResult = compilationPipeline.Collect(
            dbtContext.ExecutionOrder.TopologicalOrder,
            currentTransformation => new InformaticaSpecificDbtGenerationContext(
                dbtContext.Mapping.Name.GetName(),
                currentTransformation.Id,
                dbtContext.TransformationDag,
                dbtContext.DbtProjectContext,
                dbtContext.ReportsBuilder,
                dbtContext.PathInfo,
                dbtContext.FileSystemService,
                dbtContext.ConsolidatedModelNames)
            {
                AllDefinitions = dbtContext.AllDefinitions,
                CarryColumns = dbtContext.CarryColumns,
                LocationOverride = dbtContext.OverrideMetadata,
                FolderName = dbtContext.FolderName,
                InstanceTableNames = instanceTableNames,
                LookupPackagePrefixes = lookupPackagePrefixes
            });
        var inferredModelName = dbtContext.Mapping.Name.GetName();

        // Only the presence of a plan matters, so the plan itself is discarded. A null FolderName
        // is keyed as an empty string. The direct-copy lookup is tried first, and the
        // insert-select lookup runs only if it fails.
        if (migrationRegistry.TryGetDirectCopyPlan(dbtContext.RepositoryName, dbtContext.FolderName ?? string.Empty, inferredModelName, out _)
            || migrationRegistry.TryGetRelationalInsertSelectPlan(dbtContext.RepositoryName, dbtContext.FolderName ?? string.Empty, inferredModelName, out _))
        {
            // A registered direct-load plan replaces the mapping's
            // translated DBT output; only the collected variables and
            // file formats are returned.
            dbtContext.ReportsBuilder.RegisterPendingEntries();
            logger.LogInformation(
                "Folded static mapping {MappingName} into a direct load after translation pass 1",
                inferredModelName);

            // An empty artifact list rather than Empty() keeps IsDbtProject true. The synthetic
            // variables and file formats gathered by Collect above are still returned.
            return InfPcMappingProcessingResult.FromDbt(
                new EtlDbtProjectContents(System.Array.Empty<Dbt.IDbtArtifact>()),
                pipelineResult.SyntheticVariables,
                pipelineResult.FileFormatScripts);
        }

        // The consolidation setting from the migration data service is passed to the pipeline
        // alongside the DAG, the output path and the mapping name.
        var compilationResult = compilationPipeline.ShrinkDedupAndRender(
            pipelineResult,
            migrationDataService.ConsolidateDbtProjects,
            dbtContext.TransformationDag,
            dbtContext.PathInfo.OutputPath,
            inferredModelName);

        logger.LogInformation(
            "Generated {Count} DBT artifacts for mapping: {MappingName}",
            compilationResult.Artifacts.Count,
            inferredModelName);

        // Runs after rendering, as on the direct-load path, so entries queued during generation
        // are registered before the result is returned.
        dbtContext.ReportsBuilder.RegisterPendingEntries();

        return InfPcMappingProcessingResult.FromDbt(
            new EtlDbtProjectContents(compilationResult.Artifacts),
            compilationResult.SyntheticVariables,
            compilationResult.FileFormatScripts);
    }

    public void ProcessReusableTransformation(List<Snowflake.SnowConvert.InfPc.AST.InfPcTransformation> reusableTransformations, Context.InfPcMappletConversionContext context)
    {
        // Conversion is delegated entirely to the injected converter, which receives the shared
        // mapplet conversion context.
        infPcReusableTransformationConverter.ConvertReusableTransformations(reusableTransformations, context);
    }
}
