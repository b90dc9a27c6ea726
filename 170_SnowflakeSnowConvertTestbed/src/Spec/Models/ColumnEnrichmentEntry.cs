using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// One column's enrichment declaration: inferred_enum values the column must
/// include, must_include rows, a null fraction override, a derivation and a
/// value bound.
/// </summary>
/// <param name="Table">Fully qualified table name the enrichment binds to.</param>
/// <param name="Column">Column name within the table.</param>
/// <param name="InferredEnum">Column's valid string values per the external model. Null/empty → none.</param>
/// <param name="MustInclude">JSON array of {"column","value"} pairs the coverage must include. Null/empty → none.</param>
/// <param name="NullFractionOverride">Target fraction of rows that must be NULL. Null → none.</param>
/// <param name="SourceEvidence">Human-readable provenance (e.g. 'agent:column-profiler'). Preserved verbatim.</param>
/// <param name="Derivation">Opaque derivation spec. The campaign lane derives NOTHING additive; the coverage generation lane interprets it.</param>
/// <param name="ValueBound">Expression-aware numeric/length bound for a column derived via round(expr(sum(from_column)), places).</param>
internal sealed record ColumnEnrichmentEntry([property: JsonRequired] string Table, [property: JsonRequired] string Column, IReadOnlyList<string> InferredEnum, IReadOnlyList<string> MustInclude, double? NullFractionOverride, string SourceEvidence, ColumnDerivationEntry? Derivation = null, ColumnValueBoundEntry? ValueBound = null) : IConflictSource
{
  /// <summary>
  /// Expands the enrichment into its conflict claims: one per declared constraint.
  /// Pure function of the record.
  /// </summary>
  public IEnumerable<ConflictClaim> ConflictClaims()
  {
    // A null or empty list yields no claim, since both mean none. Values join
    // in declared order, so the same set in another order is a different signature and reads as a
    // conflict.
    if (InferredEnum is { Count: > 0 })
    {
      yield return
        new ConflictClaim(
          Key:
            $"enum|{ConflictSignature.Norm(Table)}|{ConflictSignature.Norm(Column)}",
          Signature:
            string.Join(ConflictSignature.Us, InferredEnum),
          Label:
            $"{"inferred_enum"} for {Table}.{Column}");
    }

    // Invariant culture keeps the decimal point fixed, so 0.25 renders as "0.25" on every machine
    // and equal fractions compare equal.
    if (NullFractionOverride is { } nfo)
    {
      yield return
        new ConflictClaim(
          Key:
            $"nfo|{ConflictSignature.Norm(Table)}|{ConflictSignature.Norm(Column)}",
          Signature:
            nfo.ToString(System.Globalization.CultureInfo.InvariantCulture),
          Label:
            $"{"null_fraction_override"} for {Table}.{Column}");
    }

    // The source column is normalised but the expression is compared as its serialized JSON, so
    // equivalent expressions written differently still conflict.
    if (Derivation is { } deriv)
    {
      yield return
        new ConflictClaim(
          Key:
            $"derivation|{ConflictSignature.Norm(Table)}|{ConflictSignature.Norm(Column)}",
          Signature:
            $"{ConflictSignature.Norm(deriv.FromColumn)}{ConflictSignature.Us}{System.Text.Json.JsonSerializer.Serialize(deriv.Expression)}",
          Label:
            $"{"derivation"} for {Table}.{Column}");
    }

    if (ValueBound is { } vb)
    {
      yield return
        new ConflictClaim(
          Key:
            $"value_bound|{ConflictSignature.Norm(Table)}|{ConflictSignature.Norm(Column)}",
          Signature:
            $"{vb.Min}{ConflictSignature.Us}{vb.Max}{ConflictSignature.Us}{vb.MaxLength?.ToString(System.Globalization.CultureInfo.InvariantCulture)}",
          Label:
            $"{"value_bound"} for {Table}.{Column}");
    }
  }
}
