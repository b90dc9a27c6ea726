using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The closed reference shape of an ETLKEY output expression (the join/lookup
/// carrier the generated source values must land on): pure carrier
/// concatenation, <c>Source.Column</c>, with optional TRIM wrappers. Every
/// piece is named — never positional.
/// </summary>
/// <param name="IsPassThrough">KEYMAP.EKEY alone — equality is the whole contract.</param>
/// <param name="Carriers">Source-column references, declaration order (may repeat).</param>
/// <param name="Literals">String-literal operands between the concatenated reference halves.</param>
/// <param name="Rejected">Every carrier appearing in a rejected piece (function/cast/arithmetic/subquery).</param>
/// <param name="ReadColumns">Carriers read by the expression for the substring-divergence reject; empty when the expression carries no divergent substring operation.</param>
/// <param name="TrimsCarriers">Every carrier is wrapped in a TRIM; false when the shape is untrimmed or mixed.</param>
/// <param name="IsEvaluable">True when the expression is ONLY the closed evaluable shape — projections resolving to source references joined by side-effect-free operators.</param>
internal sealed record EtlKeyExpressionShape(
    bool IsPassThrough,
    IReadOnlyList<string> Carriers,
    IReadOnlyList<string> Literals,
    IReadOnlyList<string> Rejected,
    IReadOnlyList<string> ReadColumns,
    bool TrimsCarriers,
    bool IsEvaluable = true)
{
    /// <summary>
    /// Each positional parameter is redeclared as an init property so with-expressions can replace
    /// single pieces of the shape.
    /// </summary>
    public bool IsPassThrough { get; init; } = IsPassThrough;
    public IReadOnlyList<string> Carriers { get; init; } = Carriers;
    public IReadOnlyList<string> Literals { get; init; } = Literals;
    public IReadOnlyList<string> Rejected { get; init; } = Rejected;
    public IReadOnlyList<string> ReadColumns { get; init; } = ReadColumns;
    public bool TrimsCarriers { get; init; } = TrimsCarriers;
    /// <summary>
    /// Defaults to true, so a shape built without this argument counts as evaluable.
    /// </summary>
    public bool IsEvaluable { get; init; } = IsEvaluable;
}
