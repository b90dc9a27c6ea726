/*
 * Reads the "Treat source rows as" attribute from the sessions that drive a mapping, found by
 * mapping name, with an empty name used when the name is null. The ordered form keeps every
 * non-empty value in session order, duplicates included, while the set form merges them
 * case-insensitively. For sessions giving "Insert", "insert" and "Update", plus one with no value,
 * the list is [Insert, insert, Update] and the set has two entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Preprocess.InformaticaPowerCenter;

public static class SessionUpdateStrategyDecorator
{
    public static IReadOnlySet<string> ResolveUpdateStrategies(
        InformaticaProjectionContext context,
        InfPcMapping mapping)
    {
        return ExtractStrategiesForSessions(context.GetDrivingSessions(mapping.Name.Value.AsString() ?? string.Empty));
    }

    public static IReadOnlyList<string> ResolveOrderedUpdateStrategies(
        InformaticaProjectionContext context,
        InfPcMapping mapping)
    {
        return ExtractOrderedStrategyValues(context.GetDrivingSessions(mapping.Name.Value.AsString() ?? string.Empty));
    }

    /// <summary>
    /// Core extraction: reads "Treat source rows as" from session attributes and deduplicates across sessions.
    /// </summary>
    public static HashSet<string> ExtractStrategiesForSessions(IEnumerable<InfPcRecordedSession> sessions)
    {
        return new HashSet<string>(ExtractOrderedStrategyValues(sessions), StringComparer.OrdinalIgnoreCase);
    }

    private static List<string> ExtractOrderedStrategyValues(IEnumerable<InfPcRecordedSession> sessions)
    {
        var strategies = new List<string>();
        foreach (var session in sessions)
        {
            // A missing attribute yields null, which the check below drops along with empty
            // strings.
            var updateStrategy = session.SessionAttributes.GetValueOrDefault("Treat source rows as");
            if (!string.IsNullOrEmpty(updateStrategy))
            {
                strategies.Add(updateStrategy);
            }
        }

        return strategies;
    }
}
