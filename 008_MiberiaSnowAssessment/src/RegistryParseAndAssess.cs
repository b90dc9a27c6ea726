/*
 * When the workflow is ParseAndAssess, builds a code unit registry from the current assessment
 * results. Execute first asks the validator whether to skip. If not, it opens or initializes the
 * registry through a disposable RegistryOperations and loads its caches. It then turns every item
 * from five calculators into a CodeUnit, in parallel, using a builder chosen by the item's kind.
 * The entries then go through four fixed steps: filtering, batch upsert, creation of missing
 * referenced entries, and dependency update. A failure on one item is logged and that item is
 * skipped, while any other exception ends the run through ReportWriteError.
 */
#nullable enable
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Providers;
using Miberia.Snow.Assessment.Resolvers;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Post-assessment strategy that writes a fresh code unit registry from
/// the freshly-collected assessment data. Resolves each calculator item
/// to the appropriate <see cref="ICodeUnitBuilder{TInput}"/> through the
/// <see cref="ICodeUnitBuilderResolver"/>.
/// </summary>
[Export(typeof(IRegistryStrategy))]
public class RegistryParseAndAssess : IRegistryStrategy
{
    /// <summary>
    /// All dependencies arrive through the importing constructor, and the five calculators below
    /// are the item sources walked in Execute.
    /// </summary>
    private readonly ILogger logger;
    private readonly IMigrationDataService migrationDataService;
    private readonly IObjectsCalculator objectsInfo;
    private readonly IScriptCalculator scriptsInfo;
    private readonly IQueryCalculator queryInfo;
    private readonly IPackageMemberCalculator packageMemberCalculator;
    private readonly IParameterizedReferenceCalculator parameterizedReferenceCalculator;
    private readonly IObjectReferenceCalculator referenceCalculator;
    private readonly IProcedureCreatedTableCalculator procedureCreatedTables;
    private readonly ISymbolTableProvider symbolTableProvider;
    private readonly ISnowExecutionResult executionResult;
    private readonly IRegistryValidator registryValidator;
    private readonly ICodeUnitBuilderResolver builderResolver;
    private readonly IEnumerable<IReferenceKeyResolver> referenceKeyResolvers;
    private readonly IFileChecksumComputer checksumComputer;

    /// <summary>
    /// MEF composes this class through this constructor, and [ImportMany] collects every exported
    /// IReferenceKeyResolver into one sequence.
    /// </summary>
    [ImportingConstructor]
    public RegistryParseAndAssess(
        ILogger logger,
        IObjectReferenceCalculator referenceCalculator,
        IProcedureCreatedTableCalculator procedureCreatedTables,
        IMigrationDataService migrationDataService,
        IObjectsCalculator objectsCalculator,
        IScriptCalculator scriptsCalculator,
        IQueryCalculator queryCalculator,
        IPackageMemberCalculator packageMemberCalculator,
        IParameterizedReferenceCalculator parameterizedReferenceCalculator,
        ISymbolTableProvider symbolTableProvider,
        ISnowExecutionResult executionResult,
        IRegistryValidator registryValidator,
        ICodeUnitBuilderResolver builderResolver,
        [ImportMany] IEnumerable<IReferenceKeyResolver> referenceKeyResolvers,
        IFileChecksumComputer checksumComputer)
    {
        this.logger = logger;
        this.symbolTableProvider = symbolTableProvider;
        this.referenceCalculator = referenceCalculator;
        this.procedureCreatedTables = procedureCreatedTables;
        this.migrationDataService = migrationDataService;
        this.objectsInfo = objectsCalculator;
        this.scriptsInfo = scriptsCalculator;
        this.queryInfo = queryCalculator;
        this.packageMemberCalculator = packageMemberCalculator;
        this.parameterizedReferenceCalculator = parameterizedReferenceCalculator;
        this.executionResult = executionResult;
        this.registryValidator = registryValidator;
        this.builderResolver = builderResolver;
        this.referenceKeyResolvers = referenceKeyResolvers;
        this.checksumComputer = checksumComputer;
    }

    /// <summary>
    /// RegistryResync reports 0 here.
    /// </summary>
    public int Order => 100;

    public bool IsApplicable() => migrationDataService.EngineWorkFlow == EngineWorkFlow.ParseAndAssess;

    public void Execute()
    {
        // When this returns true the method leaves before any registry is opened or any symbol
        // table is fetched.
        if (RegistryOperations.ShouldSkipRegistryWrite(registryValidator.Validate(), logger, executionResult))
        {
            return;
        }

        try
        {
            var symbolTable = symbolTableProvider.GetSymbolTable(migrationDataService.SourceLanguage);
            // Any failure in this cast is caught below and reported as a write error. The same
            // resolver instance is shared by every parallel build call, and its KeyFactory is
            // handed to the operations object.
            var resolver = (IAnsiSymbolResolver)symbolTable.CreateSymbolResolver();
            // The using declaration disposes the operations at the end of the try block, on the
            // early return as well.
            using var operations = new RegistryOperations(logger, referenceCalculator, resolver.KeyFactory,
                scriptsInfo, checksumComputer, procedureCreatedTables);
            logger.LogInformation("[CUR] Step 1: Registry Initialization");
            // If opening fails, an error entry is recorded in the execution result and no later
            // step runs.
            if (!operations.TryOpenOrInit(migrationDataService.ProjectPath))
            {
                executionResult.TryAdd("RegistryWriteError", "Error opening the code unit registry.");
                return;
            }
            var projectPath = migrationDataService.ProjectPath;
            var inputFolderName = RegistryOperations.GetRelativeFolderPath(projectPath, migrationDataService.InputPath);
            // Both caches are loaded before any entry is built or upserted, so every later step
            // can consult them.
            operations.LoadExistingUnitsCache();
            operations.LoadReferencesCache(referenceKeyResolvers);
            var sourceId = migrationDataService.SourceId;

            // A ConcurrentBag is used because the parallel loop adds from several threads at once,
            // so entries come out in no fixed order.
            var entries = new ConcurrentBag<(string ObjectId, CodeUnit Entry)>();

            // Concat<ICodeUnitItem> sets the element type of the whole chain, so the sequences of
            // the other four calculators can be joined as ICodeUnitItem.
            Parallel.ForEach(
                objectsInfo.Items
                    .Concat<ICodeUnitItem>(scriptsInfo.ScriptItems.Values)
                    .Concat(queryInfo.QueryItems.Values)
                    .Concat(parameterizedReferenceCalculator.Items)
                    .Concat(packageMemberCalculator.Items),
                item =>
                {
                    var entry = BuildRegistryEntry(item, resolver, inputFolderName, sourceId);
                    // A null entry means the failure was already logged inside BuildRegistryEntry,
                    // so this item is dropped and the others continue.
                    if (entry != null) entries.Add((item.ObjectId, entry));
                });

            logger.LogInformation("[CUR] Step 2: {Count} code unit entries built", entries.Count);

            logger.LogInformation("[CUR] Step 3: Upsert Batch");
            // Only the returned set is upserted, not the full bag.
            var deduplicatedEntries = operations.TrackAndRemoveUnchanged(entries, projectPath);
            operations.UpsertBatchAndTrack(deduplicatedEntries, RegistryWriteOptions.ChecksumSourceOptions, false);

            logger.LogInformation("[CUR] Step 4: Missing Entries Creation");
            // Missing references are gathered only after the upsert.
            var missingRefs = operations.GetDeduplicatedMissingReferences();
            operations.CreateBatchMissingEntries(missingRefs);

            logger.LogInformation("[CUR] Step 5: Dependencies Update");
            operations.UpdateDependenciesBatch();

            logger.LogInformation("[CUR] Done");
        }
        catch (Exception ex)
        {
            RegistryOperations.ReportWriteError(ex, logger, executionResult);
        }
    }

    private CodeUnit? BuildRegistryEntry(
        ICodeUnitItem item,
        IAnsiSymbolResolver resolver,
        string inputFolderName,
        string sourceId)
    {
        try
        {
            // No cursor type collector is supplied for this workflow.
            var ctx = new CodeUnitBuildContext(
                Item: item,
                Resolver: resolver,
                CursorTypeCollector: null,
                SourceLanguage: migrationDataService.SourceLanguage);

            // The kind is mapped by member name. An item Kind with no same-named
            // CodeUnitBuilderProviderKind member makes Enum.Parse throw, and the catch below turns
            // that into a logged null.
            var kind = Enum.Parse<CodeUnitBuilderProviderKind>(item.Kind.ToString());
            var builder = builderResolver.Resolve(kind);
            var registryEntry = builder.BuildForSource(ctx);

            // The source file entry is attached only when the item has a file path. Otherwise
            // Files is left as the builder set it.
            if (!string.IsNullOrEmpty(item.FilePath))
            {
                registryEntry.Files = new Snowflake.SnowConvert.CodeUnitRegistry.Files
                {
                    Source = new FileEntry { Path = RegistryOperations.BuildSourceFilePath(inputFolderName, item.FilePath) }
                };
            }

            RegistryOperations.StampRegistration(registryEntry, sourceId);
            return registryEntry;
        }
        catch (Exception ex)
        {
            logger.LogError(ex, $"Error creating registry entry for {item.ObjectId} " + ex.Message);
            return null;
        }
    }

}
