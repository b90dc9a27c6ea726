using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

#nullable enable

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

/// <summary>
/// Represents primary identity and structural metadata for a procedure.
/// </summary>
public sealed record ProcedureInventory
{
    /// <summary>
    /// Schema version indicating which per-procedure fields are populated.
    /// Bumped to 1.2 in Phase 9 to formalise the nested-procedure-call propagation
    /// fields. Bumped to 1.4 in Phase 10 (target_fqn populated). Bumped to 1.5 in
    /// Phase 9.2 to reconcile authored vs generated nested-procedure call edges.
    /// </summary>
    public const string CurrentSchemaVersion = "1.5";

    /// <summary>
    /// Gets the unique, deterministically generated procedure identifier.
    /// </summary>
    [JsonPropertyName("procedure_id")]
    public required string ProcedureId { get; init; }

    /// <summary>
    /// Gets the fully qualified procedure name from SQL scripts.
    /// </summary>
    [JsonPropertyName("procedure_fqn")]
    public required string ProcedureFqn { get; init; }

    /// <summary>
    /// Gets the fully qualified name of the procedure converted to Snowflake
    /// (schema-level result contract v1). Optional phase-10 addition.
    /// </summary>
    [JsonPropertyName("target_fqn")]
    public string? TargetFqn { get; init; }

    /// <summary>
    /// Gets the source dialect detected from conversion metadata or file patterns.
    /// </summary>
    [JsonPropertyName("source_dialect")]
    public required string SourceDialect { get; init; }

    /// <summary>
    /// Gets the source checksum for the procedure text. Optional for phase-8 additive evolution.
    /// </summary>
    [JsonPropertyName("source_checksum")]
    public string? SourceChecksum { get; init; }

    /// <summary>
    /// Gets the revision that produced the immutable analysis. Optional for phase 8 reports.
    /// </summary>
    [JsonPropertyName("analysis_revision")]
    public string? AnalysisRevision { get; init; }

    /// <summary>
    /// Gets the version of the optional baseline registry used during analysis.
    /// </summary>
    [JsonPropertyName("baseline_revision")]
    public string? BaselineRevision { get; init; }

    /// <summary>
    /// Gets the current revision of the analysis; analysis revision plus any baseline changed for this procedure.
    /// </summary>
    [JsonPropertyName("final_revision")]
    public string? FinalRevision { get; init; }

    /// <summary>
    /// Gets the canonical path relative to the unit test collection root.
    /// </summary>
    [JsonPropertyName("source_file_path")]
    public required string SourceFilePath { get; init; }

    /// <summary>
    /// Gets the canonical path relative to the converted/procedures root when a converted artifact is known.
    /// </summary>
    [JsonPropertyName("converted_file_path")]
    public string? ConvertedFilePath { get; init; }

    /// <summary>
    /// Gets the inventory schema version so downstream tools can distinguish older artefacts.
    /// </summary>
    [JsonPropertyName("schema_version")]
    public string SchemaVersion { get; init; } = CurrentSchemaVersion;

    /// <summary>
    /// Gets the nested stored-procedure CALL targets detected in this procedure's source
    /// (from the SCAI inner source registry). Phase 9 propagation field. Emitted as an
    /// empty array when no nested calls were detected.
    /// </summary>
    [JsonPropertyName("nested_call_targets")]
    public List<string> NestedCallTargets { get; init; } = [];

    /// <summary>
    /// Gets the inventory IDs of nested procedures that this procedure calls, resolved via
    /// FQN match against the inventory. Optional phase-9 addition; emitted as an empty array
    /// when no nested calls were detected or none resolved to inventory entries.
    /// </summary>
    [JsonPropertyName("nested_call_ids")]
    public List<string> NestedCallIds { get; init; } = [];

    /// <summary>
    /// Gets whether any nested stored-procedure CALL was detected in this procedure's source.
    /// Derived from <see cref="NestedCallTargets"/> so it is always consistent with the list.
    /// </summary>
    [JsonPropertyName("nested_calls_present")]
    public bool NestedCallsPresent => this.NestedCallTargets.Count > 0;

    /// <summary>
    /// Gets the ISO timestamp describing when the inventory row was written.
    /// </summary>
    [JsonPropertyName("generated_at")]
    public required string GeneratedAt { get; init; }

    /// <summary>
    /// Gets the tree of nodes representing the structural blocks of the procedure.
    /// </summary>
    [JsonPropertyName("nodes")]
    public required List<CoverableNode> Nodes { get; init; }

    /// <summary>
    /// Gets the converted-output nodes (parsed from the Snowflake result code). Phase-8 additive
    /// optional field.
    /// </summary>
    [JsonPropertyName("converted_nodes")]
    public List<CoverableNode> ConvertedNodes { get; init; } = [];
}

/// <summary>
/// Represents coverage results for one procedure.
/// </summary>
public sealed record ProcedureReport
{
    /// <summary>
    /// Gets the unique ID matched to the procedure's inventory entry.
    /// </summary>
    [JsonPropertyName("procedure_id")]
    public required string ProcedureId { get; init; }

    /// <summary>
    /// Gets the procedure fully qualified name.
    /// </summary>
    [JsonPropertyName("procedure_fqn")]
    public required string ProcedureFqn { get; init; }

    /// <summary>
    /// Gets the source file path relative to the unit test collection root.
    /// </summary>
    [JsonPropertyName("source_file_path")]
    public string? SourceFilePath { get; init; }

    /// <summary>
    /// Gets the procedure checksum carried from the immutable metadata report for traceability.
    /// </summary>
    [JsonPropertyName("source_checksum")]
    public string? SourceChecksum { get; init; }

    /// <summary>
    /// Gets the identity matching status from command manifest correlation.
    /// </summary>
    [JsonPropertyName("identity_status")]
    public string IdentityStatus { get; init; } = "unverified";

    /// <summary>
    /// Gets the output path relative to the converted/procedures root.
    /// </summary>
    [JsonPropertyName("converted_file_path")]
    public string? ConvertedFilePath { get; init; }

    /// <summary>
    /// Gets the nested stored-procedure CALL targets propagated from the inventory.
    /// </summary>
    [JsonPropertyName("nested_call_targets")]
    public IReadOnlyList<string> NestedCallTargets { get; init; } = Array.Empty<string>();

    /// <summary>
    /// Gets whether any nested stored-procedure CALL was detected in this procedure's source.
    /// Mirrors <see cref="NestedCallTargets"/> and lets downstream tooling fast-tag the common case
    /// without re-deriving from list length.
    /// </summary>
    [JsonPropertyName("nested_calls_present")]
    public bool NestedCallsPresent => this.NestedCallTargets.Count > 0;

    /// <summary>
    /// Gets channel-specific limitations that a consumer must respect when reading this report.
    /// </summary>
    [JsonPropertyName("coverage_caveats")]
    public IReadOnlyList<string> CoverageCaveats { get; init; } = Array.Empty<string>();

    /// <summary>
    /// Gets the converted channel, combining metadata analysis with any statement-level trace.
    /// </summary>
    [JsonPropertyName("converted")]
    public required CoverageView Converted { get; init; }

    /// <summary>
    /// Gets the source channel. If metadata is absent, the link must remain diagnostic only.
    /// </summary>
    [JsonPropertyName("source")]
    public required CoverageView Source { get; init; }
}

/// <summary>
/// Represents the entries read from a registry together with the IDs that were refused.
/// </summary>
internal sealed record RegistryReadResult(IReadOnlyList<ScaiRegistryEntry> Entries, IReadOnlyList<string> RefusedIds);
