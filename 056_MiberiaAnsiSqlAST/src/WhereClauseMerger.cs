using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Produces the parenthesized AND-combination of a WHERE clause condition and an extra condition.
    /// </summary>
    public static class WhereClauseMerger
    {
        /// <summary>
        /// Combines the WHERE condition already present on <paramref name="existing"/> (if any) with
        /// <paramref name="extra"/> as <c>(existing-condition) AND (extra)</c>. Returns <paramref name="extra"/>
        /// unchanged when there is no existing clause or it has no condition.
        /// </summary>
        public static SqlExpr MergeCondition(SqlWhereClause existing, SqlExpr extra)
        {
            // A missing clause and a clause without a condition both give back extra itself, with
            // no parentheses added.
            if (existing is null || existing.Condition is null)
            {
                return extra;
            }

            var sql = SqlEmit.Instance;
            // Both sides are wrapped before the AND. An OR inside either condition therefore keeps
            // its own grouping, for example a OR b with c gives (a OR b) AND (c).
            return sql.And(Parenthesize(sql, existing.Condition), Parenthesize(sql, extra), default(Comments));
        }

        /// <summary>
        /// A single-element sequence with no commas yields exactly one parenthesized operand.
        /// </summary>
        private static SqlParenthesizedExpr Parenthesize(SqlEmit sql, SqlExpr expr) =>
            sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(expr), default(Comments));
    }
}
