using Snowflake.SnowConvert.Testbed.Spec.Models;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// The result of checking one fill against one branch predicate.
///
/// <para><paramref name="Operator"/> and <paramref name="OperandValues"/> carry
/// the decided atom — the relational shape actually evaluated over the pinned
/// column.</para>
/// </summary>
internal readonly record struct FillCheck(
    FillVerdict Verdict,
    string? Operator,
    IReadOnlyList<string> OperandValues)
{
    /// <summary>
    /// A check with the given verdict, an empty operator and no operands.
    /// </summary>
    internal static FillCheck Undecided(FillVerdict verdict) => new(verdict, string.Empty, []);
}
