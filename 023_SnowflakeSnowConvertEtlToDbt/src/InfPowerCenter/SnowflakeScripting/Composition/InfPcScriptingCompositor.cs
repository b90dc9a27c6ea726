/*
 * Composes the per-transformation Snowflake Scripting translations of one data flow into a single
 * wrapped statement plus any extra orchestration units. Compose keeps only the DAG edges whose two
 * ends are both in the given transformations and runs the topology analysis on them. It then emits
 * runtime materializations for unconnected flat-file lookups and fan-out sequence DDL, collects
 * the hooks of disconnected stored procedures, and walks the nodes in topological order, or once
 * per ordered target when two or more target names are ordered. The emit helpers share, in call
 * order, the statement list, the finalStatementSeen flag and two index-aligned lists: CTEs not yet
 * materialized and the nodes that produced them. A pending CTE is later injected into a pre-hook,
 * temp table or final statement, or flushed as a standalone WITH … SELECT 1.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// The constructor imports its translators under this same contract name, so only translators
/// exported as InfPcToDbtAndSnowflakeScripting are used.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcScriptingCompositor))]
public class InfPcScriptingCompositor : IInfPcScriptingCompositor
{
    /// <summary>
    /// Shared emitter, used only by FlushPendingCtes to build the standalone WITH statement.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Keyed by each translator's TypeNameToApplyTo; Translate looks it up with the
    /// transformation's runtime type FullName, so a subclass needs its own entry to be matched.
    /// </summary>
    private readonly Dictionary<string, IEtlIrElementToSnowflakeSqlTranslator> translators;
    private readonly ILogger logger;

    [ImportingConstructor]
    public InfPcScriptingCompositor(
        [ImportMany("InfPcToDbtAndSnowflakeScripting")]
        IEnumerable<IEtlIrElementToSnowflakeSqlTranslator> translators,
        ILogger logger)
    {
        ArgumentNullException.ThrowIfNull(translators);
        ArgumentNullException.ThrowIfNull(logger);
        this.logger = logger;

        // ToDictionary throws on duplicate keys, so two translators claiming the same
        // TypeNameToApplyTo make construction fail.
        this.translators = translators.ToDictionary(
            t => t.TypeNameToApplyTo,
            t => t);
    }
    /// <summary>
    /// Runs the same edge building and topology analysis as Compose and discards the result, so the
    /// analyzer's checks run without translating or emitting anything.
    /// </summary>
    public void ValidateTopology(
        IReadOnlyList<Transformation> transformations,
        IEtlIrToSnowflakeContext context)
    {
        var edges = BuildEdges(context.DagPipeline, transformations);
        DataFlowTopologyAnalyzer.Analyze(transformations, edges);
    }

    /// <summary>
    /// Returns (null, empty) for an empty input and (null, collected units) when no node produced a
    /// final statement; only with a final statement is the wrapped statement returned.
    /// </summary>
    public (ISqlStatement? Statement, IReadOnlyCollection<ISnowflakeEtlOrchestrationUnit> OrchestrationUnits) Compose(IReadOnlyList<Transformation> transformations,IEtlIrToSnowflakeContext context)
    {
        var extraUnits = new List<ISnowflakeEtlOrchestrationUnit>();
        var composeTransformations = transformations;
        // The empty case returns before any edge building, context reservation or translation
        // takes place.
        if (!composeTransformations.Any())
        {
            return (null, ReadOnlyCollection<ISnowflakeEtlOrchestrationUnit>.Empty);
        }

        var edges = BuildEdges(context.DagPipeline, composeTransformations);
        // The analysis supplies TopologicalOrder, Successors and OutDegree, which every emit and
        // promotion step below reads.
        var analysis = DataFlowTopologyAnalyzer.Analyze(composeTransformations, edges);

        var pendingCtes = new List<SqlCommonTableExpression>();
        var pendingCteProducers = new List<Transformation>();
        var statements = new List<ISqlStatement>();
        var finalStatementSeen = false;
        // These statements are added before any node is translated, so lookup materializations and
        // sequence DDL always precede the pipeline statements in the output.
        if (context is IInfPcEtlIrToSnowflakeContext infPcContext)
        {
            // Only lookups that read a flat file and have no SQL override get a runtime
            // materialization; a null result from the builder adds nothing.
            foreach (var unconnectedLookup in composeTransformations
                         .OfType<InfPcUnconnectedLookup>()
                         .Where(lookup => lookup.FlatFileSource != null && string.IsNullOrWhiteSpace(lookup.SqlOverride)))
            {
                var materialization = InfPcUnconnectedFlatFileLookupBuilder.BuildRuntimeMaterialization(
                    unconnectedLookup,
                    infPcContext);
                if (materialization != null)
                {
                    statements.Add(materialization);
                }
            }

            foreach (var seq in composeTransformations
                         .OfType<InfPcSequenceGeneratorTransformation>()
                         .Where(s => s.IsFanOut))
            {
                var baseName = InfPcSequenceGeneratorToSnowflakeTranslator.FanOutSequenceBaseName(seq);
                // The reservation is tracked by the context, not locally, so whether DDL is added
                // depends on reservations already made through the same context.
                if (infPcContext.TryReserveFanOutSequence(
                        InfPcSequenceGeneratorToSnowflakeTranslator.FanOutSequenceObjectName(baseName)))
                {
                    // Shared fan-out sequence: declared once per reserved sequence name.
                    statements.Add(InfPcSequenceGeneratorToSnowflakeTranslator.BuildFanOutSequenceDdl(
                        baseName, seq.CurrentValue, seq.IncrementBy, orReplace: true));
                }
            }
        }

        // Disconnected stored procedures are translated here, before the main loop; EmitPipeline
        // skips those nodes, so each one is translated once per Compose call.
        var disconnectedSpHooks = BuildDisconnectedSpHookPlan(composeTransformations, context);

        // A single ordered target gives no ordering to enforce, so one or zero names take the
        // plain topological path.
        if (context is IInfPcEtlIrToSnowflakeContext infPcTopologyContext
            && infPcTopologyContext.OrderedTargetInstanceNames is { Count: >= 2 } orderedTargets)
        {
            EmitOrderedTargetPipelines(
                orderedTargets,
                composeTransformations,
                analysis,
                context,
                pendingCtes,
                pendingCteProducers,
                extraUnits,
                statements,
                disconnectedSpHooks,
                ref finalStatementSeen);
        }
        else
        {
            EmitPipeline(
                analysis.TopologicalOrder,
                analysis,
                context,
                pendingCtes,
                pendingCteProducers,
                statements,
                extraUnits,
                disconnectedSpHooks,
                ref finalStatementSeen);
        }

        // Everything in statements, including the materializations and sequence DDL, is dropped in
        // this case, but the extra units gathered so far are still returned.
        if (!finalStatementSeen)
        {
            logger.LogWarning(
                "No final statement produced for data flow — inline SQL translation skipped. Pending CTEs: [{Ctes}]",
                string.Join(", ", pendingCtes.Select(c => c.QueryName?.GetName(NameFormat.DoubleQuotes) ?? "?")));
            return (null, extraUnits.AsReadOnly());
        }

        return (InfPcScriptingPipelineSupport.WrapEmittedStatements(statements), extraUnits.AsReadOnly());
    }

    /// <summary>
    /// For each target name in order, emits the not-yet-emitted ancestors of that target in
    /// topological order and then flushes the leftover pending CTEs, so no CTE crosses into the
    /// next target's pipeline. A node shared by several targets is emitted only with the first of
    /// them. Example: edges A→B→T1 and A→C→T2 with order [T2, T1] give the pipeline A, C, T2, then
    /// B, T1.
    /// </summary>
    private void EmitOrderedTargetPipelines(
        IReadOnlyList<string> orderedNames,
        IReadOnlyList<Transformation> nodes,
        DataFlowTopologyAnalysis analysis,
        IEtlIrToSnowflakeContext context,
        List<SqlCommonTableExpression> pendingCtes,
        List<Transformation> pendingCteProducers,
        List<ISnowflakeEtlOrchestrationUnit> extraUnits,
        List<ISqlStatement> statements,
        DisconnectedSpHookPlan disconnectedSpHooks,
        ref bool finalStatementSeen)
    {
        var emitted = new HashSet<Transformation>();
        // Memoizes ancestor sets for this call only; PartitionCtesByAncestry does not reuse it.
        var ancestorCache = new Dictionary<Transformation, HashSet<Transformation>>();
        var predecessors = BuildPredecessors(analysis);

        foreach (var targetInstanceName in orderedNames)
        {
            // Target names match case-insensitively, and the first matching node wins.
            var target = nodes.FirstOrDefault(n => string.Equals(n.Name, targetInstanceName, StringComparison.OrdinalIgnoreCase));
            if (target is null)
            {
                logger.LogWarning(
                    "TARGETLOADORDER references target instance '{TargetInstance}' that is not present in the mapping's transformation set; skipping.",
                    targetInstanceName);
                continue;
            }

            // BuildPredecessors only has entries for nodes with incoming edges, so a target with
            // no upstream is skipped here and emitted with the remaining nodes at the end.
            if (!predecessors.ContainsKey(target))
            {
                continue;
            }

            var ancestors = GetAncestorsAndSelf(target, predecessors, ancestorCache);
            // A new set is built here, so the cached ancestor set itself is never modified.
            var pipelineNodes = ancestors
                .Where(n => !emitted.Contains(n))
                .ToHashSet();

            var orderedPipeline = analysis.TopologicalOrder
                .Where(pipelineNodes.Contains)
                .ToList();

            EmitPipeline(
                orderedPipeline,
                analysis,
                context,
                pendingCtes,
                pendingCteProducers,
                statements,
                extraUnits,
                disconnectedSpHooks,
                ref finalStatementSeen);

            // Any CTE still pending after this target's pipeline would otherwise be injected into
            // the next target's statements; flushing emits it here instead.
            FlushPendingCtes(pendingCtes, pendingCteProducers, statements);

            foreach (var node in pipelineNodes)
            {
                emitted.Add(node);
            }
        }

        // Nodes reached by no listed target, such as unlisted targets and their exclusive
        // ancestors, are emitted last in topological order; their pending CTEs are not flushed
        // here.
        var remaining = analysis.TopologicalOrder.Where(n => !emitted.Contains(n)).ToList();
        if (remaining.Count > 0)
        {
            EmitPipeline(
                remaining,
                analysis,
                context,
                pendingCtes,
                pendingCteProducers,
                statements,
                extraUnits,
                disconnectedSpHooks,
                ref finalStatementSeen);
        }
    }

    /// <summary>
    /// The per-node step order matters. Hooks are attached before the fallback and the extra-unit
    /// collection, and promotion happens before any statement is emitted so that pre-hooks, temp
    /// table and final statement see the promoted result. Pre-hooks run before the temp table or
    /// CTE step, so injection into a pre-hook is tried first.
    /// </summary>
    private void EmitPipeline(
        IReadOnlyList<Transformation> pipelineNodes,
        DataFlowTopologyAnalysis analysis,
        IEtlIrToSnowflakeContext context,
        List<SqlCommonTableExpression> pendingCtes,
        List<Transformation> pendingCteProducers,
        List<ISqlStatement> statements,
        List<ISnowflakeEtlOrchestrationUnit> extraUnits,
        DisconnectedSpHookPlan disconnectedSpHooks,
        ref bool finalStatementSeen)
    {
        foreach (var node in pipelineNodes)
        {
            // Disconnected stored-procedure transforms emit nothing themselves: their hook SQL is
            // merged into the source/target anchors' pre/post hooks.
            if (node is InfPcDisconnectedStoredProcedure)
            {
                continue;
            }

            if (IsCatalogOnlyUnconnectedNormalSp(node, context))
            {
                continue;
            }

            // Translate never throws for a translator failure; it turns failures into a
            // placeholder result.
            var result = Translate(node, context);
            result = disconnectedSpHooks.AttachToAnchor(node, result);
            // Extra units are taken from the result before HandleUnsupportedFallback may replace
            // it with a placeholder.
            if (result.ExtraUnits?.Any() == true)
            {
                extraUnits.AddRange(result.ExtraUnits);
            }

            result = HandleUnsupportedFallback(result, node, context);
            result = PromoteCteWhenBranching(result, node, analysis, pendingCtes, pendingCteProducers);
            // The start index is taken before the pre-hook step, so CTEs flushed on this node's
            // behalf are wrapped in this node's markers too.
            var markerStartIndex = statements.Count;
            EmitPreHooks(result, node, analysis, pendingCtes, pendingCteProducers, statements);
            EmitTempTableOrAccumulateCte(result, node, analysis, context, pendingCtes, pendingCteProducers, statements);
            // The flag is only ever set to true, never reset, so one final statement anywhere in
            // the composition is enough.
            if (EmitFinalStatement(result, pendingCtes, pendingCteProducers, statements))
            {
                finalStatementSeen = true;
            }

            EmitPostHooks(result, statements);

            // Wrap the statements this node emitted (from markerStartIndex on) in execution markers.
            InfPcScriptingPipelineSupport.WrapNodeStatementsWithMarkers(node, context, statements, markerStartIndex);
        }
    }

    /// <summary>
    /// True for an unsupported transformation whose name is listed in the context's catalog of
    /// unconnected normal stored procedures; such a node emits no statements of its own.
    /// </summary>
    private static bool IsCatalogOnlyUnconnectedNormalSp(Transformation node, IEtlIrToSnowflakeContext context)
    {
        if (node is not UnsupportedTransformation)
        {
            return false;
        }

        if (context is not IInfPcEtlIrToSnowflakeContext infPcContext)
        {
            return false;
        }

        var catalog = infPcContext.UnconnectedNormalSpCatalog;
        // A null catalog means no node is treated as catalog-only.
        return catalog is not null && catalog.ContainsKey(node.Name);
    }

    /// <summary>
    /// Replaces a result that asked for dbt fallback with an unsupported placeholder; the cast
    /// requires an InfPc context, and any other context type throws InvalidCastException here.
    /// </summary>
    private SnowflakeTranslationResult HandleUnsupportedFallback(
        SnowflakeTranslationResult result,
        Transformation node,
        IEtlIrToSnowflakeContext context)
    {
        if (!result.ShouldFallbackToDbt)
        {
            return result;
        }

        logger.LogWarning(
            "Element translator for transformation {Name} declined to emit inline SQL; emitting unsupported placeholder CTE.",
            node.Name);
        return InfPcUnsupportedSqlHelper.Generate(node, (IInfPcEtlIrToSnowflakeContext)context, "this configuration is not supported in Snowflake Scripting");
    }

    /// <summary>
    /// True when this successor needs a persisted upstream: a mapplet instance or a stage-unload target.
    /// </summary>
    private static bool RequiresPersistedUpstream(Transformation successor)
    {
        // Used by PromoteCteWhenBranching: one such successor forces promotion input even when the
        // out-degree alone would not.
        return successor is MappletInstanceTransformation
               || (successor is TargetTransformation target && InfPcScriptingPipelineSupport.IsStageUnloadTarget(target));
    }

    /// <summary>
    /// True for a created table whose name starts with <c>tmp_</c> and ends with <c>_sp_rows</c>.
    /// </summary>
    private static bool IsRowLiftRowsTable(ISqlStatement statement)
    {
        return statement is SqlCreateTable table
               && table.TableName.GetName(NameFormat.DoubleQuotes) is { } name
               && name.StartsWith("tmp_", StringComparison.Ordinal)
               && name.EndsWith("_sp_rows", StringComparison.Ordinal);
    }

    /// <summary>
    /// Promotes this node's CTE to a temp table when <see cref="CtePromotion"/> decides so from the
    /// node's out-degree and whether any successor requires a persisted upstream. Pending CTEs produced
    /// by this node's ancestors are injected into the promoted statement; the others stay pending.
    /// </summary>
    private SnowflakeTranslationResult PromoteCteWhenBranching(
        SnowflakeTranslationResult result,
        Transformation node,
        DataFlowTopologyAnalysis analysis,
        List<SqlCommonTableExpression> pendingCtes,
        List<Transformation> pendingCteProducers)
    {
        // A node with no Successors entry counts as having no persisted successor.
        var hasPersistedSuccessor = analysis.Successors.TryGetValue(node, out var successors)
                                    && successors.Any(RequiresPersistedUpstream);
        // OutDegree is indexed directly, so the node must be one the analysis knows.
        var outDegree = analysis.OutDegree[node];
        if (!CtePromotion.ShouldPromote(result, outDegree, hasPersistedSuccessor))
        {
            return result;
        }

        // toInject gets the pending CTEs produced by this node or its ancestors; toKeep and
        // toKeepProducers keep the rest, in their original order.
        PartitionCtesByAncestry(node, analysis, pendingCtes, pendingCteProducers,
            out var toInject, out var toKeep, out var toKeepProducers);

        // A leading `tmp_…_sp_rows` pre-hook takes the ancestor CTEs itself; they are then not
        // injected again into the promoted statement.
        if (result.PreHookStatements is { Count: > 0 } preHookStatements
            && IsRowLiftRowsTable(preHookStatements[0]))
        {
            // A different instance back means the helper injected the CTEs; the same instance
            // means it did not, and the ancestor CTEs go to the promoted statement instead.
            var injected = InfPcSourceQualifierSqlHelper.InjectCtesIntoTempTableSource(
                preHookStatements[0], toInject);
            if (!ReferenceEquals(injected, preHookStatements[0]))
            {
                result = result with
                {
                    PreHookStatements = new[] { injected }.Concat(preHookStatements.Skip(1)).ToList()
                };
                // Cleared so CtePromotion.Promote does not inject the same CTEs a second time.
                toInject = new List<SqlCommonTableExpression>();
            }
        }

        // The name is read before Promote replaces the result, so the log shows the CTE name
        // rather than the temp table name.
        var originalName = result.Cte.QueryName?.GetName(NameFormat.DoubleQuotes) ?? node.Name;
        result = CtePromotion.Promote(result, node.Name, toInject);

        // The ancestor CTEs leave the pending list whichever statement received them, pre-hook or
        // promoted temp table; non-ancestor CTEs stay pending for later nodes.
        ReplacePendingCtes(pendingCtes, pendingCteProducers, toKeep, toKeepProducers);
        logger.LogInformation(
            "Promoted CTE {CteName} to temp table {TempTableName} (out-degree {OutDegree})",
            originalName, result.TempTableName, outDegree);
        return result;
    }

    /// <summary>
    /// Appends this node's pre-hooks. Pending ancestor CTEs are injected into the first pre-hook
    /// when the helper accepts them, and only then are they removed from pending. Example: pending
    /// [cte_A from A, cte_X from X] for node B with ancestors {A, B} injects cte_A and leaves cte_X
    /// pending.
    /// </summary>
    private static void EmitPreHooks(SnowflakeTranslationResult result, Transformation node, DataFlowTopologyAnalysis analysis, List<SqlCommonTableExpression> pendingCtes, List<Transformation> pendingCteProducers, List<ISqlStatement> statements)
    {
        if (result.PreHookStatements is not { Count: > 0 })
        {
            return;
        }

        // A copy, so replacing the first element does not change the result's own list.
        var preHooks = new List<ISqlStatement>(result.PreHookStatements);
        var injectedPreHook = false;
        if (pendingCtes.Any())
        {
            PartitionCtesByAncestry(node, analysis, pendingCtes, pendingCteProducers, out var toInject, out var toKeep, out var toKeepProducers);
            if (toInject.Any())
            {
                var injected = InfPcSourceQualifierSqlHelper.InjectCtesIntoTempTableSource(preHooks[0], toInject);
                if (!ReferenceEquals(injected, preHooks[0]))
                {
                    preHooks[0] = injected;
                    injectedPreHook = true;
                    ReplacePendingCtes(pendingCtes, pendingCteProducers, toKeep, toKeepProducers);
                }
            }
        }

        // Flush the pending CTEs ahead of the pre-hooks unless they were injected into the first
        // pre-hook or a final statement of this node will carry them.
        if (!injectedPreHook && result.FinalStatement == null)
        {
            // This runs only when nothing was injected and the node has no final statement, so the
            // WITH statement lands before the pre-hooks.
            FlushPendingCtes(pendingCtes, pendingCteProducers, statements);
        }

        statements.AddRange(preHooks);
    }

    /// <summary>
    /// With a temp-table statement, ancestor CTEs are injected into its source and the rest stay
    /// pending, and the temp-table name is registered for the node. Without one, the node's CTE, if
    /// any, joins the pending list together with its producer.
    /// </summary>
    private void EmitTempTableOrAccumulateCte(SnowflakeTranslationResult result, Transformation node, DataFlowTopologyAnalysis analysis, IEtlIrToSnowflakeContext context, List<SqlCommonTableExpression> pendingCtes, List<Transformation> pendingCteProducers, List<ISqlStatement> statements)
    {
        if (result.TempTableStatement != null)
        {
            var tempTableStatement = result.TempTableStatement;
            if (pendingCtes.Any())
            {
                PartitionCtesByAncestry(node, analysis, pendingCtes, pendingCteProducers, out var inject, out var keep, out var keepProducers);
                if (inject.Any())
                {
                    // Unlike the pre-hook path there is no identity check here; the ancestor CTEs
                    // leave the pending list whether or not the helper changed the statement.
                    tempTableStatement = InfPcSourceQualifierSqlHelper.InjectCtesIntoTempTableSource(tempTableStatement, inject);
                }
                ReplacePendingCtes(pendingCtes, pendingCteProducers, keep, keepProducers);
            }
            statements.Add(tempTableStatement);
            if (!string.IsNullOrEmpty(result.TempTableName))
            {
                // Registering the temp-table name under the node's id lets downstream translations
                // refer to the table instead of a CTE.
                context.RegisterCteName(node.Id, result.TempTableName);
            }
            else
            {
                logger.LogWarning(
                    "Node {NodeName} emitted a TempTableStatement without a TempTableName; downstream GetUpstreamCteName will fall back to the cte_ convention and reference a phantom symbol.",
                    node.Name);
            }
            return;
        }

        if (result.Cte != null)
        {
            // CTE and producer are appended together so both lists stay index-aligned, which
            // PartitionCtesByAncestry depends on.
            pendingCtes.Add(result.Cte);
            pendingCteProducers.Add(node);
        }
    }

    /// <summary>
    /// Every pending CTE, ancestor or not, is injected into the final statement's insert source,
    /// and both pending lists are emptied; returns whether a final statement was emitted.
    /// </summary>
    private static bool EmitFinalStatement(SnowflakeTranslationResult result, List<SqlCommonTableExpression> pendingCtes, List<Transformation> pendingCteProducers, List<ISqlStatement> statements)
    {
        if (result.FinalStatement == null)
        {
            return false;
        }

        ISqlStatement finalToEmit;
        if (pendingCtes.Any())
        {
            finalToEmit = InfPcTargetSqlHelper.InjectCtesIntoInsertSource(result.FinalStatement, pendingCtes);
            pendingCtes.Clear();
            pendingCteProducers.Clear();
        }
        else
        {
            finalToEmit = result.FinalStatement;
        }

        statements.Add(finalToEmit);
        return true;
    }

    /// <summary>
    /// Post-hooks are appended after the final statement and in their given order.
    /// </summary>
    private static void EmitPostHooks(SnowflakeTranslationResult result, List<ISqlStatement> statements)
    {
        if (result.PostHookStatements is not { Count: > 0 })
        {
            return;
        }

        foreach (var hook in result.PostHookStatements)
        {
            statements.Add(hook);
        }
    }

    /// <summary>
    /// Both lists are rebuilt together; toKeep and toKeepProducers must have equal length to keep
    /// the index alignment.
    /// </summary>
    private static void ReplacePendingCtes(
        List<SqlCommonTableExpression> pendingCtes,
        List<Transformation> pendingCteProducers,
        List<SqlCommonTableExpression> toKeep,
        List<Transformation> toKeepProducers)
    {
        pendingCtes.Clear();
        pendingCtes.AddRange(toKeep);
        pendingCteProducers.Clear();
        pendingCteProducers.AddRange(toKeepProducers);
    }
    /// <summary>
    /// Splits the pending CTEs by whether their producer is this node or one of its ancestors. The
    /// predecessor map and ancestor cache are rebuilt on every call. Example: producers [A, X] for
    /// node B with ancestors {A, B} give toInject [cte_A], toKeep [cte_X] and toKeepProducers [X].
    /// </summary>
    private static void PartitionCtesByAncestry(
        Transformation node,
        DataFlowTopologyAnalysis analysis,
        List<SqlCommonTableExpression> pendingCtes,
        List<Transformation> pendingCteProducers,
        out List<SqlCommonTableExpression> toInject,
        out List<SqlCommonTableExpression> toKeep,
        out List<Transformation> toKeepProducers)
    {
        var predecessors = BuildPredecessors(analysis);
        var ancestors = GetAncestorsAndSelf(node, predecessors, new Dictionary<Transformation, HashSet<Transformation>>());

        toInject = new List<SqlCommonTableExpression>();
        toKeep = new List<SqlCommonTableExpression>();
        toKeepProducers = new List<Transformation>();
        for (var i = 0; i < pendingCtes.Count; i++)
        {
            if (ancestors.Contains(pendingCteProducers[i]))
            {
                toInject.Add(pendingCtes[i]);
            }
            else
            {
                toKeep.Add(pendingCtes[i]);
                toKeepProducers.Add(pendingCteProducers[i]);
            }
        }
    }

    /// <summary>
    /// Every transformation that <paramref name="target"/> transitively depends on, plus
    /// <paramref name="target"/> itself. Results are memoized per target in <paramref name="cache"/>.
    /// Takes the precomputed predecessor map so repeated calls do not rebuild it.
    /// </summary>
    private static HashSet<Transformation> GetAncestorsAndSelf(
        Transformation target,
        IReadOnlyDictionary<Transformation, List<Transformation>> predecessors,
        Dictionary<Transformation, HashSet<Transformation>> cache)
    {
        // A cached set is returned as is, not copied, so callers must not modify it; the callers
        // here only read it.
        if (cache.TryGetValue(target, out var cached))
        {
            return cached;
        }

        // An iterative depth-first walk; the visited check stops repeats on diamond-shaped graphs
        // and ends the walk on cycles.
        var visited = new HashSet<Transformation>();
        var stack = new Stack<Transformation>();
        stack.Push(target);
        while (stack.Count > 0)
        {
            var node = stack.Pop();
            if (!visited.Add(node))
            {
                continue;
            }

            // A node without predecessors, such as a source, ends its branch of the walk.
            if (!predecessors.TryGetValue(node, out var preds))
            {
                continue;
            }

            foreach (var pred in preds)
            {
                stack.Push(pred);
            }
        }

        cache[target] = visited;
        return visited;
    }

    /// <summary>
    /// The reverse of <see cref="DataFlowTopologyAnalysis.Successors"/> — each node's direct
    /// predecessors.
    /// </summary>
    private static Dictionary<Transformation, List<Transformation>> BuildPredecessors(DataFlowTopologyAnalysis analysis)
    {
        // Only nodes with at least one incoming edge get an entry, which is why a missing key
        // means no upstream.
        var predecessors = new Dictionary<Transformation, List<Transformation>>();
        foreach (var (upstream, downstreams) in analysis.Successors)
        {
            foreach (var downstream in downstreams)
            {
                if (!predecessors.TryGetValue(downstream, out var list))
                {
                    list = new List<Transformation>();
                    predecessors[downstream] = list;
                }

                list.Add(upstream);
            }
        }

        return predecessors;
    }

    /// <summary>
    /// The cast sits outside the try, so a context that is not an InfPc context throws here instead
    /// of producing a placeholder. Any exception from a translator is logged and turned into an
    /// unsupported placeholder carrying the exception message, so one failing node does not stop
    /// the composition.
    /// </summary>
    public SnowflakeTranslationResult Translate(Transformation transformation, IEtlIrToSnowflakeContext context)
    {
        var infPcContext = (IInfPcEtlIrToSnowflakeContext)context;
        try
        {
            var typeName = transformation.GetType().FullName;
            if (typeName != null && translators.TryGetValue(typeName, out var translator))
            {
                return translator.Translate(transformation, context);
            }

            logger.LogWarning(
                "No Snowflake scripting translator registered for transformation type {Type}; emitting placeholder CTE with EWI",
                transformation.GetType().Name);
            return InfPcUnsupportedSqlHelper.Generate(transformation, infPcContext, "no inline scripting translator registered for this type");
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error translating transformation {Name}: {Message}", transformation.Name, ex.Message);
            return InfPcUnsupportedSqlHelper.Generate(transformation, infPcContext, ex.Message);
        }
    }

    /// <summary>
    /// Returns null when no translator is registered for ExpressionTransformation or the registered
    /// one is not InfPcExpressionToSnowflakeTranslator.
    /// </summary>
    public SqlCommonTableExpression? BuildExpressionCteOverSourceData(
        ExpressionTransformation expression,
        IInfPcEtlIrToSnowflakeContext context,
        SqlCommonTableExpression sourceDataCte,
        IReadOnlyList<string> prependColumns,
        string cteName)
    {
        var typeName = typeof(ExpressionTransformation).FullName;
        if (typeName != null && translators.TryGetValue(typeName, out var translator)
            && translator is InfPcExpressionToSnowflakeTranslator expressionTranslator)
        {
            return expressionTranslator.BuildOuterCteOverSourceData(
                expression, context, sourceDataCte, prependColumns, cteName);
        }

        return null;
    }

    /// <summary>
    /// Emits the pending CTEs as one standalone statement, WITH the CTEs followed by SELECT 1, so
    /// they are still emitted in order when no later statement will take them; both pending lists
    /// are then emptied. With no pending CTEs nothing is emitted.
    /// </summary>
    private static void FlushPendingCtes(List<SqlCommonTableExpression> pendingCtes, List<Transformation> pendingCteProducers, List<ISqlStatement> statements)
    {
        if (!pendingCtes.Any())
        {
            return;
        }

        var withSelect = Sql.Select(
            Sql.SelectBody(null, new SqlExpr[] { Sql.LiteralExpr(1) }));
        statements.Add(Sql.WithCte(withSelect, cTEs: pendingCtes.ToArray()));
        pendingCtes.Clear();
        pendingCteProducers.Clear();
    }

    /// <summary>
    /// Builds the edges between the given transformations for the topology analysis, ordering each
    /// sequence generator after its sibling source.
    /// </summary>
    private static List<DataFlowTopologyEdge> BuildEdges(Snowflake.SnowConvert.EtlToDbt.Dag.DagPipeline<Transformation> dagPipeline, IReadOnlyList<Transformation> nodes)
    {
        // Edges with either end outside this set are dropped, so a partial transformation list
        // gets an analysis of just its own subgraph.
        var captureSet = new HashSet<Transformation>(nodes);
        // A hash set so a repeated DAG edge, or a sibling edge that already exists, becomes a
        // single topology edge.
        var edgeSet = new HashSet<(Transformation From, Transformation To)>();
        foreach (var edge in dagPipeline.Edges)
        {
            var from = edge.From?.Element;
            var to = edge.To?.Element;
            if (from is not null && to is not null && captureSet.Contains(from) && captureSet.Contains(to))
            {
                edgeSet.Add((from, to));
            }
        }

        // A sequence generator runs after its sibling source when both are in the set.
        foreach (var node in nodes)
        {
            if (node is not InfPcSequenceGeneratorTransformation sequenceGenerator)
            {
                continue;
            }

            // Only the first item of the returned tuple, the sibling source, is used here.
            var sibling = InfPcSequenceGeneratorTranslatorBase.FindSiblingSource(sequenceGenerator, dagPipeline).Item1;
            // The identity check keeps a generator that is its own sibling from adding a
            // self-loop.
            if (sibling is not null && !ReferenceEquals(sibling, sequenceGenerator) && captureSet.Contains(sibling))
            {
                edgeSet.Add((sibling, sequenceGenerator));
            }
        }

        return edgeSet.Select(e => new DataFlowTopologyEdge(e.From, e.To)).ToList();
    }

    /// <summary>
    /// Holds the hook statements of disconnected stored-procedure transformations, grouped by source
    /// or target phase and pre or post load. Each group is merged into the first source qualifier
    /// or target transformation that is emitted.
    /// </summary>
    private sealed class DisconnectedSpHookPlan
    {
        /// <summary>
        /// Each anchor kind is attached once: the flag is set even when the matching groups are
        /// empty, so later matching nodes get nothing.
        /// </summary>
        private bool sourceAttached;
        private bool targetAttached;

        public List<ISqlStatement> SourcePre { get; } = new();

        public List<ISqlStatement> SourcePost { get; } = new();

        public List<ISqlStatement> TargetPre { get; } = new();

        public List<ISqlStatement> TargetPost { get; } = new();

        /// <summary>
        /// Merges the source groups into the first SourceQualifier and the target groups into the
        /// first target-like node, in the order EmitPipeline visits them. Hooks of a group reach
        /// the output only through its anchor.
        /// </summary>
        public SnowflakeTranslationResult AttachToAnchor(Transformation node, SnowflakeTranslationResult result)
        {
            if (!sourceAttached && node is SourceQualifier)
            {
                sourceAttached = true;
                return MergeHooks(result, SourcePre, SourcePost);
            }

            if (!targetAttached && IsTargetAnchor(node))
            {
                targetAttached = true;
                return MergeHooks(result, TargetPre, TargetPost);
            }

            return result;
        }

        private static bool IsTargetAnchor(Transformation node) =>
            node is TargetTransformation or UpdateStrategyTargetTransformation or OptimizedUpdateStrategyTargetTransformation;

        private static SnowflakeTranslationResult MergeHooks(
            SnowflakeTranslationResult result,
            List<ISqlStatement> extraPre,
            List<ISqlStatement> extraPost)
        {
            // With no extra hooks the result is returned unchanged, keeping its original hook
            // lists.
            if (extraPre.Count == 0 && extraPost.Count == 0)
            {
                return result;
            }

            // With a final statement the anchor's own pre-hooks come first; otherwise the
            // disconnected pre-hooks lead.
            var preHooks = new List<ISqlStatement>();
            if (result.FinalStatement is not null)
            {
                if (result.PreHookStatements is { Count: > 0 })
                {
                    preHooks.AddRange(result.PreHookStatements);
                }

                preHooks.AddRange(extraPre);
            }
            else
            {
                preHooks.AddRange(extraPre);
                if (result.PreHookStatements is { Count: > 0 })
                {
                    preHooks.AddRange(result.PreHookStatements);
                }
            }

            // The anchor's own post-hooks always come first and the disconnected post-hooks
            // follow.
            var postHooks = new List<ISqlStatement>();
            if (result.PostHookStatements is { Count: > 0 })
            {
                postHooks.AddRange(result.PostHookStatements);
            }

            postHooks.AddRange(extraPost);

            // Empty lists become null so the `is { Count: > 0 }` checks elsewhere treat them as
            // absent.
            return result with
            {
                PreHookStatements = preHooks.Count > 0 ? preHooks : null,
                PostHookStatements = postHooks.Count > 0 ? postHooks : null,
            };
        }
    }

    /// <summary>
    /// Files each disconnected stored procedure's hook statements into the source or target group
    /// and the pre- or post-load group according to its type. Procedures are taken by
    /// ExecutionOrder and then by case-insensitive name, which sets the statement order inside each
    /// group; a type that is neither source nor target phase is not filed.
    /// </summary>
    private DisconnectedSpHookPlan BuildDisconnectedSpHookPlan(
        IReadOnlyList<Transformation> nodes,
        IEtlIrToSnowflakeContext context)
    {
        var plan = new DisconnectedSpHookPlan();

        foreach (var spTransformation in nodes
                     .OfType<InfPcDisconnectedStoredProcedure>()
                     .OrderBy(sp => sp.ExecutionOrder)
                     .ThenBy(sp => sp.Name, StringComparer.OrdinalIgnoreCase))
        {
            // Pre-hook statements win: when a result has them, its post-hook statements are not
            // carried, and the list found is filed by the procedure type below whichever property
            // it came from.
            var result = Translate(spTransformation, context);
            // Translations that carry no hook statements are skipped.
            var carriedStatements = result.PreHookStatements is { Count: > 0 } preHooks ? preHooks
                : result.PostHookStatements is { Count: > 0 } postHooks ? postHooks
                : Array.Empty<ISqlStatement>();
            if (carriedStatements.Count == 0)
            {
                continue;
            }

            // Source phase is tested first, so a type counted as both source and target phase is
            // filed only under source.
            if (InfPcDisconnectedStoredProcedureToSnowflakeTranslator.IsSourcePhase(spTransformation.StoredProcedureType))
            {
                if (InfPcDisconnectedStoredProcedureToSnowflakeTranslator.IsPostLoad(spTransformation.StoredProcedureType))
                {
                    plan.SourcePost.AddRange(carriedStatements);
                }
                else
                {
                    plan.SourcePre.AddRange(carriedStatements);
                }
            }
            else if (InfPcDisconnectedStoredProcedureToSnowflakeTranslator.IsTargetPhase(spTransformation.StoredProcedureType))
            {
                if (InfPcDisconnectedStoredProcedureToSnowflakeTranslator.IsPostLoad(spTransformation.StoredProcedureType))
                {
                    plan.TargetPost.AddRange(carriedStatements);
                }
                else
                {
                    plan.TargetPre.AddRange(carriedStatements);
                }
            }
        }

        return plan;
    }
}
