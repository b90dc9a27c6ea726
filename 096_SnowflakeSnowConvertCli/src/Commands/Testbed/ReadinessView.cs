using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Testbed.Spec.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>
/// Machine-readable readiness artifact for external consumers: the full
/// <see cref="ValidationReport"/> (its <c>json_schema_version</c> machine
/// contract unchanged) wrapped in a versioned envelope.
/// </summary>
/// <param name="SchemaVersion">view-artifact schema version</param>
/// <param name="JsonSchemaVersion">the embedded report's machine-contract version</param>
/// <param name="Ready">true when the validate gate passes</param>
/// <param name="Counts">totals across all gate dimensions</param>
/// <param name="FkGaps">per-FK physical integrity gaps</param>
/// <param name="TypeConflicts">key type-compatibility conflicts</param>
/// <param name="UnsatisfiedConstraints">generation-blocking unsupported constraints</param>
/// <param name="Overlaps">live-table claims differing from the model</param>
/// <param name="Scope">
/// Present only when the run was scoped (<c>--object</c> / <c>--schema</c>):
/// the scoped diagnostic view. <c>ready</c> reflects the unfiltered gate, so
/// scoped findings here are informational and do NOT explain
/// <c>testbed_blocked</c> — consult the unscoped readiness view.
/// </param>
internal sealed record ReadinessView(
    [property: JsonPropertyName("schema_version")] int SchemaVersion,
    [property: JsonPropertyName("json_schema_version")] int JsonSchemaVersion,
    [property: JsonPropertyName("ready")] bool Ready,
    [property: JsonPropertyName("counts")] ValidationCounts Counts,
    [property: JsonPropertyName("fk_gaps")] IReadOnlyList<FkGapIssue> FkGaps,
    [property: JsonPropertyName("type_conflicts")] IReadOnlyList<TypeConflictIssue> TypeConflicts,
    [property: JsonPropertyName("unsatisfied_constraints")] IReadOnlyList<UnsatisfiedConstraintIssue> UnsatisfiedConstraints,
    [property: JsonPropertyName("overlaps")] IReadOnlyList<OverlapIssue> Overlaps,
    [property: JsonPropertyName("scope")] UnsolvedViewScope? Scope = null)
{
    /// <summary>View-artifact schema version for this envelope.</summary>
    public const int CurrentSchemaVersion = 1;

    /// <summary>
    /// Both version numbers are emitted: SchemaVersion is this envelope's constant and
    /// JsonSchemaVersion is copied from the report, so each can change without the other.
    /// </summary>
    public static ReadinessView From(ValidationReport report, UnsolvedViewScope? scope = null) =>
        new(CurrentSchemaVersion, report.JsonSchemaVersion, report.Ready, report.Counts,
            report.FkGaps, report.TypeConflicts, report.UnsatisfiedConstraints, report.Overlaps, scope);
}
