using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Mines, per file, the join edges between the mined ETL source artifacts -- one
/// <see cref="JoinEdgeRecord"/> per equi-join predicate -- into the testbed's mining store,
/// for a migration to materialize as an entity-relationship diagram. An ETL file has no
/// foreign keys, so the join predicates are the only relationship evidence it carries.
/// This collector walks the component tree and routes each join component to its miner:
/// a LOOKUP is read from its reference query and its key pairs, an incoming-flow join
/// traces both sides of its key pairs, a query join mines its run query, and a
/// user-defined fragment is parsed from its free text.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public sealed class EtlJoinEdgeCollector(
    [Import(AllowDefault = true)] ITestbedMiningStore? store,
    [Import(AllowDefault = true)] ITestbedSchemaStore? schemaStore,
    IMigrationDataService migrationDataService,
    EtlSchemaFallbackResolver fallbackResolver,
    IEtlArtifactTableResolver tables,
    [Import(AllowDefault = true)] ILogger? logger = null)
    : EtlPreConversionAssessmentDelegate<IEtlMiningComponent, EtlPreConversionAssessmentContext>
{
    /// <summary>Nested-SubFlow recursion limit.</summary>
    private const int MaxSubFlowDepth = 4;

    /// <summary>
    /// Mines a LOOKUP component's join into its mining record: edges from the reference
    /// query, plus one emitter that also carries the declared key pairs -- the stream side
    /// traced through the component's inputs, the reference side from the reference column.
    /// </summary>
    internal static (EtlJoinEdgeEmitter Emitter, IReadOnlyList<JoinEdgeRecord> Edges) MineLookup(
        IEtlJoinLineage lineage,
        IEtlMiningComponent component,
        EtlMiningJoin join,
        MiningObjectRecord record,
        IEtlMiningContext mining)
    {
        var emitter = new EtlJoinEdgeEmitter(record);
        IReadOnlyList<JoinEdgeRecord> edges = [];
        // A missing query means nothing to mine.
        if (join.Query is not null)
        {
            // Reference queries are mined with an empty association map, so their edges are
            // resolved only from the query text and not against the component's associated
            // sources.
            edges = lineage.JoinMiner.Mine(join.Query, NoAssociatedSources);
            foreach (var edge in edges)
                record.JoinEdges.Add(edge);
        }

        var pairs = KeyPairs(join, mining);
        if (pairs.Count == 0)
            return (emitter, edges);

        // Bind the key pairs positionally: the whole left list against each traced right side.
        var leftPorts = pairs.Select(pair => pair.Left).ToList();
        // Left and right lists stay index-aligned with pairs, so position i in each list belongs
        // to the same key pair; reordering either list would pair the wrong columns.
        var rightPorts = pairs.Select(pair => pair.Right).ToList();
        var leftOrigins = leftPorts.Select(port => lineage.ReferenceColumn(component, port)).ToList();
        // Each traced input side is emitted against the full left list, so one input side yields
        // one set of edges over all key pairs.
        foreach (var side in lineage.TraceInputs(component, rightPorts))
            emitter.Emit(side, leftOrigins, join.JoinType);

        return (emitter, edges);
    }

    protected override void Visit(IEtlMiningComponent node, EtlPreConversionAssessmentContext ctx)
    {
        // Nothing is mined unless a mining store is imported, the context is a mining context, and
        // that context carries join lineage.
        if (store is null || ctx is not IEtlMiningContext mining || mining.JoinLineage is not { } lineage)
            return;

        // A component that IS a SubFlow drives its internal graph.
        if (lineage.EnterSubFlow(node) is { } subFlow)
        {
            MineSubFlow(subFlow, ctx, mining, depth: 0);
            return;
        }

        if (lineage.ResolveDefinition(node) is not IEtlMiningJoin declaration)
            return;

        foreach (var join in declaration.GetMiningJoins())
        {
            // A null record means there is no mining object key, so the remaining joins of this
            // component are skipped as well.
            var record = Record(mining);
            if (record is null)
                return;

            // Evidence is created fresh for each join and flushed after it, so each join's schema
            // evidence is committed on its own.
            var evidence = CreateEvidence(ctx, lineage, mining);
            switch (join.Kind)
            {
                case EtlMiningJoinKind.Lookup:
                    MineLookupJoin(lineage, node, join, record, evidence, ctx, mining);
                    break;
                case EtlMiningJoinKind.Flows:
                    MineFlowsJoin(lineage, node, join, record, evidence, mining);
                    break;
                case EtlMiningJoinKind.Query:
                    MineQueryJoin(lineage, node, join, record, evidence, mining);
                    break;
                case EtlMiningJoinKind.Fragment:
                    MineFragmentJoin(lineage, node, join, record, evidence, mining);
                    break;
            }

            // Flush runs after every join kind, including kinds the switch does not handle, for
            // which it flushes evidence that received no endpoints.
            evidence?.Flush();
        }
    }

    /// <summary>
    /// The declared key pairs of any join kind, plus the equalities parsed from its
    /// free-text conditions.
    /// </summary>
    private static List<EtlMiningKeyPair> KeyPairs(EtlMiningJoin join, IEtlMiningContext mining)
    {
        var pairs = join.KeyPairs.ToList();
        foreach (var condition in join.Conditions)
        {
            // Free-text conditions are merged with the declared pairs, so a join that declares
            // both yields edges for both.
            var comparison = mining.ParseExpression(condition);
            // A condition that fails to parse adds no pairs. Parsed equalities carry only port
            // names, with the other parts of the port reference left null.
            pairs.AddRange((comparison?.KeyPairs ?? [])
                .Select(pair => new EtlMiningKeyPair(
                    new EtlMiningPortRef(null, pair.Left, null), new EtlMiningPortRef(null, pair.Right, null))));
        }
        return pairs;
    }

    /// <summary>
    /// An incoming-flow join's edges: each endpoint of every key pair is traced to its
    /// origin column through the component's lineage.
    /// </summary>
    private static void MineFlowsJoin(
        IEtlJoinLineage lineage,
        IEtlMiningComponent component,
        EtlMiningJoin join,
        MiningObjectRecord record,
        EtlSchemaEvidence? evidence,
        IEtlMiningContext mining)
    {
        var emitter = new EtlJoinEdgeEmitter(record);
        var pairs = KeyPairs(join, mining);
        if (pairs.Count > 0)
        {
            // Both sides are traced through the same component's lineage, and the two lists stay
            // aligned with pairs.
            emitter.Emit(
                pairs.Select(pair => lineage.Trace(component, pair.Left)).ToList(),
                pairs.Select(pair => lineage.Trace(component, pair.Right)).ToList(),
                join.JoinType);
        }
        // Emitted endpoints are added even when no pairs were found, in which case the emitter has
        // emitted nothing.
        evidence?.AddEndpoints(emitter.Emitted);
    }

    /// <summary>
    /// A query join's edges are mined from the component's run query (else the join's own
    /// query), each named like its artifact against the connection's database, and their
    /// endpoints registered as schema evidence.
    /// </summary>
    private void MineQueryJoin(
        IEtlJoinLineage lineage,
        IEtlMiningComponent component,
        EtlMiningJoin join,
        MiningObjectRecord record,
        EtlSchemaEvidence? evidence,
        IEtlMiningContext mining)
    {
        var database = mining.ResolveConnection(component)?.Database;
        var edges = lineage.JoinMiner
            .Mine(mining.ResolveRunQuery(component) ?? join.Query, lineage.AssociatedSources(component))
            .Select(edge => NameLikeItsArtifact(edge, database, mining))
            .ToList();
        foreach (var edge in edges)
            record.JoinEdges.Add(edge);

        if (evidence is null)
            return;

        // Query columns are described before the endpoints are added, so those endpoints can find
        // their column descriptions.
        lineage.DescribeQueryColumns(component, evidence);
        evidence.AddEndpoints(edges, lineage.TypeOf);
    }

    /// <summary>
    /// Spells both endpoints of a query edge the way their artifacts are named and spelled.
    /// </summary>
    private JoinEdgeRecord NameLikeItsArtifact(JoinEdgeRecord edge, string? database, IEtlMiningContext mining)
    {
        var (leftTable, leftColumns) = EndpointLikeItsArtifact(edge.LeftTable, edge.LeftColumns, database, mining);
        var (rightTable, rightColumns) = EndpointLikeItsArtifact(edge.RightTable, edge.RightColumns, database, mining);
        return edge with { LeftTable = leftTable, LeftColumns = leftColumns, RightTable = rightTable, RightColumns = rightColumns };
    }

    /// <summary>
    /// One endpoint named like its artifact: the artifact's table name and each column in
    /// the artifact's spelling. An endpoint without a declared artifact keeps the query's spelling.
    /// </summary>
    private (string? Table, IReadOnlyList<string> Columns) EndpointLikeItsArtifact(
        string? table, IReadOnlyList<string> columns, string? database, IEtlMiningContext mining)
    {
        // A blank table name skips the artifact lookup, and a found artifact without a symbol is
        // treated the same as no artifact.
        var artifact = string.IsNullOrWhiteSpace(table) ? null : tables.TableOf(table!, database);
        if (artifact?.Symbol is null)
            return (table, columns);

        return (artifact.Name, columns.Select(column =>
                artifact.Spell(column, mining.EmbeddedSqlKeyFactory)).ToList());
    }

    /// <summary>
    /// A user-defined join fragment is free text the embedded SQL reader parses; its key
    /// pairs are resolved against the component's associated sources, each giving an inner edge.
    /// </summary>
    private static void MineFragmentJoin(
        IEtlJoinLineage lineage,
        IEtlMiningComponent component,
        EtlMiningJoin join,
        MiningObjectRecord record,
        EtlSchemaEvidence? evidence,
        IEtlMiningContext mining)
    {
        foreach (var fragment in join.Conditions)
        {
            // The associated sources are fetched again for every fragment; each resolved edge is
            // recorded as a non-optional inner join.
            var sources = lineage.AssociatedSources(component);
            foreach (var edge in EtlUserDefinedJoinKeys.ResolveEdges(
                         EtlUserDefinedJoinKeys.KeyPairs(
                             EtlEmbeddedSqlReader.ConditionFromPredicateFragment(fragment, lineage.AssociatedSourceName(component), mining.EmbeddedSql), fragment),
                         sources))
            {
                var resolved = new JoinEdgeRecord(
                    edge.LeftTable, edge.LeftColumns, edge.RightTable, edge.RightColumns, "inner", false, null);
                record.JoinEdges.Add(resolved);
                evidence?.AddEndpoints([resolved], lineage.TypeOf);
            }
        }
    }

    /// <summary>
    /// Mines the internal graph of a SubFlow: its LOOKUPs, its incoming-flow joins, and
    /// nested SubFlows recursively up to <see cref="MaxSubFlowDepth"/>.
    /// </summary>
    private void MineSubFlow(IEtlJoinLineage subFlow, EtlPreConversionAssessmentContext ctx, IEtlMiningContext mining, int depth)
    {
        var record = Record(mining);
        if (record is null)
            return;

        // One evidence object covers the whole SubFlow and is flushed once at the end. A nested
        // SubFlow creates and flushes its own evidence.
        var evidence = CreateEvidence(ctx, subFlow, mining);
        foreach (var component in subFlow.Components)
        {
            if (subFlow.EnterSubFlow(component) is { } nested)
            {
                // Nesting deeper than MaxSubFlowDepth is skipped silently. The top level is depth
                // 0, so at most five levels are mined.
                if (depth < MaxSubFlowDepth)
                    MineSubFlow(nested, ctx, mining, depth + 1);
                continue;
            }
            if (subFlow.ResolveDefinition(component) is not IEtlMiningJoin declaration)
                continue;
            foreach (var join in declaration.GetMiningJoins())
            {
                // Inside a SubFlow only LOOKUP and incoming-flow joins are mined; query and
                // user-defined fragment joins are ignored.
                if (join.Kind == EtlMiningJoinKind.Lookup)
                    MineLookupJoin(subFlow, component, join, record, evidence, ctx, mining);
                else if (join.Kind == EtlMiningJoinKind.Flows)
                    MineFlowsJoin(subFlow, component, join, record, evidence, mining);
            }
        }

        evidence?.Flush();
    }

    /// <summary>
    /// Mines a LOOKUP's edges and registers their ownership evidence. A LOOKUP that
    /// redirects its unmatched rows also records an anti-join probe.
    /// </summary>
    private void MineLookupJoin(
        IEtlJoinLineage lineage,
        IEtlMiningComponent component,
        EtlMiningJoin join,
        MiningObjectRecord record,
        EtlSchemaEvidence? evidence,
        EtlPreConversionAssessmentContext ctx,
        IEtlMiningContext mining)
    {
        // The anti-join is recorded even when no schema evidence exists, because the early return
        // on null evidence comes after it.
        var (emitter, edges) = MineLookup(lineage, component, join, record, mining);

        if (join.RedirectsNoMatch)
            AddAntiJoin(lineage, component, join, record, ctx, mining);

        if (evidence is null)
            return;

        // Unqualified reference sides follow the reference query's scope.
        lineage.DescribeReferenceColumns(component, evidence);
        evidence.AddEndpoints(emitter.Emitted);
        evidence.AddEndpoints(edges, lineage.TypeOf);
    }

    private void AddAntiJoin(
        IEtlJoinLineage lineage,
        IEtlMiningComponent component,
        EtlMiningJoin join,
        MiningObjectRecord record,
        EtlPreConversionAssessmentContext ctx,
        IEtlMiningContext mining)
    {
        var pairs = KeyPairs(join, mining);
        if (pairs.Count == 0)
            return;

        // The reference table comes from the first key pair alone, so every left port is taken to
        // live in that same reference table.
        var referenceTable = lineage.ReferenceColumn(component, pairs[0].Left).Table;
        if (string.IsNullOrWhiteSpace(referenceTable))
        {
            logger?.LogWarning(
                "[Testbed] Lookup in '{Object}' redirect-on-no-match anti-join probe dropped: reference table unresolved (multi-table or FROM-less reference query).",
                ctx.ParentFilePath);
            return;
        }

        // The stream's key columns probed against the lookup's reference table.
        var leftOn = pairs.Select(pair => pair.Left.Port).ToList();
        var (childTable, childColumns) = ChildSource(
            lineage, component, pairs.Select(pair => pair.Right).ToList(), mining);
        // The child columns are passed both to the constructor and to ChildColumns, and the parent
        // side is the reference table with the stream's left port names.
        record.SemiAnti.Add(new SemiAntiRecord("ANTI", referenceTable, childColumns)
        {
            ChildTable = childTable,
            ChildColumns = childColumns,
            ParentTable = referenceTable,
            ParentColumns = leftOn,
        });
    }

    /// <summary>
    /// The probe pairs' input source: the probe ports themselves, without a table, when
    /// they are fed by a tableless source; otherwise the first traced input side's table
    /// and columns.
    /// </summary>
    private static (string? Table, IReadOnlyList<string> Columns) ChildSource(
        IEtlJoinLineage lineage, IEtlMiningComponent component, IReadOnlyList<EtlMiningPortRef> probes, IEtlMiningContext mining)
    {
        // Only the first probe decides whether the whole probe list is tableless; the other probes
        // are not checked.
        if (IsOutputByATablelessSource(component, probes[0], mining))
            return (null, probes.Select(probe => probe.Port).ToList());

        // Only the first traced input side is used, and only its first origin supplies the table;
        // TraceInputs is assumed to return at least one side for a non-empty probe list, and that
        // side to hold at least one origin.
        var sides = lineage.TraceInputs(component, probes)[0];
        return (sides[0].Table, sides.Select(origin => origin.Column).ToList());
    }

    /// <summary>
    /// Whether the probe port is fed by a source link whose schema source has no mined name.
    /// </summary>
    private static bool IsOutputByATablelessSource(IEtlMiningComponent component, EtlMiningPortRef probe, IEtlMiningContext mining)
    {
        // Any missing link in the chain from graph to feed to schema source counts as not
        // tableless, so the probe falls back to lineage tracing.
        if (mining.LineageGraph is not { } graph
            || component is not IEtlMiningLineageComponent pinHost
            || pinHost.GetMiningFeedKey(probe.Port) is not { } key
            || !graph.TryGetLink(key, out var feed)
            || (feed.SourceKind & EtlMiningSourceKind.Source) == 0
            || mining.ResolveSourceColumn(feed) is not { Table: IEtlMiningSchemaSource table })
            return false;

        // An empty mined source name means the feeding source has no table to name.
        return string.IsNullOrEmpty(EtlTableIdentity.MinedSourceName(table, mining));
    }

    /// <summary>The component's mining record for this object, or null when mining is off.</summary>
    private MiningObjectRecord? Record(IEtlMiningContext mining)
    {
        var key = mining.MiningObjectKey;
        // GetOrAdd creates the record the first time, so repeated visits for the same key share
        // one record.
        return store is null || key is null ? null : store.GetOrAdd(key);
    }

    /// <summary>
    /// The mining source's schema evidence, or null when there is no schema store or the
    /// lineage does not describe join tables.
    /// </summary>
    private EtlSchemaEvidence? CreateEvidence(EtlPreConversionAssessmentContext ctx, IEtlJoinLineage lineage, IEtlMiningContext mining)
    {
        // Null evidence lets every miner skip schema registration while still recording its edges.
        if (schemaStore is null || !lineage.DescribesJoinTables)
            return null;
        return new EtlSchemaEvidence(
            schemaStore,
            table => EtlTestbedPaths.BuildSourceRelativePath(migrationDataService, ctx, table),
            table => fallbackResolver.DdlSymbolExists(table, null),
            mining);
    }

    /// <summary>An empty association map for reference queries.</summary>
    private static readonly IReadOnlyDictionary<string, string> NoAssociatedSources =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
}
