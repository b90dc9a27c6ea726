using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec;

/// <summary>
/// JSON-serializable report of a build-time enrichment pass, emitted by
/// <c>testbed spec enrich</c>. It shows what the discovery pass wrote into the state file
/// so the user can see the introspected facts and tighten them into the contract.
/// </summary>
/// <param name="JsonSchemaVersion">Contract freeze number for this diff JSON shape.</param>
/// <param name="Proposed">Number of mutations the pass proposed.</param>
/// <param name="Applied">Mutations that were written into the state file.</param>
/// <param name="Skipped">Mutations skipped because the spec pinned that value explicitly.</param>
/// <param name="StatePath">Absolute path to the state file that was written.</param>
/// <param name="Warnings">Non-fatal discovery warnings.</param>
/// <param name="FactReport">Non-executable DDL fact dispositions. Omitted from JSON when null.</param>
public sealed record EnrichmentDiff(
    [property: JsonPropertyName("json_schema_version")] int JsonSchemaVersion,
    [property: JsonPropertyName("proposed")] int Proposed,
    [property: JsonPropertyName("applied")] IReadOnlyList<EnrichmentChange> Applied,
    [property: JsonPropertyName("skipped")] IReadOnlyList<EnrichmentChange> Skipped,
    [property: JsonPropertyName("state_path")] string StatePath,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)][property: JsonPropertyName("warnings")] IReadOnlyList<string>? Warnings = null,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)][property: JsonPropertyName("fact_report")] IReadOnlyList<ContractFactReport>? FactReport = null);

/// <summary>
/// One fact that could not be turned into an executable constraint, with the reason it was kept
/// out; Rows is left out of the JSON when null, while Table stays in as a null value.
/// </summary>
public sealed record ContractFactReport(
    [property: JsonPropertyName("object")] string Object,
    [property: JsonPropertyName("table")] string? Table,
    [property: JsonPropertyName("columns")] IReadOnlyList<string> Columns,
    [property: JsonPropertyName("kind")] string Kind,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)][property: JsonPropertyName("rows")] string? Rows,
    [property: JsonPropertyName("reason")] string Reason,
    [property: JsonPropertyName("source_evidence")] string SourceEvidence);

/// <summary>
/// One enrichment mutation: a value written (or skipped) against a column or object in the
/// state file.
/// </summary>
/// <param name="Type">Mutation kind.</param>
/// <param name="Table">Dotted object path the mutation belongs to.</param>
/// <param name="Column">Column the mutation applies to, or null for an object-level mutation.</param>
/// <param name="Detail">Human-readable before/after detail for the mutation.</param>
/// <param name="SourceEvidence">DDL source anchors that produced this mutation (may be empty).</param>
public sealed record EnrichmentChange(
    [property: JsonPropertyName("type")] string Type,
    [property: JsonPropertyName("table")] string Table,
    [property: JsonPropertyName("column")] string? Column,
    [property: JsonPropertyName("detail")] string Detail,
    [property: JsonPropertyName("source_evidence")] string SourceEvidence);
