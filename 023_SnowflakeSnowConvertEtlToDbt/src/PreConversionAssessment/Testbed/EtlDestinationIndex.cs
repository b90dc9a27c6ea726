using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// One traversal's resolution of each destination's consumed columns back
/// onto its derived ports, by lineage key then by column name, both
/// case-insensitive. A key claimed by two destinations resolves to none.
/// </summary>
public sealed class EtlDestinationIndex
{
    private readonly Dictionary<string, IEtlMiningDestination?> byLineage = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, IEtlMiningDestination?> byName = new(StringComparer.OrdinalIgnoreCase);

    private EtlDestinationIndex()
    {
    }

    /// <summary>Builds the index for one traversal.</summary>
    public static EtlDestinationIndex For(EtlDataFlowGraph? graph)
    {
        var index = new EtlDestinationIndex();
        if (graph is null) return index;
        foreach (var component in graph.Flow.GetMiningComponents())
        {
            if (component is not IEtlMiningDestination target) continue;
            // Destinations of unknown kind claim no keys, so they can neither own a column nor
            // cancel another destination's claim.
            if (target.GetMiningDestinationKind() == EtlMiningSourceKind.Unknown) continue;
            foreach (var consumed in target.GetMiningConsumedColumns())
            {
                // Every upstream key feeding the consumed column is
                // attributed to this destination.
                foreach (var upstream in EtlLineageWalker.UpstreamKeys(graph, consumed.FeedKey))
                    Attribute(index.byLineage, upstream, target);
                // Blank consumed names are not indexed, so the name fallback cannot match on
                // whitespace.
                if (!string.IsNullOrWhiteSpace(consumed.Name))
                    Attribute(index.byName, consumed.Name, target);
            }
        }
        return index;
    }

    /// <summary>
    /// The table a derived port writes: the destination owning its lineage
    /// key, else the sole destination consuming its name; an empty string
    /// when neither is unique.
    /// </summary>
    /// <returns>The owning fully-qualified table name, or an empty string.</returns>
    public string OwningTableOf(IEtlMiningDerivedPort port, IEtlMiningContext context)
    {
        var stamp = port.GetMiningLineageKey();
        // A lineage hit is final even when the stored owner is null: an ambiguous lineage key
        // gives an empty table and never falls back to the name.
        if (!string.IsNullOrEmpty(stamp) && byLineage.TryGetValue(stamp!, out var owner))
            return owner is null ? string.Empty : ObjectNameOf(owner, context);
        var column = port.GetMiningPortName();
        // The name index is used only when the lineage key is missing or unknown; an ambiguous
        // name also gives an empty string.
        if (column is not null && byName.TryGetValue(column, out var byPort) && byPort is not null)
            return ObjectNameOf(byPort, context);
        return string.Empty;
    }

    // The destination table qualified with its connection's database; a
    // file target is named from its connection.
    internal static string ObjectNameOf(IEtlMiningDestination destination, IEtlMiningContext context)
    {
        var connection = context.ResolveConnection(destination);
        // File targets ignore the destination table name; only the resolved connection names them.
        if (destination.GetMiningDestinationKind() == EtlMiningSourceKind.File)
            return EtlTableIdentity.FlatFileObjectName(connection);
        var table = destination.GetMiningDestinationTable();
        if (string.IsNullOrWhiteSpace(table)) return string.Empty;
        return EtlTableIdentity.QualifyWithDatabase(table!, connection?.Database);
    }

    private static void Attribute(Dictionary<string, IEtlMiningDestination?> index, string key, IEtlMiningDestination destination)
    {
        // Attribution keeps a key once it is null. For example, A, B, A on one key gives A, then
        // null, then null, so a third claim never restores an owner. The same destination claiming
        // a key twice keeps it.
        if (!index.TryGetValue(key, out var existing)) index[key] = destination;
        else if (existing is not null && !ReferenceEquals(existing, destination)) index[key] = null;
    }
}
