using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Turns an explicit user-defined join condition (<c>a.X = b.Y AND c.Z = a.W ...</c>) into ordered
/// per-table edge lists.
/// </summary>
internal static class EtlUserDefinedJoinKeys
{
    private const string EqualityOperator = "=";

    /// <summary>
    /// The flat list of column-pair equalities in <paramref name="condition"/>, taken from the decomposition
    /// <see cref="EtlBranchPredicate.DecomposeSourceQualified"/> produces. Equalities under an <c>OR</c>
    /// node are skipped. Returns an empty list when the condition has none (non-equi comparisons, bare
    /// booleans, <c>OR</c>s, IS NULL checks).
    /// </summary>
    internal static List<(string Left, string Right)> KeyPairs(SqlExpr condition, string conditionText)
    {
        List<(string Left, string Right)> pairs = new List<(string Left, string Right)>();
        Collect(pairs, EtlBranchPredicate.DecomposeSourceQualified(condition, conditionText));
        return pairs;
    }

    /// <summary>
    /// Turns <paramref name="pairs"/> (as returned by <see cref="KeyPairs"/>) into ordered per-table
    /// edge lists, resolving each qualifier through <paramref name="sources"/> (a
    /// qualifier → source-table-name map). Pairs between the same two tables are grouped into one edge,
    /// preserving the source order of their key columns; an unqualified operand, or a qualifier not in
    /// the map, resolves to a null table.
    /// </summary>
    internal static IReadOnlyList<ResolvedEdge> ResolveEdges(IReadOnlyList<(string Left, string Right)> pairs,
        IReadOnlyDictionary<string, string> sources)
    {
        List<(string LeftTable, string RightTable, List<string> LeftColumns, List<string> RightColumns)> groups = new List<(string, string, List<string>, List<string>)>();
        foreach ((string left, string right) in pairs)
        {
            (string? leftTable, string leftColumn) = ResolveOperand(left, sources);
            (string? rightTable, string rightColumn) = ResolveOperand(right, sources);
            // Table names match case-insensitively, so "A" and "a" land in one edge; the first
            // pair seen fixes that edge's direction and casing.
            int forward = groups.FindIndex(group => string.Equals(group.LeftTable, leftTable, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(group.RightTable, rightTable, StringComparison.OrdinalIgnoreCase));
            if (forward >= 0)
            {
                groups[forward].LeftColumns.Add(leftColumn);
                groups[forward].RightColumns.Add(rightColumn);
                continue;
            }
            // The reverse lookup runs only when both sides resolve to different tables, so a pair
            // written b.Y = a.X joins the a→b edge with its columns swapped. Unresolved or
            // self-joined pairs never match in reverse.
            int reversed = leftTable is not null && rightTable is not null && !string.Equals(leftTable, rightTable, StringComparison.OrdinalIgnoreCase)
                ? groups.FindIndex(group => string.Equals(group.LeftTable, rightTable, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(group.RightTable, leftTable, StringComparison.OrdinalIgnoreCase))
                : -1;
            if (reversed >= 0)
            {
                groups[reversed].LeftColumns.Add(rightColumn);
                groups[reversed].RightColumns.Add(leftColumn);
                continue;
            }
            // A null table is stored as-is despite the non-null field type; two unresolved
            // operands group together because string.Equals treats two nulls as equal.
            groups.Add((leftTable!, rightTable!, new List<string> { leftColumn }, new List<string> { rightColumn }));
        }
        // Edges come out in the order their first pair appeared, and each edge's column lists stay
        // aligned by index.
        return groups.Select(group => new ResolvedEdge(group.LeftTable, group.LeftColumns, group.RightTable, group.RightColumns)).ToList();
    }

    private static (string? Table, string Column) ResolveOperand(string operand, IReadOnlyDictionary<string, string> sources)
    {
        // The last dot splits qualifier from column, so "db.t.X" looks up "db.t" in the map and
        // keeps "X".
        int separator = operand.LastIndexOf('.');
        // Zero covers a leading dot: ".X" has no qualifier, so it stays unqualified with the whole
        // text as the column.
        if (separator <= 0)
        {
            return (null, operand);
        }
        string column = operand.Substring(separator + 1);
        return sources.TryGetValue(operand.Substring(0, separator), out string? tableName)
            ? (tableName, column)
            : (null, column);
    }

    private static void Collect(List<(string Left, string Right)> pairs, Snowflake.SnowConvert.Testbed.Contracts.PredicateNode node)
    {
        // Returning before the children are visited drops every equality under an OR, including
        // ones nested in an AND inside it.
        if (node is null || string.Equals(node.Kind, "or", StringComparison.OrdinalIgnoreCase))
        {
            return;
        }
        if (node.Children is not null)
        {
            foreach (Snowflake.SnowConvert.Testbed.Contracts.PredicateNode child in node.Children)
            {
                Collect(pairs, child);
            }
        }
        // Only atoms with exactly "=" and two column operands yield a pair; a comparison against a
        // literal lists fewer columns and is skipped.
        if (node.Kind != "atom" || !string.Equals(node.Operator, EqualityOperator, StringComparison.Ordinal)
            || node.Columns is null)
        {
            return;
        }
        List<string> columns = node.Columns.ToList();
        if (columns.Count == 2)
        {
            pairs.Add((columns[0], columns[1]));
        }
    }

    /// <summary>
    /// The two column lists of one user-declared equi-join, attributed to the edge's own tables: the
    /// recorded <c>a.X = b.Y</c> pairs resolved, in source order, into one ordered column list per side.
    /// </summary>
    internal sealed record ResolvedEdge(
        string LeftTable,
        List<string> LeftColumns,
        string RightTable,
        List<string> RightColumns);
}
