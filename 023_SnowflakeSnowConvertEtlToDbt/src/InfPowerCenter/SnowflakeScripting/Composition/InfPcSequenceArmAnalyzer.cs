using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Host-upstream analysis for the sequence-chain source arms: finds the
/// Source Qualifier and the filters upstream of an arm, detects computed
/// Expression outputs feeding it, and traces sequence fields through
/// pass-through upstream transformations.
/// </summary>
public static class InfPcSequenceArmAnalyzer
{
    /// <summary>
    /// Finds the unique SQ upstream of an arm by walking the incoming
    /// edges breadth-first. Returns null when two different SQs are
    /// reached.
    /// </summary>
    internal static SourceQualifier? FindArmSourceQualifier(
        TargetTransformation target,
        IInfPcEtlIrToSnowflakeContext context)
    {
        SourceQualifier? foundSq = null;
        // The target is marked visited up front so a cycle back to it is never queued.
        var visited = new HashSet<Transformation> { target };
        var queue = new Queue<Transformation>();
        queue.Enqueue(target);

        while (queue.Count > 0)
        {
            var current = queue.Dequeue();
            foreach (var edge in context.DagPipeline.Edges.Where(e => ReferenceEquals(e.To?.Element, current)))
            {
                // Parents already seen are skipped, so a parent reached by several edges is
                // handled once.
                if (edge.From?.Element is not { } parent || !visited.Add(parent)) continue;

                if (parent is SourceQualifier sq)
                {
                    // Reaching a second, different SQ means the arm has no single source, and the
                    // search stops at once with null.
                    if (foundSq is not null && !ReferenceEquals(foundSq, sq)) return null;
                    foundSq = sq;
                    // The walk does not continue past a Source Qualifier, so anything above it is
                    // never reached.
                    continue;
                }

                queue.Enqueue(parent);
            }
        }

        return foundSq;
    }

    /// <summary>
    /// Returns the first Expression transformation that feeds one of the
    /// target's columns through a computed output, or null when none
    /// does.
    /// </summary>
    internal static ExpressionTransformation? TryFindComputedArmExpression(
        TargetTransformation target,
        IInfPcEtlIrToSnowflakeContext context)
    {
        foreach (var column in target.OrderedTargetColumns)
        {
            var edge = InfPcScriptingPortResolver.FindIncomingEdgeForColumn(context, target, column.Name);
            // Columns without a matching incoming edge, or fed by anything other than an
            // Expression, are passed over.
            if (edge?.From?.Element is not ExpressionTransformation expr) continue;

            // The edge's SOURCEFIELD names the Expression output; when it is missing, the target
            // column name is used instead.
            var sourceField = InfPcScriptingPortResolver.ResolveIncomingSourceField(edge, column.Name);
            if (!InfPcScriptingPortResolver.IsComputedExpressionOutput(expr, sourceField)) continue;

            // The first column in target order that matches decides the result, so later computed
            // columns are never examined.
            return expr;
        }

        return null;
    }

    /// <summary>
    /// True when the Expression references no variables and none of its
    /// output columns sets a variable or is local or lagged.
    /// </summary>
    internal static bool IsSimplyRenderableExpressionArm(ExpressionTransformation expr)
    {
        if (expr.VariableReferences.Any()) return false;

        foreach (var column in expr.OutputColumns.OfType<ColumnExpression>())
        {
            // Any variable assignment, local column or lagged column carries row-to-row state, so
            // the arm cannot be rendered simply.
            if (column.SetVariableKind != SetVariableKind.None) return false;
            if (column.IsLocal || column.IsLagged) return false;
        }

        return true;
    }

    /// <summary>
    /// Collects the FilterTransformations on the path from the target
    /// arm down to (but not past) Source Qualifiers, sources and
    /// sequence generators.
    ///
    /// Mirrors <see cref="FindArmSourceQualifier"/>'s BFS but retains
    /// the intermediate filters, and returns BFS order (target-most
    /// first).
    /// </summary>
    internal static IReadOnlyList<FilterTransformation> CollectFiltersOnPath(
        TargetTransformation target,
        IInfPcEtlIrToSnowflakeContext context)
    {
        var collected = new List<FilterTransformation>();
        // Unlike FindArmSourceQualifier, nodes are marked visited when dequeued, so a node can sit
        // in the queue more than once but is processed only once.
        var visited = new HashSet<Transformation>();
        var queue = new Queue<Transformation>();
        queue.Enqueue(target);

        while (queue.Count > 0)
        {
            var current = queue.Dequeue();
            if (!visited.Add(current)) continue;
            // Boundary nodes stop the walk, so filters above a Source Qualifier, source or
            // sequence generator are never collected.
            if (current is SourceQualifier or Source or InfPcSequenceGeneratorTransformation) continue;

            if (current is FilterTransformation filter) collected.Add(filter);

            foreach (var edge in context.DagPipeline.Edges)
            {
                if (!ReferenceEquals(edge.To?.Element, current)) continue;
                if (edge.From?.Element is not { } parent) continue;
                queue.Enqueue(parent);
            }
        }

        return collected;
    }

    /// <summary>
    /// Walks upstream from <paramref name="node"/> looking for the
    /// sequence generator that <paramref name="field"/> traces to.
    /// Returns <c>(reached, updatedFieldName, computedExpression)</c>:
    /// reached is true when the trace lands on the sequence generator's
    /// <paramref name="nextValPortName"/> port; computedExpression is
    /// true when the trace hits a computed Expression output.
    /// </summary>
    internal static (bool Reached, string? UpdatedFieldName, bool ComputedExpression) TraceFanOutField(
        Transformation? node,
        string field,
        string nextValPortName,
        IInfPcEtlIrToSnowflakeContext context,
        HashSet<Transformation> visited)
    {
        // A missing upstream element ends the trace unresolved, and the current field name is
        // kept.
        if (node is null) return (false, field, false);

        if (node is InfPcSequenceGeneratorTransformation)
        {
            // Reaching a generator on any port other than the next-value port counts as not
            // reached.
            return string.Equals(
                field,
                nextValPortName,
                StringComparison.OrdinalIgnoreCase)
                ? (true, null, false)
                : (false, field, false);
        }

        if (node is SourceQualifier or Source)
        {
            return (false, field, false);
        }

        // The visited check runs after the generator and source checks, so those terminal nodes
        // are never added to the set.
        if (!visited.Add(node))
        {
            return (false, field, false);
        }

        // A bare reference such as out_x = in_x is followed back to in_x; any other field name
        // passes through unchanged.
        var inputField = InfPcScriptingPortResolver.ResolveExpressionInputPort(node, field);
        if (InfPcScriptingPortResolver.IsComputedExpressionOutput(node, field))
        {
            // A computed body breaks the pass-through chain, so the field can no longer be traced
            // to the generator.
            return (false, null, true);
        }

        var incomingEdge = InfPcScriptingPortResolver.FindIncomingEdgeForColumn(context, node, inputField);
        if (incomingEdge is null)
        {
            return (false, field, false);
        }

        var upstreamField = InfPcScriptingPortResolver.ResolveIncomingSourceField(incomingEdge, inputField);
        // The edge's SOURCEFIELD becomes the field name on the upstream node, which follows
        // renaming through fan-out aliases.
        return TraceFanOutField(incomingEdge.From?.Element, upstreamField, nextValPortName, context, visited);
    }
}
