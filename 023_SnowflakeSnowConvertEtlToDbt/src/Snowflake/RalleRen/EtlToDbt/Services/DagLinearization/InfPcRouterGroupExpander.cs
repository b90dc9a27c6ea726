/*
 * Splits each Router transformation of a mapping into one router_group node per output group. Each
 * connector leaving the router is bucketed by the group of the router field it leaves from. For
 * each bucket, a group transformation and a group instance named "{router}___{group}" are added,
 * one Router-to-group connector is created, and the bucket's connectors are re-issued from the
 * group. The router's original outgoing connectors are then removed. InfPcRouterGroupCollapser
 * reverses the split by cutting the name at the separator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Zenletia.Common.AST.Sequence;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;

public static class InfPcRouterGroupExpander
{
    /// <summary>
    /// InfPcRouterGroupCollapser splits names on the same literal text, so changing this value
    /// means changing ExtractOriginalRouterName as well.
    /// </summary>
    internal const string RouterGroupSeparator = "___";
    internal const string RouterGroupType = "router_group";
    /// <summary>
    /// Every new group instance gets this instance type, while the group type itself goes into
    /// transformationType.
    /// </summary>
    private const string TransformationInstanceType = "TRANSFORMATION";

    public static InfPcMapping Expand(InfPcMapping mapping)
    {
        var routerTransformations = mapping.GetTransformations()
            .Where(t => t.Type.GetName().Equals("Router", StringComparison.OrdinalIgnoreCase))
            .ToList();

        // With no routers, the input mapping itself is returned rather than a copy.
        if (routerTransformations.Count == 0)
        {
            return mapping;
        }

        var transformationsBuilder = mapping.GetTransformations().ToBuilder();
        var instancesBuilder = mapping.GetInstances().ToBuilder();
        var connectorsBuilder = mapping.GetConnectors().ToBuilder();

        foreach (var routerTransformation in routerTransformations)
        {
            var routerName = routerTransformation.Name.GetName();
            // Both the name and the transformation type must match; a Router transformation
            // without such an instance is left untouched.
            var routerInstance = mapping.GetInstances()
                .FirstOrDefault(inst =>
                    inst.GetName().Equals(routerName, StringComparison.OrdinalIgnoreCase) &&
                    inst.GetTransformationType().Equals("Router", StringComparison.OrdinalIgnoreCase));

            if (routerInstance == null) continue;

            var groupConnectorMap = GroupConnectorsByRouterGroup(routerTransformation, mapping, routerName);

            // If no outgoing connector starts from a field with a group, the router and all of its
            // connectors stay as they are.
            if (groupConnectorMap.Count == 0) continue;

            // This list is read from the original mapping before any edits, so the Router-to-group
            // connectors added below are not in it and survive the removal at the end.
            var existingConnectors = mapping.GetConnectors()
                .Where(c => c.FromInstance.GetName().Equals(routerName, StringComparison.OrdinalIgnoreCase))
                .ToList();

            foreach (var (group, connectors) in groupConnectorMap)
            {
                var groupTransformationName = $"{routerName}{RouterGroupSeparator}{group}";

                // Add new RouterGroup transformation definition
                var groupTransformation = routerTransformation.Copy(
                    name: InfPcEmit.Instance.Literal(groupTransformationName),
                    type: InfPcEmit.Instance.Literal(RouterGroupType)
                );
                transformationsBuilder.Add(groupTransformation);

                // Add the new instance for the RouterGroup inside the canvas
                var groupInstance = InfPcEmit.Instance.InstanceElement(
                    name: InfPcEmit.Instance.Literal(groupTransformationName),
                    description: routerInstance.Description.Value,
                    type: InfPcEmit.Instance.Literal(TransformationInstanceType),
                    reusable: routerInstance.Reusable.Value,
                    transformationType: InfPcEmit.Instance.Literal(RouterGroupType),
                    transformationName: InfPcEmit.Instance.Literal(groupTransformationName)
                );
                instancesBuilder.Add(groupInstance);

                // Dynamically retrieve the correct source field name by inheriting from downstream connectors
                var firstDownstream = connectors.FirstOrDefault();
                var sourceFieldName = firstDownstream?.FromField.GetName();

                if (!string.IsNullOrEmpty(sourceFieldName))
                {
                    // Add the internal source shortcut connector from Router -> RouterGroup using the inherited field name
                    var internalConnector = InfPcAstBuilderUtility.CreateConnector(
                        instanceName: routerName,
                        instanceType: "Router",
                        fromField: sourceFieldName,
                        toInstance: groupTransformationName,
                        toInstanceType: RouterGroupType,
                        toField: sourceFieldName
                    );
                    connectorsBuilder.Add(internalConnector);
                }

                // Rewire downstream nodes: RouterGroup -> Downstream
                foreach (var connector in connectors)
                {
                    var rerouted = InfPcAstBuilderUtility.CreateConnector(
                        instanceName: groupTransformationName,
                        instanceType: RouterGroupType,
                        fromField: connector.FromField.GetName(),
                        toInstance: connector.ToInstance.GetName(),
                        toInstanceType: connector.ToInstanceType.GetName(),
                        toField: connector.ToField.GetName()
                    );
                    
                    connectorsBuilder.Add(rerouted);
                }
            }

            // Remove original direct connectors targeting specific groups from Router
            foreach (var oldConn in existingConnectors)
            {
                connectorsBuilder.Remove(oldConn);
            }
        }

        return mapping.Copy(
            transformations: transformationsBuilder.Build(),
            instances: instancesBuilder.Build(),
            connectors: connectorsBuilder.Build()
        );
    }

    /// <summary>
    /// Buckets the router's outgoing connectors by the Group of the transform field each one starts
    /// from. Field names and group keys compare without regard to case, so "High" and "HIGH" share
    /// a bucket. With OUT_A and OUT_B in group HIGH and OUT_C in group LOW, connectors from them
    /// give {HIGH: [A, B], LOW: [C]}.
    /// </summary>
    private static Dictionary<string, List<InfPcConnector>> GroupConnectorsByRouterGroup(
        InfPcTransformation routerTransformation,
        InfPcMapping mapping,
        string routerName)
    {
        var groupMap = new Dictionary<string, List<InfPcConnector>>(StringComparer.OrdinalIgnoreCase);
        var outgoingConnectors = mapping.GetConnectors()
            .Where(c => c.FromInstance.GetName().Equals(routerName, StringComparison.OrdinalIgnoreCase));

        foreach (var connector in outgoingConnectors)
        {
            var fromFieldName = connector.FromField.GetName();
            var transformField = routerTransformation.TransformFields.FirstOrDefault(f =>
                f.Name.GetName().Equals(fromFieldName, StringComparison.OrdinalIgnoreCase));

            if (transformField != null && transformField.Group.HasValue)
            {
                var groupValue = transformField.Group.Value?.Value.AsString();

                // Connectors from fields not found on the router, from fields without a group, or
                // from fields with an empty group value are left out of every bucket.
                if (string.IsNullOrEmpty(groupValue)) continue;

                if (!groupMap.TryGetValue(groupValue!, out var list))
                {
                    list = new List<InfPcConnector>();
                    groupMap[groupValue!] = list;
                }

                list.Add(connector);
            }
        }

        return groupMap;
    }
}
