/*
 * Groups Informatica connectors by the name of the instance they leave from, matching names
 * case-insensitively. One method returns every connector in per-source lists kept in input order;
 * the other returns only the sources that feed two or more distinct destination instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;

internal static class InfPcConnectorUtilities
{
    public static Dictionary<string, List<InfPcConnector>> GroupBySourceInstance(
        IEnumerable<InfPcConnector> connectors)
    {
        var grouped = new Dictionary<string, List<InfPcConnector>>(StringComparer.OrdinalIgnoreCase);

        foreach (var connector in connectors)
        {
            var sourceInstanceName = InfPcExtensionUtils.GetName(connector.FromInstance);
            if (!grouped.TryGetValue(sourceInstanceName, out var connectorList))
            {
                connectorList = [];
                grouped[sourceInstanceName] = connectorList;
            }

            connectorList.Add(connector);
        }

        return grouped;
    }

    /// <summary>
    /// Finds source instances that have multiple distinct destinations (explicit fan-out).
    /// </summary>
    public static HashSet<string> FindFanOutInstances(IEnumerable<InfPcConnector> connectors)
    {
        // Connectors are counted by destination instance, not by port: SQ sending three ports to
        // EXP is not a fan-out, while SQ sending one port each to EXP and AGG is, since
        // Skip(1).Any() needs a second distinct name.
        return connectors
            .GroupBy(connector => InfPcExtensionUtils.GetName(connector.FromInstance), StringComparer.OrdinalIgnoreCase)
            .Where(group => group
                .Select(connector => InfPcExtensionUtils.GetName(connector.ToInstance))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .Skip(1)
                .Any())
            .Select(group => group.Key)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }
}
