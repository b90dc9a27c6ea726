using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

/*
 * <summary>
 * Records an ANSI filter predicate as a branch (kind SOURCE_FILTER) and as
 * constant rows.
 * </summary>
 */
internal static class EtlSourceFilterPredicates
{
    /// <summary>
    /// The branch kind a source filter records under.
    /// </summary>
    internal const string SourceFilterKind = "SOURCE_FILTER";

    // The columns a row filter references, from the same decomposition the
    // predicate tree is built over.
    internal static IReadOnlyList<string> ReferencedColumns(SqlExpr condition)
    {
        return EtlBranchPredicate.ReferencedColumns(EtlBranchPredicate.DecomposeBare(condition, RenderText(condition)));
    }

    /// <summary>
    /// Records the condition as one SOURCE_FILTER branch plus its constant rows,
    /// resolving columns over <paramref name="columns"/>, or by their written name
    /// through <paramref name="byWritten"/> when it is given.
    /// </summary>
    internal static void AddSourceFilter(MiningObjectRecord record, SqlExpr condition, IReadOnlyList<ResolvedColumnRef> columns, IReadOnlyDictionary<string, ResolvedColumnRef>? byWritten = null)
    {
        var text = RenderText(condition);
        var tree = byWritten == null
            ? EtlBranchPredicate.DecomposeQualified(condition, text, columns)
            : EtlBranchPredicate.DecomposeWrittenQualified(condition, text, byWritten);
        // The branch index is the count before adding, so indices run 0, 1, 2 in insertion order.
        record.Branches.Add(new BranchRecord(record.Branches.Count, SourceFilterKind, 0, text, columns, tree));
        foreach (var constant in ConstantPredicates(tree, columns))
        {
            record.ConstantPredicates.Add(constant);
        }
    }

    // Walks the tree and emits a constant-predicate row for each atom that compares
    // one column against literal values without a parameter. Column references are
    // matched against the given references; a column that matches none still
    // records, with the reference as written and an empty table.
    private static IEnumerable<ConstantPredicateRecord> ConstantPredicates(PredicateNode? node, IReadOnlyList<ResolvedColumnRef> columns)
    {
        if (node == null)
        {
            yield break;
        }
        if (node.Children != null)
        {
            foreach (var child in node.Children)
            {
                foreach (var constant in ConstantPredicates(child, columns))
                {
                    yield return constant;
                }
            }

            yield break;
        }
        // Only leaf atoms with literal values and no parameter become constant rows; parameterised
        // comparisons are skipped.
        if (node.Kind != "atom" || node.Parameter != null || node.Values == null)
        {
            yield break;
        }
        if (node.Columns is not { } atomColumns)
        {
            yield break;
        }
        // Atoms over no column or over more than one column are skipped; a row describes exactly
        // one column.
        if (atomColumns.FirstOrDefault() is not { } atomColumn || atomColumns.Skip(1).Any())
        {
            yield break;
        }
        var match = Match(atomColumn, columns);
        // An unmatched column still records, using the name as written and an empty table.
        yield return new ConstantPredicateRecord(match?.Table ?? string.Empty, match?.Column ?? atomColumn, node.Operator, node.Values.ToList()) { Operands = node.Operands?.ToList() };
    }

    // A column reference the source wrote either as `table.column` or as a bare
    // column; the first case-insensitive match wins.
    private static ResolvedColumnRef? Match(string atomColumn, IReadOnlyList<ResolvedColumnRef> columns)
    {
        foreach (var column in columns)
        {
            // A qualified match (table.column) is tried across all references before any bare-name
            // match.
            if (column.Table != null && string.Equals($"{column.Table}.{column.Column}", atomColumn, StringComparison.OrdinalIgnoreCase))
            {
                return column;
            }
        }

        ResolvedColumnRef? byLeaf = null;
        foreach (var column in columns)
        {
            if (!string.Equals(column.Column, atomColumn, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            // An unqualified match wins outright over a qualified one.
            if (column.Table == null)
            {
                return column;
            }
            // Among qualified references with the matching leaf name, the first one seen is kept
            // as the fallback.
            byLeaf ??= column;
        }

        return byLeaf;
    }

    // The predicate text as the condition prints itself, with no surrounding
    // whitespace.
    private static string RenderText(SqlExpr condition)
    {
        // A null printout becomes an empty string, so the branch text is never null.
        return NodePrinter.PrettyPrint(condition)?.Trim() ?? string.Empty;
    }
}
