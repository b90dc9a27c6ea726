/*
 * Records the converted state of every inventoried SSIS package in the code unit registry during a
 * conversion run. Execute checks the validator, opens or initialises the registry, loads its unit
 * and reference caches, then builds one entry per package with BuildConversionEntry, which sets
 * the target path prefix, the source and artifacts file paths and a Done conversion status. Part
 * ids of units already registered under the same source path are copied onto the new parts by name
 * before the batch upsert. Missing reference entries, unit dependencies and part dependencies are
 * then written in that order. A failing package is logged and dropped, while any other failure
 * ends the whole write with a logged error.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Microsoft.Extensions.Logging;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Assessment.Mapping;
using Miberia.Snow.Assessment.Providers;
using Miberia.Snow.Assessment.Resolvers;
using Miberia.Snow.Constants;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

/// <summary>
/// Exported as an IRegistryStrategy for composition alongside the other registry strategies;
/// IsApplicable decides whether this one runs.
/// </summary>
[Export(typeof(IRegistryStrategy))]
public class SsisRegistryConversion : IRegistryStrategy
{
    private readonly ILogger logger;
    private readonly IMigrationDataService migrationDataService;
    private readonly IObjectReferenceCalculator referenceCalculator;
    private readonly ISsisCodeUnitInventory ssisInventory;
    private readonly ICodeUnitBuilderResolver builderResolver;
    private readonly ISymbolTableProvider symbolTableProvider;
    private readonly ISsisExecutableOutputTracker outputTracker;
    private readonly ISnowExecutionResult executionResult;
    private readonly IRegistryValidator registryValidator;
    /// <summary>
    /// ImportMany gathers every exported IReferenceKeyResolver, and the whole set is passed to
    /// LoadReferencesCache.
    /// </summary>
    private readonly IEnumerable<IReferenceKeyResolver> referenceKeyResolvers;

    [ImportingConstructor]
    public SsisRegistryConversion(
        ILogger logger,
        IMigrationDataService migrationDataService,
        IObjectReferenceCalculator referenceCalculator,
        ISsisCodeUnitInventory ssisInventory,
        ICodeUnitBuilderResolver builderResolver,
        ISymbolTableProvider symbolTableProvider,
        ISsisExecutableOutputTracker outputTracker,
        ISnowExecutionResult executionResult,
        IRegistryValidator registryValidator,
        [ImportMany] IEnumerable<IReferenceKeyResolver> referenceKeyResolvers)
    {
        this.logger = logger;
        this.migrationDataService = migrationDataService;
        this.referenceCalculator = referenceCalculator;
        this.ssisInventory = ssisInventory;
        this.builderResolver = builderResolver;
        this.symbolTableProvider = symbolTableProvider;
        this.outputTracker = outputTracker;
        this.executionResult = executionResult;
        this.registryValidator = registryValidator;
        this.referenceKeyResolvers = referenceKeyResolvers;
    }

    /// <summary>
    /// Shares its Order value with the parse-and-assess strategy, but IsApplicable below accepts
    /// only the two conversion workflows, so the two strategies are never applicable in the same
    /// workflow.
    /// </summary>
    public int Order => 200;

    /// <summary>
    /// True only for RegularConversion or OverrideConversion and only when the inventory holds at
    /// least one package; with an empty inventory nothing is written.
    /// </summary>
    public bool IsApplicable()
    {
        var workflow = migrationDataService.EngineWorkFlow;
        return (workflow == EngineWorkFlow.RegularConversion || workflow == EngineWorkFlow.OverrideConversion)
               && ssisInventory.GetAllPackages().Any();
    }

    public void Execute()
    {
        // ShouldSkipRegistryWrite receives the validation result, the logger and the execution
        // result, so any reporting for a skipped write happens there rather than here.
        if (RegistryOperations.ShouldSkipRegistryWrite(registryValidator.Validate(), logger, executionResult))
        {
            return;
        }

        try
        {
            // The cast expects the source language's symbol table to yield an ANSI resolver; any
            // other type throws InvalidCastException, which the catch below logs.
            var resolver = (IAnsiSymbolResolver)symbolTableProvider
                .GetSymbolTable(migrationDataService.SourceLanguage)
                .CreateSymbolResolver();

            // The using declaration disposes the registry operations when the try block exits,
            // including through the early return after a failed open.
            using var ops = new RegistryOperations(
                logger,
                referenceCalculator,
                resolver.KeyFactory,
                null,
                null,
                null);

            // Unlike the parse-and-assess strategy, a failure to open here is logged as an error
            // before returning.
            if (!ops.TryOpenOrInit(migrationDataService.ProjectPath))
            {
                logger.LogError("[CUR-SSIS] Error opening the code unit registry.");
                return;
            }

            // Both caches are loaded once, before any entry is built or written.
            ops.LoadExistingUnitsCache();
            ops.LoadReferencesCache(referenceKeyResolvers);

            var projectPath = migrationDataService.ProjectPath;
            // EtlInputPath wins whenever it is non-null; InputPath is used only when it is null,
            // not when it is empty.
            var etlSourcesPath = migrationDataService.EtlInputPath ?? migrationDataService.InputPath;
            var etlFolderName = RegistryOperations.GetRelativeFolderPath(projectPath, etlSourcesPath);
            // Both the artifacts folder and the ETL target folder are optional. A null, empty or
            // whitespace setting yields null here, and BuildConversionEntry then leaves
            // Files.Artifacts unset or uses an empty target prefix.
            var artifactsFolderName = !string.IsNullOrWhiteSpace(migrationDataService.ArtifactsPath)
                ? RegistryOperations.GetRelativeFolderPath(projectPath, migrationDataService.ArtifactsPath)
                : null;
            var etlTargetFolderName = !string.IsNullOrWhiteSpace(migrationDataService.EtlTargetBasePath)
                ? RegistryOperations.GetRelativeFolderPath(projectPath, migrationDataService.EtlTargetBasePath!)
                : null;
            var converterVersion = migrationDataService.AppVersion;

            var provider = builderResolver.Resolve(CodeUnitBuilderProviderKind.Ssis);
            // Each entry is paired with the package's own file path, because the part dependency
            // populator resolves each package's lineage prefix by that path.
            var entries = new List<(string File, CodeUnit Entry)>();

            foreach (var package in ssisInventory.GetAllPackages().Values)
            {
                var entry = BuildConversionEntry(
                    package,
                    provider,
                    resolver,
                    etlSourcesPath,
                    etlFolderName,
                    etlTargetFolderName,
                    artifactsFolderName,
                    converterVersion);
                // BuildConversionEntry returns null after logging a failure, so one bad package
                // does not stop the remaining packages.
                if (entry != null)
                {
                    entries.Add((package.FilePath, entry));
                }
            }

            // Has to run before UpsertBatchAndTrack, so that the parts being written already carry
            // the ids of their registered counterparts.
            ReusePartIdsFromExistingEntries(ops, entries);
            // Entries are written with NoChecksumOptions, whereas the parse-and-assess strategy
            // writes with ChecksumSourceOptions.
            ops.UpsertBatchAndTrack(entries, RegistryWriteOptions.NoChecksumOptions);
            ops.CreateBatchMissingEntries(ops.GetDeduplicatedMissingReferences());
            ops.UpdateDependenciesBatch(RegistryWriteOptions.NoChecksumOptions);
            // Part dependencies are populated last, after the unit-level dependencies have been
            // updated.
            SsisRegistryPartDependencyPopulator.Populate(ops, entries, referenceCalculator, ssisInventory, logger);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "[CUR-SSIS] Error updating SSIS code unit registry. {Message}", ex.Message);
        }
    }

    /// <summary>
    /// Builds the target-side entry for one package and returns null, after logging, on any
    /// exception.
    /// </summary>
    private CodeUnit? BuildConversionEntry(
        SsisPackageMetadata package,
        ICodeUnitBuilderProvider provider,
        IAnsiSymbolResolver resolver,
        string etlSourcesPath,
        string etlFolderName,
        string? etlTargetFolderName,
        string? artifactsFolderName,
        string? converterVersion)
    {
        try
        {
            var packageRelPath = RegistryPath.RelativeFrom(etlSourcesPath, package.FilePath);

            // SSIS registry objectKeys omit the .dtsx extension (built from ObjectName + nesting),
            // and per-part Target.ObjectIdentifier strings are built via
            // RegistryPath.ToObjectIdentifierString from the relative path. flowOrder/lineages
            // consumers join part.target.objectName against unit.objectName, so the two have to
            // share the same extension-stripped form.
            var registryRelKey = RegistryPath.Normalize(System.IO.Path.ChangeExtension(packageRelPath, null));

            // Without a target folder, etlTargetBasePath stays null and the prefix stays empty.
            // With one, the folder combined with the registry key and ending in '/' serves both as
            // the package target folder and as the prefix passed to BuildForTarget.
            string? etlTargetBasePath = null;
            var prefix = string.Empty;
            if (!string.IsNullOrEmpty(etlTargetFolderName))
            {
                etlTargetBasePath = EnsureTrailingSeparator(RegistryPath.Combine(etlTargetFolderName!, registryRelKey));
                prefix = etlTargetBasePath;
            }

            // Outputs tracked for this package's executables go into the item, so the builder can
            // give parts their converted targets.
            var outputs = outputTracker.GetAllForPackage(package.FilePath);
            var item = new SsisCodeUnitItem(package, outputs, etlTargetBasePath);
            var context = new CodeUnitBuildContext(item, resolver, null);
            var entry = provider.BuildForTarget(context, prefix, includeSource: true);

            // ??= keeps any Files object the provider already set, but Source is always replaced,
            // with a path relative to the ETL sources folder.
            entry.Files ??= new Files();
            entry.Files.Source = new FileEntry
            {
                Path = RegistryOperations.BuildSourceFilePath(etlFolderName, packageRelPath)
            };
            if (!string.IsNullOrEmpty(artifactsFolderName))
            {
                entry.Files.Artifacts = new Artifacts
                {
                    Path = RegistryOperations.BuildArtifactsFilePath(artifactsFolderName!, packageRelPath)
                };
            }
            entry.CodeStatus ??= new CodeStatus();
            // The conversion status is always overwritten with Done and the current app version,
            // whatever the builder set.
            entry.CodeStatus.Conversion = new Conversion
            {
                Status = OperationStatus.Done,
                ConverterVersion = converterVersion
            };

            RegistryOperations.StampRegistration(entry, migrationDataService.SourceId);
            // Only logs a warning; the entry is returned unchanged.
            WarnOnPartsWithoutTarget(package.FilePath, entry);
            return entry;
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error creating SSIS conversion registry entry for {FilePath}: {Message}", package.FilePath, ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Collects the names of every part other than the Microsoft.Package root whose Target is null
    /// and reports them in a single warning. An entry with no parts, or with no targetless parts,
    /// logs nothing.
    /// </summary>
    private void WarnOnPartsWithoutTarget(string packageFilePath, CodeUnit entry)
    {
        if (entry.Parts == null || entry.Parts.Count == 0)
        {
            return;
        }

        // Microsoft.Package is the synthetic root that absorbs skipped executables; targetless by design.
        var unreferenced = entry.Parts
            .Where(part => !string.Equals(part.PartType, "Microsoft.Package", StringComparison.Ordinal) && part.Target is null)
            .Select(part => part.Name)
            .ToList();

        if (!unreferenced.Any())
        {
            return;
        }

        logger.LogWarning(
            "[CUR-SSIS] {Count} part(s) of {FilePath} have no converted target and will be skipped by consumers that route on target.objectType: {Parts}",
            unreferenced.Count,
            packageFilePath,
            string.Join(", ", unreferenced));
    }

    /// <summary>
    /// Example: "etl/Pkg" becomes "etl/Pkg/", while "etl/Pkg/" is returned as is. Only '/' is
    /// checked, so a path ending in '\' still gets '/' appended.
    /// </summary>
    private static string EnsureTrailingSeparator(string path)
    {
        if (path.EndsWith('/'))
        {
            return path;
        }

        return path + "/";
    }

    /// <summary>
    /// For each new entry that has parts, looks up the registered unit by the entry's source path
    /// and copies its part ids across, matching parts by exact ordinal name. Parts with a null or
    /// empty name get a null key. Entries with no parts, or with no registered match that has
    /// parts, are skipped.
    /// </summary>
    private static void ReusePartIdsFromExistingEntries(RegistryOperations ops, IEnumerable<(string File, CodeUnit Entry)> entries)
    {
        foreach (var item in entries)
        {
            var entry = item.Entry;

            if (entry.Parts is null || entry.Parts.Count == 0)
            {
                continue;
            }

            var existing = ops.FindExistingByPath(entry.Files?.Source?.Path);

            if (existing?.Parts is null || existing.Parts.Count == 0)
            {
                continue;
            }

            EtlPartIdReuse.CopyIds(existing.Parts, entry.Parts, part => string.IsNullOrEmpty(part.Name) ? null : part.Name, StringComparer.Ordinal);
        }
    }

}
