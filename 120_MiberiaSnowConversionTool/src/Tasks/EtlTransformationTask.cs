/*
 * Converts ETL source items by passing each DtsxSource, InfPcSource or DsxSource to the
 * IScEtlToDbtRunner export registered under a matching key, with output going under outputPath.
 * Before processing, it loads SSIS connection managers and fills the dialect converter registry
 * with one SnowConvertLight per collected dialect, plus the main dialect. After all items, it runs
 * a fixed sequence of writers: configuration files, project-level assets, dbt packages, ingestion
 * and workload finalization, and Agent Job files. It then copies each unit folder into a
 * timestamped artifacts location. Each of these six post-processing steps has its own catch, so a
 * failure is logged and the later steps still run.
 */
using Zenletia.Common.Store;

namespace Miberia.Snow.ConversionTool.Tasks;

using System;
using System.Collections.Generic;
using Zenletia.Common.AST;

using global::Miberia.Common.Tasks;
using global::Miberia.Common.Utils.Progress;
using Microsoft.Extensions.Logging;
using Snow.Common;
using Snow.Common.Tasks;
using global::Snowflake.SnowConvert.EtlToDbt.Services;
using System.IO;
using System.Threading.Tasks;
using global::Snowflake.SnowConvert.Dtsx.AST;
using global::Snowflake.SnowConvert.InfPc.AST;
// Snowflake.* below means the root namespace, not the Miberia.Snowflake one this namespace sits beside.
using Snowflake = global::Snowflake;

public class EtlTransformationTask : WorkspaceTask
{
    /// <summary>
    /// Required task parameter: the root that the runners write item output to, and under which the
    /// ETL subfolder and the finalized outputs are placed.
    /// </summary>
    [TaskParam(Required = true)]
    private string outputPath;
    /// <summary>
    /// Kept as a field so its state lasts across every item this task instance processes, instead
    /// of being recreated per item.
    /// </summary>
    private readonly ConsolidateAsSingleDbtProjectWarning consolidateAsSingleDbtProjectWarning = new();

    protected override int Priority => 1;

    /// <summary>
    /// The item's concrete source type picks the runner. An item that matches none of the three
    /// types is not converted here and only goes through the base update.
    /// </summary>
    protected override Task<RepositoryItemBuilder> UpdateItemAsync(
        ContainerTask.Row itemRow,
        IAstSource item)
    {
        // This placeholder stays when the item matches no known type, so the error log always has
        // a value to print.
        string itemPath = "<unknown>";
        try
        {
            if (item is DtsxSource dtsxSource)
            {
                itemPath = dtsxSource.GetItemName();
                // The item is cast to AstSource before the runner gets it, so each handled source
                // type must derive from AstSource for the cast to succeed.
                Container.GetExportedValue<Snowflake.SnowConvert.EtlToDbt.Services.Interfaces.IScEtlToDbtRunner>("SSIS").RunSync((AstSource)item,outputPath);
            }
            else if (item is InfPcSource infPcSource)
            {
                itemPath = infPcSource.GetItemName();
                Container.GetExportedValue<Snowflake.SnowConvert.EtlToDbt.Services.Interfaces.IScEtlToDbtRunner>("INFORMATICA_POWER_CENTER").RunSync((AstSource)item,outputPath);
            }
            else if (item is Snowflake.SnowConvert.Dsx.AST.DsxSource dsxSource)
            {
                itemPath = dsxSource.GetItemName();
                var runner = Container.GetExportedValue<Snowflake.SnowConvert.EtlToDbt.Services.Interfaces.IScEtlToDbtRunner>("IBM_DATASTAGE");
                // Only the DataStage path raises the consolidation warning, and it does so before
                // its runner starts.
                WarnIfConsolidateAsSingleDbtProjectDoesNotApply("IBM DataStage");
                runner.RunSync((AstSource)item,outputPath);
            }

            // The base update is reached only after a successful conversion; when a runner throws,
            // the item never gets here.
            return base.UpdateItemAsync(itemRow, item);
        }
        catch (Exception ex)
        {
            Logger?.LogErrorAndDebug(ex, "Exception processing ETL file {0} in {0}: '{1}'", itemPath, nameof(EtlTransformationTask), ex.Message);
            // Rethrown after logging, so the caller still sees the failure.
            throw;
        }
    }

    /// <summary>
    /// Order matters: every writer runs before the promotion step, which copies whatever the
    /// earlier steps left under outputPath/ETL.
    /// </summary>
    protected override Task<bool> AfterProcessingAsync()
    {
        var logger = Container.GetExportedValueOrDefault<ILogger>();
        var etlProgress = Container.GetExportedValueOrDefault<ISingleProgressDescriptor>("Conversion");
        // The progress is marked completed before any output step runs, so it is set even if those
        // steps fail.
        etlProgress?.UpdateState(ProgressStatus.Completed);
        // For an outputPath of /out this is /out/ETL. Most writers target it, while the finalize
        // calls are given outputPath itself.
        var etlOutputPath = Path.Combine(outputPath, "ETL");
        try
        {
            // The calculator may be null; GenerateSsisInstrumentationConfigIfRequired then returns
            // without writing anything.
            var replatformCalculator = Container.GetExportedValueOrDefault<Miberia.Snow.Assessment.AssessmentMode.ETLReplatform.IEtlReplatformCalculator>();
            Container.GetExportedValueOrDefault<Snowflake.SnowConvert.EtlToDbt.Services.IEtlConfigurationFilesWriterService>("Default")?.GenerateConfigurationFiles(etlOutputPath);
            GenerateSsisInstrumentationConfigIfRequired(replatformCalculator);
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "Error writing ETL configuration files");
        }

        try
        {
            // Project-level assets: helper tables, external tables, and deployment setup.
            Container.GetExportedValueOrDefault<Miberia.Snow.Common.IOutputSerializer>()?.Serialize();
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "Error serializing output (helpers, external tables, deployment setup)");
        }

        try
        {
            var serializerService = Container.GetExportedValueOrDefault<Snowflake.SnowConvert.EtlToDbt.Services.Interfaces.IDbtPackageSerializerService>();
            serializerService?.SerializePackages(etlOutputPath);
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "Error writing ETL package files");
        }

        try
        {
            // The three finalize calls share one try, so if one throws, the calls after it are
            // skipped while the later blocks still run.
            var outputSerializer = Container.GetExportedValueOrDefault<Snowflake.SnowConvert.EtlToDbt.OutputSerialization.IEtlConversionOutputSerializer>();
            outputSerializer?.FinalizeIngestionOutput(outputPath);
            outputSerializer?.FinalizeWorkloadDbtProject(outputPath);
            outputSerializer?.FinalizeRelationalObjectOutput(outputPath);
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "Error writing ETL ingestion contracts and Openflow flows");
        }

        try
        {
            var agentJobGenerator = Container.GetExportedValueOrDefault<global::Snowflake.SnowConvert.EtlToDbt.AgentJob.IAgentJobOrchestrationGenerator>();
            agentJobGenerator?.GenerateAndWrite(etlOutputPath);
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "Error generating Agent Job orchestration files");
        }

        // Promote the ETL output into the run timestamp subfolder of the artifacts path.
        // Flows without an ArtifactsPath skip this step.
        try
        {
            PromoteEtlOutputIfRequired(etlOutputPath);
        }
        catch (Exception ex)
        {
            logger?.LogError(ex, "Error promoting ETL output to artifacts.");
        }

        return base.AfterProcessingAsync();
    }

    /// <summary>
    /// Passes the migration's ConsolidateAsSingleDbtProject setting (false when the service is
    /// absent), the technology name and the logger to the shared warning object.
    /// </summary>
    private void WarnIfConsolidateAsSingleDbtProjectDoesNotApply(string technology)
    {
        consolidateAsSingleDbtProjectWarning.WarnOnce(
            Container.GetExportedValueOrDefault<Miberia.Snow.Assessment.IMigrationDataService>()?.ConsolidateAsSingleDbtProject ?? false,
            technology,
            Container.GetExportedValueOrDefault<ILogger>());
    }

    private void GenerateSsisInstrumentationConfigIfRequired(Miberia.Snow.Assessment.AssessmentMode.ETLReplatform.IEtlReplatformCalculator replatformCalculator)
    {
        // The pattern returns both when the calculator is null and when it does not report SSIS
        // among its technologies.
        if (replatformCalculator is not { } calculator || !calculator.ContainsTechnology("SSIS"))
        {
            return;
        }

        // Example: an outputPath of /out gives /out/ETL/etl_instrumentation.
        var ssisInstrumentationPath = Path.Combine(outputPath, "ETL", "etl_instrumentation");
        Container.GetExportedValueOrDefault<Snowflake.SnowConvert.EtlToDbt.Services.IEtlConfigurationFilesWriterService>("SSIS")
            .GenerateConfigurationFiles(ssisInstrumentationPath);

        // The Excel source UDF file goes to outputPath/ETL, not to the instrumentation folder, and
        // only when the asset was registered; a missing tracker counts as not registered.
        if (Container.GetExportedValueOrDefault<Snowflake.SnowConvert.EtlToDbt.Services.Interfaces.IEtlConfigurationAssetTracker>()?.IsAssetRegistered("EXCEL_SOURCE_UDF") == true)
        {
            Container.GetExportedValueOrDefault<Snowflake.SnowConvert.EtlToDbt.Services.IEtlConfigurationFilesWriterService>("Default")
                ?.GenerateExcelSourceUdfFile(Path.Combine(outputPath, "ETL"));
        }
    }

    /// <summary>
    /// Connection managers and dialect converters are set up before the base step.
    /// PopulateDialectConverterRegistry catches its own errors, so a failure there does not prevent
    /// the base call.
    /// </summary>
    protected override async Task<bool> BeforeProcessingAsync()
    {
        Snowflake.SnowConvert.EtlToDbt.Services.SsisConnectionManagerLoader.LoadFromContainer(Container, Container.GetExportedValueOrDefault<ILogger>());
        PopulateDialectConverterRegistry();
        return await base.BeforeProcessingAsync();
    }

    /// <summary>
    /// Populates the dialect converter registry with converters for all detected dialects.
    /// Each converter is created as a SnowConvertLight instance and registered.
    /// </summary>
    private void PopulateDialectConverterRegistry()
    {
        try
        {
            var collectorService = Container.GetExportedValueOrDefault<Snowflake.SnowConvert.EtlToDbt.Services.Dialects.IEtlDialectCollectorService>();
            if (collectorService == null)
            {
                // Without a collector service, no converters are registered and the main dialect
                // is not set either.
                return;
            }

            // The registry and the main dialect are resolved with GetExportedValue, unlike the
            // optional lookups around them. Any exception here lands in the outer catch.
            var registry = Container.GetExportedValue<Snowflake.SnowConvert.EtlToDbt.Services.Dialects.IEtlSqlDialectConverterRegistry>();
            var mainDialect = Container.GetExportedValue<SourceLanguage>();
            var logger = Container.GetExportedValueOrDefault<ILogger>();

            // Set main dialect first
            registry.SetMainDialect(mainDialect);

            // Get all collected dialects and ensure main dialect is included
            var allDialects = new HashSet<SourceLanguage>(collectorService.GetCollectedDialects())
            {
                mainDialect
            };

            // Create and register converter for each dialect
            foreach (var dialect in allDialects)
            {
                // Each dialect has its own try, so a failing converter is logged and the loop
                // moves on to the remaining dialects.
                try
                {
                    // The converter is built from the dialect's name string and shares this task's
                    // container.
                    var converter = new SnowConvert.API.SnowConvertLight(dialect.ToString(), Container);
                    registry.RegisterConverter(dialect, converter);

                    if (logger != null)
                    {
                        logger.LogInformation("Registered converter for dialect: {Dialect}", dialect);
                    }

                    // Non-main dialects get their symbol table initialized here.
                    if (dialect != mainDialect)
                    {
                        // The symbol table is looked up by the dialect's name. The main dialect's
                        // table is never initialized in this loop.
                        var dialectSymbolTable = Container.GetExportedValueOrDefault<Miberia.AnsiSql.SymbolTable.Interfaces.ISqlSymbolTable>(dialect.ToString());
                        if (dialectSymbolTable != null)
                        {
                            dialectSymbolTable.Init();

                            if (logger != null)
                            {
                                logger.LogInformation("Initialized symbol table for dialect: {Dialect}", dialect);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (logger != null)
                    {
                        logger.LogError(ex, "Failed to create converter for dialect: {Dialect}", dialect);
                    }
                }
            }

            if (logger != null)
            {
                // The count is the size of the set, so it includes dialects whose converter
                // failed. With collected {A, B} and main dialect A, it reports 2.
                logger.LogInformation("Dialect converter registry populated with {DialectCount} dialect(s)", allDialects.Count);
            }
        }
        catch (Exception ex)
        {
            // The logger declared inside the try is out of scope here, so it is fetched again.
            var logger = Container.GetExportedValueOrDefault<ILogger>();
            logger?.LogError(ex, "Error populating dialect converter registry");
        }
    }

    /// <summary>
    /// Promotes each collected ETL unit folder to ArtifactsPath/{folder}/{sessionTimestamp}.
    /// </summary>
    private void PromoteEtlOutputIfRequired(string etlOutputPath)
    {
        var migrationDataService = Container.GetExportedValueOrDefault<Miberia.Snow.Assessment.IMigrationDataService>();
        var artifactsRoot = migrationDataService?.ArtifactsPath;
        // Promotion is skipped when no artifacts root is configured or nothing was written to the
        // ETL output folder.
        if (string.IsNullOrEmpty(artifactsRoot) || !Directory.Exists(etlOutputPath))
        {
            return;
        }

        // migrationDataService is non-null here, because a non-empty artifactsRoot could only come
        // from it.
        var sessionTimestamp = migrationDataService.SessionTimestamp;
        if (string.IsNullOrEmpty(sessionTimestamp))
        {
            Container.GetExportedValueOrDefault<ILogger>()?.LogWarning("Skipping ETL artifacts promotion: session timestamp unavailable.");
            return;
        }

        foreach (var artifactFolder in CollectEtlUnitArtifactFolders(etlOutputPath, migrationDataService))
        {
            var source = Path.Combine(etlOutputPath, artifactFolder);
            if (!Directory.Exists(source))
            {
                continue;
            }

            // Example: artifactsRoot /art, folder pkgs/Load and timestamp T give /art/pkgs/Load/T.
            // Each folder is copied independently.
            var destination = Path.Combine(artifactsRoot, artifactFolder, sessionTimestamp);
            // Pairs rejected by the destination check are skipped one at a time; the other folders
            // are still copied.
            if (!IsValidPromotionDestination(source, destination))
            {
                continue;
            }
            CommonUtils.CopyDirectoryTree(source, destination);
        }

        // DataStage artifacts are promoted through a separate optional service, after the generic
        // copies, using the same root and timestamp.
        Container.GetExportedValueOrDefault<Snowflake.SnowConvert.EtlToDbt.Services.Interfaces.IDataStageArtifactsPromoter>()?.Promote(etlOutputPath, artifactsRoot, sessionTimestamp);
    }

    /// <summary>
    /// Returns the unit folder names under <paramref name="etlOutputPath"/> to promote to ARTIFACTS
    /// for analyzed projects. Order does not matter (caller copies each independently).
    /// </summary>
    private System.Collections.Generic.IEnumerable<string> CollectEtlUnitArtifactFolders(string etlOutputPath, Miberia.Snow.Assessment.IMigrationDataService migrationDataService)
    {
        // Case-insensitive, so folder names that differ only in letter case are collected once.
        var folders = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase);

        var infPcInventory = Container.GetExportedValueOrDefault<Snowflake.SnowConvert.EtlToDbt.Services.Interfaces.IInfPcCodeUnitInventory>();
        if (infPcInventory != null)
        {
            // Workflows contribute the directory of their file. A workflow file with no directory
            // part adds nothing.
            foreach (var workflow in infPcInventory.GetAllWorkflows().Values)
            {
                var dir = Path.GetDirectoryName(workflow.RelativeFilePath);
                if (!string.IsNullOrEmpty(dir))
                {
                    folders.Add(dir);
                }
            }

            // Mappings contribute their directory plus the file name without extension. For
            // example, proj/m/map1.xml gives proj/m/map1, and a mapping at the root gives map1.
            foreach (var mapping in infPcInventory.GetAllMappings().Values)
            {
                var dir = Path.GetDirectoryName(mapping.RelativeFilePath) ?? string.Empty;
                var fileName = Path.GetFileNameWithoutExtension(mapping.RelativeFilePath);
                if (!string.IsNullOrEmpty(fileName))
                {
                    folders.Add(Path.Combine(dir, fileName));
                }
            }
        }

        var ssisInventory = Container.GetExportedValueOrDefault<Snowflake.SnowConvert.EtlToDbt.Services.Interfaces.ISsisCodeUnitInventory>();
        if (ssisInventory != null)
        {
            // Folder = FilePath relative to EtlInputPath, minus extension.
            var inputPath = migrationDataService.EtlInputPath ?? migrationDataService.InputPath;
            foreach (var package in ssisInventory.GetAllPackages().Values)
            {
                var relative = Path.GetRelativePath(inputPath, package.FilePath);
                var withoutExt = Path.ChangeExtension(relative, null);
                if (!string.IsNullOrEmpty(withoutExt))
                {
                    folders.Add(withoutExt);
                }
            }
        }

        // Shared project folders are added last, so they can be checked against the unit folders
        // already collected.
        AddSharedProjectFolders(etlOutputPath, folders);
        return folders;
    }

    /// <summary>
    /// Walks the ETL output tree and adds every "shared_projects" directory that is not
    /// already nested under one of the collected folders.
    /// </summary>
    private static void AddSharedProjectFolders(string etlOutputPath, System.Collections.Generic.HashSet<string> folders)
    {
        if (!Directory.Exists(etlOutputPath))
        {
            return;
        }

        // Finds shared_projects directories at any depth. Each one added here also joins the set
        // that later candidates are checked against.
        foreach (var absolute in Directory.GetDirectories(etlOutputPath, "shared_projects", SearchOption.AllDirectories))
        {
            var relative = Path.GetRelativePath(etlOutputPath, absolute);
            if (IsNestedUnderAny(relative, folders))
            {
                continue;
            }
            folders.Add(relative);
        }
    }

    private static bool IsNestedUnderAny(string relativePath, System.Collections.Generic.HashSet<string> folders)
    {
        // Both sides are converted to forward slashes before comparing. For example,
        // pkgs/Load/shared_projects is nested under pkgs/Load, while pkgs/LoadX/shared_projects is
        // not, because the match requires the trailing slash.
        var normalized = relativePath.Replace('\\', '/');
        foreach (var existing in folders)
        {
            var existingNormalized = existing.Replace('\\', '/');
            if (normalized.Equals(existingNormalized, StringComparison.OrdinalIgnoreCase)
                || normalized.StartsWith(existingNormalized + "/", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }
        return false;
    }

    internal static bool IsValidPromotionDestination(string sourceDir, string destinationDir)
        => CommonUtils.IsValidPromotionDestination(sourceDir, destinationDir);
}
