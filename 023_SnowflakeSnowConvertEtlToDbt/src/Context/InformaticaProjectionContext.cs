/*
 * Gives projection code a pipeline container's folder, its shared folders and its DAG, with
 * queries over the DAG's edges for neighbouring instances. Lookups for immediate predecessors
 * compare transformation types case-sensitively, while lookups for followers ignore case.
 * Transitive upstream searches delegate to InformaticaDagPipelineExtensions. Driving sessions come
 * from a precomputed map when it has an entry, otherwise from scanning the folder's workflows.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

public class InformaticaProjectionContext : BaseProjectionContext, IInfPcDagProjectionContext
{
    /// <summary>
    /// Set only in the constructor; ReassignPipelineContainer swaps the container but leaves this
    /// DAG unchanged.
    /// </summary>
    private DagPipeline<InfPcInstanceElement> dagPipeline;

    public string InputFileName { get; }

    public InformaticaProjectionContext(
        string inputFileName,
        IEtlEwiService ewiService,
        IReadOnlyList<InformaticaSharedFolderContents> sharedFolders,
        IEtlAssessmentBuilderForPipelineContainer etlAssessmentBuilderForPipelineContainer,
        InfPcFolder folder,
        IInfPcPipelineContainer pipelineContainer, DagPipeline<InfPcInstanceElement> dagPipeline)
        : base(ewiService, etlAssessmentBuilderForPipelineContainer)
    {
        InputFileName = inputFileName;
        SharedFolders = sharedFolders;
        Folder = folder;
        PipelineContainer = pipelineContainer;
        this.dagPipeline = dagPipeline;
    }

    public InfPcFolder Folder { get; }

    public IInfPcPipelineContainer PipelineContainer { get; private set; }

    /// <summary>
    /// Null whenever the current container is not an InfPcMapping, including after a reassignment
    /// to another container type.
    /// </summary>
    public InfPcMapping? Mapping => PipelineContainer as InfPcMapping;

    public IReadOnlyList<InformaticaSharedFolderContents> SharedFolders { get; }

    public IReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>>? CarryColumns { get; set; }

    /// <summary>
    /// Starts as null despite its non-nullable type, and nothing in this class assigns it.
    /// </summary>
    public AstSource Source { get; set; } = null!;

    public IReadOnlyDictionary<string, IReadOnlyList<InfPcRecordedSession>>? SessionsByMapping { get; set; }

    /// <summary>
    /// The map is used only if it is set and has an entry for the name under its own key comparer;
    /// otherwise the folder scan below runs.
    /// </summary>
    public IEnumerable<InfPcRecordedSession> GetDrivingSessions(string mappingName) {
        if (SessionsByMapping != null
            && SessionsByMapping.TryGetValue(mappingName, out var pages)) {
            return pages;
        }
        // Matches each session whose trimmed mapping name equals mappingName, ignoring case, and
        // pairs it with its workflow for extraction; workflows with null Sessions contribute
        // nothing.
        return Folder.Workflows.SelectMany(workflow =>
            (workflow.Sessions ?? Enumerable.Empty<InfPcSession>())
                .Where(session =>
                    string.Equals(
                        session.MappingName?.Value?.AsString()?.Trim(),
                        mappingName,
                        StringComparison.OrdinalIgnoreCase))
                .Select(session =>
                    InfPcRecordedSessionExtractor.Extract(session, workflow)));
    }

    public void ReassignPipelineContainer(IInfPcPipelineContainer newPipelineContainer)
    {
        PipelineContainer = newPipelineContainer;
    }

    public IEnumerable<InfPcInstanceElement> GetPrecedingTransformationOfType(InfPcInstanceElement current, string transformationType)
    {
        return dagPipeline.Edges.Where(edge =>
        {
            if (edge.To.Element == current)
            {
                // A source with no type yields null, which never equals a non-null type name.
                return edge.From.Element.TransformationType.Value?.Value.AsString() == transformationType;
            }

            return false;
        }).Select(edge => edge.From.Element).Distinct();
    }

    public InfPcInstanceElement? GetFirstUpstreamTransformationOfTypeTransitive(InfPcInstanceElement current,
        string transformationType) => dagPipeline.FirstUpstreamTransformationOfTypeTransitive(current, transformationType);

    public InfPcInstanceElement? GetFirstUpstreamTransformationOfTypeOnOrderPreservingPath(
        InfPcInstanceElement current, string transformationType, ISet<string> orderPreservingTypes)
        => dagPipeline.FirstUpstreamTransformationOfTypeOnOrderPreservingPath(current, transformationType,
            orderPreservingTypes);

    public IEnumerable<InfPcInstanceElement> GetFollowingTransformationOfType(InfPcInstanceElement current, string transformationType)
    {
        return dagPipeline.Edges.Where(edge =>
        {
            if (edge.From.Element == current)
            {
                // The ?? false makes targets with no type count as non-matching.
                return edge.To.Element.TransformationType.Value?.Value.AsString().Equals(transformationType, StringComparison.OrdinalIgnoreCase) ?? false;
            }

            return false;
        }).Select(edge => edge.To.Element).Distinct();
    }

    /// <summary>
    /// Deduplicates by instance name, so different instances that share a name collapse to the
    /// first one found.
    /// </summary>
    public IEnumerable<InfPcInstanceElement> GetOutgoingInstances(InfPcInstanceElement current) {
        return dagPipeline.Edges
            .Where(edge => edge.From.Element == current)
            .Select(edge => edge.To.Element)
            .DistinctBy(e => e.Name.Value.AsString());
    }
}
