/*
 * Translates one Informatica mapping into a Snowflake Scripting statement, entirely in memory.
 * ProcessMapping first tries to fold the mapping into a single INSERT SELECT from a plan held by
 * the optional migration registry. Otherwise it simplifies the transformation graph through
 * successive elision passes, builds lookup, stored-procedure and variable indexes, and wraps them
 * in a script context and an IR-to-Snowflake context for the translator. Targets with an ingestion
 * landing get an EWI and an inline issue comment. Every return path of ProcessMapping flushes
 * pending report entries, and translator exceptions or a null result mark every transformation as
 * failed.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.DataFlowStrategy;

/// <summary>
/// The OutputTarget metadata tags this export with EtlOutputTarget.SnowflakeScripting, so an
/// importer can tell it apart from other IInfPcDataFlowStrategy exports.
/// </summary>
[Export(typeof(IInfPcDataFlowStrategy))]
[ExportMetadata("OutputTarget", EtlOutputTarget.SnowflakeScripting)]
public class InfPcSnowflakeScriptingStrategy : IInfPcDataFlowStrategy
{
    private readonly IEtlIrToSnowflakeTranslator snowflakeTranslator;
    private readonly IMultiDialectEtlSqlProcessor sqlProcessor;
    private readonly IEtlEwiService ewiService;
    private readonly ILogger logger;
    /// <summary>
    /// Nullable because it may be absent; when null, TryBuildCollapsedInsert returns false and
    /// every mapping goes through the full translation path.
    /// </summary>
    private readonly IInfPcMigrationRegistry? migrationRegistry;
    private readonly IRelationalLandingResolver landingResolver;
    private readonly IIssueCommentGenerator issueCommentGenerator;

    /// <summary>
    /// The translator is imported under a named contract. The registry uses AllowDefault, so
    /// composition still succeeds without an export and leaves it null.
    /// </summary>
    [ImportingConstructor]
    public InfPcSnowflakeScriptingStrategy(
        [Import("InfPcToDbtAndSnowflakeScripting")] IEtlIrToSnowflakeTranslator snowflakeTranslator,
        IMultiDialectEtlSqlProcessor sqlProcessor,
        IEtlEwiService ewiService,
        ILogger logger,
        IRelationalLandingResolver landingResolver,
        IIssueCommentGenerator issueCommentGenerator,
        [Import(AllowDefault = true)] IInfPcMigrationRegistry? migrationRegistry = null)
    {
        // The registry is left out of these checks because null is a legal value for it.
        ArgumentNullException.ThrowIfNull(snowflakeTranslator);
        ArgumentNullException.ThrowIfNull(sqlProcessor);
        ArgumentNullException.ThrowIfNull(ewiService);
        ArgumentNullException.ThrowIfNull(logger);
        ArgumentNullException.ThrowIfNull(landingResolver);
        ArgumentNullException.ThrowIfNull(issueCommentGenerator);

        this.snowflakeTranslator = snowflakeTranslator;
        this.sqlProcessor = sqlProcessor;
        this.ewiService = ewiService;
        this.logger = logger;
        this.landingResolver = landingResolver;
        this.issueCommentGenerator = issueCommentGenerator;
        this.migrationRegistry = migrationRegistry;
    }

    /// <summary>
    /// Processes an Informatica mapping using in-memory ETL transformation pipeline.
    /// No file I/O occurs - all processing is done in memory.
    /// </summary>
    public InfPcMappingProcessingResult ProcessMapping(IInfPcMappingProcessingContext context)
    {
        // The fast path skips graph simplification and the translator entirely, so the result
        // carries no orchestration units, preamble or file format scripts.
        if (TryBuildCollapsedInsert(context, out var collapsedStatement))
        {
            context.ReportsBuilder.RegisterPendingEntries();
            logger.LogInformation(
                "Folded static mapping {MappingName} into a direct INSERT SELECT",
                context.Mapping.Name.GetName());
            return InfPcMappingProcessingResult.FromInlineStatement(collapsedStatement);
        }

        // 1. Simplify the graph: elide Lagger/Sorter and Update Strategy transformations.
        var (elided, simplifiedDag) = InfPcLaggerSorterElider.Elide(
            context.ExecutionOrder.TopologicalOrder,
            context.TransformationDag);
        // Keeps the graph as it stands after only the Lagger/Sorter pass, before Update Strategy
        // elision. Column projection later reads its connections from this snapshot rather than
        // from the fully simplified graph.
        var sorterElidedDag = simplifiedDag;
        (elided, simplifiedDag) = InfPcUpdateStrategyElider.Elide(elided, simplifiedDag);

        // 2. Inline union mapplets as inline SQL.
        if (context is InfPcScriptingMappingProcessingContext unionContext
            && unionContext.UnionMappletInlineByInstanceName is { Count: > 0 } unionMappletInlines)
        {
            (elided, simplifiedDag) = InfPcUnionMappletInliner.Elide(
                elided, simplifiedDag, unionMappletInlines);
        }

        // 2b. Inline Router transformations owned by mapplet instances.
        if (context is InfPcScriptingMappingProcessingContext routerContext
            && routerContext.RouterByMappletInstanceName is { Count: > 0 } routerInlines)
        {
            (elided, simplifiedDag) = InfPcRouterMappletInliner.Elide(
                elided, simplifiedDag, routerInlines);
        }

        // 3. Build the unconnected-lookup index from the simplified graph.
        var lookupDict = InfPcAstUtilities.BuildUnconnectedLookupByName(simplifiedDag);
        // An empty index becomes null for the script context. The full dictionary, even when
        // empty, is still passed to BuildVariableContext.
        var unconnectedLookups = lookupDict.Count > 0 ? lookupDict : null;

        // DefinitionLookup exists only on the scripting context; any other context passes null.
        var normalSpCatalog = InfPcAstUtilities.BuildUnconnectedNormalSpCatalog(context.Mapping, (context as InfPcScriptingMappingProcessingContext)?.DefinitionLookup);
        var unconnectedNormalSpCatalog = normalSpCatalog.Count > 0 ? normalSpCatalog : null;

        // 4. Build mapping variable records + lookup promoted variables.
        BuildVariableContext(lookupDict, context.Mapping,
            out var lookupPromotedVariables, out var mappingVariablesByStrippedName);

        // 5. Build context and translate
        var snowflakeContext = new InfPcSnowflakeScriptContext(simplifiedDag, context.Logger)
        {
            InstanceTableNames = InfPcAstUtilities.BuildInstanceTableNameLookup(context.Mapping.Instances),
            MappingName = context.Mapping.Name.GetName(),
            UnconnectedLookups = unconnectedLookups,
            UnconnectedNormalSpCatalog = unconnectedNormalSpCatalog,
            MappingVariables = mappingVariablesByStrippedName,
            LookupPromotedVariables = lookupPromotedVariables,
            // Column projection reads connections off the graph after the Lagger/Sorter elision.
            ColumnProjectionDagPipeline = sorterElidedDag,
        };

        // Collect ALL mapping target table names (for detecting any-mapping sources like Normalizer)
        var orderedTargetNames = InfPcAstUtilities.ExtractOrderedTargetInstanceNames(context.Mapping);

        // Get folder name and carry column mappings from scripting context
        string folderName = string.Empty;
        // Non-scripting contexts leave folderName empty and carryColumns null.
        IReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>>? carryColumns = null;
        if (context is InfPcScriptingMappingProcessingContext scriptingContext)
        {
            folderName = scriptingContext.FolderName;
            carryColumns = scriptingContext.CarryColumns;
        }

        // A null CurrentFileName is passed as an empty string.
        var etlContext = new InfPcEtlIrToSnowflakeContext(
            snowflakeContext,
            context.ReportsBuilder,
            ewiService,
            sqlProcessor,
            context.PathInfo.CurrentFileName ?? string.Empty,
            context.Mapping.Name.GetName(),
            folderName,
            orderedTargetNames,
            (context as InfPcScriptingMappingProcessingContext)?.AllDefinitions);
        // SetCarryColumns is called only when the scripting context supplied a map.
        if (carryColumns != null)
        {
            etlContext.SetCarryColumns(carryColumns);
        }

        ISqlStatement? result;
        // Starts empty so that a translator returning no units still yields a valid collection.
        IReadOnlyCollection<ISnowflakeEtlOrchestrationUnit> orchestrationUnits =
            System.Collections.ObjectModel.ReadOnlyCollection<ISnowflakeEtlOrchestrationUnit>.Empty;
        // Only the translator call is guarded; exceptions thrown while building the indexes and
        // contexts above propagate to the caller.
        try
        {
            (result, orchestrationUnits) = snowflakeTranslator.TranslateDataFlow(
                elided,
                etlContext);
        }
        catch (Exception ex)
        {
            // Per-mapping isolation: a failure in the translator falls back to
            // the placeholder path for this mapping only.
            logger.LogError(ex,
                "Inline Snowflake scripting threw for mapping {MappingName}: {Message}. Falling back to placeholder for this mapping only.",
                context.Mapping.Name.GetName(), ex.Message);
            // Failure reporting walks the original topological order, not the elided list, so
            // elided nodes are marked failed as well.
            ReportMappingTranslationFailure(context);
            return InfPcMappingProcessingResult.Empty();
        }

        // A null result without an exception is treated exactly like a thrown failure.
        if (result is not null)
        {
            // Flag targets with an ingestion landing through an EWI and an inline issue comment.
            var targets = elided.OfType<TargetTransformation>().Where(target => target.IngestionLanding is not null);
            foreach (var target in targets)
            {
                // The null-forgiving operator holds because the filter above kept only targets
                // whose IngestionLanding is set.
                var expected = target.IngestionLanding!;
                // The first argument is the target's own database, schema and table display name.
                // The second is the expected landing's display name.
                var unresolvedArgs = new object[]
                {
                    RelationalLandingSqlNames.FormatDisplayName(
                        target.Database, target.SchemaName, target.TableName),
                    RelationalLandingSqlNames.FormatDisplayName(expected),
                };
                ewiService.RegisterConversionLevelIssue(
                    IssueName.P0_POST_INGESTION_TARGET_LANDING_UNRESOLVED,
                    target.Name,
                    unresolvedArgs);
                // Each flagged target wraps the current result again, so two such targets leave
                // two issue comments on one statement.
                result = issueCommentGenerator.AddIssueCommentToSqlNode(
                    result,
                    (IssueName.P0_POST_INGESTION_TARGET_LANDING_UNRESOLVED, unresolvedArgs));
            }

            logger.LogInformation(
                "Inline Snowflake scripting produced SQL statement for mapping: {MappingName}",
                context.Mapping.Name.GetName());
            // Pending entries are flushed only after the issue loop, so the EWIs registered above
            // are included.
            context.ReportsBuilder.RegisterPendingEntries();
            // The preamble and file format scripts are gathered by etlContext during translation
            // and returned with the statement.
            var deploymentPreamble = etlContext.ReusableDeploymentPreamble;
            return InfPcMappingProcessingResult.FromInlineStatement(
                result,
                orchestrationUnits,
                deploymentPreamble,
                etlContext.FileFormatScripts);
        }
        else
        {
            ReportMappingTranslationFailure(context);
            return InfPcMappingProcessingResult.Empty();
        }
    }

    /// <summary>
    /// Registers, for every node in the mapping, the translation-failed EWI together with an Error
    /// status, then flushes pending entries.
    /// </summary>
    private static void ReportMappingTranslationFailure(IInfPcMappingProcessingContext context)
    {
        // Mark all transformation nodes as conversion-level failures with EWI
        foreach (var transformation in context.ExecutionOrder.TopologicalOrder)
        {
            context.ReportsBuilder.RegisterEwi(
                transformation.Id,
                IssueName.P0_INFPC_CONVERSION_MAPPING_TRANSLATION_FAILED,
                transformation.Name);
            context.ReportsBuilder.RegisterStatus(transformation.Id, EtlReplatformStatus.Error);
        }
        // Flushing here spares both failure paths in ProcessMapping from doing it themselves.
        context.ReportsBuilder.RegisterPendingEntries();
    }

    /// <summary>
    /// Folds a mapping with a registered relational insert-select plan
    /// to <c>INSERT INTO target SELECT … FROM source</c>. Returns <see langword="false"/>
    /// when no migration registry is available or no plan exists for the mapping.
    /// </summary>
    private bool TryBuildCollapsedInsert(
        IInfPcMappingProcessingContext context,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out ISqlStatement? statement)
    {
        // Assigning null first leaves the out parameter defined on every false return.
        statement = null;
        if (migrationRegistry is null) return false;

        var repositoryName = string.Empty;
        var folderName = string.Empty;
        // Other context types query the registry with empty repository and folder names.
        if (context is InfPcScriptingMappingProcessingContext scriptingContext)
        {
            repositoryName = scriptingContext.RepositoryName;
            folderName = scriptingContext.FolderName;
        }

        // A false return and a true return with a null plan are both treated as having no plan.
        if (!migrationRegistry.TryGetRelationalInsertSelectPlan(
                repositoryName, folderName, context.Mapping.Name.GetName(), out var plan)
            || plan is null)
        {
            return false;
        }

        // The statement is built before the landing check, so it is returned whether or not the
        // landing resolves.
        statement = plan.BuildInsertSelectStatement(landingResolver);

        // When the target landing resolves, register the issue and add an inline issue comment.
        if (plan.TryResolveTargetLanding(landingResolver, out var landing))
        {
            // The arguments are the plan's target display name and the resolved landing's display
            // name.
            var issueArgs = new object[]
            {
                plan.GetTargetDisplayName(),
                RelationalLandingSqlNames.FormatDisplayName(landing!),
            };
            ewiService.RegisterConversionLevelIssue(
                IssueName.P0_POST_INGESTION_TARGET_LANDING_UNRESOLVED,
                plan.MappingName,
                issueArgs);
            statement = issueCommentGenerator.AddIssueCommentToSqlNode(
                statement,
                (IssueName.P0_POST_INGESTION_TARGET_LANDING_UNRESOLVED, issueArgs));
        }

        // Returning true means statement is non-null, as the NotNullWhen attribute promises the
        // caller.
        return true;
    }

    /// <summary>
    /// Reusable transformations (mapplets) produce no artifacts in this strategy.
    /// </summary>
    public void ProcessReusableTransformation(
        List<InfPcTransformation> reusableTransformations,
        InfPcMappletConversionContext context)
    {
    }

    /// <summary>
    /// Builds the lookup promoted variables (variable placeholders found in the
    /// SQL override of each unconnected lookup) and the mapping variable records
    /// keyed by their name without the variable prefix.
    /// </summary>
    private static void BuildVariableContext(
        IReadOnlyDictionary<string, InfPcUnconnectedLookup> unconnectedLookups,
        InfPcMapping mapping,
        out IReadOnlyDictionary<string, IReadOnlyList<string>> lookupPromotedVariables,
        out IReadOnlyDictionary<string, InfPcMappingVariableRecord> mappingVariablesByStrippedName)
    {
        // Lookups whose SqlOverride is null or whitespace get no entry at all. For each remaining
        // lookup, variable names are taken from the substituted tokens and deduplicated
        // case-insensitively, keeping the first spelling, so tokens named A, a and B yield [A, B].
        // Keys are compared case-insensitively.
        lookupPromotedVariables = unconnectedLookups
            .Where(static kv => !string.IsNullOrWhiteSpace(kv.Value.SqlOverride))
            .ToDictionary(
                static kv => kv.Key,
                static kv => (IReadOnlyList<string>)SqlPlaceholderUtils.SubstituteVariableTokens(kv.Value.SqlOverride!)
                    .VariableTokens
                    .Select(static t => t.VarName)
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .ToList(),
                StringComparer.OrdinalIgnoreCase);

        // Variables with blank names are skipped. Keys are names with the variable prefix stripped
        // and are compared case-insensitively, so two variables that strip to the same name make
        // ToDictionary throw. That exception is not caught by ProcessMapping's try block.
        mappingVariablesByStrippedName = mapping.MappingVariables
            .Where(static mv => !string.IsNullOrWhiteSpace(mv.Name.Value.AsString()))
            .ToDictionary(
                static mv => InfPcNameUtilities.StripVariablePrefix(mv.Name.Value.AsString()),
                static mv => InfPcMappingRecordExtractor.ExtractVariable(mv),
                StringComparer.OrdinalIgnoreCase);
    }
}
