using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Testbed.Spec;
using Snowflake.SnowConvert.Testbed.Spec.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>
/// Machine-readable enrichment artifact: the changes applied and skipped by an
/// enrichment run, together with the validation totals.
/// </summary>
/// <param name="SchemaVersion">view-artifact schema version</param>
/// <param name="Ready">readiness flag of the artifact</param>
/// <param name="Counts">totals across all gate dimensions</param>
/// <param name="Applied">changes that were applied</param>
/// <param name="Skipped">changes that were skipped</param>
/// <param name="Warnings">warnings raised while computing the changes</param>
/// <param name="Scope">present only when the run was scoped</param>
internal sealed record EnrichmentView(
    [property: JsonPropertyName("schema_version")] int SchemaVersion,
    [property: JsonPropertyName("ready")] bool Ready,
    [property: JsonPropertyName("counts")] ValidationCounts Counts,
    [property: JsonPropertyName("applied")] IReadOnlyList<EnrichmentChange> Applied,
    [property: JsonPropertyName("skipped")] IReadOnlyList<EnrichmentChange> Skipped,
    [property: JsonPropertyName("warnings")] IReadOnlyList<string> Warnings,
    [property: JsonPropertyName("scope")]
    [property: JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] UnsolvedViewScope? Scope = null)
{
    /// <summary>
    /// This envelope always carries schema version 1 and ready set to true; only the counts are
    /// taken from the report.
    /// </summary>
    public static EnrichmentView From(EnrichmentDiff diff, ValidationReport report, UnsolvedViewScope? scope = null) =>
        new(1, true, report.Counts, diff.Applied, diff.Skipped,
            diff.Warnings ?? Array.Empty<string>(), scope);
}
