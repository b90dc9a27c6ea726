/*
 * Translates SSIS Conditional Split routers into per-group dbt WHERE clauses and decides whether a
 * router may write straight into its target models. CreateWhere treats a blank group expression as
 * the default branch and builds it from the groups ahead of it. The static helpers all start from
 * GetOutgoingEdges, the pipeline edges whose source is this exact router object.
 * OwnsDirectTargetWrites and BuildRoutingPlan both depend on TryResolveOutputLabel to map an edge
 * back to a group name. With a null pipeline there are no edges, so the checks return false and a
 * plan gets no targets.
 */
using System.Collections;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Dag = Snowflake.SnowConvert.EtlToDbt.Dag;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Base translator for Conditional Split routers. Besides the per-group WHERE
/// generation it offers helpers that decide whether a router writes directly to
/// its targets and that build an ordered routing plan of those targets.
/// </summary>
public abstract class SsisRouterTranslatorBase : RouterTranslator<SsisRouterTransformation>
{
    /// <summary>
    /// Synthetic column name used to indicate explicit sibling/default ownership.
    /// </summary>
    protected const string RoutingColumnName = "ssis_output_name";

    /// <summary>
    /// Intermediate routers use qualified group names to keep downstream SQL predictable.
    /// </summary>
    protected override string GetGroupDbtModelName(RouterTransformation routerTransformation, Group group) =>
        SsisNameUtilities.GetFormattedSsisIdentifier($"{routerTransformation.Name}\\{group.Name}");

    /// <summary>
    /// WHERE clause for a single router group.
    /// </summary>
    protected override SqlWhereClause CreateWhere(
        string expr,
        int groupIdx,
        List<Group> groups,
        Group group,
        IEnumerable<EtlVariableReference> routerVariableReferences,
        IEtlIrToDbtContext ctx)
    {
        // A blank or whitespace-only expression marks the default branch; only the groups before
        // groupIdx are passed on, so at index 2 the default is built from groups 0 and 1.
        if (string.IsNullOrWhiteSpace(expr))
        {
            // SSIS routers place the default output last, but intermediate routers lose
            // that ordering guarantee once they become multiple dbt models. Generate an
            // explicit negation for the default branch so downstream models never rely on
            // implicit WHERE precedence.
            return GenerateForDefaultGroup(groups.Take(groupIdx), ctx, null);
        }

        // Non-default groups combine their own expression with what GetExpressionToNegate yields
        // for this position among the groups.
        var negationOfPrevious = GetExpressionToNegate(groupIdx, groups, group, ctx, routerVariableReferences);
        return GenerateForIntermediateGroup(expr, negationOfPrevious, group, routerVariableReferences, ctx);
    }

    public static bool OwnsDirectTargetWrites(
        SsisRouterTransformation router,
        DagPipeline<Transformation>? dagPipeline)
    {
        var outgoingEdges = GetOutgoingEdges(router, dagPipeline);
        // The Count check is needed because All over an empty list is true, so a router with no
        // outgoing edges would otherwise claim ownership. Each edge must end at a target reached
        // by exactly one edge in the whole pipeline, so a target also fed from elsewhere fails the
        // check.
        return outgoingEdges.Count > 0
               && HasDistinctOutputLabels(router)
               && outgoingEdges.All(edge =>
                   edge.To?.Element is TargetTransformation target
                   && dagPipeline is not null
                   && dagPipeline.Edges.Count(candidate => ReferenceEquals(candidate.To?.Element, edge.To.Element)) == 1
                   && TryResolveOutputLabel(router, edge, out _));
    }

    public static bool HasMultipleOutgoingPaths(
        SsisRouterTransformation router,
        DagPipeline<Transformation>? dagPipeline)
    {
        return GetOutgoingEdges(router, dagPipeline).Count > 1;
    }

    public static bool HasDirectTargetPath(
        SsisRouterTransformation router,
        DagPipeline<Transformation>? dagPipeline)
    {
        // True if at least one outgoing edge lands on a target, even when other edges go to
        // ordinary transformations.
        return GetOutgoingEdges(router, dagPipeline).Any(edge => edge.To?.Element is TargetTransformation);
    }

    public static bool HasDistinctOutputLabels(SsisRouterTransformation router)
    {
        IEnumerable<string> labels = router.Groups.Select(group => group.Name);
        if (router.DefaultGroup is not null)
        {
            labels = labels.Append(router.DefaultGroup.Name);
        }

        // Comparison ignores case, so groups named "Yes" and "YES" count as duplicates; the
        // default group's name takes part as well.
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // All stops at the first blank or repeated label, which makes the whole check false.
        return labels.All(label => !string.IsNullOrWhiteSpace(label) && seen.Add(label));
    }

    public static bool IsDirectTargetOwned(
        TargetTransformation target,
        DagPipeline<Transformation>? dagPipeline)
    {
        if (dagPipeline is null)
        {
            return false;
        }

        // A target counts as owned when any edge into it comes from a router that passes the full
        // ownership check.
        return dagPipeline.Edges.Any(edge =>
            ReferenceEquals(edge.To?.Element, target)
            && edge.From?.Element is SsisRouterTransformation router
            && OwnsDirectTargetWrites(router, dagPipeline));
    }

    protected static ConditionalSplitRoutingPlan BuildRoutingPlan(
        SsisRouterTransformation router,
        DagPipeline<Transformation>? dagPipeline)
    {
        var arms = router.Groups
            .Select(group => new RoutingArm(group.Name, group.Expression))
            .ToList();
        // Used only to decide which target sorts into the slot after the declared arms.
        var defaultLabel = router.DefaultGroup?.Name ?? "DEFAULT";

        var targets = new List<RoutedTarget>();
        foreach (var edge in GetOutgoingEdges(router, dagPipeline))
        {
            // Edges to non-targets or with unresolvable labels are dropped, so the plan can hold
            // fewer targets than the router has edges.
            if (edge.To?.Element is not TargetTransformation target
                || !TryResolveOutputLabel(router, edge, out var label))
            {
                continue;
            }

            targets.Add(new RoutedTarget(label, target));
        }

        // Dag.DagEdge arrives in arbitrary pipeline traversal order; anchor the final UNION
        // ALL order to the declared output order so the result is deterministic. Unmatched
        // labels sort last alongside the default.
        var outputOrder = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (var index = 0; index < arms.Count; index++)
        {
            // TryAdd keeps the first index when two arms share a name ignoring case.
            outputOrder.TryAdd(arms[index].Label, index);
        }

        // Sort key example: arms A and B with default Else give A 0, B 1, Else 2 (arms.Count) and
        // any other label int.MaxValue. The default test runs first, so it wins over a matching
        // arm name; OrderBy is stable, so ties keep edge order.
        var orderedTargets = targets
            .OrderBy(target => string.Equals(target.Label, defaultLabel, StringComparison.OrdinalIgnoreCase)
                ? arms.Count
                : outputOrder.TryGetValue(target.Label, out var index) ? index : int.MaxValue)
            .ToList();

        return new ConditionalSplitRoutingPlan(arms, defaultLabel, orderedTargets);
    }

    private static List<Dag.DagEdge<Transformation>> GetOutgoingEdges(
        SsisRouterTransformation router,
        DagPipeline<Transformation>? dagPipeline)
    {
        if (dagPipeline is null)
        {
            return [];
        }

        // Matching is by object identity, not by name, so a different router instance with the
        // same name is not included.
        return dagPipeline.Edges
            .Where(edge => edge.From?.Element is not null
                && ReferenceEquals(edge.From.Element, router))
            .ToList();
    }

    /// <summary>
    /// Resolution order: SOURCEGROUP metadata by group name, then SOURCEFIELD metadata by group Id,
    /// then the edge's own label by group name. The returned label is always the group's declared
    /// spelling, not the metadata's.
    /// </summary>
    private static bool TryResolveOutputLabel(
        SsisRouterTransformation router,
        Dag.DagEdge<Transformation> edge,
        out string label)
    {
        label = string.Empty;

        if (edge.TryGetMetadata("SOURCEGROUP", out string? sourceGroup)
            && !string.IsNullOrWhiteSpace(sourceGroup))
        {
            // The literal DEFAULT maps to the default group's real name, and fails if the router
            // has no default group.
            if (string.Equals(sourceGroup, "DEFAULT", StringComparison.OrdinalIgnoreCase))
            {
                if (router.DefaultGroup is null)
                {
                    return false;
                }

                label = router.DefaultGroup.Name;
                return true;
            }

            var group = router.Groups.FirstOrDefault(candidate =>
                string.Equals(candidate.Name, sourceGroup, StringComparison.OrdinalIgnoreCase));
            // Metadata may also name the default group directly by its real name.
            if (group is null && router.DefaultGroup is not null
                && string.Equals(router.DefaultGroup.Name, sourceGroup, StringComparison.OrdinalIgnoreCase))
            {
                group = router.DefaultGroup;
            }

            // Once non-blank SOURCEGROUP metadata is present, a miss returns false without trying
            // SOURCEFIELD or the edge label.
            if (group is null)
            {
                return false;
            }

            label = group.Name;
            return true;
        }

        // SOURCEFIELD is compared with group Ids; if nothing matches, resolution falls through to
        // the edge label.
        if (edge.TryGetMetadata("SOURCEFIELD", out string? sourceField)
            && !string.IsNullOrWhiteSpace(sourceField))
        {
            var group = router.Groups.FirstOrDefault(candidate =>
                string.Equals(candidate.Id, sourceField, StringComparison.OrdinalIgnoreCase));
            if (group is not null)
            {
                label = group.Name;
                return true;
            }

            if (router.DefaultGroup is not null
                && string.Equals(router.DefaultGroup.Id, sourceField, StringComparison.OrdinalIgnoreCase))
            {
                label = router.DefaultGroup.Name;
                return true;
            }
        }

        // Last resort: the edge's label is compared with regular group names, then with the
        // default group's name.
        var fallbackGroup = router.Groups.FirstOrDefault(candidate =>
            string.Equals(candidate.Name, edge.Label, StringComparison.OrdinalIgnoreCase));
        if (fallbackGroup is not null)
        {
            label = fallbackGroup.Name;
            return true;
        }

        if (router.DefaultGroup is not null
            && string.Equals(router.DefaultGroup.Name, edge.Label, StringComparison.OrdinalIgnoreCase))
        {
            label = router.DefaultGroup.Name;
            return true;
        }

        return false;
    }

    protected sealed record RoutingArm(string Label, string Expression);

    protected sealed record RoutedTarget(string Label, TargetTransformation Target);

    /// <summary>
    /// Targets arrive already sorted into declared output order, with the default after the arms.
    /// </summary>
    protected sealed record ConditionalSplitRoutingPlan(
        IReadOnlyList<RoutingArm> Arms,
        string DefaultLabel,
        IReadOnlyList<RoutedTarget> Targets);
}
