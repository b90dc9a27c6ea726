using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// <see cref="IPowrmartJoinerAnalyzer"/> implementation: decides the master/detail UPSTREAM transformations
/// for a joiner instance.
/// </summary>
public class PowrmartJoinerAnalyzer : IPowrmartJoinerAnalyzer
{
    private const string MasterPortTypeToken = "MASTER";

    private readonly IPowrmartPipelineGraph graph;
    private readonly IPowrmartDefinitionResolver resolver;

    public PowrmartJoinerAnalyzer(IPowrmartPipelineGraph graph, IPowrmartDefinitionResolver resolver)
    {
        this.graph = graph;
        this.resolver = resolver;
    }

    /// <inheritdoc />
    public (string MasterTransformation, string DetailTransformation) DetermineMasterAndDetailTransformations(
        InfPcInstanceElement joinerInstance)
    {
        // Predecessor names are distinct, so a count of two means two different upstream instances
        // feed the joiner.
        List<string> predecessorInstances = graph.GetPredecessorInstances(joinerInstance);
        if (predecessorInstances.Count != 2)
        {
            (string SelfLeft, string SelfRight)? selfJoin = TryResolveSameSourceSelfJoin(joinerInstance);
            if (selfJoin.HasValue)
            {
                return selfJoin.Value;
            }

            // Missing positions come back as null here, for example a single predecessor yields
            // (that name, null).
            return (
                predecessorInstances.ElementAtOrDefault(0)!,
                predecessorInstances.ElementAtOrDefault(1)!);
        }

        if (!resolver.TryGetTransformationDefinition(joinerInstance, out InfPcTransformation transformation, out _))
        {
            // Without a resolvable joiner definition there is nothing to base the detection on.
            return (predecessorInstances[0], predecessorInstances[1]);
        }

        List<InfPcTransformField> masterFields = transformation.TransformFields.Where(IsMasterPort).ToList();
        if (!masterFields.Any())
        {
            // No master port group declared: keep the positional order.
            return (predecessorInstances[0], predecessorInstances[1]);
        }

        List<InfPcConnector> connectors = graph.GetConnectorsToInstance(joinerInstance).ToList();

        // Counts, per predecessor, how many master ports it feeds. Example: master ports A and B
        // both fed by X and none by Y gives X=2, Y=0, so X becomes master.
        List<KeyValuePair<string, int>> connectorCoverage = predecessorInstances
            .ToDictionary(
                name => name,
                name => masterFields.Count(field => connectors.Any(connector =>
                    connector.ToField.Value.AsString() == field.Name.Value.AsString() &&
                    connector.FromInstance.Value.AsString() == name)))
            .OrderByDescending(pair => pair.Value)
            .ToList();

        // Equal counts, including both zero, give no signal, so positional order is kept rather
        // than an arbitrary pick.
        if ((connectorCoverage[0].Value == 0 && connectorCoverage[1].Value == 0) ||
            connectorCoverage[0].Value == connectorCoverage[1].Value)
        {
            // Neither predecessor sources the master ports, or the connector data is ambiguous.
            return (predecessorInstances[0], predecessorInstances[1]);
        }

        // The list is sorted by descending coverage, so the first entry is the predecessor feeding
        // the most master ports.
        return (connectorCoverage[0].Key, connectorCoverage[1].Key);
    }

    /// <summary>Resolves a self-join where the same upstream supplies both input groups.</summary>
    private (string SelfLeft, string SelfRight)? TryResolveSameSourceSelfJoin(InfPcInstanceElement joinerInstance)
    {
        if (!resolver.TryGetTransformationDefinition(joinerInstance, out InfPcTransformation transformation, out _))
        {
            return null;
        }

        HashSet<string> masterPortNames = FieldNameSet(transformation, IsMasterPort);
        if (masterPortNames.Count == 0)
        {
            return null;
        }

        List<InfPcConnector> connectors = graph.GetConnectorsToInstance(joinerInstance).ToList();
        // Empty or missing source names are dropped so they never count as a distinct upstream.
        List<string> masterConnectorSources = connectors
            .Where(connector => masterPortNames.Contains(connector.ToField.Value.AsString() ?? string.Empty))
            .Select(connector => connector.FromInstance.Value.AsString())
            .Where(name => !string.IsNullOrEmpty(name))
            .Distinct()
            .ToList();
        List<string> detailConnectorSources = connectors
            .Where(connector => !masterPortNames.Contains(connector.ToField.Value.AsString() ?? string.Empty))
            .Select(connector => connector.FromInstance.Value.AsString())
            .Where(name => !string.IsNullOrEmpty(name))
            .Distinct()
            .ToList();

        // Only a single shared source for both groups counts as a self-join; anything else defers
        // to the caller's fallback.
        if (masterConnectorSources.Count != 1 ||
            detailConnectorSources.Count != 1 ||
            masterConnectorSources[0] != detailConnectorSources[0])
        {
            return null;
        }

        // Every input group (master and detail) is fed by the same upstream.
        return (masterConnectorSources[0], detailConnectorSources[0]);
    }

    /// <summary>
    /// Whether the field defines a Joiner master port group. The port type is compared as a whole '/'-token so the
    /// detail port group (whose qualified name embeds the group name) is never mistaken for a master port.
    /// </summary>
    private static bool IsMasterPort(InfPcTransformField field)
    {
        // A port type with no MASTER token, such as one naming only the detail group, yields
        // false.
        return field.PortType.Value.AsString().Split('/').Contains(MasterPortTypeToken);
    }

    /// <summary>Fields of the transformation matching the filter, indexed by qualified port name.</summary>
    private static HashSet<string> FieldNameSet(
        InfPcTransformation transformation,
        System.Func<InfPcTransformField, bool> fieldFilter)
    {
        // Comparison ignores case, so names differing only in case collapse to one entry.
        return transformation.TransformFields
            .Where(fieldFilter)
            .Select(field => field.Name.Value.AsString())
            .Where(name => !string.IsNullOrEmpty(name))
            .ToHashSet(System.StringComparer.OrdinalIgnoreCase)!;
    }
}
