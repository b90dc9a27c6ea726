using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Extracts partition metadata from a <see cref="SqlCreateTable"/> node — its
    /// <c>PARTITION BY [RANGE_N] (col [BETWEEN … AND … [EACH …]] [, …])</c> primary-index option.
    /// </summary>
    public static class TdPartitionExtensions
    {
        /// <summary>
        /// Returns the table's leading range-partition column (as rendered, e.g.
        /// <c>tran_date</c>), its range spec (e.g.
        /// <c>BETWEEN DATE '2024-01-01' AND DATE '2026-12-31' EACH INTERVAL '1' MONTH</c>)
        /// and its structured bounds (kind, lower, upper, interval),
        /// or <c>null</c> when the table has no RANGE_N partition clause.
        /// </summary>
        public static (string Column, string Range, PartitionBoundKind Kind, string Lower, string Upper, string Interval)? GetRangePartition(this SqlCreateTable node)
        {
            // Only the first RANGE_N level found is reported; later levels and later partition
            // options are ignored.
            foreach (ISqlCreateTableOption option in node.CreateTableOptions)
            {
                if (option is not TdIndexDefinitionOrPartitionOption tdOption)
                {
                    continue;
                }
                if (tdOption.Value is not TdPartitionBy partitionClause)
                {
                    continue;
                }

                foreach (TdPartitioningLevel level in partitionClause.PartitioningLevel)
                {
                    // Levels that are not RANGE_N expressions, such as CASE_N, are skipped.
                    if (level is not TdPartitionByExpr byExpr || byExpr.Expr is not TdRangeN range)
                    {
                        continue;
                    }

                    (PartitionBoundKind kind, string lower, string upper, string interval) = range.GetStructuredBounds();
                    // The column is the rendered test expression, so an expression rather than a
                    // plain name comes back as its text.
                    string column = SqlPredicateRenderExtensions.RenderInline(range.TestExpr);
                    return (column, SqlPredicateRenderExtensions.RenderInline(range), kind, lower, upper, interval);
                }
            }

            return null;
        }
    }
}
