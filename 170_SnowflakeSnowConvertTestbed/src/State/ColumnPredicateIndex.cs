/*
 * Groups mined predicates from constraint sources by normalized table and column, so lookups match
 * names the way IdentifierNormalizer compares them. The constructor fills the index once, and On
 * only reads it.
 */
using Snowflake.SnowConvert.Testbed.Emit;

namespace Snowflake.SnowConvert.Testbed.State;

internal sealed class ColumnPredicateIndex
{
    private readonly Dictionary<(string Table, string Column), List<MinedPredicate>> _byColumn = new();

    public ColumnPredicateIndex(IEnumerable<TestbedConstraintSourceState> sources)
    {
        // Sorting sources ordinally makes each list's order independent of input order. The index
        // is taken before filtering, so it still matches the predicate's position in
        // source.Predicates.
        foreach (MinedPredicate predicate in sources
                     .OrderBy(source => source.Object, StringComparer.Ordinal)
                     .SelectMany(source => source.Predicates.Select(
                         (predicate, index) => new MinedPredicate(source.Object, index, predicate))))
        {
            // Predicates with a null or empty table are never indexed.
            if (predicate.Predicate.Table is { Length: > 0 } table)
            {
                Add(Key(table, predicate.Predicate.Column), predicate);
            }
        }
    }

    /// <summary>
    /// Unknown keys yield an empty list rather than null.
    /// </summary>
    public IReadOnlyList<MinedPredicate> On(string table, string column)
        => _byColumn.TryGetValue(Key(table, column), out List<MinedPredicate>? values)
            ? values
            : [];

    private static (string Table, string Column) Key(string table, string column)
        => (IdentifierNormalizer.NormalizeForComparison(table), IdentifierNormalizer.NormalizeForComparison(column));

    private void Add((string Table, string Column) key, MinedPredicate predicate)
    {
        if (!_byColumn.TryGetValue(key, out List<MinedPredicate>? values))
        {
            values = [];
            _byColumn[key] = values;
        }

        values.Add(predicate);
    }
}

internal sealed record MinedPredicate(string Object, int Index, ProcedurePredicateState Predicate)
{
    /// <summary>
    /// For example, Object "p1" and Index 2 give "p1:predicates[2]".
    /// </summary>
    public string Evidence => $"{Object}:predicates[{Index}]";
}
