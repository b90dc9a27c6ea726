using Snowflake.SnowConvert.Testbed.Contracts;
namespace Miberia.Snow.Assessment.Testbed;
/// <summary>
/// A single column assignment recorded from an INSERT .. VALUES or UPDATE .. SET entry.
///
/// <para>Contract: <c>schema/assignment_f*.avsc</c>. See that file for the authoritative
/// schema.</para>
/// </summary>
public sealed record AssignmentRecord(
    /// <summary>Target table of the statement (schema-qualified verbatim when available).</summary>
    string Table,
    /// <summary>Column receiving the value.</summary>
    string Column,
    /// <summary>Verbatim raw value text, e.g. <c>DATE '2024-01-01'</c> or <c>ARRAY_CONSTRUCT(3, 5, 8)</c>.</summary>
    string Value)
{
    /// <summary>
    /// One of the <see cref="ValueKinds"/> constants — a stable category of the value,
    /// absent when the producer had no positive class to apply.
    /// </summary>
    public string? ValueKind { get; init; }

    /// <summary>
    /// Structured AST of the value — verbatim <see cref="Value"/> in node form for
    /// scalar literals and casts; absent for expressions the parser cannot
    /// faithfully structure (function calls, conditionals).
    /// </summary>
    public ValueNode? ValueExpression { get; init; }

    /// <summary>
    /// When <see cref="ValueKind"/> is <c>expression</c>: the input columns the expression
    /// references (e.g. <c>EFF_DT || '00'</c> → <c>["EFF_DT"]</c>), in occurrence order. Lets an
    /// envelope reasoner learn which column pair a derived-column envelope spans.
    /// </summary>
    public IReadOnlyList<string>? DependsOn { get; init; }

    /// <summary>
    /// Channel A provenance: the source table (the one in front of <c>WHERE</c>) of the SELECT
    /// this row was assembled through (<c>INSERT INTO t SELECT … FROM src WHERE …</c> or
    /// <c>CREATE … AS/CLONE src WHERE …</c>). Absent for <c>VALUES</c> rows, UPDATE, and the
    /// bare <c>INSERT … SELECT …</c> form; those fall back to channel B (branch-selected).
    /// </summary>
    public string? SourceTable { get; init; }

    /// <summary>
    /// Channel A provenance: the column of <see cref="SourceTable"/> this row's value is drawn
    /// from — resolved through the source SELECT's lineage: a pass-through keeps its own name, an
    /// alias maps to the referenced column, and an expression lists the columns it references in
    /// <see cref="DependsOn"/>. Absent when <see cref="SourceTable"/> is absent, when the source
    /// is an aggregate / expression-list projection, or when this target column is itself an
    /// expression or constant.
    /// </summary>
    public string? SourceColumn { get; init; }
}
