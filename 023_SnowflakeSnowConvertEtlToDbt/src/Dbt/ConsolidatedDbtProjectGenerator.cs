/*
 * Builds one dbt project out of many dataflows, DataStage jobs or mappings, each keyed by name.
 * There are three public entry points, which differ in how they gather variables and bindings and
 * in which collision handling they enable. Each one first initializes the project structure, then
 * writes a single source spec covering all artifacts, and then hands off to WriteModelsAndMacros,
 * which tags, renames and writes models per folder and then writes macros once. The returned bool
 * is true only when structure, models and macros all succeeded. Any exception is logged and turned
 * into false.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Bindings;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Implements IConsolidatedDbtProjectGenerator to build a consolidated dbt project
/// containing multiple mappings within a single project.
/// Each mapping's models are grouped under a folder named after the mapping.
/// </summary>
[Export(typeof(IConsolidatedDbtProjectGenerator))]
public class ConsolidatedDbtProjectGenerator : IConsolidatedDbtProjectGenerator
{
    private readonly IDbtConsolidatedProjectStructureWriter structureWriter;
    private readonly IDbtSourceSpecWriter sourceSpecWriter;
    private readonly IDbtModelsWriter modelsWriter;
    private readonly IDbtMacroWriter macroWriter;
    private readonly IDbtOutputBindingsResolver bindingsResolver;
    private readonly IEtlEwiService etlEwiService;
    private readonly ILogger logger;
    /// <summary>
    /// This instance lives as long as the generator, so its once-only flag spans every
    /// AddFolderArtifacts call made on this generator.
    /// </summary>
    private readonly DbtBindingsValidationIssueReporter bindingsValidationIssueReporter = new();

    [ImportingConstructor]
    public ConsolidatedDbtProjectGenerator(
        IDbtConsolidatedProjectStructureWriter structureWriter,
        IDbtSourceSpecWriter sourceSpecWriter,
        IDbtModelsWriter modelsWriter,
        IDbtMacroWriter macroWriter,
        IDbtOutputBindingsResolver bindingsResolver,
        IEtlEwiService etlEwiService,
        ILogger logger)
    {
        this.structureWriter = structureWriter;
        this.sourceSpecWriter = sourceSpecWriter;
        this.modelsWriter = modelsWriter;
        this.macroWriter = macroWriter;
        this.bindingsResolver = bindingsResolver;
        this.etlEwiService = etlEwiService;
        this.logger = logger;
    }

    /// <summary>
    /// Package path: clashing model names across dataflows are renamed and target collisions are
    /// resolved.
    /// </summary>
    public bool AddPackageArtifacts(
        IReadOnlyDictionary<string, EtlDbtProjectContents> artifactsByDataFlow,
        string packageName,
        string outputPath,
        IEnumerable<EtlVariableDefinition> variables)
        => AddProjectArtifacts(artifactsByDataFlow, packageName, outputPath, variables,
            renameClashingModels: true, resolveTargetCollisions: true);

    /// <summary>
    /// DataStage path: both renaming and target collision resolution are off, so same-named models
    /// in different jobs are left unchanged and are only reported later by the clash reporter.
    /// </summary>
    public bool AddDataStageProjectArtifacts(
        IReadOnlyDictionary<string, EtlDbtProjectContents> artifactsByJob,
        string projectName,
        string outputPath,
        IEnumerable<EtlVariableDefinition> variables)
        => AddProjectArtifacts(artifactsByJob, projectName, outputPath, variables,
            renameClashingModels: false, resolveTargetCollisions: false);

    /// <summary>
    /// Shared body for the package and DataStage paths. No bindings are resolved here, so the
    /// source spec is written with a null binding and a null validation error.
    /// </summary>
    private bool AddProjectArtifacts(
        IReadOnlyDictionary<string, EtlDbtProjectContents> artifactsByDataFlow,
        string projectName,
        string outputPath,
        IEnumerable<EtlVariableDefinition> variables,
        bool renameClashingModels,
        bool resolveTargetCollisions)
    {
        try
        {
            logger.LogInformation(
                "Building consolidated dbt project '{ProjectName}' in {OutputPath}",
                projectName, outputPath);

            // Materializing the keys once gives every later dictionary and write loop the same
            // dataflow order.
            var dataFlowNames = artifactsByDataFlow.Keys.ToList();
            var projectVariables = variables.ToList();

            // Seed defaults for declared-but-unresolved project variables
            // referenced by any dataflow model in the package. The union spans
            // all dataflows so one list is emitted in dbt_project.yml for
            // the consolidated project.
            var allArtifacts = dataFlowNames
                .SelectMany(dataFlowName => artifactsByDataFlow[dataFlowName].DbtArtifacts);
            var referencedDefaultVariables = DbtProjectVarsBuilder.DefaultsForReferencedVars(
                projectVariables,
                allArtifacts);
            // Defaults are appended after the declared variables, so the structure writer receives
            // both in one list.
            projectVariables.AddRange(referencedDefaultVariables);

            // The OfType filters are deferred, so they run when the structure writer enumerates
            // them.
            var modelHooksByDataFlow = dataFlowNames.ToDictionary(
                dataFlowName => dataFlowName,
                dataFlowName => artifactsByDataFlow[dataFlowName].DbtArtifacts.OfType<DbtFolderHook>());
            var dataFlowTargetSchemaPins = dataFlowNames.ToDictionary(
                dataFlowName => dataFlowName,
                dataFlowName => artifactsByDataFlow[dataFlowName].MartsOnSchemaChange);

            // The structure is created before sources and models are written into it. Its result
            // is ANDed with the model and macro results instead of stopping the run early.
            var projectStructureCreated = structureWriter.InitializeProjectStructure(
                outputPath,
                projectName,
                modelHooksByDataFlow,
                dataFlowTargetSchemaPins,
                dataFlowNames,
                projectVariables);

            // This list is materialized, unlike the deferred query above, and is reused both for
            // source entries and for the absolute-schema macro check in WriteModelsAndMacros.
            var allDbtArtifacts = dataFlowNames
                .SelectMany(dataFlowName => artifactsByDataFlow[dataFlowName].DbtArtifacts)
                .ToList();
            var sourceEntries = DbtSourceEntryResolver.GetSourceEntries(allDbtArtifacts);
            sourceSpecWriter.WriteSourceSpec(sourceEntries, outputPath, null, null);

            // Replay is off and location macros are not forced here, but they are still appended
            // if any model requires absolute schema macros.
            projectStructureCreated &= WriteModelsAndMacros(
                projectName,
                dataFlowNames,
                artifactsByDataFlow,
                allDbtArtifacts,
                outputPath,
                renameClashingModels,
                resolveTargetCollisions,
                strategyAwareReplay: false,
                includeExplicitLocationMacros: false);

            // Success is logged only when every step succeeded. A false result coming from a
            // writer returns without an error log here.
            if (projectStructureCreated)
            {
                logger.LogInformation(
                    "Successfully built consolidated dbt project '{ProjectName}' in {OutputPath}",
                    projectName, outputPath);
            }

            return projectStructureCreated;
        }
        catch (Exception ex)
        {
            // Exceptions from any step, such as a duplicate key in ToDictionary, end here and make
            // the method return false.
            logger.LogError(ex,
                "Unexpected error when building consolidated dbt project '{ProjectName}': {Message}",
                projectName, ex.Message);
            return false;
        }
    }

    public bool AddFolderArtifacts(
        IReadOnlyDictionary<string, EtlDbtProjectContents> artifactsByMapping,
        string folderName,
        string outputPath,
        IReadOnlyDictionary<string, IEnumerable<EtlVariableDefinition>> variablesByMapping,
        ISet<string> packageReferences,
        string etlBasePath,
        IReadOnlyDictionary<string, MappingLocationOverrideMetadata> overrideMetadataByMapping)
    {
        try
        {
            var mappingNames = artifactsByMapping.Keys.ToList();

            var projectVariables = new List<EtlVariableDefinition>();
            // Only mappings that have an entry in variablesByMapping contribute variables.
            // Duplicate definitions across mappings are not removed at this step.
            projectVariables.AddRange(mappingNames
                .Where(variablesByMapping.ContainsKey)
                .SelectMany(mappingName => variablesByMapping[mappingName]));

            // The resolver's Resolve method is passed as the value selector, so each mapping name
            // is resolved separately. With the case-insensitive comparer, names such as "Load" and
            // "LOAD" collide, ToDictionary throws, and the catch block returns false.
            var bindingsByMapping = mappingNames.ToDictionary(
                mappingName => mappingName,
                bindingsResolver.Resolve,
                StringComparer.OrdinalIgnoreCase);

            foreach (var mappingName in mappingNames)
            {
                // Only mappings that have metadata flagged as an override mapping add location
                // override defaults.
                if (!overrideMetadataByMapping.TryGetValue(mappingName, out var overrideMetadata)
                    || !overrideMetadata.IsOverrideMapping)
                {
                    continue;
                }

                // Each override mapping's defaults are built from that mapping's own resolved
                // binding.
                projectVariables.AddRange(
                    DbtProjectGenerator.BuildLocationOverrideVarDefaults(
                        overrideMetadata,
                        bindingsByMapping[mappingName]));
            }

            // One common binding is derived from all per-mapping bindings and is used for the
            // structure and the source spec.
            var commonBinding = DbtCommonBindingResolver.GetCommonBinding(bindingsByMapping.Values);

            // Emit the bindings validation EWI once per generator, and only when validation failed.
            var validationError = bindingsResolver.ValidationError;
            bindingsValidationIssueReporter.RegisterOnce(validationError, etlEwiService, logger);

            var modelHooksByMapping = mappingNames.ToDictionary(
                mappingName => mappingName,
                mappingName => artifactsByMapping[mappingName].DbtArtifacts.OfType<DbtFolderHook>());

            // Unlike the package path, this call passes no target schema pins and adds package
            // references, the ETL base path, the common binding, the resolver's user and the
            // validation error.
            var structureCreated = structureWriter.InitializeProjectStructure(
                outputPath,
                folderName,
                modelHooksByMapping,
                mappingNames,
                projectVariables,
                packageReferences,
                etlBasePath,
                commonBinding,
                bindingsResolver.User,
                validationError);

            var allDbtArtifacts = mappingNames
                .SelectMany(mappingName => artifactsByMapping[mappingName].DbtArtifacts)
                .ToList();
            var sourceEntries = DbtSourceEntryResolver.GetSourceEntries(allDbtArtifacts);
            // When the merged metadata is non-null, the override source spec is written, and that
            // call does not receive the validation error. Otherwise the plain spec is written with
            // it.
            var mergedOverrideMetadata = MappingLocationOverrideMetadataMerger.Merge(overrideMetadataByMapping.Values);
            if (mergedOverrideMetadata != null)
            {
                sourceSpecWriter.WriteOverrideSourceSpec(
                    mergedOverrideMetadata,
                    sourceEntries,
                    outputPath,
                    commonBinding);
            }
            else
            {
                sourceSpecWriter.WriteSourceSpec(sourceEntries, outputPath, commonBinding, validationError);
            }

            // The folder path never renames models but does resolve target collisions with
            // strategy-aware replay. Location macros are forced whenever override metadata was
            // merged.
            structureCreated &= WriteModelsAndMacros(
                folderName,
                mappingNames,
                artifactsByMapping,
                allDbtArtifacts,
                outputPath,
                renameClashingModels: false,
                resolveTargetCollisions: true,
                strategyAwareReplay: true,
                includeExplicitLocationMacros: mergedOverrideMetadata != null);

            return structureCreated;
        }
        catch (Exception ex)
        {
            logger.LogError(ex,
                "Unexpected error when building consolidated dbt project for folder '{FolderName}': {Message}",
                folderName, ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Shared second half of every path. The lists collected for each dataflow are changed in place
    /// by the name and collision resolvers before anything is written, so the order of the steps
    /// below matters.
    /// </summary>
    private bool WriteModelsAndMacros(
        string projectName,
        IReadOnlyList<string> dataFlowNames,
        IReadOnlyDictionary<string, EtlDbtProjectContents> artifactsByDataFlow,
        IEnumerable<IDbtArtifact> allArtifacts,
        string outputPath,
        bool renameClashingModels,
        bool resolveTargetCollisions,
        bool strategyAwareReplay,
        bool includeExplicitLocationMacros)
    {
        // These lists are mutable so the resolvers below can rename or adjust models inside them.
        var modelsToWriteByDataFlow = new Dictionary<string, List<IDbtModel>>();
        foreach (var dataFlowName in dataFlowNames)
        {
            // Every IDbtModel is kept for writing, but only concrete DbtModel instances receive
            // the tag.
            var models = GetModels(artifactsByDataFlow[dataFlowName].DbtArtifacts).ToList();
            // Tag for --select per dataflow.
            var dataFlowTag = ConsolidatedDbtProjectNaming.DataFlowTag(dataFlowName);
            foreach (var dbtModel in models.OfType<DbtModel>())
            {
                // The tag matches ConsolidatedDbtProjectNaming.DataFlowSelectClause, which lets
                // one dataflow be selected with tag:<tag>.
                dbtModel.AddTag(dataFlowTag);
            }

            modelsToWriteByDataFlow[dataFlowName] = models;
        }

        // Deduplicate model names across dataflows and rewrite the refs in the
        // surviving models.
        if (renameClashingModels)
        {
            // Each dataflow passes its own mutable list, so renames and ref rewrites land in
            // modelsToWriteByDataFlow.
            WorkloadDbtModelNameResolver.Resolve(dataFlowNames.Select(dataFlowName =>
                new WorkloadDataFlowModels(
                    projectName,
                    dataFlowName,
                    modelsToWriteByDataFlow[dataFlowName])).ToList());
        }

        // Must run after WorkloadDbtModelNameResolver.Resolve so it sees the final model names.
        if (resolveTargetCollisions)
        {
            DbtConsolidatedTargetCollisionResolver.Resolve(dataFlowNames, modelsToWriteByDataFlow, logger,
                strategyAwareReplay);
        }

        // This snapshot is taken after both resolvers, so clash reporting sees the final names.
        // Non-DbtModel entries are left out.
        var modelsByDataFlow = dataFlowNames.ToDictionary<string, string, IReadOnlyList<DbtModel>>(
            dataFlowName => dataFlowName,
            dataFlowName => modelsToWriteByDataFlow[dataFlowName].OfType<DbtModel>().ToList());
        DbtConsolidatedModelNameClashReporter.Report(dataFlowNames, modelsByDataFlow, logger);

        var allModelsWritten = true;

        foreach (var dataFlowName in dataFlowNames)
        {
            // Every dataflow is written even if an earlier one failed. The prefix is the dataflow
            // name, so each dataflow's models land in their own folder.
            allModelsWritten &= modelsWriter.WriteModels(
                modelsToWriteByDataFlow[dataFlowName],
                outputPath,
                ConsolidatedDbtProjectNaming.ModelFolderPrefix(dataFlowName));
        }

        // Macros from all dataflows are collapsed before a single project-wide write.
        var macrosToGenerate = GetDeduplicatedMacros(dataFlowNames, artifactsByDataFlow);

        // Explicit location nodes need the location macros, so append them when missing.
        if (includeExplicitLocationMacros
            || allArtifacts.OfType<DbtModel>().Any(model => model.RequiresAbsoluteSchemaMacros))
        {
            macrosToGenerate = DbtExplicitLocationMacros.AppendMissing(macrosToGenerate);
        }

        // Macros are written once for the whole project, not per dataflow.
        var allMacrosWritten = macroWriter.WriteMacros(macrosToGenerate, outputPath);

        return allMacrosWritten && allModelsWritten;
    }

    // One copy per macro per project, so same-named project-level macros do not
    // overwrite each other.
    private IEnumerable<DbtMacro> GetDeduplicatedMacros(
        IReadOnlyList<string> dataFlowNames,
        IReadOnlyDictionary<string, EtlDbtProjectContents> artifactsByDataFlow)
    {
        // Each macro is paired with its dataflow name so the deduplicator knows where each copy
        // came from.
        var macrosWithDataFlow = dataFlowNames.SelectMany(
            dataFlowName => artifactsByDataFlow[dataFlowName].DbtArtifacts
                .OfType<DbtMacro>()
                .Select(macro => (dataFlowName, macro)));

        return DbtMacroDeduplicator.Deduplicate(macrosWithDataFlow, logger);
    }

    private static IEnumerable<IDbtModel> GetModels(IEnumerable<IDbtArtifact> artifacts)
    {
        // This keeps every artifact that implements IDbtModel and drops all others.
        return artifacts
            .Where(artifact => artifact is IDbtModel)
            .Cast<IDbtModel>();
    }
}
