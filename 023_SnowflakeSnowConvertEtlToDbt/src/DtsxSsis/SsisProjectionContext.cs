using System.Collections.ObjectModel;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Miberia.Snow.Common;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

public class SsisProjectionContext : BaseProjectionContext, IDagProjectionContext
{
    /// <summary>
    /// Keys are compared ordinally, so keys that differ only in case are kept as separate entries.
    /// </summary>
    public Dictionary<string, string> TransformedSqlCache { get; set; } =
        new(StringComparer.Ordinal);

    private readonly Dictionary<string, string> collisionCausingColumns =
        new();
    private readonly Dictionary<string, string> reverseCollisionCausingColumns =
        new();

    /// <summary>
    /// Tracks which components have already been flagged with the error-output EWI
    /// to avoid repeated EWI registrations.
    /// </summary>
    private readonly HashSet<string> componentsFlaggedWithErrorOutputEwi =
        new(StringComparer.Ordinal);
    private readonly DtsxControlFlowExecutable executable;
    private readonly DagPipeline<DtsxComponent> dag;

    public SsisProjectionContext(
        DtsxControlFlowExecutable executable,
        DagPipeline<DtsxComponent> dagPipeline,
        IEtlEwiService ewiService,
        IEtlAssessmentBuilderForPipelineContainer etlAssessmentBuilderForPipelineContainer,
        string inputFileName)
        : base(ewiService, etlAssessmentBuilderForPipelineContainer)
    {
        this.executable = executable;
        dag = dagPipeline;
        InputFileName = inputFileName;
    }

    public string InputFileName { get; }
    public string? ScopedPackageName { get; init; }

    /// <summary>
    /// The per-package executable being visited.
    /// </summary>
    public Snowflake.SnowConvert.Dtsx.AST.DtsxExecutable? PackageExecutable { get; init; }

    public string? ExecutableDtsid
        => executable.DTSID.Value?.Value.AsString();

    public string? ExecutableObjectName
        => executable.ObjectName.Value?.Value.AsString();

    public IReadOnlyDictionary<string, string> PropertyExpressions
        => executable.PropertyExpressions.ToPropertyExpressionDictionary();

    public virtual IEnumerable<DtsxPipelinePath> GetTargetPaths(string transformationId)
    {
        var result = new List<DtsxPipelinePath>();
        var tmpNode = dag.Nodes.FirstOrDefault(n => n.Id == transformationId);
        if (tmpNode is not null)
        {
            GetPathsWithCondition((edge) => edge.To == tmpNode, result);
        }
        return result;
    }

    public IEnumerable<DtsxPipelinePath> GetPathsWithStartComponent(string startComponentId)
    {
        var result = new List<DtsxPipelinePath>();
        var tmpNode = dag.Nodes.FirstOrDefault(n => n.Id == startComponentId);
        if (tmpNode is not null)
        {
            GetPathsWithCondition((edge) => edge.From == tmpNode, result);
        }
        return result;
    }

    private void GetPathsWithCondition(
        Func<DagEdge<DtsxComponent>, bool> predicate, List<DtsxPipelinePath> result)
    {
        foreach (var edge in dag.Edges.Where(predicate))
        {
            // Only edges that carry both path endpoints in their metadata can be matched to a
            // package path; other edges are skipped. The null-conditional check also skips edges
            // with no metadata.
            if (edge.GetMetadata()?.TryGetValue("SSIS_PATH_START", out var startOutput) != true
                || edge.GetMetadata()?.TryGetValue("SSIS_PATH_END", out var endInput) != true)
            {
                continue;
            }
            // The whole executable is searched once per matching edge, and every package path with
            // the same start and end IDs is added, so duplicates in the package give duplicate
            // results.
            new Zenletia.Common.Tools.Searcher
            {
                Spec = Zenletia.Common.Tools.Spec.New((DtsxPipelinePath path) =>
                {
                    if (
                        path.StartId.HasValue
                        && path.EndId.HasValue
                        && path.StartId.Value.Value.AsString() == startOutput
                        && path.EndId.Value.Value.AsString() == endInput)
                    {
                        result.Add(path);
                    }
                })
            }.Execute(executable);
        }
    }

    /// <summary>
    /// Gets the source entity that feeds an input of a transformation component.
    /// </summary>
    /// <param name="transformationId">The ID of the transformation (e.g., "lkp.139")</param>
    /// <param name="inputName">The input pin name (e.g., "Lookup Input")</param>
    /// <returns>The ID of the source node or null if not found</returns>
    public string? GetSourceEntityForInput(string transformationId, string inputName)
    {
        try
        {
            // Find the target node for this transformation
            var targetNode = dag.Nodes.FirstOrDefault(n => n.Id == transformationId);
            if (targetNode == null)
            {
                return null;
            }

            // Find incoming edges to this node
            var incomingEdges = dag.Edges.Where(edge => edge.To == targetNode);

            // Look for the edge that connects to the specified input
            foreach (var edge in incomingEdges)
            {
                // Check if this edge's target path includes our input
                if (edge.GetMetadata().TryGetValue("SSIS_PATH_END", out var inputPin))
                {
                    // Simple check if this input name appears in the metadata
                    if (inputPin.Contains(inputName, StringComparison.OrdinalIgnoreCase))
                    {
                        return edge.From.Id;
                    }
                }
            }

            return null;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Components are matched by their RefId text against node IDs. Each edge yields one entry, so
    /// parallel edges repeat a component.
    /// </summary>
    public virtual DtsxComponent[] GetIncomingEntities(DtsxComponent component)
        => dag.Edges.Where(edge => edge.To.Id == component.RefId.Value.AsString())
            .Select(edge => edge.From.Element).ToArray();

    public virtual IEnumerable<DtsxComponent> GetOutgoingComponents(DtsxComponent component)
        => dag.Edges.Where(edge => edge.From.Id == component.RefId.Value.AsString())
            .Select(edge => edge.To.Element);

    /// <summary>
    /// Detects column name collisions and registers them.
    /// Columns are grouped by name (case-insensitive); when the same name comes from
    /// two or more distinct lineage IDs, every column in that group is registered
    /// with a qualified "Component.Column" rename.
    /// </summary>
    public void DetectAndRegisterCollisions(
        IEnumerable<(Models.Columns.Column info, string lineageId, string? sourceRefId)> columns)
    {
        // Group columns by name (case-insensitive) to detect collisions
        var grouped = columns
            .Where(col => col.info != null && !string.IsNullOrEmpty(col.info.Name) && !string.IsNullOrEmpty(col.lineageId))
            .GroupBy(col => col.info.Name, StringComparer.OrdinalIgnoreCase)
            .ToList();

        foreach (var group in grouped)
        {
            var allCollisions = group.ToList();

            // A collision exists when the same name is produced under two or more distinct lineage IDs.
            var distinctLineageIds = allCollisions
                .Where(col => !string.IsNullOrEmpty(col.lineageId))
                .GroupBy(col => col.lineageId)
                .ToList();

            // A single lineage ID seen several times under the same name is one column reaching
            // the step by several routes, so it is not treated as a clash. For example, "Id" from
            // lineage 10 twice gives one group and no rename, while "Id" from lineages 10 and 20
            // renames both.
            if (distinctLineageIds.Count >= 2)
            {
                // Create a distinct rename for every colliding output so downstream
                // components see unique names.
                foreach (var col in allCollisions)
                {
                    // Rows with no source reference all qualify as "Unknown", so two such clashing
                    // columns of the same name produce the same qualified identifier and the same
                    // reverse-map key.
                    var componentName = !string.IsNullOrEmpty(col.Item3)
                        ? SsisNameUtilities.GetRawComponentNameFromRefId(col.Item3)
                        : "Unknown";
                    // Each lineage ID is written again for each duplicate row, and the last write
                    // wins in both maps.
                    RegisterCollisionCausingColumn(col.lineageId, componentName, col.info.Name);
                }
            }
        }
    }

    public void RegisterCollisionCausingColumn(string lineageId, string componentName, string outputColumnName)
    {
        // The qualified "Component.Column" identifier is used as the resolved column name.
        var qualifiedColumnIdentifier = BuildQualifiedColumnIdentifier(componentName, outputColumnName);
        // By default the resolved name is the quoted qualified identifier itself, so it can be
        // used directly as a SQL identifier.
        RegisterCollisionCausingColumn(lineageId, componentName, outputColumnName, qualifiedColumnIdentifier);
    }

    /// <summary>
    /// Registers a collision using the upstream-qualified identifier and an explicit resolved name,
    /// so lookups by lineage ID and by <c>"Component.Column"</c> return the same renamed column.
    /// </summary>
    public void RegisterCollisionCausingColumn(string lineageId, string componentName, string outputColumnName, string resolvedColumnName)
    {
        var qualifiedColumnIdentifier = BuildQualifiedColumnIdentifier(componentName, outputColumnName);
        RegisterResolvedCollision(lineageId, qualifiedColumnIdentifier, resolvedColumnName);
    }

    /// <summary>Builds the quoted <c>"Component.Column"</c> identifier used as the reverse-map key.</summary>
    private static string BuildQualifiedColumnIdentifier(string componentName, string outputColumnName)
        => $"\"{componentName}.{NameManipulationUtils.RemoveDoubleQuotes(outputColumnName)}\"";

    /// <summary>
    /// Records a resolved rename against both lookup maps: the lineage id and the
    /// qualified <c>"Component.Column"</c> identifier.
    /// </summary>
    private void RegisterResolvedCollision(string lineageId, string qualifiedColumnIdentifier, string resolvedColumnName)
    {
        // Without a lineage ID a rename could never be looked up, so nothing is recorded, not even
        // the reverse mapping.
        if (string.IsNullOrEmpty(lineageId))
        {
            return;
        }

        // Register by lineage ID
        collisionCausingColumns[lineageId] = resolvedColumnName;

        // Register reverse mapping: "Component.Column" -> resolved name (for tooltips)
        reverseCollisionCausingColumns[qualifiedColumnIdentifier] = resolvedColumnName;
    }

    /// <summary>
    /// Gets the resolved column name for a given original column name and lineage ID.
    /// If the column was renamed due to collision, returns the resolved name.
    /// Otherwise returns the original name.
    /// </summary>
    public string? GetResolvedColumnName(string? originalName, string? lineageId)
    {
        // Check if this column was renamed due to collision
        if (!string.IsNullOrEmpty(lineageId) && collisionCausingColumns.ContainsKey(lineageId))
        {
            return collisionCausingColumns[lineageId];
        }

        // Return original name if not renamed
        return originalName;
    }

    /// <summary>
    /// Gets collision-causing columns with reverse mapping for tooltips.
    /// Maps origin component + column token → renamed column token.
    /// </summary>
    public IReadOnlyDictionary<string, string> GetReverseCollisionCausingColumns()
    {
        // Callers get a read-only wrapper over the live map, so renames registered later still
        // show through it.
        return new ReadOnlyDictionary<string, string>(
            reverseCollisionCausingColumns
        );
    }

    /// <summary>
    /// Gets all effective output columns for a transformation by walking the graph
    /// upstream from the given transformation along the first incoming edge of each node,
    /// collecting output columns at each node until a component that stops the walk-back
    /// is reached.
    /// </summary>
    public virtual IEnumerable<Models.Columns.Column> GetEffectiveOutputColumns(string transformationId
        , bool includeSelfOutputs = true)
    {
        var result = new List<Models.Columns.Column>();
        var tmpNode = dag.Nodes.FirstOrDefault(n => n.Id == transformationId);
        string? fromOutputId = null;
        while (tmpNode != null)
        {
            if (includeSelfOutputs)
            {
                // Outputs of the starting node itself are skipped when includeSelfOutputs is
                // false; line 301 turns it back on, so every upstream node is always collected.
                AddColumnsFromNode(tmpNode, result, fromOutputId);
            }
            // The stopping component's own columns have already been added above, so the walk ends
            // after including them rather than before.
            if (ShouldStopColumnWalkback(tmpNode.Element))
            {
                break;
            }
            // Only the first incoming edge is followed, so for a node with several inputs the
            // columns of just one branch are gathered.
            var edge = dag.Edges.FirstOrDefault(x => x.To == tmpNode);
            if (edge != null)
            {
                // The start output of the edge just crossed limits the next node to the output
                // that actually feeds this path. If the metadata is missing, fromOutputId becomes
                // null and every non-error output of the upstream node is added.
                edge.TryGetMetadata("SSIS_PATH_START", out fromOutputId);
                tmpNode = edge.From;
            }
            else
            {
                tmpNode = null;
            }
            includeSelfOutputs = true;
        }
        return result;
    }

    /// <summary>
    /// Components whose outputs are built from several inputs or reshape their input;
    /// the upstream column walk-back stops at them.
    /// </summary>
    private static readonly HashSet<string> ComponentsThatStopColumnWalkback = new(StringComparer.OrdinalIgnoreCase)
    {
        "Microsoft.UnionAll",
        "Microsoft.Merge",
        "Microsoft.UnPivot",
        "Microsoft.MergeJoin",
        "Microsoft.FuzzyLookup",
        // A Sort outputs only the columns it lists (SsisSortConfigurator strips the inherited ones).
        "Microsoft.Sort"
    };

    internal bool ShouldStopColumnWalkback(DtsxComponent component) =>
        ComponentsThatStopColumnWalkback.Contains(component.ComponentClassID.Value.AsString()!);

    /// <summary>
    /// Checks if a path comes from an error output on the input node.
    /// </summary>
    public bool IsPathFromErrorOutput(DtsxComponent inputNode, DtsxPipelinePath path)
    {
        if (!path.StartId.HasValue)
        {
            return false;
        }

        // A StartId with a null inner value becomes an empty string, which matches only an output
        // whose RefId is also empty.
        var startOutputId = path.StartId.Value?.Value.AsString() ?? "";

        foreach (var output in inputNode.Outputs)
        {
            if (output.IsErrorOut.HasValue &&
                bool.TryParse(output.IsErrorOut.Value?.Value.AsString(), out var isError) &&
                isError && startOutputId == output.RefId.Value.AsString())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Gets the DAG component ID that owns an input with the given RefId, or null if not found.
    /// </summary>
    public string? GetComponentIdForInputRefId(string inputRefId)
    {
        if (string.IsNullOrEmpty(inputRefId))
            return null;

        foreach (var node in dag.Nodes)
        {
            foreach (var input in node.Element.Inputs)
            {
                if (input.RefId.Value?.AsString() == inputRefId)
                    return node.Id;
            }
        }

        return null;
    }

    /// <summary>
    /// Attempts to register an error-output EWI for a component.
    /// Returns <c>true</c> if the component was not yet flagged (caller should add the EWI),
    /// <c>false</c> if it was already flagged.
    /// </summary>
    public bool TryRegisterErrorOutputEwi(string componentId)
        => componentsFlaggedWithErrorOutputEwi.Add(componentId);

    public bool IsFlaggedWithErrorOutputEwi(string componentId)
        => componentsFlaggedWithErrorOutputEwi.Contains(componentId);

    private void AddColumnsFromNode(DagNode<DtsxComponent> node, List<Models.Columns.Column> result, string? sourceOutputRefId = null)
    {
        if (node is null)
        {
            return;
        }

        // When a specific source output is given, only add columns from that output
        if (sourceOutputRefId != null)
        {
            var matchedOutput = node.Element.Outputs.FirstOrDefault(
                o => o.RefId.Value?.AsString() == sourceOutputRefId);
            if (matchedOutput != null && matchedOutput.OutputColumns.HasValue
                && matchedOutput.OutputColumns.Value.Columns.Count > 0)
            {
                AddColumnsFromOutput(matchedOutput, result);
            }
            // With a named source output, nothing else from the node is added even when that
            // output is missing or has no columns.
            return;
        }

        foreach (var output in node.Element.Outputs)
        {

            // Error outputs are skipped only when the textual value is exactly "true"; any other
            // casing or value is treated as a normal output.
            if (output.IsErrorOut.HasValue && output.IsErrorOut.Value?.Value.AsString() == "true")
                continue;

            if (output.OutputColumns.HasValue)
            {
                AddColumnsFromOutput(output, result);
            }
        }
    }


    private void AddColumnsFromOutput(DtsxOutput output, List<Models.Columns.Column> result)
    {
        var outputCols = output.OutputColumns;
        foreach (var col in outputCols.Value.Columns)
        {
            if (col.Name.HasValue)
            {
                var originalName = col.Name.Value?.Value.AsString() ?? string.Empty;
                var lineageId = col.LineageId.Value?.AsString();

                // Apply collision resolution
                var resolvedName = GetResolvedColumnName(originalName, lineageId ?? string.Empty) ?? string.Empty;

                var column =
                    new Models.Columns.Column()
                    {
                        Name = resolvedName,
                        TableColumnReference = resolvedName,
                        DataType = col.DataType.Value?.Value.AsString() ?? string.Empty,
                    };
                result.Add(column);
            }
        }
    }
}
