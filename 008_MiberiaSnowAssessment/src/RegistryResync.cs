/*
 * When the workflow is Resync, updates an already existing code unit registry instead of creating
 * one. Execute stops with an error log if no registry can be opened at the project path. It also
 * stops with an information log when no change set is available. Otherwise it loads the units
 * cache and creates registry files for new objects. It then runs a signature sync followed by a
 * dependency sync, and both share the open operations object and the changed converted paths.
 * Exceptions after opening are only logged; nothing is added to an execution result.
 */
#nullable enable
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Providers;
using Miberia.Snow.Assessment.Resolvers;
using Miberia.Snow.Assessment.Signatures;
using Miberia.Snow.Constants;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Post-assessment strategy that re-syncs an existing registry to reflect
/// source-code changes. Loads the change set from
/// <see cref="IMigrationDataService.ResyncChangesPath"/> and syncs new objects,
/// signatures and dependencies.
/// </summary>
[Export(typeof(IRegistryStrategy))]
public class RegistryResync : IRegistryStrategy
{
    private readonly ILogger logger;
    private readonly IMigrationDataService migrationDataService;
    private readonly IObjectsCalculator objectsCalculator;
    private readonly IObjectReferenceCalculator referenceCalculator;
    private readonly ISymbolTableProvider symbolTableProvider;
    private readonly ICodeUnitBuilderResolver builderResolver;
    private readonly ISignatureBuilder signatureBuilder;
    private readonly RegistryResyncDiagnostics diagnostics;

    [ImportingConstructor]
    public RegistryResync(
        ILogger logger,
        IMigrationDataService migrationDataService,
        IObjectsCalculator objectsCalculator,
        IObjectReferenceCalculator referenceCalculator,
        ISymbolTableProvider symbolTableProvider,
        ICodeUnitBuilderResolver builderResolver,
        ISignatureBuilder signatureBuilder,
        RegistryResyncDiagnostics diagnostics)
    {
        this.logger = logger;
        this.migrationDataService = migrationDataService;
        this.objectsCalculator = objectsCalculator;
        this.referenceCalculator = referenceCalculator;
        this.symbolTableProvider = symbolTableProvider;
        this.builderResolver = builderResolver;
        this.signatureBuilder = signatureBuilder;
        this.diagnostics = diagnostics;
    }

    /// <summary>
    /// RegistryParseAndAssess reports 100 here.
    /// </summary>
    public int Order => 0;

    private string ResyncChangesPath => migrationDataService.ResyncChangesPath;

    public bool IsApplicable() => migrationDataService.EngineWorkFlow == EngineWorkFlow.Resync;

    public void Execute()
    {
        // The operations object is disposed when Execute returns, whichever path it takes.
        using var operations = new RegistryResyncOperations(logger, builderResolver);

        if (!operations.TryOpen(migrationDataService.ProjectPath))
        {
            logger.LogError("[CUR] No existing registry found at {Path}. Skipping re-sync.",
                migrationDataService.ProjectPath);
            return;
        }

        logger.LogInformation("[CUR] Step 1: Registry Found");
        // This runs before the change set is read, so the warning is issued even when the resync
        // is then skipped.
        diagnostics.WarnPythonScriptsNotResyncable(operations.GetAllCodeUnitsFromRegistry());

        try
        {
            var changes = LoadResyncChanges();
            // Null covers an unset path, a missing file, a deserialization failure, or a file
            // holding JSON null.
            if (changes is null)
            {
                logger.LogInformation("No resync changes provided. Skipping re-sync.");
                return;
            }

            logger.LogInformation(
                "[CUR] Step 2: Resync Changes Loaded - {Count} code unit(s) with changes.",
                changes.CodeUnitChanges?.Count ?? 0);
            // Computed once and passed to both sync steps, which limit their work to these paths.
            var changedSourcePaths = RegistryResyncOperations.GetChangedConvertedPaths(changes);

            var symbolTable = symbolTableProvider.GetSymbolTable(migrationDataService.SourceLanguage);
            var resolver = (IAnsiSymbolResolver)symbolTable.CreateSymbolResolver();

            // The cache must be filled before new-object files are created and before the two sync
            // steps read the registry.
            operations.LoadExistingUnitsCache();
            operations.CreateRegistryFilesForNewObjects(objectsCalculator, resolver,
                migrationDataService.ProjectPath,
                migrationDataService.InputPath,
                migrationDataService.SourceLanguage);

            var signaturesSync = new RegistryResyncSignatures(
                logger, operations, signatureBuilder, changedSourcePaths);
            signaturesSync.Execute(objectsCalculator, resolver);

            var depsSync = new RegistryResyncDependencies(
                logger, operations, resolver.KeyFactory, changedSourcePaths);
            depsSync.Execute(objectsCalculator, referenceCalculator);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "[CUR] Error re-syncing code unit registry.: {Message}", ex.Message);
        }
    }

    // --- Resync-changes loading ---

    private SourceCodeChanges? LoadResyncChanges()
    {
        // An unset path is the normal no-changes case and is skipped without a warning, unlike a
        // path that does not exist.
        if (string.IsNullOrEmpty(ResyncChangesPath))
        {
            return null;
        }
        if (!File.Exists(ResyncChangesPath))
        {
            logger.LogWarning("Resync changes file not found at {Path}. Proceeding without change filtering.",
                ResyncChangesPath);
            return null;
        }

        try
        {
            var json = File.ReadAllText(ResyncChangesPath);
            // Uses default serializer options, so property names must match case-sensitively.
            var result = JsonSerializer.Deserialize<SourceCodeChanges>(json);
            logger.LogInformation("Loaded resync changes from {Path}: {Count} code unit(s) with changes.",
                ResyncChangesPath, result?.CodeUnitChanges?.Count ?? 0);
            return result;
        }
        catch (Exception ex)
        {
            // Malformed JSON or a read error is logged here, and the null result makes Execute
            // skip the resync.
            logger.LogError(ex, "Failed to deserialize resync changes file at {Path}.", ResyncChangesPath);
            return null;
        }
    }
}
