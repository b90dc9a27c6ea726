/*
 * Writes DataStage jobs into the code unit registry during a parse-and-assess run. Execute opens
 * or initializes the registry at the project path, loads its cached units, builds one entry per
 * inventoried job through the DataStage builder provider, filters them with
 * TrackAndRemoveUnchanged and upserts the result, then passes every built entry and the job map to
 * the dependency populator. All steps share one RegistryOperations instance, which is disposed
 * when Execute leaves its try block, and any exception is logged rather than rethrown.
 */
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Providers;
using Miberia.Snow.Constants;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry
{
    /// <summary>
    /// Strategy for writing DataStage jobs into the code unit registry and generating
    /// inter-job dependency references. Registry entries point at the original
    /// <c>.dsx</c> file under the etl root; dependency edges and SQL lineage are
    /// populated from the in-memory job metadata.
    /// </summary>
    [Export(typeof(IRegistryStrategy))]
    public class DataStageRegistryParseAndAssess : IRegistryStrategy
    {
        private readonly ILogger logger;
        private readonly IMigrationDataService migrationDataService;
        private readonly IObjectReferenceCalculator referenceCalculator;
        private readonly IDataStageCodeUnitInventory inventory;
        private readonly ICodeUnitBuilderResolver builderResolver;
        private readonly ISymbolTableProvider symbolTableProvider;
        private readonly IFileChecksumComputer checksumComputer;

        [ImportingConstructor]
        public DataStageRegistryParseAndAssess(
            ILogger logger,
            IMigrationDataService migrationDataService,
            IObjectReferenceCalculator referenceCalculator,
            IDataStageCodeUnitInventory inventory,
            ICodeUnitBuilderResolver builderResolver,
            ISymbolTableProvider symbolTableProvider,
            IFileChecksumComputer checksumComputer)
        {
            this.logger = logger;
            this.migrationDataService = migrationDataService;
            this.referenceCalculator = referenceCalculator;
            this.inventory = inventory;
            this.builderResolver = builderResolver;
            this.symbolTableProvider = symbolTableProvider;
            this.checksumComputer = checksumComputer;
        }

        public int Order => 200;

        /// <summary>
        /// True only in the ParseAndAssess workflow and when the inventory holds at least one job.
        /// </summary>
        public bool IsApplicable()
            => migrationDataService.EngineWorkFlow == EngineWorkFlow.ParseAndAssess
               && inventory.GetAllJobs().Count > 0;

        public void Execute()
        {
            try
            {
                var symbolTable = symbolTableProvider.GetSymbolTable(migrationDataService.SourceLanguage);
                // A resolver that is not an IAnsiSymbolResolver throws InvalidCastException here,
                // which the outer catch logs.
                var anchorResolver = (Miberia.AnsiSql.SymbolTable.Interfaces.IAnsiSymbolResolver)symbolTable.CreateSymbolResolver();

                // The using declaration disposes the registry on every exit from the try block,
                // including the early return below.
                using var registry = new RegistryOperations(
                    logger,
                    referenceCalculator,
                    anchorResolver.KeyFactory,
                    scriptCalculator: null,
                    checksumComputer: checksumComputer);

                // Step 1: Registry lifecycle — open / load existing unit cache.
                logger.LogInformation("[CUR-DATASTAGE] Step 1: Registry Initialization");
                // When the registry cannot be opened or initialized, nothing is written and
                // Execute returns quietly.
                if (!registry.TryOpenOrInit(migrationDataService.ProjectPath))
                {
                    return;
                }
                // Loaded after opening and before any entries are tracked or upserted.
                registry.LoadExistingUnitsCache();

                // Step 2: One registry entry per job. The entry's Files.Source.Path
                // points at the original .dsx under the etl root.
                var projectPath = migrationDataService.ProjectPath;
                // EtlInputPath wins when set; only a null value falls back to InputPath.
                var dataStageSourceRoot = migrationDataService.EtlInputPath ?? migrationDataService.InputPath;
                // This folder, relative to the project, prefixes every entry's source path in
                // BuildRegistryEntry.
                var etlFolderName = RegistryOperations.GetRelativeFolderPath(projectPath, dataStageSourceRoot);

                var builderProvider = builderResolver.Resolve(CodeUnitBuilderProviderKind.DataStage);
                var jobs = inventory.GetAllJobs();
                // Each entry keeps its job's relative file path so later steps can match it back
                // to the job.
                var freshEntries = new List<(string SourcePath, CodeUnit Entry)>();
                foreach (var job in jobs.Values)
                {
                    var entry = BuildRegistryEntry(job, builderProvider, anchorResolver, etlFolderName);
                    // Jobs whose entry failed to build are left out here and so are also absent
                    // from step 3.
                    if (entry is not null)
                    {
                        freshEntries.Add((job.RelativeFilePath, entry));
                    }
                }
                // The count is of built entries and can be lower than the number of jobs.
                logger.LogInformation("[CUR-DATASTAGE] Step 2: {Count} DataStage code unit entries built", freshEntries.Count);

                // Only the tracked result is upserted, while step 3 below still receives every
                // entry in freshEntries.
                var tracked = registry.TrackAndRemoveUnchanged(freshEntries, projectPath);
                registry.UpsertBatchAndTrack(
                    tracked,
                    RegistryWriteOptions.ChecksumSourceOptions);

                // Step 3: Inter-job dependency edges + SQL lineage from the in-memory metadata.
                logger.LogInformation("[CUR-DATASTAGE] Step 3: Populating job-to-job edges and SQL lineage");
                // Select copies the same pairs into a new list, so the populator does not work on
                // freshEntries itself.
                DataStageRegistryDependencyPopulator.Populate(
                    registry,
                    jobs,
                    freshEntries
                        .Select(entry => (entry.SourcePath, entry.Entry))
                        .ToList(),
                    referenceCalculator);

                logger.LogInformation("[CUR-DATASTAGE] Done");
            }
            catch (Exception ex)
            {
                // Swallowing the exception keeps a registry failure from propagating to the caller
                // of Execute.
                logger.LogError(ex, "[CUR-DATASTAGE] Error generating DataStage code unit registry entries. {Message}", ex.Message);
            }
        }

        /// <summary>
        /// Builds the registry <see cref="CodeUnit"/> for one DataStage job through the
        /// shared builder provider, then stamps <c>Files.Source.Path</c> (the relative
        /// <c>.dsx</c> path under the etl folder) and the registration.
        /// </summary>
        private CodeUnit? BuildRegistryEntry(
            DataStageJobMetadata job,
            ICodeUnitBuilderProvider provider,
            Miberia.AnsiSql.SymbolTable.Interfaces.IAnsiSymbolResolver resolver,
            string etlFolderName)
        {
            try
            {
                // The job is wrapped as a DataStageCodeUnitItem; the four remaining context
                // arguments are passed as null.
                var buildContext = new CodeUnitBuildContext(new DataStageCodeUnitItem(job), resolver, null, null, null, null);
                var entry = provider.BuildForSource(buildContext);
                // An entry lacking Files or Files.Source cannot carry a path, so it is logged and
                // dropped.
                if (entry.Files?.Source is null)
                {
                    logger.LogError("DataStage builder returned an entry with no Files.Source for {RelativeFilePath}", job.RelativeFilePath);
                    return null;
                }

                // Overwrites whatever source path the builder set with the etl folder plus the
                // job's relative path.
                entry.Files.Source.Path = RegistryOperations.BuildSourceFilePath(etlFolderName, job.RelativeFilePath);
                RegistryOperations.StampRegistration(entry, migrationDataService.SourceId);
                return entry;
            }
            catch (Exception ex)
            {
                // Turning any failure into null lets the other jobs in the loop still get their
                // entries.
                logger.LogError(ex, "Error creating DataStage registry entry for {RelativeFilePath}: {Message}", job.RelativeFilePath, ex.Message);
                return null;
            }
        }
    }
}
