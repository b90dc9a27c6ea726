/*
 * Converts each repository in an Informatica PowerCenter export into dbt projects, macros and
 * Snowflake orchestration units, one serialized result per folder. ConvertRepositories walks the
 * repositories in order. For each one it first converts the mapplets and reusable transformations
 * of every folder. In inline SQL mode it also emits scripting procedures for the mapplets. Only
 * then does it call ConvertFolder for each folder. ConvertFolder handles worklets, workflows and
 * each mapping, and hands the result to the output serializer. State is shared through the
 * injected run context's trackers, which claim mapplets and worklets so each is emitted once, and
 * through a pipeline context reused across mappings.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Ingestion;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.DataFlowStrategy;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Conversion
{
    /// <summary>
    /// Main converter for Informatica Power Center repositories to DBT projects
    /// </summary>
    [Export(typeof(IInfPcRepositoryConverter))]
    public class InfPcRepositoryConverter : IInfPcRepositoryConverter
    {
        /// <summary>
        /// Run-wide services and flags, such as InlineSqlModeEnabled and ConsolidateDbtProjects,
        /// plus the trackers that deduplicate mapplets and worklets across folders and sources.
        /// </summary>
        private readonly InfPcRunContext context;
        private readonly IInfPcMappingProcessor mappingProcessor;
        /// <summary>
        /// Produces, for each mapping, an optional replacement mapping and the carry columns passed
        /// to the mapping processor.
        /// </summary>
        private readonly IInfPcMappingLinearizationService linearizationService;
        /// <summary>
        /// Registers folder packages and routes mapplet and mapping macros into them. The folder
        /// package key must match the one ConvertFolder rebuilds later.
        /// </summary>
        private readonly IInfPcArtifactPackager artifactPackager;
        /// <summary>
        /// Records per-folder conversion output and shared-model mapplet macros once they are
        /// produced.
        /// </summary>
        private readonly IInfPcConversionOutputRecorder conversionOutputRecorder;
        /// <summary>
        /// Strategy used only for reusable transformations. It is resolved once from the factory,
        /// so every folder in the run uses the same one.
        /// </summary>
        private readonly IInfPcDataFlowStrategy dataFlowStrategy;

        /// <summary>
        /// MEF calls this constructor with each exported service. Only the factory's Strategy is
        /// kept, not the factory itself.
        /// </summary>
        [ImportingConstructor]
        /// <summary>
        /// Initializes a new instance of the InfPcRepositoryConverter class with dependency injection
        /// </summary>
        /// <param name="context">Context containing enabled features and services</param>
        /// <param name="mappingProcessor">Processor for converting individual mapping definitions</param>
        public InfPcRepositoryConverter(
            InfPcRunContext context,
            IInfPcMappingProcessor mappingProcessor,
            IInfPcMappingLinearizationService linearizationService,
            IInfPcArtifactPackager artifactPackager,
            IInfPcConversionOutputRecorder conversionOutputRecorder,
            InfPcDataFlowStrategyFactory dataFlowStrategyFactory)
        {
            this.context = context;
            this.mappingProcessor = mappingProcessor;
            this.linearizationService = linearizationService;
            this.artifactPackager = artifactPackager;
            this.conversionOutputRecorder = conversionOutputRecorder;
            // The strategy is read at construction time, so later changes to the factory do not
            // reach this instance.
            dataFlowStrategy = dataFlowStrategyFactory.Strategy;
        }

        /// <summary>
        /// Converts a single InfPcSource to DBT project format
        /// </summary>
        public bool ConvertRepositories(InfPcSource source, InfPcPowrmart powerMart, string outputDir, AstSourceBuilder builder)
        {
            // File name passed to each folder's mapping linearization; it is the same for every
            // repository in this source.
            var fileName = source.GetItemName();
            // One pipeline context serves every repository, folder and mapping of this source.
            // ConvertFolder clears its target state before each mapping so that no state leaks
            // between mappings.
            var pipelineContext = new DbtProjectGenerationContext(
                context.EwiService,
                context.Logger,
                context.UdfManager,
                new Context.EtlUdfProcessorContext(context.UdfManager)
            );

            // Five built-in session and workflow variables are appended to every definition list.
            // The two timestamps get a fixed default rendered in double quotes, and the three
            // names default to the text null. An empty ScopeHierarchy makes each one folder-wide
            // in BuildVariablesByMapping.
            var syntheticProjectVariables = new[]
            {
                new EtlSyntheticVariableDefinition
                {
                    Name = "SESSSTARTTIME", DataType = "TIMESTAMP",
                    Value = "1753-01-01 00:00:00",
                    RenderValueDoubleQuoted = true, IsProjectVariable = true, ScopeHierarchy = System.Array.Empty<string>()
                },
                new EtlSyntheticVariableDefinition
                {
                    Name = "WORKFLOWSTARTTIME", DataType = "TIMESTAMP",
                    Value = "1753-01-01 00:00:00",
                    RenderValueDoubleQuoted = true, IsProjectVariable = true, ScopeHierarchy = System.Array.Empty<string>()
                },
                new EtlSyntheticVariableDefinition
                {
                    Name = "PMSESSIONNAME", DataType = "VARCHAR", Value = "null",
                    IsProjectVariable = true, ScopeHierarchy = System.Array.Empty<string>()
                },
                new EtlSyntheticVariableDefinition
                {
                    Name = "PMWORKFLOWNAME", DataType = "VARCHAR", Value = "null",
                    IsProjectVariable = true, ScopeHierarchy = System.Array.Empty<string>()
                },
                new EtlSyntheticVariableDefinition
                {
                    Name = "PMFOLDERNAME", DataType = "VARCHAR", Value = "null",
                    IsProjectVariable = true, ScopeHierarchy = System.Array.Empty<string>()
                }
            };

            // Folder results are combined with &=, so one failed serialization makes the whole
            // call return false. A source with no repositories returns true.
            var allConversionsSucceeded = true;
            foreach (var repository in powerMart.Repositories)
            {
                var repositoryName = repository.Name.GetName();
                // Shared-folder contents are computed once per repository and passed to mapplet,
                // mapping and linearization work.
                var sharedFolders = GetSharedFolders(repository, context.Logger);

                // A fresh assessment builder is created for each repository, keyed by the source
                // item name. It is used by the collector and by every folder conversion below.
                var reportsBuilderForFile = context.ReplatformReports.CreateForFile(
                    source.GetItemName(),
                    EtlTechnology.InformaticaPowerCenter
                );

                // The collector runs on the source before any mapplet or mapping conversion for
                // this repository.
                context.Collector.Execute(source, reportsBuilderForFile);

                // Mapplets of every folder are converted before any folder's mappings. The
                // artifacts, keyed by repository and formatted folder path, are routed into
                // packages first.
                var allMappletArtifactsByFolder = ProcessAllMapplets(repository, source, sharedFolders, reportsBuilderForFile, builder);
                artifactPackager.RouteMappletArtifacts(repositoryName, allMappletArtifactsByFolder);

                // These stay null or empty unless inline mode is on and a scripting converter
                // exists. Both are then passed to every folder conversion.
                List<EtlVariableDefinition>? allRepositoryDefinitions = null;
                var scriptingMappletUnitsByFolder = new Dictionary<InfPcFolder, List<ISnowflakeEtlOrchestrationUnit>>();
                // Filled by EmitScriptingMappletProcedures with mapplets to inline instead of
                // emitting as procedures. Lookups ignore case, so names differing only in case
                // overwrite each other.
                var inlineUnionMappletsByDefinitionName = new Dictionary<string, InfPcMappletInlinePlan>(System.StringComparer.OrdinalIgnoreCase);
                var inlineRouterMappletsByName = new Dictionary<string, InfPcRouterTransformation>(System.StringComparer.OrdinalIgnoreCase);

                // Inline mode without a scripting converter skips this block completely. Mappings
                // then see empty inline dictionaries.
                if (context.InlineSqlModeEnabled && context.MappletScriptingConverter is not null)
                {
                    // Definitions from every folder, plus the built-ins, let a mapplet procedure
                    // in one folder resolve variables declared in another.
                    allRepositoryDefinitions = repository.Folders
                        .SelectMany(f => context.VariableDefinitionService.ExtractAllDefinitions(
                            repositoryName,
                            f,
                            source.GetItemName(),
                            repository.Folders))
                        .Concat(syntheticProjectVariables)
                        .ToList();

                    // Procedures are emitted for every folder before any folder is converted. The
                    // inline union and router dictionaries are therefore complete when the first
                    // mapping is processed.
                    foreach (var folder in repository.Folders)
                    {
                        scriptingMappletUnitsByFolder[folder] = EmitScriptingMappletProcedures(
                            folder,
                            source,
                            sharedFolders,
                            allRepositoryDefinitions,
                            builder,
                            reportsBuilderForFile,
                            inlineUnionMappletsByDefinitionName,
                            inlineRouterMappletsByName);
                    }
                }

                // Each folder is serialized separately. A failure in one folder does not stop the
                // following folders.
                foreach (var folder in repository.Folders)
                {
                    allConversionsSucceeded &= ConvertFolder(
                        source,
                        outputDir,
                        builder,
                        fileName,
                        pipelineContext,
                        syntheticProjectVariables,
                        repository,
                        repositoryName,
                        sharedFolders,
                        reportsBuilderForFile,
                        allMappletArtifactsByFolder,
                        scriptingMappletUnitsByFolder,
                        inlineUnionMappletsByDefinitionName,
                        inlineRouterMappletsByName,
                        folder);
                }
            }

            // True only if every folder's output serialization reported success. Exceptions from
            // individual mappings are logged and do not change this value.
            return allConversionsSucceeded;
        }

        /// <summary>
        /// Converts one folder into a single EtlConversionResult and returns whether serializing it
        /// succeeded. Mapping failures are logged and registered, and the remaining mappings are
        /// still processed.
        /// </summary>
        private bool ConvertFolder(
            InfPcSource source,
            string outputDir,
            AstSourceBuilder builder,
            string currentFileName,
            DbtProjectGenerationContext pipelineContext,
            EtlSyntheticVariableDefinition[] syntheticProjectVariables,
            InfPcRepository repository,
            string repositoryName,
            InformaticaSharedFolderContents[] sharedFolders,
            IEtlAssessmentBuilderForFile reportsBuilderForFile,
            Dictionary<string, List<IDbtArtifact>> mappletArtifactsByFolder,
            Dictionary<InfPcFolder, List<ISnowflakeEtlOrchestrationUnit>> scriptingMappletUnitsByFolder,
            Dictionary<string, InfPcMappletInlinePlan> inlineUnionMappletsByDefinitionName,
            Dictionary<string, InfPcRouterTransformation> inlineRouterMappletsByName,
            InfPcFolder folder)
        {
                // Unlike the repository-wide list, this holds only this folder's definitions plus
                // the built-ins. This list feeds orchestration, mappings and packaging.
                var folderDefinitions = context.VariableDefinitionService.ExtractAllDefinitions(
                    repositoryName,
                    folder,
                    source.GetItemName(),
                    repository.Folders)
                    .Concat(syntheticProjectVariables)
                    .ToList();

                // Must run before the counts, the orchestration context and the mapping loop. It
                // appends to folderDefinitions in place.
                PreInjectSqlTransformSyntheticVariables(folder, folderDefinitions);

                // The logged counts include the built-ins and any SQL Transform variables just
                // injected.
                var variableCount = folderDefinitions.Count(d => !d.IsParameter);
                var parameterCount = folderDefinitions.Count(d => d.IsParameter);
                context.Logger.LogInformation("Extracted {VariableCount} variables and {ParameterCount} parameters from folder {FolderName}", variableCount, parameterCount, folder.Name.GetName());

                var workflowFileName = context.FileSystemService.GetFileName(source.GetItemName());

                // One orchestration context is shared by worklets, workflows and mapping
                // processing. Mapping processing can add units to its MappingProcedureUnits, which
                // are later appended to the workflow units.
                var orchestrationContext = new InfPcOrchestrationConversionContext(
                    source.GetItemName(),
                    new MigrationPathInfo(context.EtlReplatformPath, outputDir),
                    reportsBuilderForFile,
                    folder,
                    workflowFileName,
                    context.FileSystemService,
                    source)
                {
                    AllDefinitions = folderDefinitions,
                    AllFolders = repository.Folders,
                    RepositoryName = repositoryName,
                };

                // Mapplet procedures emitted earlier are added first, so they come before units
                // added during mapping processing.
                if (context.InlineSqlModeEnabled
                    && scriptingMappletUnitsByFolder.TryGetValue(folder, out var preEmittedMappletUnits))
                {
                    foreach (var unit in preEmittedMappletUnits)
                    {
                        orchestrationContext.MappingProcedureUnits.Add(unit);
                    }
                }

                // WorkletTracker ensures a worklet already registered for the same folder name is
                // not converted again.
                var workletUnits = ProcessWorklets(folder, orchestrationContext);

                IEnumerable<ISnowflakeEtlOrchestrationUnit>? workflowUnits = null;
                // Outside inline mode, workflows are converted before the mappings. In inline mode
                // this is deferred until after the mapping loop, where the same call is made.
                if (!context.InlineSqlModeEnabled)
                {
                    workflowUnits = context.OrchestrationConverter.ConvertOrchestrators(folder.Workflows, orchestrationContext);
                }

                // Override metadata is keyed by the raw mapping name. The lookup below uses
                // GetName rather than the sanitized name.
                var explicitMappingOverridesByMapping = context.MappingSessionOverrideService.BuildOverrideMetadataByMapping(repositoryName, folder, repository.Folders);
                // Keyed by sanitized mapping name. Two mappings that sanitize to the same name
                // leave only the later one's project.
                var projects = new Dictionary<string, EtlDbtProjectContents>();

                // A name registry exists only when projects are consolidated. Otherwise the
                // mapping processor receives null.
                var consolidatedModelNames = context.ConsolidateDbtProjects
                    ? new InfPcConsolidatedModelNameRegistry()
                    : null;

                // These four lists collect entries from all mappings in the folder. The mapping
                // processor appends to them through the request.
                var fileFormatScripts = new List<string>();
                var syntheticVariables = new List<EtlVariableDefinition>();
                var ingestionSources = new List<IngestionSource>();
                var relationalObjects = new List<RelationalObject>();
                foreach (var mapping in folder.Mappings)
                {
                    // The original mapping is kept for naming, overrides and error reporting even
                    // when dissolution returns a different one.
                    var mappingToProcess = mapping;
                    if (context.InlineSqlModeEnabled)
                    {
                        // Lookup-bearing mapplets are dissolved first, and passive multi-group
                        // ones second. EmitScriptingMappletProcedures skips both kinds for this
                        // reason.
                        mappingToProcess = Utils.InfPcMappletLookupDissolver.DissolveLookupBearingMapplets(mappingToProcess, folder, repository.Folders);
                        mappingToProcess = Utils.InfPcMappletPassiveDissolver.DissolvePassiveMultiGroupMapplets(mappingToProcess, folder, repository.Folders);
                    }

                    // Runs outside the try block, so an exception here is not caught by the
                    // per-mapping handler.
                    var linearization = linearizationService.Linearize(
                        outputDir,
                        mappingToProcess,
                        folder,
                        sharedFolders,
                        currentFileName);
                    // A new AST source is taken from the shared builder for each mapping.
                    var astSource = builder.ToSource();

                    try
                    {
                        // The pipeline context is shared across mappings, so the previous
                        // mapping's target state must be cleared first.
                        pipelineContext.ClearTargetState();
                        // Falls back to the dissolved mapping when linearization supplies no
                        // replacement.
                        var targetMapping = linearization.MappingToProcess ?? mappingToProcess;
                        // A mapping without explicit overrides passes null OverrideMetadata.
                        explicitMappingOverridesByMapping.TryGetValue(mappingToProcess.Name.GetName(), out var mappingOverrideMetadata);

                        var resolvedArtifacts = mappingProcessor.Process(new InfPcMappingProcessRequest
                        {
                            Source = astSource,
                            OutputDir = outputDir,
                            Mapping = targetMapping,
                            SharedFolders = sharedFolders,
                            RepositoryName = repositoryName,
                            Folder = folder,
                            EtlAssessmentBuilderForFile = reportsBuilderForFile,
                            PipelineContext = pipelineContext,
                            AllDefinitions = folderDefinitions,
                            OrchestrationContext = orchestrationContext,
                            FileFormatScripts = fileFormatScripts,
                            SyntheticVariables = syntheticVariables,
                            CarryColumns = linearization.CarryColumns,
                            OverrideMetadata = mappingOverrideMetadata,
                            ConsolidatedModelNames = consolidatedModelNames,
                            InlineUnionMappletsByDefinitionName = inlineUnionMappletsByDefinitionName,
                            InlineRouterMappletsByName = inlineRouterMappletsByName,
                            IngestionSources = ingestionSources,
                            RelationalObjects = relationalObjects
                        }).ToList();

                        // A project that produced models but no generate_schema_name macro gets
                        // the run-isolated one, at most once per mapping.
                        var modelsInThisMapping = resolvedArtifacts.OfType<DbtModel>();
                        if (modelsInThisMapping.Any())
                        {
                            bool alreadyHasGenerateSchemaName = resolvedArtifacts
                                .OfType<DbtMacro>()
                                .Any(macro => macro.Name == "generate_schema_name");

                            if (!alreadyHasGenerateSchemaName)
                            {
                                resolvedArtifacts.Add(
                                    DbtExplicitLocationMacros.CreateRunIsolatedGenerateSchemaName());
                            }
                        }

                        // Mapping macros are offered to the packager before the standalone
                        // artifacts are filtered.
                        artifactPackager.RouteMappingMacros(repository.Name.GetName(), folder.Name.GetName(), resolvedArtifacts);

                        // Non-macro artifacts are always kept. A macro stays in the project only
                        // if it has no package name and is not in shared_models. For example, a
                        // macro with PackageName set is dropped here and left to the packager.
                        var standaloneArtifacts = resolvedArtifacts
                            .Where((IDbtArtifact a) =>
                                a is not DbtMacro m ||
                                (string.IsNullOrEmpty(m.PackageName) &&
                                 !string.Equals(m.Subfolder, "shared_models", System.StringComparison.OrdinalIgnoreCase)))
                            .ToList();

                        // Reached only on success, so a failed mapping gets no project entry and
                        // no variable list.
                        projects[mappingToProcess.Name.SanitizeElementName()] = new EtlDbtProjectContents(standaloneArtifacts);
                    }
                    catch (System.Exception ex)
                    {
                        // The error is logged and the mapping is registered as not converted, then
                        // the loop moves on.
                        context.Logger.LogError(ex, "Exception while processing mapping: {ErrorMessage}", ex.Message);
                        context.EwiService.RegisterPipelineContainerNotConverted(
                            mappingToProcess.Name.GetName(),
                            folder.Name.GetName(),
                            currentFileName);
                    }
                }

                // Rebuilds the package key exactly as ProcessAllMapplets does, so the lookup below
                // finds that folder's artifacts.
                var folderPackageName = context.FileSystemService.PathCombine(
                    new[] { repository.Name.GetName(), InfPcNameUtilities.GetFormattedFullNameForDdl(folder.Name.GetName()) });
                if (mappletArtifactsByFolder.TryGetValue(folderPackageName, out var mappletArtifacts))
                {
                    var macroCount = mappletArtifacts.OfType<DbtMacro>().Count();
                    var sourceCount = mappletArtifacts.OfType<DbtSourceEntry>().Count();
                    // The logged mapplet count is the folder's full mapplet count when any
                    // artifact exists, and zero otherwise.
                    var processedMappletsInFolder = mappletArtifacts.Any() ? folder.Mapplets.Count() : 0;
                    context.Logger.LogInformation("Generated {MacroCount} DBT macro(s) and {SourceCount} source(s) from {MappletCount} processed mapplets in folder: {FolderName}", macroCount, sourceCount, processedMappletsInFolder, folder.Name.GetName());
                }

                artifactPackager.AddMappletVariablesToPackage(folderPackageName, folderDefinitions);

                var packageReferences = context.PackageReferenceAnalyzer.GetPackageReferences(folder);

                // Synthetic variables added during mapping processing are included. Only
                // successfully converted mappings get an entry.
                var variablesByMapping = BuildVariablesByMapping(
                    folderDefinitions.Concat(syntheticVariables).ToList(),
                    projects.Keys);

                // In inline mode workflows are converted here, after the mapping loop. In both
                // modes, mapping procedure units are appended after the workflow units.
                var workflowUnitList = (workflowUnits ?? context.OrchestrationConverter.ConvertOrchestrators(folder.Workflows, orchestrationContext))
                    .Concat(orchestrationContext.MappingProcedureUnits)
                    .ToList();

                if (context.InlineSqlModeEnabled)
                {
                    // Worklets reachable from each workflow are folded into that workflow's unit
                    // rather than emitted separately.
                    workflowUnitList = EmbedInlineWorkletProcedures(folder, orchestrationContext, workflowUnitList);
                }

                // Worklet units are kept apart from workflow units and passed to the result as
                // orchestration units.
                var orchestrationUnits = workletUnits.ToList();

                // A group name is computed only when projects are consolidated, and null
                // otherwise.
                var dbtProjectGroupSource = context.ConsolidateDbtProjects
                    ? InfPcWorkloadDbtProjectNaming.GroupName(folder.Name.GetName())
                    : null;
                // File format scripts are deduplicated by exact string. The override map is copied
                // with a case-insensitive comparer.
                var result = new EtlConversionResult(
                    projects,
                    workflowUnitList,
                    folderDefinitions,
                    packageReferences,
                    context.UdfManager,
                    fileFormatScripts.Distinct(System.StringComparer.Ordinal).ToList(),
                    orchestrationUnits,
                    variablesByMapping,
                    EtlTechnology.InformaticaPowerCenter,
                    explicitMappingOverridesByMapping.ToDictionary(
                        kvp => kvp.Key,
                        kvp => kvp.Value,
                        System.StringComparer.OrdinalIgnoreCase),
                    dbtProjectGroupSource)
                {
                    IngestionSources = ingestionSources,
                    RelationalObjects = relationalObjects,
                    DbtProjectGroupSource = repositoryName,
                };
                var settings = new EtlConversionOutputSettings(
                    outputDir,
                    source.GetItemName(),
                    context.EtlReplatformPath);

                // The serializer's return value becomes this folder's success flag.
                var conversionSucceeded = context.EtlConversionOutputSerializer.SerializeOutput(result, settings);

                // Counts as emitted only a mapping whose sanitized name has a direct-copy or
                // relational insert-select plan in the migration registry for this repository and
                // folder.
                var emittedMappings = folder.Mappings
                    .Select(mapping => mapping.Name.SanitizeElementName())
                    .Where(mappingName =>
                        context.MigrationRegistry.TryGetDirectCopyPlan(repositoryName, folder.Name.GetName(), mappingName, out _) ||
                        context.MigrationRegistry.TryGetRelationalInsertSelectPlan(repositoryName, folder.Name.GetName(), mappingName, out _))
                    .ToHashSet(System.StringComparer.OrdinalIgnoreCase);

                conversionOutputRecorder.Record(folder, projects, emittedMappings);

                return conversionSucceeded;
        }

        /// <summary>
        /// Converts each folder's mapplets and records reusable transformations. It returns
        /// artifacts keyed by repository plus formatted folder path, with an entry for every
        /// folder, possibly empty.
        /// </summary>
        private Dictionary<string, List<IDbtArtifact>> ProcessAllMapplets(
            InfPcRepository repository,
            AstSource source,
            InformaticaSharedFolderContents[] sharedFolders,
            IEtlAssessmentBuilderForFile reportsBuilderForFile,
            AstSourceBuilder builder)
        {
            var allArtifactsByFolder = new Dictionary<string, List<IDbtArtifact>>();
            // Definitions come from every folder without the built-in variables, unlike the inline
            // path in ConvertRepositories.
            var allDefinitions = repository.Folders
                .SelectMany(f => context.VariableDefinitionService.ExtractAllDefinitions(repository.Name.GetName(), f, source.GetItemName(), repository.Folders))
                .ToList();

            foreach (var folder in repository.Folders)
            {
                var folderPackageName = context.FileSystemService.PathCombine(
                    new[] { repository.Name.GetName(), InfPcNameUtilities.GetFormattedFullNameForDdl(folder.Name.GetName()) });

                // The prefix depends only on the source item name, so it is the same for every
                // folder.
                var packagePrefix = artifactPackager.ComputePackageOutputPrefix(source.GetItemName());

                // A package is registered only for folders that have mapplets or transformations.
                if (!folder.Mapplets.IsEmpty || !folder.Transformations.IsEmpty)
                {
                    artifactPackager.RegisterPackage(folderPackageName, packagePrefix);
                }

                // Returns nothing in inline mode. Mapplets are then handled by
                // EmitScriptingMappletProcedures.
                var folderArtifacts = ProcessMapplets(folder, source.GetItemName(), sharedFolders, reportsBuilderForFile, allDefinitions, builder, folderPackageName, packagePrefix);

                // Reusable transformations are in folder.Transformations (not folder.Mapplets)
                ProcessReusableTransformations(folder, source.GetItemName(), sharedFolders, reportsBuilderForFile, allDefinitions, builder);

                var mappletArtifacts = folderArtifacts.ToList();
                // Empty lists are stored too, so ConvertFolder's lookup finds every folder.
                allArtifactsByFolder[folderPackageName] = mappletArtifacts;
            }

            return allArtifactsByFolder;
        }

        private static InformaticaSharedFolderContents[] GetSharedFolders(InfPcRepository repository, ILogger logger)
        {
            // Shared-folder contents are derived from all folders of the repository.
            return InfPcSharedFolders.From(repository.Folders, logger);
        }

        /// <summary>
        /// Builds, for each mapping name, its project variables. A variable is scoped to a mapping
        /// when the first ScopeHierarchy entry equals the name, ignoring case, and is folder-wide
        /// when the hierarchy is empty. For example, ScopeHierarchy of m_load then x goes only to
        /// M_LOAD, while SESSSTARTTIME goes to every mapping. Mapping-scoped variables come first.
        /// Non-project variables, and variables scoped to a name not in the list, are omitted.
        /// </summary>
        private static IDictionary<string, IEnumerable<EtlVariableDefinition>> BuildVariablesByMapping(
            IReadOnlyList<EtlVariableDefinition> allDefinitions,
            IEnumerable<string> mappingNames)
        {
            // The mapping names passed in are sanitized project keys, so scope entries must match
            // that form.
            var allProjectVariables = allDefinitions.Where(v => v.IsProjectVariable).ToList();
            var folderWideProjectVariables = allProjectVariables.Where(v => !v.ScopeHierarchy.Any()).ToList();
            var variablesByMapping = new Dictionary<string, IEnumerable<EtlVariableDefinition>>(System.StringComparer.OrdinalIgnoreCase);
            foreach (var mappingName in mappingNames)
            {
                var mappingSpecificVariables = allProjectVariables.Where(v =>
                    string.Equals(v.ScopeHierarchy.FirstOrDefault(), mappingName, System.StringComparison.OrdinalIgnoreCase));
                variablesByMapping[mappingName] =
                    mappingSpecificVariables.Concat(folderWideProjectVariables).ToList();
            }
            return variablesByMapping;
        }

        /// <summary>
        /// Converts the folder's mapplets into dbt macros, skipping mapplets already claimed for macro generation
        /// </summary>
        private IEnumerable<IDbtArtifact> ProcessMapplets(
            InfPcFolder folder,
            string sourceFileName,
            InformaticaSharedFolderContents[] sharedFolders,
            IEtlAssessmentBuilderForFile etlAssessmentBuilderForFile,
            IReadOnlyList<EtlVariableDefinition> allDefinitions,
            AstSourceBuilder builder,
            string packageName,
            string packagePrefix)
        {
            // Inline mode converts mapplets to scripting procedures instead, so no dbt macros are
            // produced here.
            if (context.InlineSqlModeEnabled)
            {
                return Enumerable.Empty<IDbtArtifact>();
            }

            var rawFolderName = folder.Name.GetName();
            var folderName = InfPcNameUtilities.GetFormattedFullNameForDdl(rawFolderName);

            // Skip any mapplet whose macro generation has already been claimed under the same folder and name.
            var mappletsToConvert = folder.Mapplets.Where(mapplet =>
            {
                // Claiming happens eagerly when ToList runs. The tracker is run-wide, so the first
                // folder or source to claim a name wins and later ones skip that mapplet.
                var mappletName = mapplet.Name.Value.AsString() ?? string.Empty;
                return context.ReusableTransformationTracker.TryClaimMacroGeneration(
                    InfPcSharedObjectNaming.BuildName(rawFolderName, mappletName));
            }).ToList();

            // Empty when the folder has no mapplets or when every one was already claimed.
            if (!mappletsToConvert.Any())
            {
                context.Logger.LogInformation("No new mapplets to process in folder: {FolderName} (duplicates skipped)", folder.Name.GetName());
                return Enumerable.Empty<IDbtArtifact>();
            }

            context.Logger.LogInformation("Processing {Count} mapplet(s) in folder: {FolderName}", mappletsToConvert.Count, folder.Name.GetName());

            var mappletContext = new InfPcMappletConversionContext
            {
                Folder = folder,
                SourceFileName = sourceFileName,
                SharedFolders = sharedFolders,
                EtlAssessmentBuilderForFile = etlAssessmentBuilderForFile,
                AllDefinitions = allDefinitions,
                Decorable = builder
            };
            var dbtMacros = new List<IDbtArtifact>();
            foreach (var mapplet in mappletsToConvert)
            {
                // Each mapplet is converted separately, so its shared-models macro can be recorded
                // under its own name.
                var macrosForMapplet = context.MappletConverter
                    .ConvertMapplets([mapplet], mappletContext)
                    .ToList();
                dbtMacros.AddRange(macrosForMapplet);

                // Only the first macro in shared_models is recorded for a mapplet. Mapplets
                // without one are not recorded.
                var sharedModelMacro = macrosForMapplet.OfType<DbtMacro>().FirstOrDefault(m =>
                    string.Equals(m.Subfolder, "shared_models", System.StringComparison.OrdinalIgnoreCase));
                if (sharedModelMacro is not null)
                {
                    var mappletName = InfPcNameUtilities.GetFormattedFullNameForDdl(mapplet.Name.Value.AsString() ?? string.Empty);
                    // The record key is the formatted folder and mapplet names joined by a dot,
                    // together with the package prefix and name.
                    conversionOutputRecorder.RecordMapplet(
                        $"{folderName}.{mappletName}",
                        sharedModelMacro,
                        packagePrefix,
                        packageName);
                }
            }
            return dbtMacros;
        }

        /// <summary>
        /// Inline-mode counterpart of ProcessMapplets. For each claimed mapplet it records an
        /// inline union plan, an inline router, or builds a procedure. It returns the procedure and
        /// mapping units to attach to the folder.
        /// </summary>
        private List<ISnowflakeEtlOrchestrationUnit> EmitScriptingMappletProcedures(
            InfPcFolder folder,
            AstSource source,
            InformaticaSharedFolderContents[] sharedFolders,
            IReadOnlyList<EtlVariableDefinition> allDefinitions,
            AstSourceBuilder builder,
            IEtlAssessmentBuilderForFile reportsBuilderForFile,
            IDictionary<string, InfPcMappletInlinePlan> inlineUnionMappletsByDefinitionName,
            Dictionary<string, InfPcRouterTransformation> inlineRouterMappletsByName)
        {
            var emittedUnits = new List<ISnowflakeEtlOrchestrationUnit>();
            // With no scripting converter nothing is claimed, so the mapplets remain free for
            // other paths.
            if (context.MappletScriptingConverter is null)
            {
                return emittedUnits;
            }

            var folderName = folder.Name.GetName();
            var mappletsToConvert = folder.Mapplets.Where(mapplet =>
            {
                // Dissolvable mapplets are excluded before claiming, so they are never claimed
                // here. They are dissolved into each mapping in ConvertFolder instead.
                if (InfPcExtensionUtils.IsDissolvableLookupMapplet(mapplet))
                {
                    return false;
                }
                if (InfPcExtensionUtils.IsDissolvablePassiveMapplet(mapplet))
                {
                    return false;
                }
                var mappletName = mapplet.Name.Value.AsString() ?? string.Empty;
                return context.ReusableTransformationTracker.TryClaimMacroGeneration(
                    InfPcSharedObjectNaming.BuildName(folderName, mappletName));
            }).ToList();

            if (mappletsToConvert.Count == 0)
            {
                return emittedUnits;
            }

            var mappletContext = new InfPcMappletConversionContext
            {
                Folder = folder,
                SourceFileName = source.GetItemName(),
                SharedFolders = sharedFolders,
                EtlAssessmentBuilderForFile = reportsBuilderForFile,
                AllDefinitions = allDefinitions,
                Decorable = builder
            };

            foreach (var mapplet in mappletsToConvert)
            {
                // Checked in order: union plan, then router, then procedure. An inlined mapplet
                // emits no unit here and is merged into the mappings that use it.
                if (context.MappletScriptingConverter.TryGetInlineUnionMapplet(mapplet, mappletContext, out var inlineUnionPlan)
                    && inlineUnionPlan.HasValue)
                {
                    var definitionName = mapplet.Name.GetName();
                    inlineUnionMappletsByDefinitionName[definitionName] = inlineUnionPlan.Value;
                    continue;
                }

                if (context.MappletScriptingConverter.TryGetInlineRouter(mapplet, mappletContext, out var inlineRouter) && inlineRouter is not null)
                {
                    inlineRouterMappletsByName[mapplet.Name.GetName()] = inlineRouter;
                    continue;
                }

                // Mapping units from the converter are kept even when no procedure statement is
                // produced.
                var procedureStatement = context.MappletScriptingConverter.BuildMappletProcedure(mapplet, mappletContext, out var mappletMappingUnits);
                emittedUnits.AddRange(mappletMappingUnits);

                if (procedureStatement is null)
                {
                    continue;
                }

                // The procedure is pretty-printed and emitted as a shared object named from the
                // folder and mapplet names.
                var prettyPrintedContent = context.PrettyPrinterService.PrettyPrintCode(procedureStatement);
                var procedureName = InfPcMappletProcedureBuilder.FormatProcedureName(folder.Name.GetName(), mapplet.Name.GetName());
                emittedUnits.Add(new SharedObjectSnowflakeUnit(procedureName, source.GetItemName(), prettyPrintedContent));
            }

            return emittedUnits;
        }

        /// <summary>
        /// Records reusable Sequence instances used in this folder's mappings with the tracker. It
        /// then passes the folder's reusable transformations to the data-flow strategy.
        /// </summary>
        private void ProcessReusableTransformations(
            InfPcFolder folder,
            string sourceFileName,
            InformaticaSharedFolderContents[] sharedFolders,
            IEtlAssessmentBuilderForFile etlAssessmentBuilderForFile,
            IReadOnlyList<EtlVariableDefinition> allDefinitions,
            AstSourceBuilder builder)
        {
            foreach (var mapping in folder.Mappings)
            {
                foreach (var instance in mapping.Instances)
                {
                    // Only instances whose type is Sequence and whose Reusable flag is YES, both
                    // ignoring case, are recorded.
                    if (string.Equals(instance.TransformationType.Value?.Value.AsString(), "Sequence", System.StringComparison.OrdinalIgnoreCase) &&
                        string.Equals(instance.Reusable.Value?.Value.AsString(), "YES", System.StringComparison.OrdinalIgnoreCase))
                    {
                        var transformationName = instance.TransformationName.Value?.Value.AsString();
                        // Instances with no transformation name are skipped.
                        if (!string.IsNullOrWhiteSpace(transformationName))
                        {
                            context.ReusableTransformationTracker.RecordReusableInstance(
                                InfPcNameUtilities.GetFormattedFullNameForDdl(transformationName));
                        }
                    }
                }
            }

            // 1. Identify reusable transformations
            var reusableTransformations = folder.Transformations.Where(t =>
                t.Reusable.Value?.Value.AsString()?.Equals("YES", System.StringComparison.OrdinalIgnoreCase) == true
            ).ToList();

            // The Sequence recording above still happens when the folder has no reusable
            // transformations.
            if (reusableTransformations.Count == 0)
            {
                return;
            }

            context.Logger.LogInformation("Registering {Count} reusable transformation(s) in folder: {FolderName}", reusableTransformations.Count, folder.Name.GetName());

            var mappletContext = new InfPcMappletConversionContext
            {
                Folder = folder,
                SourceFileName = sourceFileName,
                SharedFolders = sharedFolders,
                EtlAssessmentBuilderForFile = etlAssessmentBuilderForFile,
                AllDefinitions = allDefinitions,
                Decorable = builder
            };

            // 2. Process inner mappings using the strategy
            dataFlowStrategy.ProcessReusableTransformation(reusableTransformations, mappletContext);
        }

        /// <summary>
        /// Converts worklets not yet registered for this folder. It records each one's output path,
        /// and returns the units produced with a stored-procedure context.
        /// </summary>
        private IEnumerable<ISnowflakeEtlOrchestrationUnit> ProcessWorklets(
            InfPcFolder folder,
            InfPcOrchestrationConversionContext orchestrationContext)
        {
            var folderName = InfPcNameUtilities.GetFormattedFullNameForDdl(folder.Name.GetName());

            // Registration happens eagerly when ToList runs. A worklet whose formatted folder and
            // name key is already registered is skipped, even if it comes from another source.
            var worklets = folder.Worklets.Where(worklet =>
            {
                var workletName = InfPcNameUtilities.GetFormattedFullNameForDdl(worklet.Name.Value.AsString() ?? string.Empty);
                var workletKey = new WorkletKey(folderName, workletName);
                return context.WorkletTracker.TryRegisterWorklet(workletKey);
            }).ToList();

            if (!worklets.Any())
            {
                return Enumerable.Empty<ISnowflakeEtlOrchestrationUnit>();
            }

            foreach (var worklet in worklets)
            {
                var workletName = InfPcNameUtilities.GetFormattedFullNameForDdl(worklet.Name.Value.AsString() ?? string.Empty);
                // For example, folder F and worklet W give key F.W and the file
                // reusable_orchestrators/F_W.sql, with an empty issue list.
                var logicalKey = $"{folderName}.{workletName}";
                var procedureName = $"{folderName}_{workletName}";
                context.OutputTracker.RecordWorklet(
                    logicalKey,
                    new InfPcExecutableConversionRecord(
                        Snowflake.SnowConvert.CodeUnitRegistry.TargetFormat.Sql,
                        $"reusable_orchestrators/{procedureName}.sql",
                        procedureName,
                        System.Array.Empty<InfPcExecutableIssue>(),
                        "procedure"));
            }

            context.Logger.LogInformation("Processing {Count} worklet(s) in folder: {FolderName}", worklets.Count, folder.Name.GetName());

            // Copies the shared context but sets IsGeneratingStoredProcedure, so the parent
            // context's settings are left unchanged.
            var workletContext = new InfPcOrchestrationConversionContext(
                orchestrationContext.InputFilePath,
                new MigrationPathInfo(orchestrationContext.EtlInputPath, orchestrationContext.OutputPath),
                orchestrationContext.AssessmentInfoBuilder,
                folder,
                orchestrationContext.FileName,
                context.FileSystemService,
                orchestrationContext.DecoratedSource)
            {
                AllDefinitions = orchestrationContext.AllDefinitions,
                AllFolders = orchestrationContext.AllFolders,
                RepositoryName = orchestrationContext.RepositoryName,
                IsGeneratingStoredProcedure = true,
            };

            return context.WorkletOrchestrationConverter.ConvertOrchestrators(worklets, workletContext);
        }

        /// <summary>
        /// Scans SQL Transform queries in the folder for literal <c>~NAME~</c> tokens
        /// that are not wired to a port of that transformation. Each such token is
        /// pre-injected into <paramref name="allDefinitions"/> as a project-scope
        /// synthetic variable so the downstream renderers include it.
        /// </summary>
        private static void PreInjectSqlTransformSyntheticVariables(
            InfPcFolder folder,
            List<EtlVariableDefinition> allDefinitions)
        {
            // Deduplicates only the tokens this method adds, across all mappings of the folder.
            // Names already in the list are not checked.
            var existing = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            foreach (var mapping in folder.Mappings)
            {
                foreach (var instance in mapping.Transformations)
                {
                    // Only Custom Transformations using the SQL Transform template are scanned;
                    // both comparisons are case-sensitive.
                    if (instance.Type.Value.AsString() != "Custom Transformation")
                    {
                        continue;
                    }

                    if (instance.TemplateName.Value?.Value.AsString() != "SQL Transform")
                    {
                        continue;
                    }

                    var query = GetSqlTransformQuery(instance);
                    // A query bound to a full-query port is skipped, so its tokens are not treated
                    // as variables.
                    if (DbtGeneration.Translations.InfPcSqlTransformTildeBinding.TryGetFullQueryPort(query, out _))
                    {
                        continue;
                    }

                    var sqTransformName = instance.Name.Value.AsString();
                    var wiredPorts = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
                    // Ports count as wired when any connector targets this instance by name,
                    // ignoring case, and names a non-empty field.
                    foreach (var connector in mapping.Connectors)
                    {
                        if (!string.Equals(connector.ToInstance.Value.AsString(), sqTransformName, System.StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        var toField = connector.ToField.Value.AsString();
                        if (!string.IsNullOrEmpty(toField))
                        {
                            wiredPorts.Add(toField);
                        }
                    }

                    // A token named after a wired port is left to the port binding, not turned
                    // into a variable.
                    foreach (var name in Transformations.InformaticaToModel.InfPcSqlTransformTildeVariables.Extract(query))
                    {
                        if (wiredPorts.Contains(name))
                        {
                            continue;
                        }

                        if (!existing.Add(name))
                        {
                            continue;
                        }

                        // Injected as a folder-wide VARCHAR project variable with an empty value,
                        // so BuildVariablesByMapping gives it to every mapping.
                        allDefinitions.Add(new EtlSyntheticVariableDefinition
                        {
                            Id = name,
                            Name = name,
                            DataType = "VARCHAR",
                            Value = string.Empty,
                            Scope = string.Empty,
                            Namespace = string.Empty,
                            IsParameter = false,
                            IsProjectVariable = true,
                            ScopeHierarchy = System.Array.Empty<string>(),
                        });
                    }
                }
            }
        }

        /// <summary>
        /// For each workflow, converts all nested worklets and prepends their code to the workflow
        /// unit with the matching file name. Other units pass through unchanged.
        /// </summary>
        private List<ISnowflakeEtlOrchestrationUnit> EmbedInlineWorkletProcedures(
            InfPcFolder folder,
            InfPcOrchestrationConversionContext orchestrationContext,
            List<ISnowflakeEtlOrchestrationUnit> workflowUnits)
        {
            var inlineContentsByWorkflowFileName = new Dictionary<string, List<string>>(System.StringComparer.OrdinalIgnoreCase);
            foreach (var workflow in folder.Workflows)
            {
                // Each workflow gets its own worklet context below.
                var inlineWorklets = CollectInlineWorklets(workflow.Worklets).ToList();
                if (inlineWorklets.Count == 0)
                {
                    continue;
                }

                var workletContext = new InfPcOrchestrationConversionContext(
                    orchestrationContext.InputFilePath,
                    new MigrationPathInfo(orchestrationContext.EtlInputPath, orchestrationContext.OutputPath),
                    orchestrationContext.AssessmentInfoBuilder,
                    folder,
                    orchestrationContext.FileName,
                    context.FileSystemService,
                    orchestrationContext.DecoratedSource)
                {
                    AllDefinitions = orchestrationContext.AllDefinitions,
                    AllFolders = orchestrationContext.AllFolders,
                    RepositoryName = orchestrationContext.RepositoryName,
                    IsGeneratingStoredProcedure = true,
                };

                // Blank worklet outputs are dropped. A workflow whose worklets all produce nothing
                // is left alone.
                var workletContents = context.WorkletOrchestrationConverter
                    .ConvertOrchestrators(inlineWorklets, workletContext)
                    .Select(unit => unit.Content)
                    .Where(content => !string.IsNullOrWhiteSpace(content))
                    .ToList();

                if (workletContents.Count == 0)
                {
                    continue;
                }

                // The key must equal the FileName of the workflow's unit, or the contents are
                // never merged.
                var workflowFileName = Utils.EtlNameUtilities.BuildSqlFileName(workflow.GetName());
                inlineContentsByWorkflowFileName[workflowFileName] = workletContents;
            }

            if (inlineContentsByWorkflowFileName.Count == 0)
            {
                return workflowUnits;
            }

            var combinedUnits = new List<ISnowflakeEtlOrchestrationUnit>(workflowUnits.Count);
            foreach (var unit in workflowUnits)
            {
                // Remove consumes each entry, so only the first unit with a given file name is
                // merged. Entries that match no unit are discarded.
                if (!inlineContentsByWorkflowFileName.Remove(unit.FileName, out var inlineContents))
                {
                    combinedUnits.Add(unit);
                    continue;
                }

                // Worklet code comes before the workflow code, separated by blank lines. Worklets
                // A and B with workflow W give A, B, then W.
                var combinedBody = string.Join(
                    System.Environment.NewLine + System.Environment.NewLine,
                    inlineContents.Append(unit.Content));
                // The merged unit replaces the original as an orchestrator named after the file
                // without its extension.
                var procedureName = System.IO.Path.GetFileNameWithoutExtension(unit.FileName);
                combinedUnits.Add(new SnowflakeEtlOrchestrator(
                    procedureName,
                    unit.SourceFileName,
                    combinedBody));
            }

            return combinedUnits;
        }

        /// <summary>
        /// Yields worklets depth-first, with each parent before its children. W1 containing W2,
        /// which contains W3, followed by W4, yields W1, W2, W3, W4.
        /// </summary>
        private static IEnumerable<InfPcWorklet> CollectInlineWorklets(IEnumerable<InfPcWorklet> worklets)
        {
            foreach (var worklet in worklets)
            {
                yield return worklet;
                foreach (var nested in CollectInlineWorklets(worklet.Worklets))
                {
                    yield return nested;
                }
            }
        }

        /// <summary>
        /// Returns the first metadata extension named exactly SQL_Query, decoded.
        /// </summary>
        private static string GetSqlTransformQuery(InfPcTransformation transformationDef)
        {
            foreach (var extension in transformationDef.MetadataExtensions)
            {
                if (extension.Name.Value.AsString() == "SQL_Query")
                {
                    // The stored query is HTML-encoded, so entities such as &lt; are decoded to
                    // their characters before tokens are extracted.
                    return System.Net.WebUtility.HtmlDecode(extension.Value.Value.AsString() ?? string.Empty);
                }
            }

            // Empty when no such extension exists. Token extraction then has nothing to scan.
            return string.Empty;
        }
    }
}
