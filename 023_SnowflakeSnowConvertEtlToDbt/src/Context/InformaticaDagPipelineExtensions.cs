/*
 * Searches upstream from an instance along the DAG's edges for the first instance whose
 * transformation type equals a given string. The shared search is depth-first over a stack. A
 * prune predicate decides which non-matching instances are explored further. The transitive
 * variant prunes nothing. The order-preserving variant only continues through instances whose type
 * is in the supplied set.
 */
using Snowflake.SnowConvert.InfPc.AST;
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

public static class InformaticaDagPipelineExtensions
{
    public static InfPcInstanceElement? FirstUpstreamTransformationOfTypeTransitive(
        this DagPipeline<InfPcInstanceElement> dag,
        InfPcInstanceElement current,
        string transformationType)
        => FirstUpstreamTransformationOfType(dag, current, transformationType,
            _ => false);

    public static InfPcInstanceElement? FirstUpstreamTransformationOfTypeOnOrderPreservingPath(
        this DagPipeline<InfPcInstanceElement> dag,
        InfPcInstanceElement current,
        string transformationType, ISet<string> orderPreservingTypes)
        => FirstUpstreamTransformationOfType(dag, current, transformationType,
            element => element.TransformationType.Value?.Value.AsString() is not { } typeName
                       || !orderPreservingTypes.Contains(typeName)
        );

    private static InfPcInstanceElement? FirstUpstreamTransformationOfType(
        DagPipeline<InfPcInstanceElement> dag,
        InfPcInstanceElement current,
        string transformationType,
        Func<InfPcInstanceElement, bool> prune)
    {
        Stack<InfPcInstanceElement> frontier = new();
        frontier.Push(current);

        int iterations = 0;
        // No visited set is kept, so this cap ends the loop after at most node count plus one
        // pops, even when the graph has cycles or shared ancestors.
        int safeStop = dag.Nodes.Count;

        while (frontier.Count > 0)
        {
            InfPcInstanceElement? tmp = frontier.Pop();
            if (iterations > safeStop)
            {
                break;
            }

            iterations++;
            foreach (var element in dag.Edges
                         .Where(edge => edge.To.Element == tmp)
                         .Select(edge => edge.From.Element)
                         .Distinct())
            {
                // The comparison is case-sensitive, and it runs before pruning, so an instance
                // that would be pruned can still be returned as the match.
                if (element.TransformationType.Value?.Value.AsString() == transformationType)
                {
                    return element;
                }

                if (!prune(element))
                {
                    frontier.Push(element);
                }
            }
        }

        // Reached when nothing upstream matches or when the iteration cap stops the search.
        return null;
    }
}
