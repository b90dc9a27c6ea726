namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// Lookups are built once from the given state, so later changes to that state are not seen.
/// </summary>
internal sealed class GenerateParents
{
    /// <summary>Parent tables indexed by their case-insensitive logical name.</summary>
    private readonly Dictionary<string, TestbedTableState> _tablesByName;
    /// <summary>
    /// Window bindings map a child to its parents; a child with no binding gets an empty sequence.
    /// </summary>
    private readonly ILookup<string, string> _windowParentsByChild;

    /// <summary>
    /// Captures the immutable source table inventory to answer repeated parent lookups cheaply.
    /// </summary>
    public GenerateParents(TestbedState state)
    {
        // Only TABLE objects qualify; when names repeat ignoring case, the first occurrence is
        // kept.
        _tablesByName = state.Tables
            .Where(table => string.Equals(table.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase))
            .GroupBy(table => table.Object, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(group => group.Key, group => group.First(), StringComparer.OrdinalIgnoreCase);

        // A child with several bindings keeps all of its parents, in binding order.
        _windowParentsByChild = state.TemporalWindowBindings.ToLookup(
            binding => binding.ChildTable,
            binding => binding.ParentTable,
            StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns upstream parents required by the selected table's generation transform.
    /// </summary>
    public IReadOnlyList<TestbedTableState> Of(TestbedTableState table)
    {
        // Self-references are dropped to avoid a table depending on itself. Names with no matching
        // TABLE are skipped. Each parent appears once, at its first position, with foreign keys
        // before join parents and then window parents.
        return
        [
            .. table.ForeignKeyParentNames()
                .Concat(table.RowScopedJoinParentNames())
                .Concat(_windowParentsByChild[table.Object])
                .Where(name => !string.Equals(name, table.Object, StringComparison.OrdinalIgnoreCase))
                .Select(name => _tablesByName.GetValueOrDefault(name))
                .OfType<TestbedTableState>()
                .Distinct<TestbedTableState>(ReferenceEqualityComparer.Instance),
        ];
    }
}
