using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Cross-table derivation group record: declares that multiple tables
/// must be populated from the same tuple family. Carried verbatim from external
/// model into the coverage spec.
/// </summary>
/// <param name="GroupId">Unique identifier for this correlated group — scopes every per-table claim inside it.</param>
/// <param name="Tables">Member tables with their per-table customisation.</param>
/// <param name="TupleColumns">Ordered columns that drive tuple generation across all tables in the group.</param>
/// <param name="SampleTuples">Exact value tuples; each inner list is parallel to TupleColumns.</param>
/// <param name="Repeat">How many copies of each distinct tuple to write. Total rows per table = SampleTuples.Count × Repeat.</param>
internal sealed record CorrelatedGroupEntry([property: JsonRequired] string GroupId, [property: JsonRequired] IReadOnlyList<CorrelatedGroupTableEntry> Tables, [property: JsonRequired] IReadOnlyList<string> TupleColumns, [property: JsonRequired] IReadOnlyList<IReadOnlyList<string>> SampleTuples, [property: JsonRequired] int Repeat) : IConflictSource
{

  /// <summary>
  /// One claim for the whole group, keyed by GroupId. The signature covers the
  /// tuple columns in declared order, the repeat count and the sample tuples.
  /// </summary>
  public IEnumerable<ConflictClaim> ConflictClaims()
  {
    // GroupId is used as given, not passed through Norm, so group ids differing only in case are
    // separate keys and never conflict.
    var key =
      $"cg|{GroupId}";

    // The literal '|' between sections is safe only if values never contain it. With columns A,B,
    // repeat 2 and tuples (1,x),(2,y), fields join with Us and tuples with Rs: "A␟B|2|1␟x␞2␟y".
    // Column and tuple order count.
    var signature =
      $"{string.Join(ConflictSignature.Us, TupleColumns)}"
        + $"|{Repeat}"
        + $"|{string.Join(ConflictSignature.Rs, SampleTuples.Select(t => string.Join(ConflictSignature.Us, t)))}";

    // Member tables are left out of the signature, so groups that differ only in Tables do not
    // conflict.
    return
    [
      new ConflictClaim(
        Key:
          key,
        Signature:
          signature,
        Label:
          $"correlated_group '{GroupId}'")
    ];
  }
}
