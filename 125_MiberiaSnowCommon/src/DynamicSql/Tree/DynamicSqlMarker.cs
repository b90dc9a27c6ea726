using System.Collections.Generic;

namespace Miberia.Snow.Common.DynamicSql.Tree;

/// <summary>
/// A marker from the marked text; its children hold the nested literals and markers in source
/// order.
/// </summary>
internal sealed class DynamicSqlMarker : DynamicSqlNode
{
    public List<DynamicSqlNode> Children { get; } = new();

    /// <summary>
    /// Identifier parsed from the marker text.
    /// </summary>
    public int Id { get; init; }

    /// <summary>
    /// Marker name captured from the marker head; empty when the marker has none.
    /// </summary>
    public string Name { get; init; } = string.Empty;

    /// <summary>
    /// Leading blanks written before this marker in the marked text; -1 when unknown.
    /// </summary>
    public int LeadingWhitespace { get; init; } = -1;

    /// <summary>
    /// Trailing blanks written after this marker in the marked text; -1 when unknown.
    /// </summary>
    public int TrailingWhitespace { get; init; } = -1;

    /// <summary>
    /// True when this record is an unresolved marker.
    /// </summary>
    public bool IsUnresolved { get; init; }

    /// <summary>
    /// True when this record wraps branch body content.
    /// </summary>
    public bool IsBranchWrap { get; init; }

    /// <summary>
    /// True when this record is a bare variable hint.
    /// </summary>
    public bool IsBareVarHint { get; init; }

    /// <summary>
    /// The printed form of this marker's inner content when it was kept as text
    /// rather than parsed into children; <c>null</c> otherwise.
    /// </summary>
    public string? OriginalInnerText { get; set; }

    /// <summary>
    /// True when parsing had to recover stray or misaligned markers inside or
    /// around this marker.
    /// </summary>
    public bool HasSalvagedMarkers { get; set; }

    /// <summary>
    /// True when the recorded position of this marker does not match its
    /// source position.
    /// </summary>
    public bool IsSiblingDisplaced { get; set; }

    /// <summary>
    /// <c>ReplaceText</c> attributes carried onto this marker, used when code is
    /// synthesized.
    /// </summary>
    public string? ReplaceSearchText { get; init; }

    /// <summary>
    /// The replacement half of the ReplaceText pair; null when the marker carries no ReplaceText.
    /// </summary>
    public string? ReplaceReplacementText { get; init; }

    public override TResult Accept<TResult>(IDynamicSqlNodeVisitor<TResult> visitor) =>
        visitor.VisitMarker(this);

    public override void Accept(IDynamicSqlNodeAction action) => action.VisitMarker(this);
}
