/*
 * Registry strategy that, after a conversion, writes one code unit per inventoried job to the
 * code-unit registry. Execute checks the registry validator, obtains a symbol resolver for the
 * source language, and opens or creates the registry under the project path. It loads the
 * existing-unit and reference caches, then builds each job's unit from its tracked converted
 * output. Part ids from matching existing units are copied onto the new ones before a batch
 * upsert. Missing-reference entries and generic dependencies are written next, and job and
 * container dependencies last. Failures are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Providers;
using Miberia.Snow.Assessment.Resolvers;
using Miberia.Snow.Constants;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry
{
    /// <summary>
    /// Writes DataStage jobs and shared containers into the code-unit registry after conversion, using
    /// the converted outputs tracked by <c>IDataStageJobOutputTracker</c>.
    /// </summary>
    [Export(typeof(IRegistryStrategy))]
    public class DataStageRegistryConversion : IRegistryStrategy
    {
        private readonly ILogger logger;
        private readonly IMigrationDataService migrationDataService;
        private readonly IObjectReferenceCalculator referenceCalculator;
        private readonly IDataStageCodeUnitInventory inventory;
        private readonly ICodeUnitBuilderResolver builderResolver;
        private readonly ISymbolTableProvider symbolTableProvider;
        /// <summary>
        /// Supplies the converted output of a job, looked up by the job's source relative path.
        /// </summary>
        private readonly IDataStageJobOutputTracker outputTracker;
        private readonly ISnowExecutionResult executionResult;
        private readonly IRegistryValidator registryValidator;
        /// <summary>
        /// Every exported key resolver is passed to the reference cache load.
        /// </summary>
        private readonly IEnumerable<IReferenceKeyResolver> referenceKeyResolvers;
        private readonly IFileChecksumComputer checksumComputer;

        [ImportingConstructorAttribute]
        public DataStageRegistryConversion(ILogger logger, IMigrationDataService migrationDataService,
            IObjectReferenceCalculator referenceCalculator, IDataStageCodeUnitInventory inventory,
            ICodeUnitBuilderResolver builderResolver, ISymbolTableProvider symbolTableProvider,
            IDataStageJobOutputTracker outputTracker, ISnowExecutionResult executionResult,
            IRegistryValidator registryValidator, [ImportMany] IEnumerable<IReferenceKeyResolver> referenceKeyResolvers,
            IFileChecksumComputer checksumComputer)
        {
            this.logger = logger;
            this.migrationDataService = migrationDataService;
            this.referenceCalculator = referenceCalculator;
            this.inventory = inventory;
            this.builderResolver = builderResolver;
            this.symbolTableProvider = symbolTableProvider;
            this.outputTracker = outputTracker;
            this.executionResult = executionResult;
            this.registryValidator = registryValidator;
            this.referenceKeyResolvers = referenceKeyResolvers;
            this.checksumComputer = checksumComputer;
        }

        /// <summary>
        /// Position of this strategy among the other registry strategies.
        /// </summary>
        public int Order => 200;

        public bool IsApplicable()
        {
            var workflow = migrationDataService.EngineWorkFlow;
            // Runs only for a conversion (as the SSIS and PowerCenter strategies) and only when the
            // inventory holds at least one job.
            return (workflow == EngineWorkFlow.RegularConversion || workflow == EngineWorkFlow.OverrideConversion) && inventory.GetAllJobs().Count > 0;
        }

        public void Execute()
        {
            // When validation says the write must be skipped, nothing is opened or written.
            if (RegistryOperations.ShouldSkipRegistryWrite(registryValidator.Validate(), logger, executionResult))
            {
                return;
            }

            try
            {
                // Both casts are direct, so a symbol table or resolver of another type throws
                // InvalidCastException, which the catch below logs.
                var resolver = (IAnsiSymbolResolver)((ISymbolTable)symbolTableProvider.GetSymbolTable(migrationDataService.SourceLanguage)).CreateSymbolResolver();
                // The using declaration disposes the registry operations when the try block ends,
                // including on the early return below.
                using var registryOperations = new RegistryOperations(logger, referenceCalculator, resolver.KeyFactory, null, checksumComputer, null);

                if (!registryOperations.TryOpenOrInit(migrationDataService.ProjectPath))
                {
                    logger.LogError("[CUR-DATASTAGE] Error opening the code unit registry.");
                    return;
                }
                // Both caches are loaded before any entry is built or written.
                registryOperations.LoadExistingUnitsCache();
                registryOperations.LoadReferencesCache(referenceKeyResolvers);

                var projectPath = migrationDataService.ProjectPath;
                // The coalesce falls back to InputPath only when EtlInputPath is null; an empty
                // string is used as is.
                var etlFolderName = RegistryOperations.GetRelativeFolderPath(projectPath, migrationDataService.EtlInputPath ?? migrationDataService.InputPath);
                string artifactsFolderName = null;
                // Artifacts and target folders stay null when their paths are blank; a null folder
                // later leaves out the Artifacts entry and the converted file path.
                if (!string.IsNullOrWhiteSpace(migrationDataService.ArtifactsPath))
                {
                    artifactsFolderName = RegistryOperations.GetRelativeFolderPath(projectPath, migrationDataService.ArtifactsPath);
                }
                string etlTargetFolderName = null;
                if (!string.IsNullOrWhiteSpace(migrationDataService.EtlTargetBasePath))
                {
                    etlTargetFolderName = RegistryOperations.GetRelativeFolderPath(projectPath, migrationDataService.EtlTargetBasePath);
                }
                var converterVersion = migrationDataService.AppVersion;

                var provider = builderResolver.Resolve(CodeUnitBuilderProviderKind.DataStage);
                var jobs = inventory.GetAllJobs();
                var entries = new List<(string RelativeFilePath, CodeUnit CodeUnit)>();
                foreach (var job in jobs.Values)
                {
                    var entry = BuildConversionEntry(job, provider, resolver, etlFolderName, etlTargetFolderName, artifactsFolderName, converterVersion);
                    // A job whose entry failed to build returns null and is dropped, so one bad
                    // job does not stop the rest.
                    if (entry != null)
                    {
                        entries.Add((job.RelativeFilePath, entry));
                    }
                }

                // Done before the upsert so the copied part ids are the ones written.
                ReusePartIdsFromExistingEntries(registryOperations, entries);

                // Units are written first, then entries for the deduplicated missing references,
                // then the generic dependencies.
                registryOperations.UpsertBatchAndTrack(entries, RegistryWriteOptions.NoChecksumOptions, false);
                registryOperations.CreateBatchMissingEntries(registryOperations.GetDeduplicatedMissingReferences());
                registryOperations.UpdateDependenciesBatch(RegistryWriteOptions.NoChecksumOptions);

                // Runs last, after the generic dependency update, and writes the merged job,
                // container and reference dependencies.
                DataStageRegistryDependencyPopulator.Populate(registryOperations, jobs, entries, referenceCalculator);
            }
            catch (Exception ex)
            {
                // Any failure in the whole write is logged and swallowed.
                logger.LogError(ex, "[CUR-DATASTAGE] Error updating DataStage code unit registry. {Message}", ex.Message);
            }
        }

        /// <summary>
        /// Builds the registry entry of a converted job, or returns null when building it fails.
        /// </summary>
        private CodeUnit BuildConversionEntry(DataStageJobMetadata job, ICodeUnitBuilderProvider provider, IAnsiSymbolResolver resolver,
            string etlFolderName, string etlTargetFolderName, string artifactsFolderName, string converterVersion)
        {
            try
            {
                // No tracked output, or no target folder, leaves the converted path empty.
                var convertedJob = outputTracker.GetJob(job.RelativeFilePath);
                var convertedFilePath = string.Empty;
                if (convertedJob != null && !string.IsNullOrEmpty(etlTargetFolderName))
                {
                    convertedFilePath = RegistryOperations.BuildConvertedFilePath(etlTargetFolderName, convertedJob.TargetPath);
                }

                var item = new DataStageCodeUnitItem(job, convertedJob, etlTargetFolderName);
                var context = new CodeUnitBuildContext(item, resolver, null);
                var codeUnit = provider.BuildForTarget(context, convertedFilePath, includeSource: true);

                // Files is created only if the provider left it null, but Source is always
                // replaced with the path under the ETL input folder.
                codeUnit.Files ??= new Files();
                codeUnit.Files.Source = new FileEntry { Path = RegistryOperations.BuildSourceFilePath(etlFolderName, job.RelativeFilePath) };
                // An artifacts folder is recorded only when one is configured and the layout
                // reports artifacts for this job.
                if (!string.IsNullOrEmpty(artifactsFolderName) && DataStageArtifactsLayout.HasArtifacts(job, convertedJob))
                {
                    codeUnit.Files.Artifacts = new Artifacts { Path = RegistryPath.Combine(artifactsFolderName, DataStageArtifactsLayout.GetUnitFolder(job.RelativeFilePath)) };
                }

                codeUnit.CodeStatus ??= new CodeStatus();
                // The conversion status is set to CONVERTED even when no converted output was
                // tracked for the job.
                codeUnit.CodeStatus.Conversion = new Conversion
                {
                    Status = OperationStatus.CONVERTED,
                    ConverterVersion = converterVersion
                };

                RegistryOperations.StampRegistration(codeUnit, migrationDataService.SourceId);
                return codeUnit;
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Error creating DataStage conversion registry entry for {RelativeFilePath}: {Message}", job.RelativeFilePath, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Matches each new unit to an existing one by source path and copies its part ids, so
        /// parts keep their ids across runs.
        /// </summary>
        private static void ReusePartIdsFromExistingEntries(RegistryOperations ops, IEnumerable<(string RelativeFilePath, CodeUnit CodeUnit)> entries)
        {
            foreach (var (_, codeUnit) in entries)
            {
                if (codeUnit.Parts == null || codeUnit.Parts.Count == 0)
                {
                    continue;
                }
                // Source is always set by BuildConversionEntry, so the lookup path is present for
                // these units.
                var existing = ops.FindExistingByPath(codeUnit.Files?.Source?.Path);
                if (existing?.Parts != null && existing.Parts.Count > 0)
                {
                    InfPcPartIdReuse.CopyIds(existing.Parts, codeUnit.Parts);
                }
            }
        }
    }
}
