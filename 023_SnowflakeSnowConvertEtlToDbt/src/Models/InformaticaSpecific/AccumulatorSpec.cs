namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
/// <summary>
/// How to implement an accumulator column—one whose expected value is derived
/// from the previous row's computed value across the entire result set.
/// <para>
/// A typical shape is a PowerCenter Expression variable with an inline
/// predicate, such as <c>IIF(Var &lt; 2000, Var + 1, Var)</c>.  Each row adds
/// <c>IncrementText</c> to the previous row's value when the predicate selects
/// the incrementing branch.
/// </para>
/// </summary>
/// <param name="ConditionText">The conditional predicate text.  Empty when no
/// predicate applies, in which case every row uses
/// <see cref="IncrementText"/>.</param>
/// <param name="IncrementText">The amount added to the previous row's value.</param>
/// <param name="IncrementOnTrueBranch">true iff the increment applies
/// when the predicate holds (the shape
/// <c>IIF(Var &lt; 2000, Var, Var + 1)</c> sets this <c>false</c>).</param>
/// <param name="StickyLookupCache">true when the column's history is seeded
/// from a lookup cache.</param>
/// <param name="StickyHit">The cache entry's hit policy when
/// <paramref name="StickyLookupCache"/> is set.</param>
public record AccumulatorSpec(
    string ConditionText,
    string IncrementText,
    bool IncrementOnTrueBranch,
    bool StickyLookupCache = false,
    StickyLookupHit StickyHit = StickyLookupHit.FirstNonEmpty);
