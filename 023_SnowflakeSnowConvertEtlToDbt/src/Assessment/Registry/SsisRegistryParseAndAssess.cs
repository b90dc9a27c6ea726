/*
 * Registers the source side of each inventoried SSIS package in the code unit registry during
 * parse-and-assess runs. Execute checks the validator, opens or initialises the registry, loads
 * the cache of existing units and builds one source-only entry per package. Entries whose sources
 * TrackAndRemoveUnchanged reports as unchanged are filtered out, and the rest are upserted with
 * checksum options. Part dependencies are then populated from the full list of built entries. A
 * failing package is logged and skipped, while any other failure ends the run with a logged error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Microsoft.Extensions.Logging;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Providers;
using Miberia.Snow.Constants;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

[Export(typeof(IRegistryStrategy))]
public class SsisRegistryParseAndAssess : IRegistryStrategy
{
    private readonly ILogger logger;
    private readonly IMigrationDataService migrationDataService;
    private readonly IObjectReferenceCalculator referenceCalculator;
    private readonly ISsisCodeUnitInventory ssisInventory;
    private readonly ICodeUnitBuilderResolver builderResolver;
    private readonly ISymbolTableProvider symbolTableProvider;
    private readonly IRegistryValidator registryValidator;
    private readonly ISnowExecutionResult executionResult;
    private readonly IFileChecksumComputer checksumComputer;

    [ImportingConstructor]
    public SsisRegistryParseAndAssess(
        ILogger logger,
        IMigrationDataService migrationDataService,
        IObjectReferenceCalculator referenceCalculator,
        ISsisCodeUnitInventory ssisInventory,
        ICodeUnitBuilderResolver builderResolver,
        ISymbolTableProvider symbolTableProvider,
        IRegistryValidator registryValidator,
        ISnowExecutionResult executionResult,
        IFileChecksumComputer checksumComputer)
    {
        this.logger = logger;
        this.migrationDataService = migrationDataService;
        this.referenceCalculator = referenceCalculator;
        this.ssisInventory = ssisInventory;
        this.builderResolver = builderResolver;
        this.symbolTableProvider = symbolTableProvider;
        this.registryValidator = registryValidator;
        this.executionResult = executionResult;
        this.checksumComputer = checksumComputer;
    }

    public int Order => 200;

    /// <summary>
    /// Applies only to the ParseAndAssess workflow and only when the inventory contains at least
    /// one package.
    /// </summary>
    public bool IsApplicable()
    {
        return migrationDataService.EngineWorkFlow == EngineWorkFlow.ParseAndAssess && ssisInventory.GetAllPackages().Count > 0;
    }

    public void Execute()
    {
        // Stand-alone assessment shares the conversion registry; without the project marker the
        // source-registration writes below would create a half-staged registry. Warning lives in
        // the validator so this site just bails.
        if (RegistryOperations.ShouldSkipRegistryWrite(registryValidator.Validate(), logger, executionResult))
        {
            return;
        }

        try
        {
            var resolver = (IAnsiSymbolResolver)symbolTableProvider
                .GetSymbolTable(migrationDataService.SourceLanguage)
                .CreateSymbolResolver();

            // Receives the checksum computer, which the conversion strategy passes as null; this
            // path also writes with ChecksumSourceOptions.
            using var ops = new RegistryOperations(logger, referenceCalculator, resolver.KeyFactory, null, checksumComputer, null);

            logger.LogInformation("[CUR-SSIS] Step 1: Registry Initialization");
            // A failed open returns without logging an error at this point.
            if (!ops.TryOpenOrInit(migrationDataService.ProjectPath))
            {
                return;
            }

            ops.LoadExistingUnitsCache();

            var projectPath = migrationDataService.ProjectPath;
            // EtlInputPath takes precedence and InputPath is used only when it is null, the same
            // resolution the conversion strategy uses.
            var etlSourcesPath = migrationDataService.EtlInputPath ?? migrationDataService.InputPath;
            var etlFolderName = RegistryOperations.GetRelativeFolderPath(projectPath, etlSourcesPath);

            var provider = builderResolver.Resolve(CodeUnitBuilderProviderKind.Ssis);
            var entries = new List<(string File, CodeUnit Entry)>();

            foreach (var package in ssisInventory.GetAllPackages().Values)
            {
                var entry = BuildRegistryEntry(package, provider, resolver, etlSourcesPath, etlFolderName);
                if (entry != null)
                {
                    entries.Add((package.FilePath, entry));
                }
            }

            // The count excludes packages whose entry failed to build.
            logger.LogInformation("[CUR-SSIS] Step 2: {Count} SSIS code unit entries built", entries.Count);

            // Only the entries returned by TrackAndRemoveUnchanged, checked against projectPath,
            // are upserted.
            ops.UpsertBatchAndTrack(ops.TrackAndRemoveUnchanged(
                entries.Select(e => (e.File, e.Entry)), projectPath), RegistryWriteOptions.ChecksumSourceOptions);

            // Receives every built entry, including those that TrackAndRemoveUnchanged left out of
            // the upsert.
            SsisRegistryPartDependencyPopulator.Populate(
                ops,
                entries,
                referenceCalculator,
                ssisInventory,
                logger);

            logger.LogInformation("[CUR-SSIS] Done");
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "[CUR-SSIS] Error generating SSIS code unit registry entries. {Message}", ex.Message);
        }
    }

    /// <summary>
    /// Builds a source-only entry with no per-executable conversion and no target folder. An entry
    /// without Files.Source is logged and rejected. Otherwise the source path is rewritten relative
    /// to the ETL sources folder and the entry is stamped with the SourceId; any exception yields
    /// null.
    /// </summary>
    private CodeUnit? BuildRegistryEntry(
        SsisPackageMetadata package,
        ICodeUnitBuilderProvider provider,
        IAnsiSymbolResolver resolver,
        string etlSourcesPath,
        string etlFolderName)
    {
        try
        {
            var item = new SsisCodeUnitItem(package, PerExecutableConversion: null, PackageTargetFolder: null);
            var context = new CodeUnitBuildContext(item, resolver, null);
            var entry = provider.BuildForSource(context);

            if (entry.Files?.Source is null)
            {
                logger.LogError("SSIS builder returned an entry with no Files.Source for {FilePath}", package.FilePath);
                return null;
            }

            var packageRelPath = RegistryPath.RelativeFrom(etlSourcesPath, package.FilePath);
            entry.Files.Source.Path = RegistryOperations.BuildSourceFilePath(etlFolderName, packageRelPath);
            RegistryOperations.StampRegistration(entry, migrationDataService.SourceId);

            return entry;
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error creating SSIS registry entry for {FilePath}: {Message}", package.FilePath, ex.Message);
            return null;
        }
    }
}
