using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Testing.Coverage.Alignment;

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

/// <summary>
/// Re-parse-free carrier for a SCAI-discovered coverable node. A SCAI run can emit
/// thousands of coverable_nodes per procedure; these carriers keep SCAI's own structural
/// discovery result (type, tree wiring, full raw span, classification-relevant raw text)
/// as the run's single source of truth, so alignment and classification run directly on
/// the discovery pass's source parse.
/// </summary>
internal sealed class SourceCoverableNode
{
    [JsonPropertyName("node_type")]
    public string NodeType { get; set; }

    /// <summary>
    /// Position of the parent inside the same node list; null marks a root.
    /// </summary>
    [JsonPropertyName("parent_index")]
    public int? ParentIndex { get; set; }

    [JsonPropertyName("depth")]
    public int Depth { get; set; }

    /// <summary>
    /// Part of the node's id, together with procedure id and node type, so changing it changes
    /// every downstream key.
    /// </summary>
    [JsonPropertyName("offset")]
    public int Offset { get; set; }

    [JsonPropertyName("start_line")]
    public int StartLine { get; set; }

    [JsonPropertyName("start_column")]
    public int StartColumn { get; set; }

    [JsonPropertyName("end_line")]
    public int EndLine { get; set; }

    [JsonPropertyName("end_column")]
    public int EndColumn { get; set; }

    [JsonPropertyName("predicate")]
    public string? Predicate { get; set; }

    [JsonPropertyName("target_tables")]
    public List<string> TargetTables { get; set; } = new();

    [JsonPropertyName("source_text")]
    public string? SourceText { get; set; }

    [JsonPropertyName("parse_failed")]
    public bool ParseFailed { get; set; }

    /// <summary>
    /// Converts SCAI's structurally-discovered nodes into the run's common
    /// <see cref="CoverableNode"/> projection, resolving <see cref="ParentIndex"/> positions
    /// into the same deterministic <see cref="NodeIdGenerator"/> ids downstream coverage
    /// aggregation keys on. <see cref="CoverableNode.TranspiledPattern"/> and
    /// <see cref="CoverableNode.AlignmentConfidence"/> stay unset here.
    /// </summary>
    public static List<CoverableNode> ToCoverableNodes(
        IReadOnlyList<SourceCoverableNode> nodes,
        string procedureId)
    {
        // All ids are built first so that a parent's id can be looked up by index, whatever order
        // parents and children appear in.
        var ids = nodes.Select(node => NodeIdGenerator.GenerateId(
            procedureId, node.Offset, node.NodeType)).ToList();
        // The output keeps the input order and length, so index i in the result still corresponds
        // to index i in nodes.
        return nodes.Select((node, i) => node.ToCoverableNode(ids[i], node.ParentIdIn(ids))).ToList();
    }

    /// <summary>
    /// Target table names are unquoted and lowercased here so later comparisons match regardless of
    /// how the source quoted or cased them.
    /// </summary>
    private CoverableNode ToCoverableNode(string id, string? parentId) => new()
    {
        Id = id,
        NodeType = NodeType,
        ParentId = parentId,
        Depth = Depth,
        StartLine = StartLine,
        StartColumn = StartColumn,
        EndLine = EndLine,
        EndColumn = EndColumn,
        Predicate = Predicate,
        TargetTables = TargetTables.Select(IdentifierExtractor.StripQuotesAndLower).ToList(),
        SourceText = SourceText,
        TranspiledPattern = null,
        AlignmentConfidence = null,
        ParseFailed = ParseFailed
    };

    /// <summary>
    /// An index outside the list throws instead of yielding a null parent, so a bad index fails the
    /// whole conversion.
    /// </summary>
    private string? ParentIdIn(List<string> ids) =>
        ParentIndex is { } index ? ids[index] : null;
}
