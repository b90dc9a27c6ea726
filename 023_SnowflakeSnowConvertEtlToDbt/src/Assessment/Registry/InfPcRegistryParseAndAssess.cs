using System.ComponentModel.Composition;

using Microsoft.Extensions.Logging;

using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Providers;
using Miberia.Snow.Constants;

using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Registry.Providers;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry;

/// <summary>
/// Parse-and-Assess step 3 for the informaticaPowerCenter source dialect.
///
/// It drains the already-populated <see cref="IInfPcCodeUnitInventory"/> — each workflow's
/// code-unit reference graph (MAPPING / SESSION references) is populated by the
/// <c>INFORMATICAPOWERCENTER</c> ETL orchestrator's step 2 — and upserts one registry entry
/// per <c>.xml</c> workflow via the existing <see cref="InfPcCodeUnitBuilder"/> path-aware
/// scanner contract, plus one registry entry per mapping.
///
/// After the upsert, the mapping units get their SQL lineage from the parse graph, and each
/// workflow's <c>MappingRefs</c> (SESSION-transformation MAPPINGNAME values) are turned into
/// ROOT-relation deps workflow → mapping (names resolved to mapping unit ids; unmatched
/// names recorded as missing), merged with the SQL lineage of the workflow unit itself.
/// </summary>
[Export(typeof(IRegistryStrategy))]
public class InfPcRegistryParseAndAssess : IRegistryStrategy
{
    private readonly ILogger logger;
    private readonly IMigrationDataService migrationDataService;
    private readonly IObjectReferenceCalculator referenceCalculator;
    private readonly IInfPcCodeUnitInventory infPcInventory;
    private readonly ICodeUnitBuilderResolver builderResolver;
    private readonly ISymbolTableProvider symbolTableProvider;
    private readonly IFileChecksumComputer checksumComputer;

    [ImportingConstructor]
    public InfPcRegistryParseAndAssess(
        ILogger logger,
        IMigrationDataService migrationDataService,
        IObjectReferenceCalculator referenceCalculator,
        IInfPcCodeUnitInventory infPcInventory,
        ICodeUnitBuilderResolver builderResolver,
        ISymbolTableProvider symbolTableProvider,
        IFileChecksumComputer checksumComputer)
    {
        this.logger = logger;
        this.migrationDataService = migrationDataService;
        this.referenceCalculator = referenceCalculator;
        this.infPcInventory = infPcInventory;
        this.builderResolver = builderResolver;
        this.symbolTableProvider = symbolTableProvider;
        this.checksumComputer = checksumComputer;
    }

    // Step 2 (INFORMATICAPOWERCENTER) has already discovered the InfPc-native code units;
    // running after it (Order 200) reuses that inventory instead of triggering a second
    // workspace scan.
    public int Order => 200;

    /// <summary>
    /// Active only for the default engine workflow with a non-empty InfPc inventory.
    /// </summary>
    public bool IsApplicable()
    {
        // Both conditions must hold: a non-default engine workflow or an inventory with no
        // workflows leaves the step inactive, even when mappings exist.
        return migrationDataService.EngineWorkFlow == default(EngineWorkFlow)
            && infPcInventory.GetAllWorkflows().Count > 0;
    }

    public void Execute()
    {
        try
        {
            // The resolver's key factory feeds RegistryOperations, so the symbol table must be
            // resolved before the registry is opened.
            var mainOutputSymbolTable = symbolTableProvider.GetSymbolTable(migrationDataService.SourceLanguage);
            var mainSymbolResolver = (IAnsiSymbolResolver)mainOutputSymbolTable.CreateSymbolResolver();
            using var ops = new RegistryOperations(
                logger,
                referenceCalculator,
                mainSymbolResolver.KeyFactory,
                checksumComputer: checksumComputer);

            logger.LogInformation("[CUR-INFPC] Step 1: Registry Initialization");

            // InfPc workflows ride the shared COPY-strategy registry — the walker sees a
            // flat natural file set, exactly like SQL.
            if (!ops.TryOpenOrInit(migrationDataService.ProjectPath))
            {
                // Without an opened or initialized registry nothing can be upserted or relinked,
                // so the whole step is skipped and nothing is written.
                return;
            }
            // The cache must be loaded before the upsert and the lineage passes, since both
            // resolve dependency ids against it.
            ops.LoadExistingUnitsCache();

            var projectPath = migrationDataService.ProjectPath;
            // Source File.Path is PROJECT-RELATIVE (the etl-repository RELATIVE SOURCE
            // anchor, spec §4.5) — the SAME anchor SSIS uses: ONE boundary. Under a dual
            // EtlInputPath=Packages the inventory's RelativeFilePath is relative to that
            // directory, so RE-BASE it once at entry registration to "Packages/<rel>".
            var folderName = migrationDataService.EtlInputPath ?? migrationDataService.InputPath;
            // EtlInputPath takes precedence; InputPath is used only when EtlInputPath is null. The
            // result is the folder prefix every source path is re-based onto.
            var folderRelativePath = RegistryOperations.GetRelativeFolderPath(projectPath, folderName);

            var builderProvider = builderResolver.Resolve(CodeUnitBuilderProviderKind.InfPc);
            // Holds both workflows and mappings so they go through one upsert; workflowUnits and
            // mappingUnits below are subsets that share the same unit instances.
            var registeredUnits = new List<(string RelativeFilePath, CodeUnit Unit)>();
            // Workflow-only subset of the registration list, used by the workflow-to-mapping
            // edge build.
            var workflowUnits = new List<(string RelativeFilePath, CodeUnit Unit)>();

            // Workflows live in the inventory, keyed by project-relative path.
            foreach (var workflow in infPcInventory.GetAllWorkflows().Values)
            {
                var unit = BuildRegistryEntry(workflow, builderProvider, mainSymbolResolver, folderRelativePath);
                // A null unit means the build failed and was logged; that workflow gets no entry
                // and later gets no workflow-to-mapping edge.
                if (unit != null)
                {
                    registeredUnits.Add((workflow.RelativeFilePath, unit));
                    workflowUnits.Add((workflow.RelativeFilePath, unit));
                }
            }

            // Mappings ride the SAME upsert: MAPPING units with the mapping descent pack
            // (packs.mapping = Source + OutputColumns), INFORMATICA/POWERCENTER version
            // axis exactly like workflows (C# InfaCodeUnitBuilder parity).
            var mappingUnits = new List<CodeUnit>();
            foreach (var mapping in infPcInventory.GetAllMappings().Values)
            {
                var unit = BuildMappingRegistryEntry(mapping, folderRelativePath);
                if (unit != null)
                {
                    registeredUnits.Add((mapping.RelativeFilePath, unit));
                    mappingUnits.Add(unit);
                }
            }

            // The count covers workflows plus mappings that built successfully, not the inventory
            // size.
            logger.LogInformation(
                "[CUR-INFPC] Step 2: {Count} InfPc code unit entries built",
                registeredUnits.Count);

            // Stable json compare (RSD.23.x): a run with no semantic change must NOT churn
            // the on-disk registry file.
            ops.UpsertBatchAndTrack(
                ops.TrackAndRemoveUnchanged(registeredUnits, projectPath),
                RegistryWriteOptions.ChecksumSourceOptions,
                false);

            // Populate lineage on the registered InfPc units AFTER the upsert: the
            // existing-units cache (populated by LoadExistingUnitsCache) is the
            // dependency-identity resolution source, mirroring the InfA getter relink.
            // Unmatched references — including INFORMATICA-dialect ones, where Id=null
            // with IsMissing=true is the documented v1 state (spec §6.11) — persist
            // via the missing-references path.
            logger.LogInformation(
                "[CUR-INFPC] Step 3: Populating mapping SQL lineage and workflow-to-mapping edges");
            // Mapping lineage runs before the workflow edges. Both write through UpdateBatch after
            // the upsert, so the units' ids must already be registered.
            InfPcRegistryPartDependencyPopulator.Populate(ops, mappingUnits, referenceCalculator, logger);
            InfPcWorkflowMappingDependencyPopulator.Populate(
                ops,
                infPcInventory.GetAllWorkflows(),
                workflowUnits,
                mappingUnits,
                referenceCalculator,
                logger);

            logger.LogInformation("[CUR-INFPC] Done");
        }
        catch (Exception ex)
        {
            // Every failure is logged and swallowed, so a broken InfPc registry pass never stops
            // later strategies. Writes made before the failure are kept.
            logger.LogError(ex, "[CUR-INFPC] Error generating InfPc code unit registry entries. {Message}", ex.Message);
        }
    }

    /// <summary>
    /// Creates one registry entry for an InfPc workflow via the provider-family seam.
    /// The ETL orchestrator has ALREADY populated the inventory's per-unit code-unit
    /// reference graph (MAPPING/SESSION refs) and stamped the project-relative source
    /// path — this method only delegates to the sanctioned
    /// <see cref="InfPcCodeUnitBuilder"/> → <c>BuildForSource</c>
    /// path, then re-bases <c>source.relativePath</c> onto the etl-repository
    /// folder (the spec §4.5 anchored-relative "Packages/&lt;rel&gt;") and stamps the shared
    /// envelope (spec §6.7 — non-upsert callers stamp it themselves). The bare
    /// inventory-relative path feeds only the builder's worker-C parse identity, never
    /// the on-disk entry.
    /// </summary>
    private CodeUnit? BuildRegistryEntry(
        InfPcWorkflowMetadata workflow,
        ICodeUnitBuilderProvider provider,
        IAnsiSymbolResolver resolver,
        string etlFolderName)
    {
        try
        {
            var codeUnitItem = new InfPcCodeUnitItem(workflow);
            var codeUnitBuildContext = new CodeUnitBuildContext(codeUnitItem, resolver, null);
            // The unit's id and Source.Name come from the builder. The workflow-to-mapping index
            // later relies on mapping Source.Name.
            var unit = provider.BuildForSource(codeUnitBuildContext);
            if (unit.Files?.Source == null)
            {
                logger.LogError(
                    "InfPc builder returned an entry with no Files.Source for {RelativeFilePath}",
                    workflow.RelativeFilePath);
                // An entry without a source file cannot be path-anchored, so it is dropped rather
                // than persisted without a path.
                return null;
            }

            // The builder stamps the BARE inventory-relative path (worker-C parse
            // identity: OpenAndParse joins it to projectPath). The registry entry path
            // is additionally RE-BASED onto the etl-repository folder exactly as SSIS
            // does: a COPY project (etlFolderName == Path.GetFileName(projectPath)) →
            // "src/api/Sales/..."; a dual EtlInputPath=Packages → "Packages/src/api/...".
            unit.Files.Source.Path = RegistryOperations.BuildSourceFilePath(etlFolderName, workflow.RelativeFilePath);
            // The envelope is stamped after the path rewrite, so it describes the final, re-based
            // entry.
            RegistryOperations.StampRegistration(unit, migrationDataService.SourceId);
            return unit;
        }
        catch (Exception ex)
        {
            logger.LogError(
                ex,
                "Error creating InfPc registry entry for {RelativeFilePath}: {Message}",
                workflow.RelativeFilePath,
                ex.Message);
            // One bad workflow only drops its own entry; the loop continues with the rest.
            return null;
        }
    }

    /// <summary>
    /// Creates one registry entry for an InfPc mapping via the static
    /// <see cref="InfPcCodeUnitBuilder.BuildMappingForSource"/> path: MAPPING unit with
    /// <c>packs.mapping</c> = Source{name,database,schema} + OutputColumns (NEVER
    /// packs.executable — C# InfaCodeUnitBuilder parity), the orchestrator's per-unit
    /// code-unit references, spec §6.6 stub-need flags, and the AST Diagnostics lift.
    /// Source path re-based with the workflow branch: INVENTORY RelativeFilePath
    /// (project-relative under a dual EtlInputPath=Packages) is stamped bare by the
    /// builder; branch 2 (etl-repository RELATIVE SOURCE anchor, RSD.2.19) re-bases it
    /// to "&lt;packages-or-project-name&gt;/&lt;rel&gt;".
    /// </summary>
    private CodeUnit? BuildMappingRegistryEntry(InfPcMappingMetadata mapping, string etlFolderName)
    {
        try
        {
            // Unlike workflows, mappings skip the resolved provider and symbol resolver and use
            // the static builder directly.
            var codeUnit = InfPcCodeUnitBuilder.BuildMappingForSource(new InfPcMappingCodeUnitItem(mapping));
            if (codeUnit.Files?.Source == null)
            {
                logger.LogError(
                    "InfPc builder returned a mapping entry with no Files.Source for {RelativeFilePath}",
                    mapping.RelativeFilePath);
                return null;
            }

            // Same re-base as workflows, so workflow and mapping entries from one repository share
            // one path prefix.
            codeUnit.Files.Source.Path = RegistryOperations.BuildSourceFilePath(etlFolderName, mapping.RelativeFilePath);
            RegistryOperations.StampRegistration(codeUnit, migrationDataService.SourceId);
            return codeUnit;
        }
        catch (Exception ex)
        {
            logger.LogError(
                ex,
                "Error creating InfPc mapping registry entry for {RelativeFilePath}: {Message}",
                mapping.RelativeFilePath,
                ex.Message);
            return null;
        }
    }
}

/// <summary>
/// Final per-mapping outbound SQL-lineage population for the InfPc assessment path (§6.2.x):
/// after every mapping unit is registered, the references flow through the shared
/// <see cref="EtlRootDependencyBuilder"/> build, resolved against the existing-units cache
/// that <c>LoadExistingUnitsCache</c> populated, and are written as one update batch.
/// </summary>
internal static class InfPcRegistryPartDependencyPopulator
{
    public static void Populate(
        RegistryOperations ops,
        IReadOnlyList<CodeUnit> mappingUnits,
        IObjectReferenceCalculator referenceCalculator,
        Microsoft.Extensions.Logging.ILogger logger)
    {
        // An empty mapping list skips all work, including the reference fetch.
        RegistryPartDependencyPopulateCore.Populate(
            ops,
            hasUnits: mappingUnits.Count > 0,
            referenceCalculator,
            logger,
            "[CUR-INFPC]",
            "InfPc",
            references => EtlRootDependencyBuilder.BuildUnitUpdateBatch(
                mappingUnits,
                EtlRootDependencyBuilder.Build(
                    mappingUnits,
                    references,
                    ops.FindExistingTolerant,
                    ops.NameComparer)));
    }
}
