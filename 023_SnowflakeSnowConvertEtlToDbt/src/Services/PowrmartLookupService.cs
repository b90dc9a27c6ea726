/*
 * A facade over four collaborators: a definition resolver, a pipeline graph, a joiner analyzer and
 * a missing-source adder. Each query method forwards to exactly one of them. The
 * container-and-folder constructor builds all four itself and hands the same graph and resolver to
 * the joiner analyzer, so joiner decisions use the same lookups the service exposes. The
 * collaborator constructor takes them ready-made, and in that case no duplicate names are
 * reported.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Implementation of IPowrmartLookupService.
/// </summary>
public class PowrmartLookupService : IPowrmartLookupService
{
    private readonly IPowrmartDefinitionResolver definitionResolver;
    private readonly IPowrmartPipelineGraph pipelineGraph;
    private readonly IPowrmartJoinerAnalyzer joinerAnalyzer;
    private readonly IPowrmartMissingSourceInstanceAdder missingSourceInstanceAdder;

    /// <summary>
    /// Initializes a new instance of the <see cref="PowrmartLookupService"/> class.
    /// </summary>
    /// <param name="projectionContext">The projection context containing pipeline and folder data.</param>
    public PowrmartLookupService(InformaticaProjectionContext projectionContext)
        : this(projectionContext.PipelineContainer, projectionContext.Folder, projectionContext.SharedFolders)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PowrmartLookupService"/> class from the pipeline container
    /// and folder directly.
    /// </summary>
    /// <param name="pipelineContainer">The object containing all pipelines in the project.</param>
    /// <param name="folder">The folder containing transformations and sources to resolve.</param>
    /// <param name="sharedFolders">The shared folder data.</param>
    public PowrmartLookupService(IInfPcPipelineContainer pipelineContainer, InfPcFolder folder,
        IReadOnlyList<InformaticaSharedFolderContents> sharedFolders)
    {
        // The index is built once and serves two roles: it supplies the duplicate transformation
        // names and is passed to the resolver, so it must exist before the resolver is created.
        PowrmartDefinitionIndex definitionIndex = new(pipelineContainer, folder);
        DuplicateTransformationNames = definitionIndex.DuplicateTransformationNames;

        definitionResolver = new PowrmartDefinitionResolver(pipelineContainer, folder, sharedFolders, definitionIndex);
        pipelineGraph = new PowrmartPipelineGraph(pipelineContainer);
        // The analyzer receives the same graph and resolver instances that this service queries,
        // so its master/detail choice rests on the same connectors and definitions callers see.
        joinerAnalyzer = new PowrmartJoinerAnalyzer(pipelineGraph, definitionResolver);
        missingSourceInstanceAdder = new PowrmartMissingSourceInstanceAdder();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PowrmartLookupService"/> class from pre-built collaborators.
    /// </summary>
    public PowrmartLookupService(
        IPowrmartDefinitionResolver definitionResolver,
        IPowrmartPipelineGraph pipelineGraph,
        IPowrmartJoinerAnalyzer joinerAnalyzer,
        IPowrmartMissingSourceInstanceAdder missingSourceInstanceAdder)
    {
        // With pre-built collaborators no definition index exists here, so an empty list is
        // exposed rather than null.
        DuplicateTransformationNames = Array.Empty<string>();
        this.definitionResolver = definitionResolver;
        this.pipelineGraph = pipelineGraph;
        this.joinerAnalyzer = joinerAnalyzer;
        this.missingSourceInstanceAdder = missingSourceInstanceAdder;
    }

    /// <inheritdoc/>
    public IReadOnlyList<string> DuplicateTransformationNames { get; }

    /// <inheritdoc/>
    public bool TryGetTransformationDefinition(
        InfPcInstanceElement instance,
        [NotNullWhen(true)] out InfPcTransformation? definition,
        [NotNullWhen(true)] out string? fullName)
    {
        return definitionResolver.TryGetTransformationDefinition(instance, out definition, out fullName);
    }

    /// <inheritdoc/>
    public ReusableTransformationKey? GetDeclaringOrigin(InfPcInstanceElement instance)
    {
        return definitionResolver.GetDeclaringOrigin(instance);
    }

    /// <inheritdoc/>
    public InfPcTarget? GetTargetDefinition(InfPcInstanceElement instance)
    {
        return definitionResolver.GetTargetDefinition(instance);
    }

    /// <inheritdoc/>
    public InfPcSourceElement? GetSourceDefinition(InfPcInstanceElement instance)
    {
        // The success flag and the owning folder name are discarded, so callers can tell found
        // from not found only by the returned value.
        definitionResolver.TryGetSourceDefinition(instance, out InfPcSourceElement? sourceDefinition, out _);
        return sourceDefinition;
    }

    /// <inheritdoc/>
    public bool TryGetSourceDefinition(
        InfPcInstanceElement instance,
        [NotNullWhen(true)] out InfPcSourceElement? definition,
        [NotNullWhen(true)] out string? owningFolderName)
    {
        return definitionResolver.TryGetSourceDefinition(instance, out definition, out owningFolderName);
    }

    /// <inheritdoc/>
    public (string MasterTransformation, string DetailTransformation) DetermineMasterAndDetailTransformations(
        InfPcInstanceElement joinerInstance)
    {
        // The analyzer uses the graph's predecessors and connectors together with the resolver's
        // joiner definition. When it cannot decide, it falls back to predecessor order.
        return joinerAnalyzer.DetermineMasterAndDetailTransformations(joinerInstance);
    }

    /// <inheritdoc/>
    public IEnumerable<InfPcConnector> GetConnectorsToInstance(InfPcInstanceElement instance)
    {
        // The graph matches connectors by the instance's name text, not by object identity.
        return pipelineGraph.GetConnectorsToInstance(instance);
    }

    /// <inheritdoc/>
    public List<string> GetPredecessorInstances(InfPcInstanceElement instance)
    {
        return pipelineGraph.GetPredecessorInstances(instance);
    }

    /// <inheritdoc/>
    public List<string> GetSuccessorInstances(InfPcInstanceElement instance)
    {
        return pipelineGraph.GetSuccessorInstances(instance);
    }

    /// <summary>
    /// The mapping is passed by ref because the adder replaces it with a copy whenever it appends
    /// instances.
    /// </summary>
    public void AddMissingSourceInstances(InfPcFolder folder, ref InfPcMapping mapping)
    {
        missingSourceInstanceAdder.AddMissingSourceInstances(folder, ref mapping);
    }
}
