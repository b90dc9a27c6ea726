using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Resolves the Informatica filter expression for <paramref name="consumer"/>'s
/// upstream <see cref="InfPcRouterTransformation"/> group and translates it to a
/// Snowflake boolean predicate.
/// </summary>
public static class InfPcRouterGroupConditionResolver
{
    /// <summary>
    /// Overload that does not take the upstream element into account. Use only
    /// when you are certain the consumer has at most one <c>@SOURCEGROUP</c>
    /// edge in the DAG (e.g. a Filter behind a single Router).
    /// </summary>
    public static SqlExpr? ResolveFor(Transformation? consumer, IInfPcEtlIrToSnowflakeContext ctx)
        => ResolveFor(consumer, null, ctx);

    /// <summary>
    /// Returns the translated predicate that selects rows from
    /// <paramref name="upstream"/> flowing into <paramref name="consumer"/>,
    /// or <c>null</c> when the edge is not Router-derived, the
    /// <c>@SOURCEGROUP</c> cannot be resolved, the group does not exist, or
    /// the group's expression is entirely commented out in the source
    /// PowerCenter XML.
    /// </summary>
    public static SqlExpr? ResolveFor(
        Transformation? consumer,
        Transformation? upstream,
        IInfPcEtlIrToSnowflakeContext ctx)
    {
        // Only the first matching Router edge counts: every path in the loop body returns, so
        // later edges to the same consumer are never examined.
        foreach (var (router, sourceGroup) in EnumerateUpstreamRouterGroups(
            ctx.DagPipeline.Edges, consumer, upstream))
        {
            // Group names are matched case-insensitively, so "HIGH" and "high" pick the same
            // group.
            var group = router.Groups.FirstOrDefault(g =>
                string.Equals(g.Name, sourceGroup, StringComparison.OrdinalIgnoreCase));

            if (group == null)
            {
                // A missing group ends the search with null instead of trying the next edge.
                return null;
            }

            // A group whose expression is only comments yields no predicate, which is different
            // from a predicate that is always true.
            if (InformaticaPowerCenterExpressionHelper.IsEntirelyCommentedOut(group.Expression))
            {
                return null;
            }

            // Variable references and the issue reporter come from the router itself, not the
            // consumer, so problems are reported against the router.
            return ctx.TranslateExpression(
                group.Expression,
                group.Columns,
                router.VariableReferences,
                ctx.IssueReporterFor(router.Id));
        }

        return null;
    }

    /// <summary>
    /// Walks every edge in <paramref name="edges"/> that points at
    /// <paramref name="consumer"/> (optionally filtered by <paramref name="upstream"/>)
    /// and yields each InfPc router predecessor that carries a non-empty
    /// <c>@SOURCEGROUP</c> metadata.
    /// </summary>
    public static IEnumerable<(InfPcRouterTransformation Router, string SourceGroup)> EnumerateUpstreamRouterGroups(
        IEnumerable<DagEdge<Transformation>> edges,
        Transformation? consumer,
        Transformation? upstream = null)
    {
        foreach (var edge in edges)
        {
            // Edges are compared by reference, so only this exact consumer instance matches. A
            // null consumer matches edges whose target element is null.
            if (!ReferenceEquals(edge.To?.Element, consumer))
            {
                continue;
            }

            // With no upstream given, any predecessor passes this check.
            if (upstream != null && !ReferenceEquals(edge.From?.Element, upstream))
            {
                continue;
            }

            if (edge.From?.Element is not InfPcRouterTransformation router)
            {
                continue;
            }

            // Edges without the metadata, or with an empty value, are skipped because they cannot
            // name a group.
            if (!edge.TryGetMetadata("SOURCEGROUP", out var sourceGroup) ||
                string.IsNullOrEmpty(sourceGroup))
            {
                continue;
            }

            yield return (router, sourceGroup);
        }
    }
}
