#nullable enable
using System;
using System.Collections.Generic;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// The lineage of one mining object's dataflow: an index over its links, built once, answering
/// where one of a component's reads comes from and whether another's port is read.
/// </summary>
/// <remarks>
/// All indexes are built when the graph is created, from the flow's links.
/// </remarks>
public sealed class EtlDataFlowGraph
{
    /// <summary>
    /// How component and port names compare in the indexes: a mined object's names may differ
    /// in case from the links' that name them.
    /// </summary>
    public static readonly StringComparer KeyComparer = StringComparer.OrdinalIgnoreCase;

    /// <summary>
    /// The flow the graph was built over.
    /// </summary>
    public IEtlMiningFlow Flow { get; }

    private readonly Dictionary<string, EtlMiningLink> links;
    private readonly HashSet<string> connected;
    private readonly HashSet<string> read;

    /// <summary>
    /// Indexes a flow's links.
    /// </summary>
    public EtlDataFlowGraph(IEtlMiningFlow flow)
    {
        Flow = flow;
        links = new Dictionary<string, EtlMiningLink>(KeyComparer);
        connected = new HashSet<string>(KeyComparer);
        read = new HashSet<string>(KeyComparer);

        // A link marked to overwrite replaces an earlier one with the same key; otherwise the
        // first stands.
        foreach (var link in flow.GetMiningLinks())
        {
            // With several non-overwriting links on one key, the first one in the flow stands.
            if (link.Overwrite)
                links[link.Key] = link;
            else
                links.TryAdd(link.Key, link);

            // The read set holds upstream ports only: a link marks its upstream component's port
            // as read downstream.
            if (link.UpstreamName is not null)
            {
                connected.Add(link.UpstreamName);
                read.Add(EtlMiningKeys.Port(link.UpstreamName, link.PortName));
            }

            // Both ends count as connected, so a component that only receives links is still
            // connected.
            if (link.DownstreamName is not null)
                connected.Add(link.DownstreamName);
        }
    }

    /// <summary>
    /// The link a port is fed through, by the port's feed key.
    /// </summary>
    public bool TryGetLink(string key, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out EtlMiningLink? link) => links.TryGetValue(key, out link);

    /// <summary>
    /// Whether any link connects the named component's ports to another component's.
    /// </summary>
    public bool IsConnected(string componentName) => connected.Contains(componentName);

    /// <summary>
    /// Whether the named component's port is read downstream by any link.
    /// </summary>
    public bool IsRead(string componentName, string port) => read.Contains(EtlMiningKeys.Port(componentName, port));
}
