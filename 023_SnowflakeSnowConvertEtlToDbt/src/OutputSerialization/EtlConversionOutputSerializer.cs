/*
 * Writes the converted output of each ETL input file under an ETL folder in the output path, and
 * collects data that spans files so it can be written once at the end. SerializeOutput handles one
 * file. It creates the file's folder and writes its orchestration units. It then either skips dbt
 * output for an inline SQL mode or routes the dbt artifacts by technology and consolidation flag:
 * into one project per data flow, into consolidated projects that are rewritten as each file
 * arrives, or into workload accumulators. Last, it merges FILE_FORMAT scripts and writes the land
 * stage. Calls may run in parallel, so ingestion sources, relational objects and workload groups
 * collect in lock-guarded fields. They are only emitted by FinalizeIngestionOutput,
 * FinalizeRelationalObjectOutput and FinalizeWorkloadDbtProject, which run after the
 * SerializeOutput calls.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Ingestion;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Openflow;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

namespace Snowflake.SnowConvert.EtlToDbt.OutputSerialization;

/// <summary>
/// Exported through MEF as the IEtlConversionOutputSerializer implementation. Every consolidated
/// dbt technology writer is imported as a collection, and CreateConsolidatedDbtProject picks from
/// it by technology each time a consolidated project is written.
/// </summary>
[Export(typeof(IEtlConversionOutputSerializer))]
[method: ImportingConstructor]
public class EtlConversionOutputSerializer(
    ILogger logger,
    IFileSystemService fileSystemService,
    ISnowflakeEtlOrchestrationUnitWriter orchestrationUnitWriter,
    IDbtProjectGenerator dbtProjectGenerator,
    IConsolidatedDbtProjectGenerator consolidatedDbtProjectGenerator,
    IMigrationDataService migrationDataService,
    IDatabaseIngestionConfigurationResolver databaseIngestionConfigurationResolver,
    IEtlEwiService etlEwiService,
    IWorkloadDbtProjectGenerator workloadDbtProjectGenerator,
    IWorkloadDbtProjectNameProvider workloadProjectNameProvider,
    [ImportMany] IEnumerable<IConsolidatedDbtTechnologyWriter> technologyWriters) : IEtlConversionOutputSerializer
{
    private readonly ILogger logger = logger;
    private readonly IFileSystemService fileSystemService = fileSystemService;
    private readonly ISnowflakeEtlOrchestrationUnitWriter orchestrationUnitWriter = orchestrationUnitWriter;
    private readonly IDbtProjectGenerator dbtProjectGenerator = dbtProjectGenerator;
    private readonly IConsolidatedDbtProjectGenerator consolidatedDbtProjectGenerator = consolidatedDbtProjectGenerator;
    private readonly IMigrationDataService migrationDataService = migrationDataService;
    private readonly IDatabaseIngestionConfigurationResolver databaseIngestionConfigurationResolver = databaseIngestionConfigurationResolver;
    private readonly IEtlEwiService etlEwiService = etlEwiService;
    /// <summary>
    /// Each of these flags is copied once, when the instance is built. A setting changed on the
    /// migration data service afterwards does not alter routing in SerializeOutput or
    /// CreateDbtProjects for this instance.
    /// </summary>
    private readonly bool simplifyInformaticaDataFlows = migrationDataService.InformaticaToSnowflakeScripting;
    private readonly bool ssisToSnowflakeScripting = migrationDataService.SsisToSnowflakeScripting;
    private readonly bool dataStageToSnowflakeScripting = migrationDataService.DataStageToSnowflakeScripting;
    /// <summary>
    /// For Informatica and SSIS, CreateDbtProjects checks consolidateAsSingleDbtProject before this
    /// flag, so when both are set the workload accumulator wins. DataStage only consults this flag.
    /// </summary>
    private readonly bool consolidateDbtProjects = migrationDataService.ConsolidateDbtProjects;
    private readonly bool consolidateAsSingleDbtProject = migrationDataService.ConsolidateAsSingleDbtProject;
    private readonly IWorkloadDbtProjectGenerator workloadDbtProjectGenerator = workloadDbtProjectGenerator;
    private readonly IWorkloadDbtProjectNameProvider workloadProjectNameProvider = workloadProjectNameProvider;
    /// <summary>
    /// Set the first time a rejected database-ingestion configuration is reported. Repeated
    /// FinalizeRelationalObjectOutput calls therefore add that EWI at most once per serializer
    /// instance.
    /// </summary>
    private bool databaseIngestionConfigurationIssueRegistered;
    /// <summary>
    /// Copied to a list once, so the imported sequence is not enumerated again on every writer
    /// lookup in CreateConsolidatedDbtProject.
    /// </summary>
    private readonly IReadOnlyList<IConsolidatedDbtTechnologyWriter> technologyWriters = technologyWriters.ToList();

    // Ingestion sources accumulated across SerializeOutput calls (e.g. multiple .dsx files).
    // Thread-safe because SnowConvert may process ETL files in parallel; FinalizeIngestionOutput
    // writes a single cross-source manifest once all files are done.
    private readonly object ingestionSourcesLock = new();
    /// <summary>
    /// Cleared only after the manifest and the Openflow files were written. If any of those steps
    /// throws, the sources stay in the list, and a later FinalizeIngestionOutput call writes them
    /// again together with any sources added since.
    /// </summary>
    private readonly List<IngestionSource> accumulatedIngestionSources = [];

    // Relational objects accumulated across SerializeOutput calls (for example, multiple .dsx files).
    private readonly object relationalObjectsLock = new();
    /// <summary>
    /// Cleared only after the contract, the landing DDL and the database Openflow files were all
    /// written. An exception leaves the list intact for another FinalizeRelationalObjectOutput
    /// call.
    /// </summary>
    private readonly List<RelationalObject> accumulatedRelationalObjects = [];

    // Guards the shared file_formats.sql, into which every SerializeOutput call merges
    // its FILE_FORMAT scripts.
    private readonly object fileFormatSerializationLock = new();

    // Land-stage DDL is written independently of ingestion-sources so every
    // ETL platform importer gets a standard land stage, regardless of whether
    // a per-source ingestion config was provided. The lock guards the stages/
    // write so the parallel SerializeOutput pool serializes cleanly. Idempotent:
    // every file writes the same literal content.
    private readonly object landStageSerializationLock = new();

    // SerializeOutput may run in parallel, so the accumulated consolidated projects
    // are guarded by the locks below.
    private readonly object consolidatedFolderProjectsLock = new();
    /// <summary>
    /// Keyed by the consolidated project's output path, compared case-insensitively. Informatica
    /// files that resolve to the same folder project merge into one accumulator, even when the
    /// paths differ only in letter case.
    /// </summary>
    private readonly Dictionary<string, ConsolidatedFolderProject> consolidatedFolderProjects =
        new(StringComparer.OrdinalIgnoreCase);
    private readonly object consolidatedDataStageProjectsLock = new();
    /// <summary>
    /// DataStage uses the same path-keyed scheme. With an explicit project name, several input
    /// files can resolve to one output path and share one accumulator.
    /// </summary>
    private readonly Dictionary<string, ConsolidatedDataStageProject> consolidatedDataStageProjects =
        new(StringComparer.OrdinalIgnoreCase);

    // Data flows whose folder or package was converted with consolidate-as-single-dbt-project.
    // Keyed by "technology:folder-or-package-name": one workload dbt project is generated for
    // the whole migration, so the dictionary survives across SerializeOutput calls and is only
    // emitted on FinalizeWorkloadDbtProject. Thread-safe for the parallel pool.
    private readonly object workloadPackagesLock = new();
    /// <summary>
    /// SSIS packages replace their whole entry on each conversion. Informatica folders are merged
    /// with the earlier entry instead, because one folder's mappings may arrive from several files.
    /// </summary>
    private readonly Dictionary<string, WorkloadPackageArtifacts> accumulatedWorkloadPackages =
        new(StringComparer.OrdinalIgnoreCase);

    // Repositories that contributed their own data flows to each workload folder accumulator
    // (keyed like accumulatedWorkloadPackages). Same-named folders of different repositories
    // share one workload folder and one tag prefix. Recorded on every folder conversion;
    // only read - and the set only cleared - when the workload dbt project is finalized.
    private readonly Dictionary<string, HashSet<string>> workloadGroupSources =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Failures are logged and not rethrown. The caller gets no signal that the directory may be
    /// missing and goes on to serialize output into it.
    /// </summary>
    public void WriteEtlConversionOutputDirectory(string conversionOutputPath)
    {
        try
        {
            fileSystemService.CreateDirectory(conversionOutputPath);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Failed to write ETL conversion output directory");
        }
    }

    /// <summary>
    /// Returns true only when the orchestration units, the dbt output (when it is produced), the
    /// file formats and the land stage all succeeded. Any exception that escapes these steps is
    /// logged and becomes false. Sources and relational objects are accumulated last, so a failure
    /// that throws earlier skips accumulation for this file only.
    /// </summary>
    public bool SerializeOutput(
        EtlConversionResult conversionOutput,
        EtlConversionOutputSettings outputSettings)
    {
        try
        {
            logger.LogInformation(
                "Starting ETL conversion output serialization for {InputFileName}",
                outputSettings.InputFileName);

            // Every output of this call sits under <OutputPath>/ETL. For example, output path /out
            // gives /out/ETL.
            var etlBasePath = fileSystemService.PathCombine(outputSettings.OutputPath, "ETL");

            var etlFileFolderPath = CreateEtlFolderStructure(outputSettings, etlBasePath);

            // Units that belong to this file go into its own folder. Shared units go to the ETL
            // root, so every file that produces them writes to one place.
            var orchestrationSuccess = SerializeOrchestrationUnits(conversionOutput.OrchestrationUnits, etlFileFolderPath);
            // Both calls always run. The earlier result sits on the right of the AND, so a failure
            // in the first call does not short-circuit the second.
            orchestrationSuccess = SerializeOrchestrationUnits(
                    conversionOutput.SharedOrchestrationUnits ?? [],
                    etlBasePath)
                && orchestrationSuccess;

            // Inline SQL mode applies per technology. For example, an SSIS result while
            // SsisToSnowflakeScripting is set skips all dbt output. An Informatica result in the
            // same run still goes through CreateDbtProjects unless its own flag is set.
            if ((conversionOutput.Technology == EtlTechnology.InformaticaPowerCenter && simplifyInformaticaDataFlows) ||
                (conversionOutput.Technology == EtlTechnology.Ssis && ssisToSnowflakeScripting) ||
                (conversionOutput.Technology == EtlTechnology.DataStage && dataStageToSnowflakeScripting))
            {
                logger.LogInformation(
                    "Inline SQL mode is active for '{InputFileName}'; dbt project output is skipped.",
                    outputSettings.InputFileName);
            }
            else
            {
                // The project name falls back in this order: the result's dbt project name, the
                // configured consolidated package name, then the input file name without its
                // extension. For example, input orders.xml with neither of the first two set gives
                // orders. Only the first case counts as explicit, and that decides where DataStage
                // consolidated projects are placed.
                var dbtSuccess = CreateDbtProjects(
                        conversionOutput.DbtArtifactsByDataFlow,
                        conversionOutput.Variables,
                        conversionOutput.PackageReferences,
                        etlFileFolderPath,
                        etlBasePath,
                        conversionOutput.Technology,
                        conversionOutput.DbtProjectName ?? outputSettings.ConsolidatedProjectPackageName ?? fileSystemService.GetFileNameWithoutExtension(outputSettings.InputFileName),
                        hasExplicitProjectName: conversionOutput.DbtProjectName is not null,
                        variablesByDataFlow: conversionOutput.VariablesByDataFlow,
                        overrideMetadataByDataFlow: conversionOutput.OverrideMetadataByDataFlow,
                        dbtProjectGroupSource: conversionOutput.DbtProjectGroupSource,
                        dbtProjectParentFolder: conversionOutput.DbtProjectParentFolder);
                // A dbt failure turns the combined result false. The dbt step itself has already
                // run regardless of how orchestration went.
                orchestrationSuccess = dbtSuccess && orchestrationSuccess;
            }

            // File formats and the land stage are written even when earlier steps failed. Their
            // results only join the final AND.
            var fileFormatsSuccess = SerializeFileFormatScripts(conversionOutput.FileFormatScripts, etlBasePath);
            var landStageSuccess = SerializeLandStageScript(etlBasePath);

            // Ingestion sources and manifest write are decoupled: accumulate now,
            // write once at the end via FinalizeIngestionOutput (only when at least
            // one importer actually emitted sources).
            AccumulateIngestionSources(conversionOutput.IngestionSources);
            // Relational objects follow the same pattern: accumulate now, and write them later in
            // FinalizeRelationalObjectOutput.
            AccumulateRelationalObjects(conversionOutput.RelationalObjects);

            return orchestrationSuccess && fileFormatsSuccess && landStageSuccess;
        }
        catch (Exception ex)
        {
            logger.LogError(
                ex,
                "Failed to serialize ETL conversion output for {InputFileName}",
                outputSettings.InputFileName);
            return false;
        }
    }

    /// <summary>
    /// Mirrors the input file's directory, relative to InputPath, under the ETL base folder. When
    /// UseFileNameAsSubfolder is set, one more level named after the file is added. For example,
    /// InputPath /in and file /in/a/b/job.xml give ETL/a/b/job with the setting and ETL/a/b without
    /// it. A file directly in /in gives ETL/job or ETL itself.
    /// </summary>
    private string CreateEtlFolderStructure(EtlConversionOutputSettings outputSettings, string etlBasePath)
    {
        fileSystemService.CreateDirectory(etlBasePath);

        var relativePath = fileSystemService.GetRelativePath(outputSettings.InputPath, outputSettings.InputFileName);
        // A null directory name is treated as empty, which places the output directly under the
        // ETL base folder.
        var relativeDirectory = fileSystemService.GetDirectoryName(relativePath) ?? string.Empty;

        string etlFileFolderPath;
        if (outputSettings.UseFileNameAsSubfolder)
        {
            var fileNameWithoutExtension = fileSystemService.GetFileNameWithoutExtension(outputSettings.InputFileName);

            etlFileFolderPath = string.IsNullOrEmpty(relativeDirectory)
                ? fileSystemService.PathCombine(etlBasePath, fileNameWithoutExtension)
                : fileSystemService.PathCombine(etlBasePath, relativeDirectory, fileNameWithoutExtension);
        }
        else
        {
            etlFileFolderPath = string.IsNullOrEmpty(relativeDirectory)
                ? etlBasePath
                : fileSystemService.PathCombine(etlBasePath, relativeDirectory);
        }

        // Created here so the orchestration writer and the dbt generators called afterwards can
        // write into the folder directly.
        fileSystemService.CreateDirectory(etlFileFolderPath);
        return etlFileFolderPath;
    }

    /// <summary>
    /// An empty input counts as success and writes nothing. Each unit is attempted even after an
    /// earlier one failed or threw, so one bad unit only loses its own file. The result is false if
    /// any write returned false or threw.
    /// </summary>
    private bool SerializeOrchestrationUnits(
        IEnumerable<ISnowflakeEtlOrchestrationUnit> orchestrationUnits,
        string etlFileFolderPath)
    {
        // Materialized once, so the emptiness check, the logged count and the loop all see the
        // same sequence.
        var orchestrationUnitsList = orchestrationUnits.ToList();
        if (!orchestrationUnitsList.Any())
        {
            logger.LogInformation("No orchestration units to serialize");
            return true;
        }

        logger.LogInformation(
            "Serializing {Count} orchestration units",
            orchestrationUnitsList.Count);

        var success = true;
        foreach (var unit in orchestrationUnitsList)
        {
            try
            {
                // The writer call comes first in the AND, so it is never skipped after an earlier
                // failure.
                success = orchestrationUnitWriter.WriteUnit(unit, etlFileFolderPath) && success;
            }
            catch (Exception ex)
            {
                success = false;
                logger.LogError(
                    ex,
                    "Failed to serialize orchestration unit: {FileName} from source: {SourceFileName}",
                    unit.FileName, unit.SourceFileName);
            }
        }

        if (success)
        {
            logger.LogInformation("Completed serialization of orchestration units");
        }
        return success;
    }

    // Writes all FILE_FORMAT scripts to a single file_formats.sql under
    // ETL/file_formats/.
    private bool SerializeFileFormatScripts(IEnumerable<string> fileFormatScripts, string etlBasePath)
    {
        // An empty script list returns before taking the lock, so file_formats.sql is neither
        // created nor touched.
        var scripts = fileFormatScripts.ToList();
        if (scripts.Count == 0)
        {
            return true;
        }

        var subdirectoryPath = EtlConfigurationOutputPaths.BuildSubdirectoryPath(fileSystemService, etlBasePath, "file_formats");
        var filePath = EtlConfigurationOutputPaths.BuildFilePath(fileSystemService, etlBasePath, "file_formats", "file_formats.sql");

        // The read, merge and write happen under one lock. Without it, two parallel files could
        // both read the old content and the later write would drop the other file's scripts.
        lock (fileFormatSerializationLock)
        {
            // Directory creation and the read sit outside the local try. Their exceptions reach
            // SerializeOutput's handler, which logs them and returns false for the whole file.
            fileSystemService.CreateDirectory(subdirectoryPath);

            // Read existing content so re-runs (or parallel file conversions)
            // don't overwrite, merge with new scripts, and deduplicate.
            var existing = fileSystemService.FileExists(filePath)
                ? fileSystemService.ReadAllText(filePath).Split(Environment.NewLine + Environment.NewLine, StringSplitOptions.RemoveEmptyEntries)
                : [];
            // Scripts are compared by exact text. A script that arrives from two files is kept
            // once, but one that differs only in whitespace or case is kept twice. Existing
            // scripts keep their order and new ones are appended. For example, existing A,B plus
            // new B,C gives A,B,C.
            var merged = existing.Concat(scripts).Distinct(StringComparer.Ordinal).ToList();

            try
            {
                // Scripts are joined with one blank line, the same separator the read above splits
                // on, so the next merge splits the file back into the same scripts.
                var content = string.Join(Environment.NewLine + Environment.NewLine, merged);
                fileSystemService.WriteAllText(filePath, content);
                logger.LogInformation(
                    "Wrote {Count} FILE_FORMAT script(s) to {Path}",
                    merged.Count,
                    filePath);
                return true;
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Failed to serialize FILE_FORMAT scripts");
                return false;
            }
        }
    }

    // Writes the land stage DDL script to ETL/stages/stages.sql. Uses
    // WriteAllText (not file-system existence checks) so the file is
    // deterministic under parallel/sequential reruns — both produce the
    // exact same bytes.
    private bool SerializeLandStageScript(string etlBasePath)
    {
        // The script is built before taking the lock, so only the directory creation and the write
        // are serialized.
        var content = LandStageDdl.BuildCreateStageScript();

        var subdirectoryPath = EtlConfigurationOutputPaths.BuildSubdirectoryPath(fileSystemService, etlBasePath, "stages");
        var filePath = EtlConfigurationOutputPaths.BuildFilePath(fileSystemService, etlBasePath, "stages", "stages.sql");

        lock (landStageSerializationLock)
        {
            try
            {
                fileSystemService.CreateDirectory(subdirectoryPath);
                fileSystemService.WriteAllText(filePath, content);
                logger.LogInformation("Wrote land stage DDL to {Path}", filePath);
                return true;
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Failed to serialize land stage DDL");
                return false;
            }
        }
    }

    /// <summary>
    /// Writes the cross-source ingestion manifest accumulated across all
    /// <see cref="SerializeOutput"/> calls. No-op when no sources were accumulated.
    /// </summary>
    public void FinalizeIngestionOutput(string outputPath)
    {
        // The base path is rebuilt from the argument rather than stored, so Openflow files go
        // under the ETL folder of whatever output path the caller passes here.
        var etlBasePath = fileSystemService.PathCombine(outputPath, "ETL");

        // The whole finalize holds the accumulation lock. A SerializeOutput call still running
        // waits in AccumulateIngestionSources and cannot add sources between the merge and the
        // Clear.
        lock (ingestionSourcesLock)
        {
            // With no sources, nothing is written: no manifest, no Openflow files and no folders.
            if (accumulatedIngestionSources.Count == 0)
            {
                return;
            }

            try
            {
                var effectiveManifestPath = ResolveIngestionManifestDirectory(etlBasePath);
                var manifestFilePath = fileSystemService.PathCombine(effectiveManifestPath, "ingestion-manifest.json");

                // Sources from every file are merged into one manifest, then enriched. The count
                // in the log is taken from the enriched manifest, not from the number of raw
                // sources accumulated.
                var mergedManifest = IngestionManifestMerger.MergeSources(accumulatedIngestionSources);
                var enrichedManifest = IngestionManifestEnricher.Enrich(mergedManifest);

                fileSystemService.CreateDirectory(effectiveManifestPath);
                fileSystemService.WriteAllText(manifestFilePath, IngestionManifestSerializer.Serialize(enrichedManifest));

                // Openflow versioned-flow definitions are written next to the manifest.
                SerializeOpenflowFlow(enrichedManifest, etlBasePath);

                accumulatedIngestionSources.Clear();

                logger.LogInformation(
                    "Wrote {Count} ingestion source(s) to {Path}",
                    enrichedManifest.Sources.Count,
                    manifestFilePath);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Failed to serialize ingestion manifest");
            }
        }
    }

    /// <summary>
    /// Generates the workload dbt project that consolidate-as-single-dbt-project deferred:
    /// one dbt project for the whole migrated workspace built from every accumulated
    /// folder/package.
    /// </summary>
    /// <remarks>
    /// Called once after all files were serialized, so every accumulated group is available.
    /// </remarks>
    public void FinalizeWorkloadDbtProject(string outputPath)
    {
        // Holds the lock for the whole finalize, so no accumulator can change while the workload
        // project is being generated.
        lock (workloadPackagesLock)
        {
            if (accumulatedWorkloadPackages.Count == 0)
            {
                return;
            }

            try
            {
                var etlBasePath = fileSystemService.PathCombine(outputPath, "ETL");
                var projectFolderName = workloadProjectNameProvider.ProjectFolderName;
                // The folder name comes from the name provider and is combined under the ETL base
                // folder. The containment check that follows decides whether anything may be
                // written.
                var projectPath = fileSystemService.PathCombine(etlBasePath, projectFolderName);

                // Path-traversal guard: never write the workload project outside the ETL
                // output folder, even if the configured name tries to escape it.
                if (!PathContainmentGuard.IsContained(etlBasePath, projectPath))
                {
                    logger.LogError(
                        "The workload dbt project folder '{ProjectFolderName}' resolves outside the ETL output folder; it was not written",
                        projectFolderName);
                    // Returning here leaves both the package accumulators and the group sources in
                    // place, because neither has been cleared yet.
                    return;
                }

                // A package sharing the project's name would collide - warn, do not block.
                foreach (var package in accumulatedWorkloadPackages.Values.Where(package =>
                             string.Equals(package.PackageName, projectFolderName, StringComparison.OrdinalIgnoreCase)))
                {
                    logger.LogWarning(
                        "Package '{PackageName}' has the same name as the workload dbt project folder; their output folders collide",
                        package.PackageName);
                }

                // Multi-repository workspaces: one workload folder holds the same-named folders
                // of several repositories, with all their names in its tag prefix - warning
                // keeps the outcome visible.
                foreach (var (key, groupSources) in workloadGroupSources.Where(entry => entry.Value.Count > 1))
                {
                    logger.LogWarning(
                        "Folder '{FolderName}' comes from more than one repository ({Sources}); their mappings share one folder and one tag prefix in the workload dbt project",
                        accumulatedWorkloadPackages[key].PackageName,
                        string.Join(", ", groupSources.OrderBy(source => source, StringComparer.OrdinalIgnoreCase)));
                }

                // The values are copied into a new list before generation, so the generator works
                // from a list that the clear below does not empty.
                var packages = accumulatedWorkloadPackages.Values.ToList();
                // Group sources are cleared before generation. An exception from the generator
                // therefore leaves them empty while the package accumulators stay filled, since
                // that clear below is never reached.
                workloadGroupSources.Clear();
                var success = workloadDbtProjectGenerator.AddWorkloadArtifacts(
                    packages,
                    projectFolderName,
                    projectPath,
                    etlBasePath);

                // Clear even on failure so a reused session rebuilds from scratch.
                accumulatedWorkloadPackages.Clear();

                // A false result is only logged. The accumulators were already cleared, so a
                // second call writes nothing.
                if (!success)
                {
                    logger.LogError("Failed to write the workload dbt project at {Path}", projectPath);
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Failed to serialize the workload dbt project");
            }
        }
    }

    private void AccumulateIngestionSources(IEnumerable<IngestionSource> sources)
    {
        // The lock guards the list against parallel SerializeOutput calls and against
        // FinalizeIngestionOutput reading and clearing it.
        lock (ingestionSourcesLock)
        {
            accumulatedIngestionSources.AddRange(sources);
        }
    }

    private void AccumulateRelationalObjects(IEnumerable<RelationalObject> objects)
    {
        // The same lock as FinalizeRelationalObjectOutput, so objects are never added while the
        // contract is being merged or cleared.
        lock (relationalObjectsLock)
        {
            accumulatedRelationalObjects.AddRange(objects);
        }
    }

    /// <summary>
    /// Merges the relational objects from all files into one contract and classifies each object
    /// for ingestion through the configuration resolver. It then reports configuration and coverage
    /// EWIs and writes database-manifest.json, the landing-table DDL and the database Openflow
    /// artifacts, in that order.
    /// </summary>
    public void FinalizeRelationalObjectOutput(string outputPath)
    {
        var etlBasePath = fileSystemService.PathCombine(outputPath, "ETL");

        // If no relational objects have been accumulated (for example, no DataStage
        // source files in this run), a rejected database ingestion configuration is
        // still reported even though there is no data to plan ingestion for.
        lock (relationalObjectsLock)
        {
            if (accumulatedRelationalObjects.Count == 0)
            {
                // The empty contract still goes through the classifier, so the configuration
                // status is resolved and can be reported. Nothing is written and no folders are
                // created on this path.
                RegisterDatabaseIngestionConfigurationIssue(
                    RelationalObjectIngestionClassifier.Enrich(
                        RelationalObjectContract.Create([]),
                        databaseIngestionConfigurationResolver));
                return;
            }

            try
            {
                // With an artifacts path set, the contract goes there in a database-ingestion
                // folder. Otherwise it goes to the ETL base folder.
                var effectiveContractPath = ResolveRelationalObjectContractDirectory(etlBasePath);
                var contractFilePath = fileSystemService.PathCombine(effectiveContractPath, "database-manifest.json");
                // Merged first, then classified. Every object in the written contract therefore
                // carries the ingestion state the resolver assigned from the current
                // configuration.
                var mergedContract = RelationalObjectIngestionClassifier.Enrich(
                    RelationalObjectContractMerger.MergeObjects(accumulatedRelationalObjects),
                    databaseIngestionConfigurationResolver);

                // EWIs are registered before any file is written, so they stay registered even
                // when a later write throws.
                RegisterDatabaseIngestionConfigurationIssue(mergedContract);
                RegisterDatabaseIngestionSourcesNotTemplated(mergedContract);

                // Land-table DDL is derived from the same per-object admissions the Openflow
                // contract carries, so the two artifacts cannot disagree about which landing
                // tables a run must create.
                var landingTablesDdl = RelationalLandingTablesDdlBuilder.Build(mergedContract, accumulatedRelationalObjects);
                if (landingTablesDdl.ValidationErrors.Count > 0)
                {
                    // Non-conforming landing identifiers go to the contract too, so a downstream
                    // tool reading the JSON can tell "unsafe by design" apart from "not requested".
                    mergedContract = mergedContract with { LandingDdlValidationErrors = landingTablesDdl.ValidationErrors };
                    RegisterLandingDdlValidationIssue(contractFilePath, landingTablesDdl.ValidationErrors);
                }

                fileSystemService.CreateDirectory(effectiveContractPath);
                fileSystemService.WriteAllText(contractFilePath, RelationalObjectContractSerializer.Serialize(mergedContract));
                // The contract is written before the DDL and the Openflow files. If a later step
                // throws, the contract file already exists but the accumulator is kept.
                SerializeLandingTablesDdl(etlBasePath, landingTablesDdl);
                SerializeDatabaseOpenflowArtifacts(mergedContract, etlBasePath);

                // Cleared only after every write succeeded.
                accumulatedRelationalObjects.Clear();

                logger.LogInformation(
                    "Wrote {Count} relational object(s) to {Path}",
                    mergedContract.Objects.Count,
                    contractFilePath);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Failed to serialize relational-object contract");
            }
        }
    }


    // Registers the database-ingestion configuration rejection as a conversion-level EWI once per
    // serializer instance, so users can see it even when there are no data sources to plan
    // ingestion for.
    private void RegisterDatabaseIngestionConfigurationIssue(RelationalObjectContract contract)
    {
        // Returns early on any repeated call, and when the configuration status is absent or not
        // Rejected. The property pattern tests the state and binds the status in one step.
        if (databaseIngestionConfigurationIssueRegistered ||
            contract.IngestionConfiguration is not { State: DatabaseIngestionConfigurationState.Rejected } status)
        {
            return;
        }

        databaseIngestionConfigurationIssueRegistered = true;
        // Validation errors are joined with single spaces into one message. For example, errors
        // "A." and "B." give "A. B.".
        var reason = string.Join(" ", status.ValidationErrors);
        // The status file path is passed as both the context and the subject of the issue.
        etlEwiService.RegisterConversionLevelIssue(
            IssueName.DatabaseIngestionConfigurationRejected,
            status.FilePath,
            status.FilePath,
            reason);
        logger.LogWarning(
            "{ConfigurationFile} was rejected: {Message} Relational objects remain unclassified.",
            "database-ingestion-config.json",
            reason);
    }

    // One conversion-level EWI per resolved snapshot object that the table snapshot template
    // cannot cover: objects that still require mapping, and query objects.
    private void RegisterDatabaseIngestionSourcesNotTemplated(RelationalObjectContract contract)
    {
        // Keeps objects admitted for snapshot ingestion that either still require mapping or are
        // queries. Null entries and objects without ingestion data fail the guards and are
        // skipped.
        var pending = contract.Objects.Where(relationalObject =>
            relationalObject is not null &&
            relationalObject.Ingestion?.State == RelationalObjectIngestionState.Ingestion &&
            relationalObject.Ingestion.Mode == RelationalObjectIngestionMode.Snapshot &&
            (relationalObject.ResolutionState == RelationalObjectResolutionState.RequiresMapping ||
             relationalObject.Kind == RelationalObjectKind.Query));

        foreach (var relationalObject in pending)
        {
            // Tables report their identity's table name and queries their source expression. Any
            // other kind, or a missing value, falls back to the object id when the issue is
            // registered.
            var sourceTable = relationalObject.Kind switch
            {
                RelationalObjectKind.Table => relationalObject.Identity?.Table,
                RelationalObjectKind.Query => relationalObject.Query?.SourceExpression,
                _ => null
            };
            // The object's own unresolved reason is used when it has text. The fixed query message
            // covers objects whose reason is null or blank.
            var reason = string.IsNullOrWhiteSpace(relationalObject.UnresolvedReason)
                ? "Arbitrary query rows are not supported by the table snapshot template."
                : relationalObject.UnresolvedReason;
            // Only the first recorded usage names the context. Objects with no usage, or with no
            // component or instance name, use their id instead.
            var usage = relationalObject.Usages.FirstOrDefault();
            var contextName = usage?.CallSite.ComponentOrInstanceName ?? relationalObject.Id;
            etlEwiService.RegisterConversionLevelIssue(
                IssueName.DatabaseIngestionSourceNotTemplated,
                contextName,
                sourceTable ?? relationalObject.Id,
                reason);
        }
    }

    // Lands in the manifest-sibling contract path, next to database-manifest.json.
    private void RegisterLandingDdlValidationIssue(string contextPath, IReadOnlyList<string> validationErrors)
    {
        // Every error is joined into one space-separated reason, so all of them appear in a single
        // EWI and a single warning.
        var reason = string.Join(" ", validationErrors);
        etlEwiService.RegisterConversionLevelIssue(
            IssueName.DatabaseLandingDdlValidationFailed,
            contextPath,
            reason);
        logger.LogWarning("Landing-table DDL was not generated: {Message}", reason);
    }

    // Writes the landing tables the Openflow contract admits as must-create to
    // tables/landing_tables.sql. Nothing is written when there is no DDL or it failed validation.
    private void SerializeLandingTablesDdl(string etlBasePath, RelationalLandingTablesDdlBuildResult landingDdl)
    {
        // Blank SQL is skipped too, so no empty tables folder or file is created. A validation
        // failure is skipped even when some SQL was built.
        if (string.IsNullOrWhiteSpace(landingDdl.Sql) || landingDdl.ValidationErrors.Count > 0)
        {
            return;
        }

        var subdirectoryPath = EtlConfigurationOutputPaths.BuildSubdirectoryPath(
            fileSystemService,
            etlBasePath,
            "tables");
        var filePath = EtlConfigurationOutputPaths.BuildFilePath(
            fileSystemService,
            etlBasePath,
            "tables",
            "landing_tables.sql");

        fileSystemService.CreateDirectory(subdirectoryPath);
        fileSystemService.WriteAllText(filePath, landingDdl.Sql);
        logger.LogInformation("Wrote landing-table DDL to {Path}", filePath);
    }

    /// <summary>
    /// Writes the database Openflow flow and its mapping assets under openflow/.
    /// Skipped entirely when the emitter produces no artifacts.
    /// </summary>
    private void SerializeDatabaseOpenflowArtifacts(RelationalObjectContract contract, string etlBasePath)
    {
        // A null result means there is nothing to emit, so the openflow folder is not created.
        var artifacts = DatabaseOpenflowVersionedFlowSnapshotEmitter.Build(contract);
        if (artifacts is null)
        {
            return;
        }

        var openflowPath = fileSystemService.PathCombine(etlBasePath, "openflow");
        fileSystemService.CreateDirectory(openflowPath);
        fileSystemService.WriteAllText(
            fileSystemService.PathCombine(openflowPath, artifacts.FlowFileName),
            artifacts.FlowContents);
        // Mapping assets are written in the same folder as the flow file, each under its own file
        // name.
        foreach (var mappingAsset in artifacts.MappingAssets)
        {
            fileSystemService.WriteAllText(
                fileSystemService.PathCombine(openflowPath, mappingAsset.FileName),
                mappingAsset.Contents);
        }
    }

    /// <summary>
    /// With ArtifactsPath set, the manifest moves out of the ETL tree into
    /// &lt;artifacts&gt;/ingestion, plus a session timestamp folder when one is set. For example,
    /// artifacts /a and timestamp T give /a/ingestion/T. Without ArtifactsPath it goes to the ETL
    /// base folder.
    /// </summary>
    private string ResolveIngestionManifestDirectory(string etlBasePath)
    {
        var artifactsPath = migrationDataService.ArtifactsPath;
        if (string.IsNullOrWhiteSpace(artifactsPath))
        {
            return etlBasePath;
        }

        var timestamp = migrationDataService.SessionTimestamp;
        return string.IsNullOrWhiteSpace(timestamp)
            ? fileSystemService.PathCombine(artifactsPath, "ingestion")
            : fileSystemService.PathCombine(artifactsPath, "ingestion", timestamp);
    }

    /// <summary>
    /// Same rule as ResolveIngestionManifestDirectory, but under database-ingestion. With an
    /// artifacts path the two manifests sit in separate folders. Without one, both go to the ETL
    /// base folder under different file names.
    /// </summary>
    private string ResolveRelationalObjectContractDirectory(string etlBasePath)
    {
        var artifactsPath = migrationDataService.ArtifactsPath;
        if (string.IsNullOrWhiteSpace(artifactsPath))
        {
            return etlBasePath;
        }

        var timestamp = migrationDataService.SessionTimestamp;
        return string.IsNullOrWhiteSpace(timestamp)
            ? fileSystemService.PathCombine(artifactsPath, "database-ingestion")
            : fileSystemService.PathCombine(artifactsPath, "database-ingestion", timestamp);
    }

    // Writes one Openflow versioned-flow definition per cloud variant the manifest supports.
    private void SerializeOpenflowFlow(IngestionManifest mergedManifest, string etlBasePath)
    {
        // Each cloud variant is built on its own. A null result means no file for that variant,
        // and the folder is created only when at least one flow exists.
        var flow = OpenflowVersionedFlowSnapshotEmitter.Build(mergedManifest);
        var azureFlow = OpenflowVersionedFlowSnapshotEmitter.BuildAzure(mergedManifest);
        var gcsFlow = OpenflowVersionedFlowSnapshotEmitter.BuildGcs(mergedManifest);
        if (flow is null && azureFlow is null && gcsFlow is null)
        {
            return;
        }

        var openflowPath = fileSystemService.PathCombine(etlBasePath, "openflow");
        fileSystemService.CreateDirectory(openflowPath);
        if (flow is not null)
        {
            fileSystemService.WriteAllText(
                fileSystemService.PathCombine(openflowPath, "SnowConvert ETL Landing.json"),
                OpenflowVersionedFlowSnapshotEmitter.Serialize(flow));
        }

        if (azureFlow is not null)
        {
            fileSystemService.WriteAllText(
                fileSystemService.PathCombine(openflowPath, "SnowConvert ETL Landing (Azure).json"),
                OpenflowVersionedFlowSnapshotEmitter.Serialize(azureFlow));
        }

        if (gcsFlow is not null)
        {
            fileSystemService.WriteAllText(
                fileSystemService.PathCombine(openflowPath, "SnowConvert ETL Landing (GCS).json"),
                OpenflowVersionedFlowSnapshotEmitter.Serialize(gcsFlow));
        }
    }

    /// <summary>
    /// Accumulates one processed package's data flows for the workload dbt project.
    /// </summary>
    private void AccumulateWorkloadPackage(
        IDictionary<string, EtlDbtProjectContents> dataPipelineDbtArtifacts,
        IEnumerable<EtlVariableDefinition> variables,
        string packageName)
    {
        // Built before taking the lock. Each data flow keeps only its dbt artifacts and its marts
        // on-schema-change setting.
        var dataFlows = dataPipelineDbtArtifacts.ToDictionary(
            entry => entry.Key,
            entry => new WorkloadDataFlowArtifacts(
                entry.Value.DbtArtifacts,
                entry.Value.MartsOnSchemaChange));
        lock (workloadPackagesLock)
        {
            // Key by technology + package, not the bare package name, so that two
            // technologies reusing a group name stay apart.
            var key = WorkloadGroupKey(EtlTechnology.Ssis, packageName);
            if (accumulatedWorkloadPackages.ContainsKey(key))
            {
                // The same package converted again: the latest conversion replaces the earlier one.
                logger.LogWarning(
                    "Package '{PackageName}' was converted more than once; the workload dbt project keeps the latest conversion",
                    packageName);
            }

            // The whole entry is replaced. Data flows that an earlier conversion of the same
            // package had, but this one lacks, are dropped from the workload project.
            accumulatedWorkloadPackages[key] = new WorkloadPackageArtifacts(
                packageName,
                dataFlows,
                variables.ToList(),
                null,
                "package",
                "data flow");
        }

        logger.LogInformation(
            "Deferred {Count} data flow(s) of package '{PackageName}' to the workload dbt project",
            dataFlows.Count,
            packageName);
    }

    /// <summary>
    /// Accumulates one processed INFORMATICA folder's mappings for the workload dbt project -
    /// the Informatica counterpart of <see cref="AccumulateWorkloadPackage"/>. The mappings of
    /// one folder may come from several workflow files, so repeated calls merge into one
    /// accumulator entry.
    /// </summary>
    private void AccumulateWorkloadFolder(
        IDictionary<string, EtlDbtProjectContents> artifactsByMapping,
        IEnumerable<EtlVariableDefinition> variables,
        ISet<string> packageReferences,
        IDictionary<string, MappingLocationOverrideMetadata> overrideMetadataByMapping,
        string folderName,
        string? groupSource)
    {
        // Keyed by technology + folder so same-named groups of different technologies stay apart.
        var key = WorkloadGroupKey(EtlTechnology.InformaticaPowerCenter, folderName);
        lock (workloadPackagesLock)
        {
            // The entry is null for the first file of a folder. The merger receives the earlier
            // entry, so mappings from other workflow files of the same folder are carried into the
            // new one.
            accumulatedWorkloadPackages.TryGetValue(key, out var existing);
            foreach (var mappingName in artifactsByMapping.Keys.Where(name => existing?.ArtifactsByDataFlow.ContainsKey(name) == true))
            {
                logger.LogWarning(
                    "Mapping '{MappingName}' of folder '{FolderName}' was converted more than once; the workload dbt project keeps the latest conversion",
                    mappingName,
                    folderName);
            }

            accumulatedWorkloadPackages[key] = WorkloadFolderArtifactsMerger.Merge(
                existing,
                folderName,
                artifactsByMapping,
                variables,
                packageReferences,
                overrideMetadataByMapping);
            // A null group source records nothing, so that conversion does not count toward the
            // multi-repository warning.
            if (groupSource is not null)
            {
                RecordWorkloadGroupSource(key, groupSource);
            }
        }

        logger.LogInformation(
            "Deferred {Count} mapping(s) of folder '{FolderName}' to the workload dbt project",
            artifactsByMapping.Count,
            folderName);
    }

    // Records the repository that contributed to one workload folder accumulator.
    private void RecordWorkloadGroupSource(string key, string groupSource)
    {
        // The set for a key is created on first use with a case-insensitive comparer. The same
        // repository name in different letter case is counted once.
        if (!workloadGroupSources.TryGetValue(key, out var sources))
        {
            sources = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            workloadGroupSources[key] = sources;
        }
        sources.Add(groupSource);
    }

    // Accumulator key of one group in the workload dbt project: technology plus folder or package name.
    private static string WorkloadGroupKey(EtlTechnology technology, string groupName)
        => $"{technology}:{groupName}";

    /// <summary>
    /// Routes one file's dbt artifacts by checking, in order: DataStage with consolidation;
    /// Informatica as a single project (deferred); Informatica with consolidation; SSIS as a single
    /// project (deferred); SSIS with consolidation. Anything else gets one dbt project per data
    /// flow. The deferred branches return true without writing anything. A null technology, and
    /// DataStage without consolidateDbtProjects, take the per-data-flow path.
    /// </summary>
    private bool CreateDbtProjects(IDictionary<string, EtlDbtProjectContents> dataPipelineDbtArtifacts, IEnumerable<EtlVariableDefinition> variables, ISet<string> packageReferences, string etlFileFolderPath, string etlBasePath, EtlTechnology? technology, string packageName,
        bool hasExplicitProjectName, IDictionary<string, IEnumerable<EtlVariableDefinition>>? variablesByDataFlow = null, IDictionary<string, MappingLocationOverrideMetadata>? overrideMetadataByDataFlow = null, string? dbtProjectGroupSource = null, string? dbtProjectParentFolder = null)
    {
        // An empty input is success and skips every branch, including deferred accumulation, so no
        // empty accumulator entry is created.
        if (!dataPipelineDbtArtifacts.Any())
        {
            logger.LogInformation("No data pipelines with dbt artifacts to process");
            return true;
        }

        if (technology is EtlTechnology.DataStage && consolidateDbtProjects)
        {
            // Per-job variables are used when the result provides them. Otherwise every job gets
            // the file-level list; for example, jobs J1 and J2 both map to that shared list.
            var variablesByJob = variablesByDataFlow?.ToDictionary(
                                    entry => entry.Key,
                                    entry => entry.Value)
                                ?? dataPipelineDbtArtifacts.Keys.ToDictionary(
                                    dataPipelineName => dataPipelineName,
                                    _ => variables);
            var projectPath = etlFileFolderPath;

            // With an explicit project name, the project leaves the file's own folder and goes to
            // the ETL root, or to the named parent folder under it. Files that name the same
            // project then reach the same path and one accumulator.
            if (hasExplicitProjectName)
            {
                projectPath = etlBasePath;
                if (!string.IsNullOrEmpty(dbtProjectParentFolder))
                {
                    projectPath = fileSystemService.PathCombine(etlBasePath, dbtProjectParentFolder);
                }
            }

            return WriteAccumulatedDataStageProject(
                dataPipelineDbtArtifacts,
                packageName,
                projectPath,
                variablesByJob,
                etlBasePath);
        }

        if (technology is EtlTechnology.InformaticaPowerCenter && consolidateAsSingleDbtProject)
        {
            AccumulateWorkloadFolder(
                dataPipelineDbtArtifacts,
                variables,
                packageReferences,
                overrideMetadataByDataFlow,
                packageName,
                dbtProjectGroupSource);
            return true;
        }

        if (technology is EtlTechnology.InformaticaPowerCenter && consolidateDbtProjects)
        {
            // On this branch each mapping always gets the file-level variables. Per-data-flow
            // variables are not consulted.
            var variablesByMapping = dataPipelineDbtArtifacts.Keys.ToDictionary(
                                        dataPipelineName => dataPipelineName,
                                        _ => variables);
            // A missing metadata map becomes an empty dictionary, so the folder accumulator always
            // receives a collection.
            var overrideMetadataByMappingSafe = overrideMetadataByDataFlow is not null
                ? overrideMetadataByDataFlow.ToDictionary(entry => entry.Key, entry => entry.Value)
                : new Dictionary<string, MappingLocationOverrideMetadata>();
            return WriteAccumulatedInformaticaFolderProject(
                dataPipelineDbtArtifacts,
                packageName,
                etlFileFolderPath,
                variablesByMapping,
                packageReferences,
                etlBasePath,
                overrideMetadataByMappingSafe);
        }

        if (technology is EtlTechnology.Ssis && consolidateAsSingleDbtProject)
        {
            AccumulateWorkloadPackage(dataPipelineDbtArtifacts, variables, packageName);
            return true;
        }

        if (technology is EtlTechnology.Ssis && consolidateDbtProjects)
        {
            return CreateConsolidatedDbtProject(
                dataPipelineDbtArtifacts,
                variables,
                packageName,
                etlFileFolderPath,
                technology);
        }

        logger.LogInformation(
            "Creating dbt projects for {Count} data pipelines",
            dataPipelineDbtArtifacts.Count);

        var success = true;
        // Each data flow becomes its own project folder, named after the data flow. Flows with no
        // artifacts are skipped with a warning and do not make the result false.
        foreach (var dataPipelineArtifact in dataPipelineDbtArtifacts)
        {
            var dataPipelineName = dataPipelineArtifact.Key;
            var dataPipelineContent = dataPipelineArtifact.Value;

            if (!dataPipelineContent.DbtArtifacts.Any())
            {
                logger.LogWarning(
                    "No dbt artifacts found for data pipeline: {DataPipelineName}",
                    dataPipelineName);
                continue;
            }

            try
            {
                var projectPath = fileSystemService.PathCombine(etlFileFolderPath, dataPipelineName);
                // Per-data-flow variables override the shared list when the map has an entry for
                // this name. For example, mapping M with its own list uses that list, and every
                // other mapping uses variables.
                IEnumerable<EtlVariableDefinition> dataFlowVariables = variablesByDataFlow is not null &&
                                                                     variablesByDataFlow.TryGetValue(dataPipelineName, out var mappingVariables)
                    ? mappingVariables
                    : variables;
                MappingLocationOverrideMetadata? overrideMetadata = null;
                // Stays null when the map is null or has no entry for this name. The generator
                // then receives null metadata.
                overrideMetadataByDataFlow?.TryGetValue(dataPipelineName, out overrideMetadata);
                // The generator call comes first in the AND, so later data flows are still
                // generated after an earlier one fails.
                success = dbtProjectGenerator.AddDataPipelineArtifacts(
                              dataPipelineContent,
                              dataPipelineName,
                              projectPath,
                              dataFlowVariables,
                              packageReferences,
                              etlBasePath,
                              overrideMetadata) &&
                          success;
            }
            catch (Exception ex)
            {
                success = false;
                logger.LogError(
                    ex,
                    "Failed to create dbt project for data pipeline: {DataPipelineName}",
                    dataPipelineName);
            }
        }

        if (success)
        {
            logger.LogInformation("Completed creation of dbt projects for all data pipelines");
        }
        return success;
    }

    private bool CreateConsolidatedDbtProject(
        IDictionary<string, EtlDbtProjectContents> dataPipelineDbtArtifacts,
        IEnumerable<EtlVariableDefinition> variables,
        string packageName,
        string etlFileFolderPath,
        EtlTechnology? technology,
        IReadOnlyDictionary<string, IEnumerable<EtlVariableDefinition>>? variablesByDataFlow = null,
        ISet<string>? packageReferences = null,
        string? etlBasePath = null,
        IReadOnlyDictionary<string, MappingLocationOverrideMetadata>? overrideMetadataByDataFlow = null)
    {
        // The inputs are copied into new collections, and null optional arguments become empty
        // ones. Writers therefore receive non-null collections for variables per flow, references
        // and override metadata.
        var artifactsByDataFlow = dataPipelineDbtArtifacts.ToDictionary(
            entry => entry.Key,
            entry => entry.Value);
        var variablesByMappingGenerationInput = variablesByDataFlow?.ToDictionary(
                                                entry => entry.Key,
                                                entry => entry.Value)
                                            ?? new Dictionary<string, IEnumerable<EtlVariableDefinition>>();
        var packageReferencesSafe = packageReferences?.ToHashSet(StringComparer.Ordinal)
                                   ?? new HashSet<string>();
        var overrideMetadataByMapping = overrideMetadataByDataFlow is not null
            ? overrideMetadataByDataFlow.ToDictionary(entry => entry.Key, entry => entry.Value)
            : new Dictionary<string, MappingLocationOverrideMetadata>();
        // The first writer whose Technology matches is used. With no match, the generic package
        // generator runs and receives only the artifacts, name, path and shared variables.
        var technologyWriter = technologyWriters.FirstOrDefault(candidate =>
            candidate.Technology == technology);
        var consolidatedProjectFolderName = packageName;
        if (technologyWriter is not null)
        {
            // A writer may rename the project folder. Without a writer, the package name is used
            // as the folder name unchanged.
            consolidatedProjectFolderName = technologyWriter.ProjectFolderName(packageName);
        }
        var consolidatedProjectPath = fileSystemService.PathCombine(etlFileFolderPath, consolidatedProjectFolderName);

        logger.LogInformation(
            "Creating consolidated dbt project for package '{PackageName}' with {Count} data flows",
            packageName,
            dataPipelineDbtArtifacts.Count);

        var success = technologyWriter switch
        {
            null => consolidatedDbtProjectGenerator.AddPackageArtifacts(
                artifactsByDataFlow,
                packageName,
                consolidatedProjectPath,
                variables),
            _ => technologyWriter.Write(
                consolidatedDbtProjectGenerator,
                artifactsByDataFlow,
                packageName,
                consolidatedProjectPath,
                variables,
                variablesByMappingGenerationInput,
                packageReferencesSafe,
                etlBasePath ?? string.Empty,
                overrideMetadataByMapping)
        };

        if (success)
        {
            logger.LogInformation(
                "Completed creation of the consolidated dbt project for package '{PackageName}'",
                packageName);
        }

        return success;
    }

    private bool WriteAccumulatedDataStageProject(
        IDictionary<string, EtlDbtProjectContents> dataPipelineDbtArtifacts,
        string projectName,
        string projectParentPath,
        IReadOnlyDictionary<string, IEnumerable<EtlVariableDefinition>> variablesByJob,
        string etlBasePath)
    {
        // This path is the accumulator key. Every file that resolves to the same parent folder and
        // project name merges into one DataStage project.
        var outputPath = fileSystemService.PathCombine(projectParentPath, projectName);

        // The merge replaces artifacts and variables job by job. A job converted again keeps its
        // latest version while the other jobs stay, and the project is rewritten from all
        // accumulated jobs, not only this file's.
        return RewriteAccumulatedProject(
            consolidatedDataStageProjectsLock,
            consolidatedDataStageProjects,
            outputPath,
            () => new ConsolidatedDataStageProject(),
            accumulated =>
            {
                foreach (var artifact in dataPipelineDbtArtifacts)
                {
                    accumulated.ArtifactsByJob[artifact.Key] = artifact.Value;
                }

                foreach (var jobVariables in variablesByJob)
                {
                    accumulated.VariablesByJob[jobVariables.Key] = jobVariables.Value.ToList();
                }
            },
            accumulated =>
            {
                var allArtifacts = accumulated.ArtifactsByJob.ToDictionary(
                    entry => entry.Key,
                    entry => entry.Value);
                var allVariablesByJob = accumulated.VariablesByJob.ToDictionary(
                    entry => entry.Key,
                    IEnumerable<EtlVariableDefinition> (entry) => entry.Value.ToList());

                // The shared variable list is empty because each job carries its own list in
                // allVariablesByJob.
                return CreateConsolidatedDbtProject(
                    allArtifacts,
                    new List<EtlVariableDefinition>(),
                    projectName,
                    projectParentPath,
                    EtlTechnology.DataStage,
                    allVariablesByJob,
                    etlBasePath: etlBasePath);
            });
    }

    private bool WriteAccumulatedInformaticaFolderProject(
        IDictionary<string, EtlDbtProjectContents> dataPipelineDbtArtifacts,
        string packageName,
        string etlFileFolderPath,
        IReadOnlyDictionary<string, IEnumerable<EtlVariableDefinition>> variablesByMapping,
        ISet<string> packageReferences,
        string etlBasePath,
        IReadOnlyDictionary<string, MappingLocationOverrideMetadata> overrideMetadataByMapping)
    {
        // The accumulator key is the file folder plus the package name. All files of one folder
        // that share this path rewrite one project.
        var outputPath = fileSystemService.PathCombine(etlFileFolderPath, packageName);

        return RewriteAccumulatedProject(
            consolidatedFolderProjectsLock,
            consolidatedFolderProjects,
            outputPath,
            () => new ConsolidatedFolderProject(),
            accumulated =>
            {
                foreach (var artifact in dataPipelineDbtArtifacts)
                {
                    accumulated.ArtifactsByMapping[artifact.Key] = artifact.Value;
                }

                foreach (var mappingVariables in variablesByMapping)
                {
                    accumulated.VariablesByMapping[mappingVariables.Key] = mappingVariables.Value.ToList();
                }

                // References are only ever added across files of the folder, never removed.
                accumulated.PackageReferences.UnionWith(packageReferences);

                // Accumulate override metadata from each data flow (latest wins, same pattern as VariablesByMapping)
                foreach (var entry in overrideMetadataByMapping)
                {
                    accumulated.OverrideMetadataByMapping[entry.Key] = entry.Value;
                }
            },
            accumulated =>
            {
                var allArtifacts = accumulated.ArtifactsByMapping.ToDictionary(
                    entry => entry.Key,
                    entry => entry.Value);
                var allVariablesByMapping = accumulated.VariablesByMapping.ToDictionary(
                    entry => entry.Key,
                    IEnumerable<EtlVariableDefinition> (entry) => entry.Value.ToList());
                // Re-collected with a case-insensitive comparer, so references that differ only in
                // case collapse to one before CreateConsolidatedDbtProject copies them again.
                var allPackageReferences = accumulated.PackageReferences.ToHashSet(StringComparer.OrdinalIgnoreCase);
                var allOverrideMetadataByMapping = accumulated.OverrideMetadataByMapping.ToDictionary(
                    entry => entry.Key,
                    entry => entry.Value);

                return CreateConsolidatedDbtProject(
                    allArtifacts,
                    new List<EtlVariableDefinition>(),
                    packageName,
                    etlFileFolderPath,
                    EtlTechnology.InformaticaPowerCenter,
                    allVariablesByMapping,
                    allPackageReferences,
                    etlBasePath: etlBasePath,
                    overrideMetadataByDataFlow: allOverrideMetadataByMapping);
            });
    }

    /// <summary>
    /// Finds or creates the accumulator for outputPath, merges the current file into it, and
    /// rewrites the project from the whole accumulator. All of this runs under syncRoot, so two
    /// files aimed at one path cannot interleave merge and rewrite. The accumulator is kept even
    /// when the rewrite fails or throws, so the next file for that path rewrites with all earlier
    /// content.
    /// </summary>
    private bool RewriteAccumulatedProject<TAccumulated>(
        object syncRoot,
        Dictionary<string, TAccumulated> projects,
        string outputPath,
        Func<TAccumulated> create,
        Action<TAccumulated> merge,
        Func<TAccumulated, bool> rewrite)
        where TAccumulated : class
    {
        lock (syncRoot)
        {
            if (!projects.TryGetValue(outputPath, out var accumulated))
            {
                accumulated = create();
                projects.Add(outputPath, accumulated);
            }

            merge(accumulated);
            return rewrite(accumulated);
        }
    }

}
