using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Reads the value a consumer passes through under a new name as a per-column read.
/// </summary>
public static class EtlCarriedColumnReader
{
    /// <summary>
    /// One <see cref="EtlMiningConsumerRead"/> per column the component carries by value through
    /// its own derivation ports, bound to the upstream table column the lineage starts from, with
    /// the database of that source's connection. Components off the lineage graph or with no
    /// derivation definition read nothing. Requires a lineage graph.
    /// </summary>
    public static IReadOnlyList<EtlMiningConsumerRead> ReadsOf(IEtlCompound node, IEtlMiningContext mining)
    {
        if (node is not IEtlMiningComponent component
            || component is not IEtlMiningLineageComponent consumer
            || mining.LineageGraph is not { } graph
            || EtlMiningDefinitions.Resolve(component, mining) is not IEtlMiningDerivation definition)
        {
            // Nothing is read when the component is not on the lineage graph, the graph is absent,
            // or the component has no derivation definition.
            return Array.Empty<EtlMiningConsumerRead>();
        }

        var reads = new List<EtlMiningConsumerRead>();
        foreach (var port in definition.GetMiningDerivedPorts())
        {
            // A port is skipped when its consumer type cannot be resolved or its expression does
            // not parse.
            if (mining.ResolveConsumerType(component, port) is not { } consumerType
                || mining.ParseValueExpression(port.GetMiningExpression()) is not { } expression)
            {
                continue;
            }

            var nodes = new ValueExpressions.EtlValueNodeVisitor();
            // Only columns carried by value count, with the context's null-replacement functions
            // treated as pass-through.
            var carried = EtlValuePassThrough.ColumnsCarried(expression.Accept(nodes), mining.NullReplacementFunctions);
            foreach (var column in carried)
            {
                if (BoundRead(graph, consumer, column, consumerType, mining) is { } read)
                {
                    reads.Add(read);
                }
            }
        }

        return reads;
    }

    private static EtlMiningConsumerRead? BoundRead(
        EtlDataFlowGraph graph,
        IEtlMiningLineageComponent consumer,
        string column,
        TestbedColumnConsumerType consumerType,
        IEtlMiningContext mining)
    {
        // The first upstream link that resolves to a schema source with a port binding wins; later
        // ones are not looked at.
        foreach (var upstream in EtlLineageWalker.UpstreamKeys(graph, consumer.GetMiningFeedKey(column)))
        {
            if (!graph.TryGetLink(upstream, out var link)
                || mining.ResolveSourceColumn(link) is not { } source
                || source.Table is not IEtlMiningSchemaSource schemaSource)
            {
                continue;
            }

            var port = source.Port;
            if (mining.ResolvePortBinding(schemaSource, port) is { } binding)
            {
                return new EtlMiningConsumerRead(
                    binding,
                    null,
                    mining.ResolveConnection(schemaSource)?.Database,
                    consumerType,
                    null);
            }
        }

        return null;
    }
}
