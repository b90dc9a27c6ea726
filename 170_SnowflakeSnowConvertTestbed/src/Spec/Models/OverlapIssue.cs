using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// A join- or grouping-key mismatch that PBT can reach by construction: the same column reachable
/// through both sides of an equi-join predicate (or inside a grouping expression) with different
/// <see cref="LeftType"/> / <see cref="RightType"/> declared types — <c>INTEGER = VARCHAR</c>,
/// <c>DATE = TIMESTAMP_TZ</c>. Only declared types are decided here, which is why these are
/// warnings and never "always fails" findings.
/// </summary>
public sealed record OverlapIssue : IAnnotatableIssue<OverlapIssue>
{
    /// <summary>The finding's identifier.</summary>
    [JsonPropertyName("id")]
    public string Id { get; init; } = string.Empty;

    /// <summary><see cref="OverlapIssueKinds.JoinTypeMismatch"/> or <see cref="OverlapIssueKinds.ImplicitGroupingConversion"/>.</summary>
    [JsonPropertyName("kind")]
    public string Kind { get; init; } = string.Empty;

    /// <summary>
    /// <c>warning</c>: the query compiles, but Snowflake applies an implicit conversion — and the
    /// join can then silently fail to match or scan, the grouping silently fuses, or the compile
    /// turns into an error once the <em>deployed</em> column types differ. <c>info</c>: a promoted
    /// utility-type issue. Never "always fails" — the declared types alone do not decide that.
    /// </summary>
    [JsonPropertyName("severity")]
    public string Severity { get; init; } = string.Empty;

    /// <summary>
    /// Which object holds the mismatching column: the <c>db.schema.table</c> for a join side,
    /// <c>db.schema.table::VIEW</c> for a constructible dynamic table, <c>db.schema::FUNCTION</c> /
    /// <c>::PROCEDURE</c> / <c>::CLASS</c> for a utility-method parameter.
    /// </summary>
    [JsonPropertyName("object")]
    public string Object { get; init; } = string.Empty;

    /// <summary>The left join side's qualified table, or the object id for a single-sided finding.</summary>
    [JsonPropertyName("left_table")]
    public string LeftTable { get; init; } = string.Empty;

    /// <summary>The unqualified column(s) on the left side — one entry per join key / grouping term.</summary>
    [JsonPropertyName("left_columns")]
    public IReadOnlyList<string> LeftColumns { get; init; } = [];

    /// <summary>The right join side's qualified table; empty for grouping findings (one object, one side).</summary>
    [JsonPropertyName("right_table")]
    public string RightTable { get; init; } = string.Empty;

    /// <summary>The right side's column(s) — the partner of <see cref="LeftColumns"/> key by key.</summary>
    [JsonPropertyName("right_columns")]
    public IReadOnlyList<string> RightColumns { get; init; } = [];

    /// <summary>The left column's declared PBT type (raised display form).</summary>
    [JsonPropertyName("left_type")]
    public string LeftType { get; init; } = string.Empty;

    /// <summary>The right column's declared PBT type.</summary>
    [JsonPropertyName("right_type")]
    public string RightType { get; init; } = string.Empty;

    /// <summary>
    /// The SQL expression where the implicit conversion lands. The finding names the compared type(s).
    /// </summary>
    [JsonPropertyName("expression")]
    public string Expression { get; init; } = string.Empty;

    /// <summary>
    /// Remediation: which assets to re-shape.
    /// </summary>
    [JsonPropertyName("remediation")]
    public Remediation Remediation { get; init; } = Remediation.Unmapped;

    /// <summary>Human-readable explanation: the conversion, and what it silently changes.</summary>
    [JsonPropertyName("detail")]
    public string Detail { get; init; } = string.Empty;

    /// <summary>
    /// Returns a copy with only Severity and Remediation replaced; the ids, tables, columns, types,
    /// expression and detail stay as found, so annotating a finding never alters what was detected.
    /// The record's value equality means the copy compares unequal to the original whenever either
    /// annotation changes.
    /// </summary>
    public OverlapIssue WithAnnotation(string severity, Remediation remediation)
        => this with { Severity = severity, Remediation = remediation };
}
