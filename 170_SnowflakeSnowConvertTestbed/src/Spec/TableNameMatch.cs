namespace Snowflake.SnowConvert.Testbed.Spec;

using Snowflake.SnowConvert.Testbed.State;

/// <summary>The outcome of looking a table name up in a resolver, together with the table(s) it named.</summary>
/// <param name="Kind">How the lookup resolved; see <see cref="TableNameMatchKind" />.</param>
/// <param name="Candidates">Every table the lookup named — the single bound table for
/// <see cref="TableNameMatchKind.Bound" />, the colliding tables for an ambiguous outcome, the empty set otherwise.</param>
/// <remarks>
/// Declared <see langword="internal" />: the lookup is an implementation detail of the run's emit pass, and the resolved
/// <see cref="TestbedTableState" /> it carries is emit state that must not reach the public API.
/// </remarks>
internal readonly record struct TableNameMatch(
    TableNameMatchKind Kind,
    IReadOnlyList<TestbedTableState> Candidates)
{
    /// <summary>The bound table: present exactly when <see cref="Kind" /> is <see cref="TableNameMatchKind.Bound" />.</summary>
    public TestbedTableState? Table => Kind is TableNameMatchKind.Bound ? Candidates[0] : null;
}
