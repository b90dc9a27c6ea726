using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using SelveDorSelect = Miberia.AnsiSql.AST.SqlSelect;
using SelveDorSetOperation = Miberia.AnsiSql.AST.SqlSetOperation;
using SelveDorTableOrQueryFactor = Miberia.AnsiSql.AST.SqlTableOrQueryFactor;
using SelveDorWithCte = Miberia.AnsiSql.AST.SqlWithCte;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

/// <summary>
/// Detects vertical chains of single-parent/single-child DAG nodes that
/// can be collapsed into multi-CTE models.
/// </summary>
public sealed class ChainDetector
{
    /// <summary>
    /// Ordinal substring match in ContainsRootBreakingEwi, so only comments whose text carries this
    /// exact marker make a placeholder count as breaking.
    /// </summary>
    private const string ResolveEwiMarker = "!!!RESOLVE EWI!!!";

    /// <summary>
    /// Detects all maximal chains in the given DAG.
    /// </summary>
    public IReadOnlyList<ModelChain> DetectChains(DagPipeline<DbtArtifactNode> dag)
    {
        ArgumentNullException.ThrowIfNull(dag);

        // Shared across every recursive call, so a node reached from two break points is walked
        // only once and no node lands in two chains.
        var visited = new System.Collections.Generic.HashSet<DagNode<DbtArtifactNode>>();

        // Every node gets an entry, even with no edges, so later lookups by node never miss; an
        // edge whose endpoint is not in Nodes would throw here.
        var predecessors = dag.Nodes.ToDictionary(node => node, _ => new List<DagEdge<DbtArtifactNode>>());
        var successors = dag.Nodes.ToDictionary(node => node, _ => new List<DagEdge<DbtArtifactNode>>());

        foreach (var edge in dag.Edges)
        {
            successors[edge.From].Add(edge);
            predecessors[edge.To].Add(edge);
        }

        // Pre-compute reference consumer counts: for each model name referenced by {{ ref() }},
        // count how many distinct nodes have a query containing that reference.
        var refConsumerCounts = dag.Nodes
            .Where(node => node.Element.Query is ISqlQueryForDbt { SqlQueryAst: not null })
            .SelectMany(node => DbtRefFinder.FindAll(((ISqlQueryForDbt)node.Element.Query).SqlQueryAst!)
                .Select(location => (node, location.ModelName)))
            .GroupBy(reference => reference.ModelName)
            .ToDictionary(
                group => group.Key,
                group => group.Select(reference => reference.node).Distinct().Count());

        // Walks begin at sinks (no successors) and go upstream, so each chain is built leaf-first
        // and reversed before it is emitted.
        var startNodes = dag.Nodes.Where(node => successors[node].Count == 0).ToList();

        // An empty DAG has no start nodes and yields an empty list.
        return DetectChainsFromStartNodes(startNodes, visited, predecessors, successors, refConsumerCounts);
    }

    private IReadOnlyList<ModelChain> DetectChainsFromStartNodes(
        List<DagNode<DbtArtifactNode>> startNodes,
        System.Collections.Generic.HashSet<DagNode<DbtArtifactNode>> visited,
        IReadOnlyDictionary<DagNode<DbtArtifactNode>, List<DagEdge<DbtArtifactNode>>> predecessors,
        IReadOnlyDictionary<DagNode<DbtArtifactNode>, List<DagEdge<DbtArtifactNode>>> successors,
        IReadOnlyDictionary<string, int> refConsumerCounts)
    {
        // A set, so a node named as a break point by several walks is rediscovered only once.
        var toStartFrom = new System.Collections.Generic.HashSet<DagNode<DbtArtifactNode>>();
        var chains = new List<ModelChain>();

        foreach (var startNode in startNodes)
        {
            // A node already claimed by an earlier walk or recursion is neither restarted nor put
            // in a second chain.
            if (visited.Contains(startNode))
            {
                continue;
            }

            visited.Add(startNode);

            // Non-queryable Body: keep as a standalone leaf model. Walk predecessors for
            // discovery; stop walking INTO this node (it doesn't participate in
            // chain composition).
            if (HasNonQueryableModelBody(startNode.Element))
            {
                foreach (var edge in predecessors[startNode])
                {
                    toStartFrom.Add(edge.From);
                }

                continue;
            }

            var leaf = startNode;
            var chainNodes = new List<DagNode<DbtArtifactNode>>();
            var current = startNode;

            // Walks upstream one predecessor at a time; chainNodes collects the absorbed upstream
            // nodes, nearest to the leaf first.
            while (true)
            {
                var preds = predecessors[current];

                // A source with no predecessors is absorbed as the root only when at least one
                // node was collected; a lone leaf emits nothing.
                if (preds.Count == 0)
                {
                    // Reached a leaf (no predecessors) — emit chain
                    if (leaf != current && chainNodes.Count > 0)
                    {
                        // After reversing, index 0 is the most upstream node, so Root is the first
                        // CTE and the leaf stays outside Steps. Example: walked [C, B] from leaf D
                        // gives Root B, Steps [C], Leaf D.
                        chainNodes.Reverse(); // oldest first
                        chains.Add(new ModelChain(
                            Head: chainNodes[0],
                            Body: chainNodes.Skip(1).ToList(),
                            Tail: leaf));
                    }

                    break;
                }

                // Only counts above one reach here, since zero is handled above; each parent
                // becomes its own start point and the current node ends the walk.
                if (preds.Count != 1)
                {
                    // Multiple predecessors — chain boundary
                    // Add all predecessors as start points to continue discovery
                    if (preds.Count > 1)
                    {
                        foreach (var edge in preds)
                        {
                            toStartFrom.Add(edge.From);
                        }
                    }

                    break;
                }

                var pred = preds[0];

                // Single predecessor — check if this node can extend the chain.
                if (IsChainStop(pred.From, predecessors, successors, refConsumerCounts))
                {
                    // Emit chain ending here if we have steps
                    if (chainNodes.Count > 0)
                    {
                        chainNodes.Reverse();
                        chains.Add(new ModelChain(
                            Head: chainNodes[0],
                            Body: chainNodes.Skip(1).ToList(),
                            Tail: leaf));

                        // Predecessor becomes a start point for discovery
                        toStartFrom.Add(pred.From);
                    }
                    else
                    {
                        // Chain stops immediately — predecessor is a start
                        toStartFrom.Add(pred.From);
                    }

                    break;
                }

                // Extend the chain
                chainNodes.Add(pred.From);
                current = pred.From;
            }
        }

        // Discovery: start from collected break-point nodes
        foreach (var breakNode in toStartFrom)
        {
            chains.AddRange(DetectChainsFromStartNodes([breakNode], visited, predecessors, successors, refConsumerCounts));
        }

        return chains;
    }

    private bool IsChainStop(
        DagNode<DbtArtifactNode> node,
        IReadOnlyDictionary<DagNode<DbtArtifactNode>, List<DagEdge<DbtArtifactNode>>> predecessors,
        IReadOnlyDictionary<DagNode<DbtArtifactNode>, List<DagEdge<DbtArtifactNode>>> successors,
        IReadOnlyDictionary<string, int> refConsumerCounts)
    {
        var element = node.Element;

        // Node itself has more than one successor — breaks the linear chain
        // (the chain can't continue through a node with multiple consumers)
        var successorsList = successors[node];
        // Checked first: a node with zero or several consumers cannot be folded into one
        // downstream model.
        var successorsCount = successorsList.Count;

        // Can't continue chain through non-extendable successors:
        // - Leaf (no successors)
        if (successorsCount == 0)
        {
            return true;
        }

        // - Multiple successors (fan-out — this node is consumed by multiple models)
        // NOTE: We deliberately do NOT check if a successor has multiple predecessors here.
        // Fan-in to a successor is not a chain stop for this node; the chain ends at this node
        // (single successor → chain ends at current node). Fan-in at intermediate nodes is
        // checked in the outer loop where preds.Count > 1 triggers a chain break.
        if (successorsCount > 1)
        {
            return true;
        }

        // Formatted model name used for the reference consumer lookup.
        var formattedModelName = DbtModelNameFormatter.FormatModelName(element.ModelName, element.Kind);

        // Reference fan-out: models referenced by multiple downstream models via {{ ref() }}
        // even though they have only one DAG successor.
        if (refConsumerCounts.TryGetValue(formattedModelName, out var refConsumers) && refConsumers > 1)
        {
            return true;
        }

        // Any node with multiple predecessors is a chain boundary (predecessor count check).
        // This catches both data-source nodes and any other node type fed by multiple upstream models.
        var predecessorsCount = predecessors[node].Count;
        // Fan-in on the candidate itself also stops the chain, so a merged CTE never has to take
        // in two upstream models.
        if (predecessorsCount > 1)
        {
            return true;
        }

        // Nodes with side effects (UPDATE/DELETE) can never be CTEs — break the chain here.
        if (element.HasSideEffects)
        {
            return true;
        }

        // Explicit materialization (incremental, table, etc.) cannot be CTEs — break the chain here.
        // Only null (default) and Ephemeral allow chain participation.
        if (element.Metadata.Materialization is not null
            and not DbtModelMaterialization.Ephemeral)
        {
            return true;
        }

        // Mart nodes cannot be inlined as CTEs — break the chain here so the mart emits as its own
        // model.
        if (element.Query is MartQueryForDbt)
        {
            return true;
        }

        // Nodes with pre/post hooks require the hook lifecycle of a dedicated model;
        // absorbing them into a chain would silently strip the hooks.
        if (element.Metadata.PreHook is not null || element.Metadata.PostHook is not null)
        {
            return true;
        }

        // Staging nodes with custom RawContentsOverride cannot participate in chains because
        // wrapping their SQL as a CTE would bypass the custom SQL path.
        if (element.Query is StagingQueryForDbt stagingQuery && !string.IsNullOrWhiteSpace(stagingQuery.RawContentsOverride))
        {
            return true;
        }

        // Intermediate/ExpressionTranslation nodes with special flags
        if (element.Query is IntermediateQueryForDbt intQuery)
        {
            // Either flag forces the node to be a standalone model; preserve via chain stop.
            if (intQuery.RawContentsOverride is not null || intQuery.JinjaConfigPreamble is not null)
            {
                return true;
            }
        }

        // Self-referencing SourceQualifier nodes cannot be CTEs.
        // When a source defines a PreSqlStatement of the form `UPDATE <entity>.SQL SET ... WHERE EXISTS`,
        // the source/select node appears in its own EXISTS subquery within the WHERE clause.
        // If the source/select were a CTE, those EXISTS references would become self-references
        // inside its own WITH block, which triggers Snowflake's "Unsupported feature 'CTE usage'" error.
        if (element.SourceIr is SourceQualifier { IsSelfReferencingSource: true })
        {
            return true;
        }

        // Self-referencing TargetTransformation nodes cannot be CTEs.
        // A target that is both a data source AND a PostSqlStatement UPDATE target
        // would cause the target/update CTE to reference its own backing entity model, triggering
        // Snowflake's "CTE usage (self-references) is not allowed" error.
        if (element.SourceIr is TargetTransformation { IsSelfReferencingTarget: true })
        {
            return true;
        }

        // Queryable nodes participate unless their body is non-queryable, joins an external
        // source, or is a set operation.
        if (element.Query is ISqlQueryForDbt sqlQuery)
        {
            if (HasNonQueryableModelBody(element))
            {
                return true;
            }

            // A join or union is enough to stop only when the top SELECT also calls source();
            // joins between chain models alone do not stop it.
            if (HasJoinToExternalSource(sqlQuery.SqlQueryAst))
            {
                return true;
            }

            // UNION/UNION ALL operations cannot extend a CTE chain: the set operation
            // cannot be represented as a single CTE entry, so it must remain a standalone model.
            if (HasSetOperation(sqlQuery.SqlQueryAst))
            {
                return true;
            }

            return false;
        }

        // Nodes without a SQL query — allowed
        return false;
    }

    /// <summary>
    /// Determines whether a chain member's model body is not a usable SELECT/set-op.
    ///
    /// Currently gated shapes:
    /// <list type="bullet">
    ///   <item>Bodies that are neither a SELECT nor a set operation.</item>
    ///   <item>Dual-fallback placeholders (<c>SELECT * FROM DUAL</c>) carrying a breaking EWI.</item>
    ///   <item>Comment-only bodies (<c>SELECT;</c>) with no FROM clause and no columns.</item>
    ///   <item>Placeholders whose columns are all aliased NULLs, carrying a breaking EWI.</item>
    /// </list>
    /// </summary>
    internal static bool HasNonQueryableModelBody(DbtArtifactNode element)
    {
        // A node with no parsed SQL is treated as queryable, so this gate never stops it.
        if (element.Query is not ISqlQueryForDbt query || query.SqlQueryAst is null)
        {
            return false;
        }

        var ast = SqlUtils.UnwrapSingleStatement(query.SqlQueryAst);
        // One WITH wrapper is peeled so its final statement is what gets checked.
        if (ast is SelveDorWithCte withCte)
        {
            ast = withCte.Statement;
        }

        // Any top statement other than SELECT or a set operation, such as DML, cannot become a CTE
        // body.
        if (ast is not (SelveDorSelect or SelveDorSetOperation))
        {
            return true;
        }

        if (ast is SelveDorSelect select
            && (IsDualFallbackPlaceholder(select)
                || IsCommentOnlySelect(select)
                || IsNullColumnPlaceholder(select)))
        {
            return true;
        }

        return false;
    }

    private static bool IsNullColumnPlaceholder(SelveDorSelect select)
    {
        // Needs the breaking EWI marker, so a real query that selects only NULL aliases is still
        // chainable.
        if (!HasRootBreakingEwi(select))
        {
            return false;
        }

        var columns = select.SelectBody.Columns;
        // Any() keeps an empty column list from passing All, which is true on empty; that shape is
        // left to IsCommentOnlySelect.
        return columns.Any() &&
               columns.All(column => column is SqlExprAlias alias &&
                   ExpressionUtils.IsNullExpression(alias.Expr));
    }

    private static bool IsDualFallbackPlaceholder(SelveDorSelect select)
    {
        if (!HasRootBreakingEwi(select))
        {
            return false;
        }

        if (!IsStarProjection(select))
        {
            return false;
        }

        var fromClause = select.SelectBody.SelectBodyClauses.OfType<SqlFromClause>().FirstOrDefault();
        // Exactly one FROM table is required; DUAL joined with anything else is not treated as the
        // placeholder.
        if (fromClause is null || fromClause.Tables.Count != 1)
        {
            return false;
        }

        if (fromClause.Tables[0] is not SelveDorTableOrQueryFactor tableFactor)
        {
            return false;
        }

        // Exact, case-sensitive match on the object-name format of the table.
        return tableFactor.TableOrQuery?.GetName(NameFormat.Object) == "DUAL";
    }

    private static bool IsCommentOnlySelect(SelveDorSelect select)
    {
        // No FROM clauses and no projected columns — a `SELECT;` body.
        var hasFromClause = select.SelectBody.SelectBodyClauses.OfType<SqlFromClause>().Any();
        var hasProjectedColumns = select.SelectBody.Columns.Any();
        return !hasFromClause && !hasProjectedColumns;
    }

    private static bool IsStarProjection(SelveDorSelect select)
    {
        if (select.SelectBody.Columns.Count != 1)
        {
            return false;
        }

        return select.SelectBody.Columns[0] is ISqlSelectAllColumns { HasAsterisk: true };
    }

    /// <summary>
    /// True when any comment attached to the statement's first atom is an
    /// <c>--!!!RESOLVE EWI!!!</c> breaking EWI.
    /// </summary>
    private static bool HasRootBreakingEwi(ICompound statement)
    {
        var start = statement.GetStart();
        if (!start.HasComments)
        {
            return false;
        }

        // All four comment slots of the first atom are scanned, so the marker counts wherever it
        // is attached to that atom.
        if (!start.GetComments(out var firstComments, out var secondComments, out var thirdComments, out var fourthComments))
        {
            return false;
        }

        return ContainsRootBreakingEwi(firstComments)
            || ContainsRootBreakingEwi(secondComments)
            || ContainsRootBreakingEwi(thirdComments)
            || ContainsRootBreakingEwi(fourthComments);
    }

    private static bool ContainsRootBreakingEwi(Sequence<IComment>? comments)
    {
        if (comments is null)
        {
            return false;
        }

        foreach (var comment in comments)
        {
            if (comment is EwiBreakingComment ewi && ewi.Text.Contains(ResolveEwiMarker, System.StringComparison.Ordinal))
            {
                return true;
            }
        }

        return false;
    }

    private static bool HasSetOperation(ICompound ast)
    {
        // Only the top statement is checked; a UNION nested inside a CTE or subquery does not
        // count.
        ICompound topLevel = ast is SelveDorWithCte withCte ? withCte.Statement : ast;
        return topLevel is SelveDorSetOperation;
    }

    private static bool HasJoinOrUnion(ICompound ast)
    {
        if (HasSetOperation(ast))
        {
            return true;
        }

        var topLevel = ast is SelveDorWithCte withCte ? withCte.Statement : ast;
        return topLevel is SelveDorSelect select && SelectHasJoin(select);
    }

    private static bool SelectHasJoin(SelveDorSelect select)
    {
        var fromClause = select.SelectBody.SelectBodyClauses
            .OfType<SqlFromClause>()
            .FirstOrDefault();

        if (fromClause is null)
        {
            return false;
        }

        // Only the first FROM clause is checked for joined tables.
        return fromClause.Tables.Any(t => t is SqlJoinedTable);
    }

    private static bool HasJoinToExternalSource(ICompound ast)
    {
        if (!HasJoinOrUnion(ast))
        {
            return false;
        }

        // A set operation at the top returns null here, so a UNION without a SELECT at the top is
        // never counted as an external join; it is stopped by HasSetOperation instead.
        var select = TryGetTopSelect(ast);
        return select is not null && SelectHasSourceCall(select);
    }

    private static SelveDorSelect? TryGetTopSelect(ICompound ast)
    {
        return ast switch
        {
            SelveDorWithCte withCte => withCte.Statement as SelveDorSelect,
            SelveDorSelect select => select,
            _ => null
        };
    }

    private static bool SelectHasSourceCall(SelveDorSelect select)
    {
        // Searches every descendant of the select body, including subqueries, for a call named
        // source, compared case-sensitively.
        return select.SelectBody.DescendentCompounds(false)
            .OfType<SqlFunctionExpr>()
            .Any(f => FunctionArgumentUtils.GetFunctionName(f, NameFormat.Object) == "source");
    }
}
