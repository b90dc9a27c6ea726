using System.Collections.Concurrent;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Collects the built testbed objects and returns them in ordinal name order, so the output is byte stable.
/// </summary>
internal sealed class TestbedStateAccumulator
{
    /// <summary>
    /// Bags take adds from parallel builders without locking but keep no order, so every read
    /// sorts.
    /// </summary>
    private readonly ConcurrentBag<TestbedTableState> _tables = new();
    private readonly ConcurrentBag<TestbedConstraintSourceState> _constraintSources = new();

    /// <summary>Adds one built table.</summary>
    public void AddTable(TestbedTableState table) => _tables.Add(table);

    /// <summary>Adds one built constraint source.</summary>
    public void AddConstraintSource(TestbedConstraintSourceState constraintSource) => _constraintSources.Add(constraintSource);

    /// <summary>Returns the tables in ordinal name order.</summary>
    public IReadOnlyList<TestbedTableState> ToTableList() => Ordered(_tables, table => table.Object);

    /// <summary>Returns the constraint sources in ordinal name order.</summary>
    public IReadOnlyList<TestbedConstraintSourceState> ToConstraintSourceList() => Ordered(_constraintSources, proc => proc.Object);

    /// <summary>
    /// Ordinal comparison keeps the order independent of culture; equal names keep whatever order
    /// the bag enumerates.
    /// </summary>
    private static IReadOnlyList<T> Ordered<T>(ConcurrentBag<T> bag, Func<T, string> name) =>
        [.. bag.OrderBy(name, StringComparer.Ordinal)];
}
