namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Signature-building primitives shared by the rule groups. Values pass
/// through Norm (invariant uppercase) and are joined with separator chars, so
/// every comparison is decided by string ordinal equality on a canonical form.
/// </summary>
internal static class ConflictSignature
{
  /// <summary>Unit separator — joins fields of one logical value inside a signature.</summary>
  internal const char Us = '\u001F';

  /// <summary>Record separator — delimits items in the SampleTuples signature.</summary>
  internal const char Rs = '\u001E';

  /// <summary>Canonical form of a name/value for signatures and keys.</summary>
  internal static string Norm(string value) => value.ToUpperInvariant();
}
