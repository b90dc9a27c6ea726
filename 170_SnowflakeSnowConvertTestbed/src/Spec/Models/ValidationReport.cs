using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Companion <c>validation.json</c> emitted at the partial-support gate. A report that could not complete the FK-gap pass
/// carries <c>FkGapCheckSuppressed: true</c>; a fully-attempted pass carries <c>FkGapCheckSuppressed: false</c>.
/// </summary>
public sealed record ValidationReport(
    [property: JsonPropertyName("json_schema_version")] int JsonSchemaVersion,
    [property: JsonPropertyName("ready"), JsonIgnore(Condition = JsonIgnoreCondition.Never)] bool Ready,
    [property: JsonPropertyName("counts")] ValidationCounts Counts,
    [property: JsonPropertyName("fk_gaps")] IReadOnlyList<FkGapIssue> FkGaps,
    [property: JsonPropertyName("type_conflicts")] IReadOnlyList<TypeConflictIssue> TypeConflicts,
    [property: JsonPropertyName("unsatisfied_constraints")] IReadOnlyList<UnsatisfiedConstraintIssue> UnsatisfiedConstraints,
    [property: JsonPropertyName("overlaps")] IReadOnlyList<OverlapIssue> Overlaps,
    [property: JsonPropertyName("fk_gap_check_suppressed"), JsonIgnore(Condition = JsonIgnoreCondition.Never)] bool FkGapCheckSuppressed = false);

/// <summary>Per-class tallies for a <see cref="ValidationReport"/>.</summary>
public sealed record ValidationCounts(
    [property: JsonPropertyName("total"), JsonIgnore(Condition = JsonIgnoreCondition.Never)] int Total,
    [property: JsonPropertyName("blocking"), JsonIgnore(Condition = JsonIgnoreCondition.Never)] int Blocking,
    [property: JsonPropertyName("advisory"), JsonIgnore(Condition = JsonIgnoreCondition.Never)] int Advisory,
    [property: JsonPropertyName("enrichment_fixable"), JsonIgnore(Condition = JsonIgnoreCondition.Never)] int EnrichmentFixable,
    [property: JsonPropertyName("structural"), JsonIgnore(Condition = JsonIgnoreCondition.Never)] int Structural,
    [property: JsonPropertyName("fk_gaps"), JsonIgnore(Condition = JsonIgnoreCondition.Never)] int FkGaps,
    [property: JsonPropertyName("type_conflicts"), JsonIgnore(Condition = JsonIgnoreCondition.Never)] int TypeConflicts,
    [property: JsonPropertyName("unsatisfied_constraints"), JsonIgnore(Condition = JsonIgnoreCondition.Never)] int UnsatisfiedConstraints,
    [property: JsonPropertyName("overlaps"), JsonIgnore(Condition = JsonIgnoreCondition.Never)] int Overlaps);

/// <summary>An enrichment-fixable remediation descriptor — whether the finding can be fixed via a typed enrichment,
/// the enrichment target type and a one-line hint.</summary>
public sealed record Remediation(
    [property: JsonPropertyName("enrichment_fixable"), JsonIgnore(Condition = JsonIgnoreCondition.Never)] bool EnrichmentFixable,
    [property: JsonPropertyName("enrichment_type")] string? EnrichmentType,
    [property: JsonPropertyName("hint")] string Hint)
{
    /// <summary>Sentinel for issues no classifier claimed (<c>enrichment_fixable=false</c>).</summary>
    public static readonly Remediation Unmapped = new(EnrichmentFixable: false, EnrichmentType: null, Hint: string.Empty);
}
