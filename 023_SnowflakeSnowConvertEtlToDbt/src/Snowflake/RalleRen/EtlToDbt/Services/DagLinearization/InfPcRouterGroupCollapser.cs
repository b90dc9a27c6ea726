/*
 * Folds every transformation typed router_group back into the Router whose name prefixes it,
 * reversing the split made by InfPcRouterGroupExpander. Group transformations are bucketed by that
 * prefix. Each group's outgoing connectors to targets that are not groups are re-issued from the
 * Router with the same fields, and the group's transformation, its same-named instance and every
 * connector into it are dropped. All edits go through builders seeded from the input mapping, and
 * the result is a copy of that mapping with the rebuilt lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Zenletia.Common.AST.Sequence;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;

public static class InfPcRouterGroupCollapser
{
    public static InfPcMapping Collapse(InfPcMapping mapping)
    {
        var routerGroups = mapping.GetTransformations()
            .Where(t => t.Type.GetName().Equals("router_group", StringComparison.OrdinalIgnoreCase))
            .ToList();

        // With no group transformations, the input mapping itself is returned rather than a copy.
        if (routerGroups.Count == 0)
        {
            return mapping;
        }

        var transformationsBuilder = mapping.GetTransformations().ToBuilder();
        var instancesBuilder = mapping.GetInstances().ToBuilder();
        var connectorsBuilder = mapping.GetConnectors().ToBuilder();

        // Groups sharing a prefix, such as "R1___HIGH" and "R1___LOW", fall under the key "R1" and
        // are handled together.
        foreach (var routerGroup in routerGroups.GroupBy(t => ExtractOriginalRouterName(t.Name.GetName())))
        {
            var routerName = routerGroup.Key;

            // 1. Get all downstream connectors coming from the groups of this router
            var downstreamConnectors = routerGroup
                .SelectMany(groupTransformation =>
                {
                    var groupName = groupTransformation.Name.GetName();
                    // Lookups read the original mapping, not the builders, so edits made for one
                    // router never change what is found for another.
                    return mapping.GetConnectors()
                        .Where(c => c.FromInstance.GetName().Equals(groupName, StringComparison.OrdinalIgnoreCase) &&
                                    !c.ToInstanceType.GetName().Equals("router_group", StringComparison.OrdinalIgnoreCase));
                })
                .ToList();

            // 2. Map fields to the original router
            foreach (var connector in downstreamConnectors)
            {
                connectorsBuilder.Remove(connector);

                // Only the source end changes: the from field, target instance, target type and
                // target field are carried over, and the source becomes the router, typed
                // "Router".
                var rerouted = InfPcAstBuilderUtility.CreateConnector(
                    instanceName: routerName,
                    instanceType: "Router",
                    fromField: connector.FromField.GetName(),
                    toInstance: connector.ToInstance.GetName(),
                    toInstanceType: connector.ToInstanceType.GetName(),
                    toField: connector.ToField.GetName()
                );
                connectorsBuilder.Add(rerouted);
            }

            // 3. Clean up group's original transformation, instance, and arrows
            foreach (var groupTransformation in routerGroup)
            {
                var groupName = groupTransformation.Name.GetName();

                transformationsBuilder.Remove(groupTransformation);

                // The instance is matched by name alone; a group with no matching instance still
                // has its transformation and connectors removed.
                var instance = mapping.GetInstances().FirstOrDefault(inst => inst.GetName().Equals(groupName, StringComparison.OrdinalIgnoreCase));
                if (instance != null)
                {
                    instancesBuilder.Remove(instance);
                }

                // Remove implicit input connectors to the group
                var implicitConnectors = mapping.GetConnectors()
                    .Where(c => c.ToInstance.GetName().Equals(groupName, StringComparison.OrdinalIgnoreCase))
                    .ToList();

                foreach (var connector in implicitConnectors)
                {
                    connectorsBuilder.Remove(connector);
                }
            }
        }

        return mapping.Copy(
            transformations: transformationsBuilder.Build(),
            instances: instancesBuilder.Build(),
            connectors: connectorsBuilder.Build()
        );
    }

    private static string ExtractOriginalRouterName(string groupTransformationName)
    {
        // The expander creates names in the format: "{RouterName}___{GroupName}"
        var separator = "___";
        // Only the text before the first separator is kept: "R1___HIGH" gives "R1", "A___B___C"
        // gives "A", and a name without the separator is returned whole and forms its own bucket.
        var index = groupTransformationName.IndexOf(separator, StringComparison.OrdinalIgnoreCase);
        if (index >= 0)
        {
            return groupTransformationName.Substring(0, index);
        }

        return groupTransformationName;
    }
}
