/*
 * Derives the pipeline graph edges from the container's connectors on every call, with no caching.
 * Incoming edges are connectors whose target name equals the instance's name, and outgoing edges
 * are those whose source name does. Predecessor and successor lists are the distinct instance
 * names on the other end, in connector order.
 */
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// <see cref="IPowrmartPipelineGraph"/> implementation: the computational connector/instance graph of a pipeline
/// container, with no file resolution and no conversion orchestration.
/// </summary>
public class PowrmartPipelineGraph : IPowrmartPipelineGraph
{
    private readonly IInfPcPipelineContainer pipelineContainer;

    public PowrmartPipelineGraph(IInfPcPipelineContainer pipelineContainer)
    {
        this.pipelineContainer = pipelineContainer;
    }

    /// <inheritdoc />
    public IEnumerable<InfPcConnector> GetConnectorsToInstance(InfPcInstanceElement instance)
    {
        // Matching is by name text alone, so every connector the container returns with this
        // target name counts.
        return pipelineContainer.GetConnectors()
            .Where(connector => connector.ToInstance.Value.Text == instance.Name.Value.Text);
    }

    /// <inheritdoc />
    public List<string> GetPredecessorInstances(InfPcInstanceElement instance)
    {
        // A null source name becomes an empty string. Distinct collapses one connector per port
        // into one entry per upstream: three ports from A and one from B give [A, B].
        return GetConnectorsToInstance(instance)
            .Select(connector => connector.FromInstance.Value.AsString() ?? string.Empty)
            .Distinct()
            .ToList();
    }

    /// <inheritdoc />
    public List<string> GetSuccessorInstances(InfPcInstanceElement instance)
    {
        // This mirrors the predecessor logic, matching on the source name and collecting distinct
        // target names.
        return pipelineContainer.GetConnectors()
            .Where(connector => connector.FromInstance.Value.Text == instance.Name.Value.Text)
            .Select(connector => connector.ToInstance.Value.AsString() ?? string.Empty)
            .Distinct()
            .ToList();
    }
}
