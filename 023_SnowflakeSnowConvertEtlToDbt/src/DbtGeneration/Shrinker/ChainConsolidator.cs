using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

/// <summary>
/// Orchestrates chain consolidation: folds single-consumer CTE chains into
/// their consuming tail, transforms each absorbed node into a CTE body,
/// and deletes the orphaned upstream artifacts.
/// </summary>
public sealed class ChainConsolidator
{
    private readonly ChainDetector _detector;
    private readonly CteTransformationDispatcher _cteDispatcher;
    private readonly List<IReferenceRewriter> _rewriters;
    private readonly List<ICteBodyGenerator> _cteBodyGenerators;
    private readonly ILogger _logger;

    /// <summary>
    /// Initializes the consolidator with the set of <see cref="ICteTransformationHandler"/>
    /// dependencies responsible for optimizing CTE statement ASTs. When none are supplied,
    /// the dispatcher no-ops and CTEs pass through unchanged.
    /// </summary>
    public ChainConsolidator(
        IEnumerable<ICteTransformationHandler>? cteHandlers = null,
        ILogger? logger = null)
    {
        _logger = logger ?? NullLogger.Instance;
        _detector = new ChainDetector();
        _cteDispatcher = new CteTransformationDispatcher(cteHandlers ?? Enumerable.Empty<ICteTransformationHandler>());
        _rewriters =
        [
            new SqlQueryReferenceRewriter(),
            new MacroCallReferenceRewriter()
        ];
        _cteBodyGenerators =
        [
            new SqlQueryCteBodyGenerator(),
            new MacroCallCteBodyGenerator()
        ];
    }

    /// <summary>
    /// Detects and consolidates all eligible chains in the DAG, updating it in place.
    /// For each tail, all its chains are merged into a single <c>SqlWithCte</c> in one pass,
    /// and the absorbed artifacts are removed from the DAG.
    /// Returns the total number of model files eliminated (head plus body of each consolidated chain).
    /// </summary>
    public int ConsolidateChains(DagPipeline<DbtArtifactNode> dag)
    {
        ArgumentNullException.ThrowIfNull(dag);
        IReadOnlyList<ModelChain> chains = _detector.DetectChains(dag);
        IReadOnlyDictionary<string, string> formattedToOriginal = BuildFormattedToOriginalNameMap(chains);

        int totalEliminated = 0;
        foreach (IGrouping<DagNode<DbtArtifactNode>, ModelChain> tailGroup in chains
                     .GroupBy(c => c.Tail))
        {
            totalEliminated += ConsolidateChainsIntoTail(tailGroup.ToList(), tailGroup.Key, dag, formattedToOriginal);
        }

        return totalEliminated;
    }

    /// <summary>
    /// Builds a mapping from formatted model name → original model name for every
    /// absorbed chain member (heads and bodies).
    /// </summary>
    private static IReadOnlyDictionary<string, string> BuildFormattedToOriginalNameMap(
        IReadOnlyList<ModelChain> chains)
    {
        // Heads and bodies from all chains are grouped by their formatted name, so members that
        // appear again, or that share a transformation, fold into one entry.
        List<IGrouping<string, DagNode<DbtArtifactNode>>> groups = chains
            .SelectMany(c => c.Body.Prepend(c.Head))
            .GroupBy(n => DbtModelNameFormatter.FormatModelName(n.Element.ModelName, n.Element.Kind))
            .ToList();

        ValidateAmbiguousFormattedNames(groups);

        return groups.ToDictionary(
            g => g.Key,
            g => g.First().Element.ModelName);
    }

    /// <summary>
    /// Fails when chain members belonging to distinct transformations (different IR ids)
    /// format to the same name, since their references could not be told apart.
    /// </summary>
    private static void ValidateAmbiguousFormattedNames(
        IReadOnlyList<IGrouping<string, DagNode<DbtArtifactNode>>> groups)
    {
        foreach (IGrouping<string, DagNode<DbtArtifactNode>> group in groups.Where(g => g.Count() > 1))
        {
            List<string> distinctIrIds = group.Select(n => n.Element.SourceIr.Id).Distinct().ToList();
            // Duplicates from the same IR id are allowed, because they refer to the same model.
            if (distinctIrIds.Count > 1)
            {
                string conflictingNodes = string.Join(", ", group.Select(n => n.Element.ModelName + " (IR ID: " + n.Element.SourceIr.Id + ")"));
                throw new InvalidOperationException(
                    $"Name collision detected: multiple distinct transformations format to '{group.Key}'. " +
                    $"Nodes: [{conflictingNodes}]. Cannot consolidate chains with ambiguous names.");
            }
        }
    }

    private int ConsolidateChainsIntoTail(
        IReadOnlyList<ModelChain> chains,
        DagNode<DbtArtifactNode> tail,
        DagPipeline<DbtArtifactNode> dag,
        IReadOnlyDictionary<string, string> formattedToOriginal)
    {
        if (GetEligibleTailQuery(tail) is not ISqlQueryForDbt tailQuery)
        {
            return 0;
        }

        // A pre-hook or post-hook on the tail that refers to an absorbed model would point at a
        // model that is about to be deleted, so the tail is left as it is.
        if (TailHookReferencesAbsorbedModel(chains, tail))
        {
            return 0;
        }

        List<(SqlCommonTableExpression Cte, CteTransformationContext Context)> allCtes =
            CollectChainMembersAsCtes(chains, formattedToOriginal);

        // Chain-member CTEs come first in the list and tail CTEs after them, so the tail's own
        // CTEs can read the members they depend on.
        TailComponents tailComponents = ExtractTailComponents(tailQuery.SqlQueryAst, formattedToOriginal);
        AddTailCtes(allCtes, tailComponents.Ctes, tail);

        List<(SqlCommonTableExpression Cte, CteTransformationContext Context)> flattenedCtes =
            FlattenNestedWith(allCtes.Select(pair => (_cteDispatcher.Transform(pair.Cte, pair.Context), pair.Context)));

        // Hoisted CTEs may share a query name with a sibling; give each a unique name.
        RenameCollidingHoistedCtes(flattenedCtes);

        ISqlStatement cteStatement = tailComponents.Statement;

        // Drop CTEs that only reproject all columns of their upstream.
        IdentityReprojectCteRemover reprojectRemover = new IdentityReprojectCteRemover();
        // The order of these passes matters: each one rewrites the CTE list and the statement in
        // place, and every later pass works on the result of the one before.
        reprojectRemover.DropIdentityReprojectCtes(flattenedCtes, ref cteStatement);

        // Fold `SELECT * FROM X` passthrough CTEs into their consumers.
        PassthroughCteMerger passthroughMerger = new PassthroughCteMerger();
        passthroughMerger.MergePassthroughCtes(flattenedCtes, ref cteStatement);

        passthroughMerger.StripRedundantIdentityAliases(flattenedCtes, ref cteStatement);

        passthroughMerger.FoldPassthroughTail(flattenedCtes, ref cteStatement);

        // Drop CTE projections that no consumer reads.
        UnreadCteProjectionPruner cteColumnPruner = new UnreadCteProjectionPruner(_logger);
        // Pruning runs last, after merges and removals, so that it sees the final set of readers
        // for each projection.
        cteColumnPruner.PruneUnreadProjections(flattenedCtes, cteStatement, tail.Element.ModelName);

        // This check runs after all renaming and merging, since those steps can still change the
        // names.
        ValidateUniqueCteNames(flattenedCtes, tail);

        ISqlStatement withBody = cteStatement;
        if (flattenedCtes.Count > 0)
        {
            // A SqlSelect tail has its comments cut off the statement and re-attached to the
            // merged SqlWithCte; any other tail has its original comments copied over.
            ISqlStatement statementNoComments = cteStatement;
            Dictionary<CommentPos, List<IComment>>? tailOriginalComments;
            // Comments are cut from the new statement only when both the original tail and the
            // resulting statement are plain selects; otherwise the original tail's comments are
            // copied.
            if (tailQuery.SqlQueryAst is SqlSelect
                && statementNoComments is SqlSelect newSelect)
            {
                tailOriginalComments = CommentUtils.CutNodeComments(ref newSelect, EmbeddedCommentsBehavior.All);
                statementNoComments = newSelect;
            }
            else
            {
                tailOriginalComments = CommentUtils.CopyNodeComments(tailQuery.SqlQueryAst);
            }

            SqlWithElement[] cteArray = flattenedCtes.Select(pair => pair.Cte).ToArray();
            SqlWithCte mergedWith = SqlEmit.Instance.WithCte(statementNoComments, default, cteArray);
            withBody = mergedWith.AddOriginalComments(tailOriginalComments);
        }
        else if (tailQuery.SqlQueryAst is SqlWithCte)
        {
            // No CTEs remain: keep the bare statement, carrying over the original WITH's comments.
            withBody = cteStatement.AddOriginalComments(CommentUtils.CopyNodeComments(tailQuery.SqlQueryAst));
        }
        DbtArtifactNode? rebuiltTailArtifact = RebuildTailArtifact(tail, tailQuery, withBody);
        // A tail type that cannot be rebuilt leaves the DAG untouched, since no node has been
        // replaced or removed yet.
        if (rebuiltTailArtifact == null)
        {
            return 0;
        }
        ReplaceTailAndRemoveChainMembers(chains, tail, dag, rebuiltTailArtifact);

        // Each chain removes its head plus every body node; for example, a chain with two body
        // nodes counts as 3.
        return chains.Sum(c => 1 + c.Body.Count);
    }

    /// <summary>
    /// A chain can only consolidate into a tail with an <c>ISqlQueryForDbt</c> body whose
    /// model body is queryable. Tails with a raw contents override are rejected unless
    /// they carry variable placeholder replacements.
    /// </summary>
    private static ISqlQueryForDbt? GetEligibleTailQuery(DagNode<DbtArtifactNode> tail)
    {
        if (tail.Element.Query is not ISqlQueryForDbt tailQuery)
        {
            return null;
        }

        if (ChainDetector.HasNonQueryableModelBody(tail.Element))
        {
            return null;
        }

        // A raw contents override blocks consolidation unless the tail is an intermediate query
        // with at least one variable placeholder replacement.
        if (tailQuery is not IntermediateQueryForDbt { VariablePlaceholderReplacements.Count: > 0 } &&
            ((tailQuery is IntermediateQueryForDbt { RawContentsOverride: not null }) ||
            (tailQuery is MartQueryForDbt { RawContentsOverride: not null })))
        {
            return null;
        }

        return tailQuery;
    }

    /// <summary>
    /// Converts every absorbed chain member (head and body nodes) into a CTE.
    /// </summary>
    private List<(SqlCommonTableExpression Cte, CteTransformationContext Context)> CollectChainMembersAsCtes(
        IReadOnlyList<ModelChain> chains,
        IReadOnlyDictionary<string, string> formattedToOriginal)
    {
        List<(SqlCommonTableExpression Cte, CteTransformationContext Context)> allCtes = [];

        foreach (ModelChain chain in chains)
        {
            foreach (DagNode<DbtArtifactNode> memberNode in chain.Body.Prepend(chain.Head))
            {
                allCtes.Add(ConsolidateNodeAsCte(memberNode, formattedToOriginal));
            }
        }

        return allCtes;
    }

    /// <summary>
    /// Appends tail CTEs after chain-member CTEs. Lets a tail that already
    /// uses WITH contribute its CTEs alongside the chain members.
    /// </summary>
    private static void AddTailCtes(
        List<(SqlCommonTableExpression Cte, CteTransformationContext Context)> allCtes,
        IReadOnlyList<SqlCommonTableExpression> tailCtes,
        DagNode<DbtArtifactNode> tail)
    {
        foreach (SqlCommonTableExpression cte in tailCtes)
        {
            CteTransformationContext context = new("tail_cte", tail,
                DbtModelNameFormatter.FormatModelName(tail.Element.ModelName, tail.Element.Kind));
            allCtes.Add((cte, context));
        }
    }

    /// <summary>
    /// Final safety check before constructing the CTE chain: every CTE in the output <c>WITH</c>
    /// must have a unique name. Duplicate names cannot be emitted as valid SQL, so fail fast
    /// with a clear message.
    /// </summary>
    private static void ValidateUniqueCteNames(
        IReadOnlyList<(SqlCommonTableExpression Cte, CteTransformationContext Context)> allCtes,
        DagNode<DbtArtifactNode> tail)
    {
        List<IGrouping<string, (SqlCommonTableExpression Cte, CteTransformationContext Context)>> duplicates = allCtes
            .GroupBy(tuple => tuple.Cte.QueryName.GetName(NameFormat.Simple))
            .Where(g => g.Count() > 1)
            .ToList();

        if (duplicates.Any())
        {
            string summary = string.Join(", ",
                duplicates.Select(g => $"'{g.Key}' (x{g.Count()})"));
            throw new InvalidOperationException(
                $"Duplicate CTE names detected when consolidating chains into tail '{tail.Element.ModelName}': {summary}. " +
                $"This likely indicates multiple chains reference the same intermediate. " +
                $"Cannot generate valid SQL with duplicate CTE definitions.");
        }
    }

    private static DbtArtifactNode? RebuildTailArtifact(
        DagNode<DbtArtifactNode> tail,
        ISqlQueryForDbt tailQuery,
        ICompound consolidatedSql)
    {
        ISqlQueryForDbt? newQuery = tailQuery switch
        {
            IntermediateQueryForDbt iq => new IntermediateQueryForDbt(
                consolidatedSql,
                iq.TransformationName,
                iq.Transformation,
                iq.Metadata,
                iq.OverrideName,
                iq.SourceElementOutput)
            {
                JinjaConfigPreamble = iq.JinjaConfigPreamble,
                VariablePlaceholderReplacements = iq.VariablePlaceholderReplacements
            },
            MartQueryForDbt mq => new MartQueryForDbt(
                consolidatedSql,
                mq.TransformationName,
                mq.Transformation,
                mq.Metadata,
                mq.Alias)
            {
                JinjaConfigPreamble = mq.JinjaConfigPreamble
            },
            _ => null,
        };

        if (newQuery == null)
        {
            return null;
        }

        return new DbtArtifactNode(
            tail.Element.ModelName,
            tail.Element.Kind,
            newQuery,
            tail.Element.SourceIr,
            tail.Element.SourceElementOutput,
            tail.Element.Metadata);
    }

    private static void ReplaceTailAndRemoveChainMembers(
        IReadOnlyList<ModelChain> chains,
        DagNode<DbtArtifactNode> tail,
        DagPipeline<DbtArtifactNode> dag,
        DbtArtifactNode newArtifact)
    {
        DagNode<DbtArtifactNode> consolidatedNode = new(tail.Id, tail.Type, newArtifact);
        // The node is replaced at the same position rather than removed and re-added, which keeps
        // the order of the node list.
        int tailIndex = dag.Nodes.IndexOf(tail);
        if (tailIndex < 0)
        {
            throw new InvalidOperationException(
                $"Tail node '{tail.Element.ModelName}' was not found in the DAG. " +
                $"Every chain's tail must belong to the DAG the chain was detected from.");
        }

        dag.Nodes[tailIndex] = consolidatedNode;

        // Remove the absorbed nodes (chain heads and bodies)
        HashSet<DagNode<DbtArtifactNode>> allNodesToRemove =
            chains.SelectMany(c => c.Body.Prepend(c.Head)).ToHashSet();
        foreach (DagNode<DbtArtifactNode> toRemove in allNodesToRemove)
        {
            dag.Nodes.Remove(toRemove);
        }

        // Redirect edges into each chain's head to the consolidated node.
        // Always Remove before Add so every redirected edge is registered.
        foreach (ModelChain chain in chains)
        {
            // ToList takes a snapshot of the matching edges so that the collection can be changed
            // while the loop runs.
            foreach (DagEdge<DbtArtifactNode> edge in dag.Edges.Where(e => e.To == chain.Head).ToList())
            {
                dag.Edges.Remove(edge);
                dag.Edges.Add(new DagEdge<DbtArtifactNode>(
                    edge.From,
                    consolidatedNode,
                    edge.Label,
                    edge.GetMetadata()));
            }
        }

        // Redirection must happen before this sweep; otherwise the edges coming into the heads
        // would be dropped instead of moved to the consolidated node.
        foreach (DagEdge<DbtArtifactNode> edge in dag.Edges
                     .Where(e => allNodesToRemove.Contains(e.From) || allNodesToRemove.Contains(e.To))
                     .ToList())
        {
            dag.Edges.Remove(edge);
        }
    }

    /// <summary>
    /// Rewrites one chain node's references using the formatted-to-original name map and
    /// turns its body into a CTE named after the model. Also returns the transformation
    /// context of that CTE.
    /// </summary>
    private (SqlCommonTableExpression Cte, CteTransformationContext Context)
        ConsolidateNodeAsCte(DagNode<DbtArtifactNode> node, IReadOnlyDictionary<string, string> formattedToOriginal)
    {
        DbtArtifactNode element = node.Element;
        // The CTE keeps the original model name, which is the name the rewritten references use
        // through the formatted-to-original map.
        string cteName = element.ModelName;
        string formattedModelName = DbtModelNameFormatter.FormatModelName(element.ModelName, element.Kind);

        // The first rewriter and generator that accept the input win, so the order of the lists
        // set up in the constructor decides which one is used.
        IReferenceRewriter rewriter = _rewriters.FirstOrDefault(r => r.CanRewrite(element.Query))
            ?? throw new InvalidOperationException(
                $"No reference rewriter found for {element.Query.GetType().Name}. " +
                $"Add a new IReferenceRewriter implementation for this type.");

        ITranslationResult rewrittenArtifact = rewriter.Rewrite(element.Query, formattedToOriginal);

        ICteBodyGenerator bodyGenerator = _cteBodyGenerators.FirstOrDefault(g => g.CanGenerate(rewrittenArtifact))
            ?? throw new InvalidOperationException(
                $"No CTE body generator found for {rewrittenArtifact.GetType().Name}. " +
                $"Add a new ICteBodyGenerator implementation for this type.");

        ISqlDml queryBody = bodyGenerator.GenerateBody(rewrittenArtifact, formattedToOriginal);
        SqlCommonTableExpression cte = SqlEmit.Instance.CommonTableExpression(
            SqlEmit.Instance.SimpleName(cteName),
            queryBody,
            null,
            null,
            true,
            null,
            null,
            default);

        CteTransformationContext context = new(cteName, node, formattedModelName);
        return (cte, context);
    }

    /// <summary>
    /// Flattens any SqlWithCte wrapping a CTE body into sibling CTEs,
    /// so the final chain produces: CTEs... , tail_cte AS (tail body)
    /// without nested WITH clauses.
    /// </summary>
    private static List<(SqlCommonTableExpression Cte, CteTransformationContext Context)> FlattenNestedWith(
        IEnumerable<(SqlCommonTableExpression Cte, CteTransformationContext Context)> ctes)
    {
        List<(SqlCommonTableExpression Cte, CteTransformationContext Context)> result = [];

        foreach ((SqlCommonTableExpression cte, CteTransformationContext context) in ctes)
        {
            SqlWithCte? innerWith = cte.Query as SqlWithCte;
            // A CTE whose body is not a WITH, or whose WITH statement is not DML, is passed
            // through unchanged.
            if (innerWith?.Statement is not ISqlDml innerBody)
            {
                result.Add((cte, context));
                continue;
            }

            // Promote inner CTEs to siblings
            foreach (SqlCommonTableExpression innerCte in innerWith.CTEs.OfType<SqlCommonTableExpression>())
            {
                // Inner CTEs are added before the member that uses them, so each definition comes
                // before any reference to it.
                result.AddRange(ExpandInnerCte(innerCte, context));
            }

            // Replace the member CTE with a version that uses the unwrapped body
            ISqlDml flattenedBody = MoveWithAboveCommentsOntoBody(innerBody, innerWith);
            result.Add((cte.Copy(query: flattenedBody), context));
        }

        return result;
    }

    /// <summary>
    /// Expand a single inner CTE as a sibling. If the inner CTE's query is
    /// itself wrapped in a SqlWithCte, recursively expand each of the nested
    /// CTEs as additional siblings too.
    /// </summary>
    private static List<(SqlCommonTableExpression Cte, CteTransformationContext Context)> ExpandInnerCte(
        SqlCommonTableExpression inner,
        CteTransformationContext memberContext)
    {
        // The promoted CTE's context takes the inner CTE's own name and keeps the producing member node.
        CteTransformationContext promotedContext =
            new(inner.QueryName.GetName(NameFormat.Simple), memberContext.SourceNode, memberContext.FormattedModelName);

        if (inner.Query is SqlWithCte nestedWith && nestedWith.Statement is ISqlDml nestedBody)
        {
            List<(SqlCommonTableExpression, CteTransformationContext)> result = [];

            foreach (SqlCommonTableExpression nestedInner in nestedWith.CTEs.OfType<SqlCommonTableExpression>())
            {
                result.AddRange(ExpandInnerCte(nestedInner, memberContext));
            }

            ISqlDml liftedBody = MoveWithAboveCommentsOntoBody(nestedBody, nestedWith);
            result.Add((inner.Copy(query: liftedBody), promotedContext));

            return result;
        }

        return (new List<(SqlCommonTableExpression, CteTransformationContext)>(1)
        {
            (inner, promotedContext)
        });
    }

    /// <summary>
    /// A <c>SqlWithCte</c> keeps comments above its WITH keyword; once the WITH wrapper
    /// is unwrapped those comments would be lost. Move them onto the body statement so
    /// the comments stay attached.
    /// </summary>
    private static ISqlDml MoveWithAboveCommentsOntoBody(ISqlDml statement, SqlWithCte withCte)
    {
        Sequence<IComment>? above = withCte.With[CommentPos.Above];
        if (above == null)
        {
            return statement;
        }

        return statement.ApplyToComments(builder =>
        {
            // Comments from above the WITH are placed in front of the body's existing comments and
            // keep their own order.
            int insertIndex = 0;
            foreach (IComment comment in above)
            {
                builder.Insert(insertIndex++, comment);
            }
        });
    }

    /// <summary>
    /// Guarantees every CTE name in the final WITH clause is unique. An <c>SqlWithCte</c>
    /// hoisted out of a member CTE can share a name with a sibling CTE; scoping can't
    /// disambiguate once both CTEs sit in the same WITH clause. Renames the later
    /// duplicate and updates references in the CTEs sourced from the same member node.
    /// </summary>
    private static void RenameCollidingHoistedCtes(
        List<(SqlCommonTableExpression Cte, CteTransformationContext Context)> allCtes)
    {
        // Names are compared case-insensitively, so "Orders" and "orders" count as one name and
        // one of them gets renamed.
        HashSet<string> takenNames = new(StringComparer.OrdinalIgnoreCase);

        // Reserve protected names first, so an earlier hoisted CTE cannot take
        // a name that must never be renamed.
        foreach ((SqlCommonTableExpression cte, CteTransformationContext context) in allCtes)
        {
            // Protected names are reserved in a first pass, so a hoisted CTE that comes earlier in
            // the list cannot claim a name that a later protected CTE must keep.
            if (IsProtectedCteName(cte, context))
            {
                takenNames.Add(cte.QueryName.GetName(NameFormat.Simple));
            }
        }

        for (int i = 0; i < allCtes.Count; i++)
        {
            (SqlCommonTableExpression cte, CteTransformationContext context) = allCtes[i];
            if (IsProtectedCteName(cte, context))
            {
                continue;
            }

            string name = cte.QueryName.GetName(NameFormat.Simple);
            // The first CTE to claim a name keeps it; only later duplicates are renamed.
            if (takenNames.Add(name))
            {
                continue;
            }

            // The suffix starts at 2 and moves past names already taken, so with "x" and "x_2"
            // both taken, the next "x" becomes "x_3".
            string newName = NextAvailableCteName(name, takenNames);
            takenNames.Add(newName);

            allCtes[i] = (cte.Copy(queryName: SqlEmit.Instance.SimpleName(newName)), context);

            // Only CTEs sourced from this member node could reference it by its old name.
            RewriteNestTableRefs(allCtes, context.SourceNode, name, newName);
        }
    }

    /// <summary>
    /// True for CTEs that must never be renamed: one named after its source model,
    /// and the CTEs taken from the tail's own WITH clause.
    /// </summary>
    private static bool IsProtectedCteName(
        SqlCommonTableExpression cte,
        CteTransformationContext context)
    {
        // A CTE whose name equals its source model is the one that downstream references point to;
        // renaming it would break those references.
        if (string.Equals(
                cte.QueryName.GetName(NameFormat.Simple),
                context.SourceNode.Element.ModelName,
                StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        // The tail's CTEs are marked by the exact context name "tail_cte", which AddTailCtes
        // assigns.
        if (string.Equals(context.CteName, "tail_cte", StringComparison.Ordinal))
        {
            return true;
        }

        return false;
    }

    private static string NextAvailableCteName(string baseName, ISet<string> taken)
    {
        int suffix = 2;
        while (true)
        {
            string candidate = $"{baseName}_{suffix}";
            if (!taken.Contains(candidate))
            {
                return candidate;
            }
            suffix++;
        }
    }

    /// <summary>
    /// Swaps references to the old CTE name for the new one in every CTE sourced from
    /// the given member node, keeping the old name usable as a correlation name.
    /// </summary>
    private static void RewriteNestTableRefs(
        List<(SqlCommonTableExpression Cte, CteTransformationContext Context)> allCtes,
        DagNode<DbtArtifactNode> sourceNode,
        string oldName,
        string newName)
    {
        for (int j = 0; j < allCtes.Count; j++)
        {
            (SqlCommonTableExpression otherCte, CteTransformationContext otherContext) = allCtes[j];
            // Nodes are matched by reference, so a node that merely looks the same is skipped.
            if (!ReferenceEquals(otherContext.SourceNode, sourceNode))
            {
                continue;
            }

            ISqlDml rewrittenBody = IdentityReprojectCteRemover.RenameSimpleNames(otherCte.Query, oldName, newName);
            // Table references are renamed first, and the old name is then attached as a
            // correlation name, so column references qualified by the old name still resolve.
            rewrittenBody = AttachOldNameAsCorrelationAlias(rewrittenBody, oldName, newName);
            allCtes[j] = (otherCte.Copy(query: rewrittenBody), otherContext);
        }
    }

    /// <summary>
    /// A bare FROM reference to a renamed CTE gets the old name as its correlation name,
    /// so qualified column refs written against the old name keep resolving.
    /// No-op when no reference outside a table position uses the old name.
    /// </summary>
    private static ISqlDml AttachOldNameAsCorrelationAlias(ISqlDml query, string oldName, string newName)
    {
        // Without a qualified use of the old name, a rename alone is enough, and adding an alias
        // would only add noise.
        if (!IdentityReprojectCteRemover.HasNameOutsideTablePosition([query], oldName))
        {
            return query;
        }

        ICompound target = query;
        new ReplaceSearcher()
        {
            Spec = RSpec.New<SqlTableOrQueryFactor, SqlTableOrQueryFactor>(factor =>
            {
                // Only a bare table reference to the new name that has no alias gains the
                // correlation name; factors already aliased keep their own alias.
                if (factor.TableOrQuery is not SqlSimpleName name
                    || !string.Equals(name.Name.Text, newName, StringComparison.OrdinalIgnoreCase)
                    || factor.GetTableAlias() is not null)
                {
                    return factor;
                }

                ISqlTableFactorOption aliasOption = SqlEmit.Instance.AsCorrelationName(
                    true,
                    SqlEmit.Instance.SimpleName(oldName));
                ISqlTableFactorOption[] options = factor.Options.Count == 0
                    ? [aliasOption]
                    : [.. factor.Options, aliasOption];
                return SqlEmit.Instance.TableOrQueryFactor(factor.TableOrQuery, options);
            })
        }.Execute(ref target, Traversal.Preorder | Traversal.PosOrder);

        // If the rewritten node is no longer an ISqlDml, the unmodified query is returned instead.
        return target as ISqlDml ?? query;
    }

    /// <summary>
    /// Returns true when the tail's PreHook or PostHook contains a ref() call to an
    /// absorbed model; such a tail is not consolidated, since the referenced model
    /// would no longer exist.
    /// </summary>
    private static bool TailHookReferencesAbsorbedModel(
        IReadOnlyList<ModelChain> chains,
        DagNode<DbtArtifactNode> tail)
    {
        // The hooks from both node metadata and query metadata are joined into one string; a null
        // value joins as an empty string, and if everything is empty nothing is searched.
        string tailHooks = tail.Element.Metadata.PreHook + tail.Element.Metadata.PostHook
            + (tail.Element.Query as ISqlQueryForDbt)?.Metadata.PreHook
            + (tail.Element.Query as ISqlQueryForDbt)?.Metadata.PostHook;

        if (string.IsNullOrEmpty(tailHooks))
        {
            return false;
        }

        // Hooks reference models by their formatted name.
        string[] absorbedFormattedNames = chains
            .SelectMany(chain => chain.Body.Prepend(chain.Head))
            .Select(node => DbtModelNameFormatter.FormatModelName(node.Element.ModelName, node.Element.Kind))
            .ToArray();

        return absorbedFormattedNames.Any(absorbed =>
            tailHooks.Contains($"ref('{absorbed}')", StringComparison.Ordinal) ||
            tailHooks.Contains($"ref(\"{absorbed}\")", StringComparison.Ordinal));
    }

    private sealed record TailComponents(IReadOnlyList<SqlCommonTableExpression> Ctes, ISqlStatement Statement);

    /// <summary>
    /// Decomposes the tail query into its WITH clause CTEs and core statement body.
    /// References to chain members are rewritten in the CTE bodies and in the statement.
    /// </summary>
    private static TailComponents ExtractTailComponents(
        ICompound tailQuery,
        IReadOnlyDictionary<string, string> formattedToOriginal)
    {
        return tailQuery switch
        {
            SqlWithCte withCte => new TailComponents(
                Ctes: [.. withCte.CTEs.OfType<SqlCommonTableExpression>()
                    .Select(cte => cte.Copy(query: (ISqlDml)DbtRefRewriter.RewriteRefsForChainMembers(cte.Query, formattedToOriginal)))],
                Statement: (ISqlStatement)DbtRefRewriter.RewriteRefsForChainMembers(withCte.Statement, formattedToOriginal)),
            SqlSelect selectStatement => new TailComponents(
                Ctes: [],
                Statement: (ISqlStatement)DbtRefRewriter.RewriteRefsForChainMembers(selectStatement, formattedToOriginal)),
            _ => throw new InvalidOperationException(
                $"Expected tail to be SqlWithCte or SqlSelect, found {tailQuery.GetType().Name}")
        };
    }
}
