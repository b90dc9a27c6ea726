/*
 * Builds code unit registry entries for an InfPc conversion: one entry for each workflow and one
 * for each mapping in the inventory. Each entry gets source, artifacts and converted file pointers
 * and a successful conversion status. Execute validates and opens the registry, loads its caches,
 * and builds every entry before writing any, so part ids can first be copied from existing entries
 * that share the same source path. After one batch upsert it creates entries for missing
 * referenced units, updates dependencies, then wires part and workflow-to-mapping dependencies
 * from the entries it built. If one entry fails to build, the failure is logged and that entry is
 * dropped; any other failure is logged and ends Execute without throwing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data.Common;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Assessment.Mapping;
using Miberia.Snow.Assessment.Providers;
using Miberia.Snow.Assessment.Resolvers;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Registry.Providers;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

/// <summary>
/// InfPc registry conversion logic. Builds the code unit registry entries for the converted
/// workflows and mappings, stamps their <c>files.*</c> pointers and conversion status, and
/// wires the dependencies between them.
/// </summary>
[Export(typeof(IRegistryStrategy))]
public class InfPcRegistryConversion : IRegistryStrategy
{
    private readonly ILogger logger;
    private readonly IMigrationDataService migrationDataService;
    private readonly IObjectReferenceCalculator referenceCalculator;
    private readonly IInfPcCodeUnitInventory infPcInventory;
    private readonly ICodeUnitBuilderResolver builderResolver;
    private readonly ISymbolTableProvider symbolTableProvider;
    private readonly IInfPcExecutableOutputTracker outputTracker;
    private readonly IMappletIssueRegistry mappletIssueRegistry;
    private readonly IInfPcMappingTransformationIssueRegistry transformationIssueRegistry;
    private readonly IEwiInformationService ewiInformationService;
    private readonly ISnowExecutionResult executionResult;
    private readonly IRegistryValidator registryValidator;
    /// <summary>
    /// Imported as a set and handed to LoadReferencesCache when the registry caches are loaded.
    /// </summary>
    private readonly IEnumerable<IReferenceKeyResolver> referenceKeyResolvers;
    /// <summary>
    /// Used two ways: RegistryOperations receives it, and it computes checksums of converted
    /// procedure files under the engine ETL output folder.
    /// </summary>
    private readonly IFileChecksumComputer checksumComputer;

    /// <summary>
    /// MEF composition supplies every dependency; the constructor only stores them and does no
    /// work.
    /// </summary>
    [ImportingConstructor]
    public InfPcRegistryConversion(
        ILogger logger,
        IMigrationDataService migrationDataService,
        IObjectReferenceCalculator referenceCalculator,
        IInfPcCodeUnitInventory infPcInventory,
        ICodeUnitBuilderResolver builderResolver,
        ISymbolTableProvider symbolTableProvider,
        IInfPcExecutableOutputTracker outputTracker,
        IMappletIssueRegistry mappletIssueRegistry,
        IInfPcMappingTransformationIssueRegistry transformationIssueRegistry,
        IEwiInformationService ewiInformationService,
        ISnowExecutionResult executionResult,
        IRegistryValidator registryValidator,
        [ImportMany] IEnumerable<IReferenceKeyResolver> referenceKeyResolvers,
        IFileChecksumComputer checksumComputer)
    {
        this.logger = logger;
        this.migrationDataService = migrationDataService;
        this.referenceCalculator = referenceCalculator;
        this.infPcInventory = infPcInventory;
        this.builderResolver = builderResolver;
        this.symbolTableProvider = symbolTableProvider;
        this.outputTracker = outputTracker;
        this.mappletIssueRegistry = mappletIssueRegistry;
        this.transformationIssueRegistry = transformationIssueRegistry;
        this.ewiInformationService = ewiInformationService;
        this.executionResult = executionResult;
        this.registryValidator = registryValidator;
        this.referenceKeyResolvers = referenceKeyResolvers;
        this.checksumComputer = checksumComputer;
    }

    /// <summary>
    /// Position of this strategy among the exported IRegistryStrategy implementations; the caller
    /// decides how the value is compared.
    /// </summary>
    public int Order => 200;

    public bool IsApplicable()
    {
        var workFlow = this.migrationDataService.EngineWorkFlow;
        // This runs only for a conversion (as SsisRegistryConversion), and only when the inventory holds at least
        // one workflow. A project with mappings but no workflows is skipped.
        return (workFlow == EngineWorkFlow.RegularConversion || workFlow == EngineWorkFlow.OverrideConversion) &&
               this.infPcInventory.GetAllWorkflows().Count > 0;
    }

    public void Execute()
    {
        // If the helper decides from the validation result that the write must be skipped, Execute
        // returns before the registry is opened or any entry is built.
        if (RegistryOperations.ShouldSkipRegistryWrite(registryValidator.Validate(), logger, executionResult))
        {
            return;
        }

        try
        {
            // Use the symbol key factory of the source language so inventory paths match the registry keys.
            var ansiResolver = (IAnsiSymbolResolver)symbolTableProvider.GetSymbolTable(migrationDataService.SourceLanguage).CreateSymbolResolver();
            // The using declaration disposes the operations object when the try block ends,
            // including on the early return after a failed open.
            using var ops = new RegistryOperations(
                logger,
                referenceCalculator,
                ansiResolver.KeyFactory,
                checksumComputer: checksumComputer);

            // If the registry cannot be opened or initialised at the project path, nothing is
            // built or written.
            if (!ops.TryOpenOrInit(migrationDataService.ProjectPath))
            {
                logger.LogError("[CUR-INFPC] Error opening the code unit registry.");
                return;
            }

            // Both caches are loaded once, before entries are built and written below.
            ops.LoadExistingUnitsCache();
            ops.LoadReferencesCache(referenceKeyResolvers);

            string projectPath = migrationDataService.ProjectPath;
            // The ?? falls back only when EtlInputPath is null, not when it is empty. The
            // resulting relative path becomes the etlFolderName used for every source file
            // pointer.
            string etlFolderName = migrationDataService.EtlInputPath ?? migrationDataService.InputPath;
            string relativeFolderPath = RegistryOperations.GetRelativeFolderPath(projectPath, etlFolderName);
            // Null when ArtifactsPath is blank or whitespace; StampConvertedUnit then leaves the
            // Artifacts pointer of each entry untouched.
            string? artifactsFolderName = string.IsNullOrWhiteSpace(migrationDataService.ArtifactsPath)
                ? null
                : RegistryOperations.GetRelativeFolderPath(projectPath, migrationDataService.ArtifactsPath);
            // Converted files are rooted at EtlTargetBasePath, relative to the project path.
            string? etlTargetFolderName = string.IsNullOrWhiteSpace(migrationDataService.EtlTargetBasePath)
                ? null
                : RegistryOperations.GetRelativeFolderPath(projectPath, migrationDataService.EtlTargetBasePath);
            string converterVersion = migrationDataService.AppVersion;
            // For example, OutputPath "out" gives "out/ETL" (joined with the platform separator).
            // A blank OutputPath gives null, and no procedure checksum is computed for mappings.
            string? engineEtlOutputBase = BuildEngineEtlOutputBase(migrationDataService.OutputPath);

            // Only workflows go through this provider; mappings are built by the static
            // InfPcCodeUnitBuilder.
            var builderProvider = builderResolver.Resolve(CodeUnitBuilderProviderKind.InfPc);
            // entries holds workflow and mapping units keyed by source relative path, for the
            // batch upsert. conversionEntries holds only workflows, and mappingEntries only
            // mapping units, for the dependency populators.
            var entries = new List<(string originKey, CodeUnit codeUnit)>();
            var conversionEntries = new List<(string originKey, CodeUnit codeUnit)>();

            // A workflow whose entry fails to build comes back as null and is left out of every
            // list.
            foreach (var workflow in infPcInventory.GetAllWorkflows().Values)
            {
                var conversionEntry = BuildConversionEntry(
                    workflow,
                    builderProvider,
                    ansiResolver,
                    relativeFolderPath,
                    etlTargetFolderName,
                    artifactsFolderName,
                    converterVersion);

                if (conversionEntry is not null)
                {
                    entries.Add((workflow.RelativeFilePath, conversionEntry));
                    conversionEntries.Add((workflow.RelativeFilePath, conversionEntry));
                }
            }

            var mappingEntries = new List<CodeUnit>();
            // Mappings are handled after all workflows, so in entries the workflow units come
            // first.
            foreach (var mapping in infPcInventory.GetAllMappings().Values)
            {
                var conversionEntry = BuildMappingConversionEntry(
                    mapping,
                    relativeFolderPath,
                    etlTargetFolderName,
                    artifactsFolderName,
                    converterVersion,
                    engineEtlOutputBase);

                if (conversionEntry is not null)
                {
                    entries.Add((mapping.RelativeFilePath, conversionEntry));
                    mappingEntries.Add(conversionEntry);
                }
            }

            // Reuse the part ids of the existing registry entries so they stay stable across runs.
            ReusePartIdsFromExistingEntries(ops, entries);

            // Writes the workflow and mapping entries in one batch, after their part ids have been
            // copied from existing entries.
            ops.UpsertBatchAndTrack(entries, RegistryWriteOptions.NoChecksumOptions, false);
            // Called after the upsert and before dependencies are updated.
            ops.CreateBatchMissingEntries(ops.GetDeduplicatedMissingReferences());
            ops.UpdateDependenciesBatch(RegistryWriteOptions.NoChecksumOptions);

            // Wire the part dependencies and the workflow-to-mapping dependencies.
            InfPcRegistryPartDependencyPopulator.Populate(ops, mappingEntries, referenceCalculator, logger);
            // Needs both the workflow inventory and the built entries, so it runs only after every
            // entry is written and the batch dependency update is done.
            InfPcWorkflowMappingDependencyPopulator.Populate(
                ops,
                infPcInventory.GetAllWorkflows(),
                conversionEntries,
                mappingEntries,
                referenceCalculator,
                logger);
        }
        catch (Exception ex)
        {
            // Swallowed after logging, so a registry failure does not propagate out of Execute.
            logger.LogError(ex, "[CUR-INFPC] Error updating InfPc code unit registry. {Message}", ex.Message);
        }
    }

    /// <summary>
    /// Builds a workflow entry. It finds the converted target path, collects the tracker's task
    /// records and adds worklet records, wraps these in an InfPcCodeUnitItem for the builder
    /// provider, then stamps file pointers and status. Returns null on any exception.
    /// </summary>
    private CodeUnit? BuildConversionEntry(
        InfPcWorkflowMetadata workflow,
        ICodeUnitBuilderProvider builderProvider,
        IAnsiSymbolResolver resolver,
        string etlFolderName,
        string? etlTargetFolderName,
        string? artifactsFolderName,
        string converterVersion)
    {
        try
        {
            // These stay null and empty when no target folder is configured, and the builder is
            // then called with an empty target path.
            string? conversionFilePath = null;
            string targetPath = string.Empty;

            // The CUR file pointer is the converted path of the workflow under the target folder.
            string relativeDirectory = EtlOrchestratorTargetPath.FromSourceFile(workflow.RelativeFilePath);
            if (!string.IsNullOrEmpty(etlTargetFolderName))
            {
                conversionFilePath = etlTargetFolderName;
                // conversionFilePath holds just the target folder, while targetPath joins that
                // folder with the workflow's converted directory.
                targetPath = RegistryOperations.BuildConvertedFilePath(etlTargetFolderName, relativeDirectory);
            }

            // Worklet records are written into this same dictionary below, keyed by task name; an
            // existing record under that name is replaced.
            var outputRecords = outputTracker.GetTasksForWorkflow(workflow.RelativeFilePath);

            // Make sure every worklet task has a record, so the item sees it as a converted part.
            foreach (var task in workflow.Tasks)
            {
                // The comparison ignores case, so "worklet" or "Worklet" also match.
                if (string.Equals(task.TaskType, "WORKLET", StringComparison.OrdinalIgnoreCase))
                {
                    var workletRecord = outputTracker.GetWorklet(task.Name);
                    if (workletRecord is null)
                    {
                        // No tracker record — synthesize a placeholder procedure record.
                        outputRecords[task.Name] = new InfPcExecutableConversionRecord(
                            TargetFormat.Procedure,
                            relativeDirectory,
                            null,
                            Array.Empty<InfPcExecutableIssue>(),
                            "procedure");
                    }
                    else
                    {
                        // There is a real record in the tracker: track it under the task name.
                        outputRecords[task.Name] = workletRecord;
                    }
                }
            }

            var item = new InfPcCodeUnitItem(
                workflow,
                outputRecords,
                conversionFilePath);
            var buildContext = new CodeUnitBuildContext(
                item,
                resolver,
                null);
            var entry = builderProvider.BuildForTarget(buildContext, targetPath, true);

            // With convertedOutputIsPerUnitFolder false, the artifacts pointer is built by
            // BuildArtifactsFolderPath.
            StampConvertedUnit(entry, workflow.RelativeFilePath, etlFolderName, artifactsFolderName, converterVersion, convertedOutputIsPerUnitFolder: false);
            return entry;
        }
        catch (Exception ex)
        {
            logger.LogError(ex,
                "Error creating InfPc conversion registry entry for {RelativeFilePath}: {Message}",
                workflow.RelativeFilePath,
                ex.Message);
            // Null tells Execute to leave this workflow out of the registry batch.
            return null;
        }
    }

    /// <summary>
    /// Converted path of a mapping under <paramref name="etlTargetFolderName"/>: the SQL file of the
    /// formatted procedure name for procedures, otherwise the mapping name in the source directory.
    /// </summary>
    public static string BuildMappingConvertedPath(string? etlTargetFolderName, string relativeFilePath, bool isProcedure)
    {
        // Without a target folder there is no converted pointer, and callers receive an empty
        // path.
        if (string.IsNullOrEmpty(etlTargetFolderName))
        {
            return string.Empty;
        }

        // Falls back to an empty directory when GetDirectoryName returns null.
        var directoryPath = Path.GetDirectoryName(relativeFilePath) ?? string.Empty;
        var fileNameNoExt = Path.GetFileNameWithoutExtension(relativeFilePath);

        if (isProcedure)
        {
            // For example, "dir/MyMap.xml" as a procedure gives target/dir/ plus the SQL file name
            // built from the formatted procedure name. As a non-procedure it gives
            // target/dir/MyMap.
            var formattedProcedureName = InfPcMappingProcedureBuilder.FormatProcedureName(fileNameNoExt);
            return RegistryPath.Combine(etlTargetFolderName, directoryPath, EtlNameUtilities.BuildSqlFileNameFromSqlIdentifier(formattedProcedureName));
        }

        return RegistryPath.Combine(etlTargetFolderName, directoryPath, fileNameNoExt);
    }

    /// <summary>
    /// Converted path for a mapping, following the writer-tracked output record so the
    /// registry pointer matches the file on disk.
    /// </summary>
    public static string BuildMappingConvertedPath(
        string? etlTargetFolderName,
        string relativeFilePath,
        InfPcExecutableConversionRecord record,
        bool consolidateDbtProjects = false,
        string? consolidatedProjectFolderName = null)
    {
        if (string.IsNullOrEmpty(etlTargetFolderName))
        {
            return string.Empty;
        }

        // Task mappings use the target path written by the converter.
        if (record.TargetObjectType == "task")
        {
            return RegistryOperations.BuildConvertedFilePath(etlTargetFolderName, record.TargetPath);
        }

        // Only the exact string "procedure" counts; any other value, including null, takes the
        // non-procedure paths.
        var isProcedure = record.TargetObjectType == "procedure";

        // Consolidated projects place non-procedure mappings under
        // <directory>/<projectFolder>/models/<Name>.
        if (consolidateDbtProjects && !isProcedure)
        {
            // For example, "sales/M1.xml" with project folder "P" gives target/sales/P/models/M1.
            var directoryPath = Path.GetDirectoryName(relativeFilePath) ?? string.Empty;
            var fileNameNoExt = Path.GetFileNameWithoutExtension(relativeFilePath);
            return RegistryPath.Combine(
                etlTargetFolderName,
                directoryPath,
                consolidatedProjectFolderName!,
                "models",
                fileNameNoExt);
        }

        // Non-consolidated mappings, and every procedure, fall through to the name-based overload.
        return BuildMappingConvertedPath(etlTargetFolderName, relativeFilePath, isProcedure);
    }

    /// <summary>
    /// ETL output folder of the engine, or null when no output path is set.
    /// </summary>
    public static string? BuildEngineEtlOutputBase(string? engineOutputPath)
    {
        // A whitespace-only path counts as unset, so no "ETL" folder is derived from it.
        if (!string.IsNullOrWhiteSpace(engineOutputPath))
        {
            return Path.Combine(engineOutputPath, "ETL");
        }

        return null;
    }

    /// <summary>
    /// Checksum of the converted procedure file under the engine ETL output folder;
    /// null for non-procedures or when there is no output folder.
    /// </summary>
    public static string? ComputeScriptingConvertedChecksum(
        IFileChecksumComputer checksumComputer,
        string? engineEtlOutputBase,
        string relativeFilePath,
        bool isProcedure)
    {
        // Non-procedures get no checksum here, so their Converted checksum stays whatever the
        // builder set.
        if (!isProcedure || string.IsNullOrEmpty(engineEtlOutputBase))
        {
            return null;
        }

        // Reuses the procedure branch of the path builder, with the engine output base in place of
        // the target folder, so the SQL file name matches the one written by the engine.
        var convertedFilePath = BuildMappingConvertedPath(engineEtlOutputBase, relativeFilePath, true);
        return checksumComputer.ComputeOrNull(convertedFilePath);
    }

    /// <summary>
    /// Builds a mapping entry from the tracker's mapping and mapplet records, applies mapplet and
    /// transformation issues, and stamps file pointers and status. For procedures it then replaces
    /// the Converted checksum with that of the engine output file. Returns null on any exception.
    /// </summary>
    private CodeUnit? BuildMappingConversionEntry(
        InfPcMappingMetadata mapping,
        string etlFolderName,
        string? etlTargetFolderName,
        string? artifactsFolderName,
        string converterVersion,
        string? engineEtlOutputBase)
    {
        try
        {
            // Looked up by source name, not path; the record may be null.
            var record = outputTracker.GetMapping(mapping.SourceName);
            // A missing record leaves isProcedure false, so no checksum is computed for this
            // mapping later.
            var isProcedure = record?.TargetObjectType == "procedure";

            // Converted path follows the writer's output record.
            var convertedPath = record is not null
                ? BuildMappingConvertedPath(etlTargetFolderName, mapping.RelativeFilePath, record, migrationDataService.ConsolidateDbtProjects, Snowflake.SnowConvert.EtlToDbt.Utils.InfPcNameUtilities.GetFormattedFullNameForDdl(mapping.OriginFolder))
                : string.Empty;

            // Build a lookup of per-mapplet output records so the builder can stamp them per mapplet part.
            var mappletRecords = new Dictionary<string, InfPcExecutableConversionRecord>(StringComparer.OrdinalIgnoreCase);
            // Mapplets without a tracker record are left out of the lookup, and repeated names
            // resolve to one key regardless of case.
            foreach (var mappletName in mapping.MappletParts)
            {
                var mappletRecord = outputTracker.GetMapplet(mappletName);
                if (mappletRecord is not null)
                {
                    mappletRecords[mappletName] = mappletRecord;
                }
            }

            var item = new InfPcMappingCodeUnitItem(mapping, record, mappletRecords);
            var entry = InfPcCodeUnitBuilder.BuildMappingForTarget(item, convertedPath, etlTargetFolderName);

            // Stamp per-mapplet and per-transformation issues.
            InfPcMappletCodeUnitPartIssues.Apply(entry, mappletIssueRegistry, ewiInformationService);
            InfPcMappingTransformationCodeUnitPartIssues.Apply(
                entry,
                mapping.RelativeFilePath,
                transformationIssueRegistry,
                ewiInformationService);

            // With convertedOutputIsPerUnitFolder true, the artifacts pointer is built by
            // BuildArtifactsFilePath rather than the folder variant.
            StampConvertedUnit(entry, mapping.RelativeFilePath, etlFolderName, artifactsFolderName, converterVersion, convertedOutputIsPerUnitFolder: true);

            // For procedures, take the Converted file's checksum from the converted file
            // in the engine ETL output folder.
            if (entry.Files?.Converted is { Path: { Length: > 0 } } converted)
            {
                var postConversionChecksum = ComputeScriptingConvertedChecksum(
                    checksumComputer,
                    engineEtlOutputBase,
                    mapping.RelativeFilePath,
                    isProcedure);
                // A null or empty checksum leaves the builder's value in place.
                if (!string.IsNullOrEmpty(postConversionChecksum))
                {
                    converted.Checksum = postConversionChecksum;
                }
            }

            return entry;
        }
        catch (Exception ex)
        {
            logger.LogError(ex,
                "Error creating InfPc mapping conversion registry entry for {RelativeFilePath}: {Message}",
                mapping.RelativeFilePath,
                ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Source is always replaced and Artifacts only when an artifacts folder is set. Existing Files
    /// and CodeStatus objects are kept through ??=, but Conversion is overwritten with SUCCESS and
    /// the given converter version, and the registration is stamped with the run's source id.
    /// </summary>
    private void StampConvertedUnit(
        CodeUnit entry,
        string relativeFilePath,
        string etlFolderName,
        string? artifactsFolderName,
        string converterVersion,
        bool convertedOutputIsPerUnitFolder)
    {
        entry.Files ??= new Files();
        entry.Files.Source = new FileEntry
        {
            Path = RegistryOperations.BuildSourceFilePath(etlFolderName, relativeFilePath)
        };

        if (!string.IsNullOrEmpty(artifactsFolderName))
        {
            entry.Files.Artifacts = new Artifacts
            {
                Path = convertedOutputIsPerUnitFolder
                    ? RegistryOperations.BuildArtifactsFilePath(artifactsFolderName, relativeFilePath)
                    : RegistryOperations.BuildArtifactsFolderPath(artifactsFolderName, relativeFilePath)
            };
        }

        entry.CodeStatus ??= new CodeStatus();
        entry.CodeStatus.Conversion = new Conversion
        {
            Status = OperationStatus.SUCCESS,
            ConverterVersion = converterVersion
        };

        RegistryOperations.StampRegistration(entry, migrationDataService.SourceId);
    }

    /// <summary>
    /// Matches each new entry to an existing one by its stamped Source path, so it must run after
    /// StampConvertedUnit and before the upsert. Entries without parts, or whose match has no
    /// parts, keep the ids the builder gave them.
    /// </summary>
    private static void ReusePartIdsFromExistingEntries(
        RegistryOperations ops,
        IEnumerable<(string originKey, CodeUnit codeUnit)> entries)
    {
        foreach (var (_, newCodeUnit) in entries)
        {
            if (newCodeUnit.Parts is not { Count: > 0 })
            {
                continue;
            }

            var existingCodeUnit = ops.FindExistingByPath(newCodeUnit.Files?.Source?.Path);
            if (existingCodeUnit?.Parts is { Count: > 0 })
            {
                InfPcPartIdReuse.CopyIds(existingCodeUnit.Parts, newCodeUnit.Parts);
            }
        }
    }
}
