namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// One identifiable claim an enrichment entry carries: the thing it claims to
/// know about. Multi-valued by design — a column-scoped enrichment entry
/// (ColumnEnrichmentEntry) yields one claim per declared constraint (an
/// inferred_enum claim, an null_fraction_override claim) because they cover
/// independent domains and so are not mutually exclusive.
/// </summary>
/// <param name="Key">
/// Claim identity — everything except the per-contributor value. Two entries
/// may speak the same field of the same thing only if their keys match
/// (example: 'enum|DBO.ORDERS|STATUS').
/// </param>
/// <param name="Signature">Invariant-culture rendering of the claimed VALUE. Equality is decided on the signature, never the JSON text.</param>
/// <param name="Label">Human-readable banner fragment.</param>
internal readonly record struct ConflictClaim(string Key, string Signature, string Label);
