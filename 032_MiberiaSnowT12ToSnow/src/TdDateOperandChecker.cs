using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Provides logic to determine if an <see cref="SqlExpr"/> should be treated as a date operand
    /// in T12 → Snowflake translations, taking into account metadata (<see cref="AddMonthsResultKind"/>)
    /// and symbol resolution via the <see cref="T12ToSnowReplacerContext"/>.
    /// </summary>
    public static class TdDateOperandChecker
    {
        /// <summary>
        /// Determines whether the specified <see cref="SqlExpr"/> represents a date operand.
        /// This method first checks the <see cref="AddMonthsResultKind"/> metadata recorded for the node.
        /// If the kind is unknown, it falls back to resolving the operand's symbol type using the
        /// provided <see cref="T12ToSnowReplacerContext"/>.
        /// </summary>
        /// <param name="operand">The <see cref="SqlExpr"/> operand to check.</param>
        /// <param name="ctx">The <see cref="T12ToSnowReplacerContext"/> used for symbol resolution.</param>
        /// <returns><c>true</c> if the operand is determined to be a date; otherwise, <c>false</c>.</returns>
        public static bool IsDateOperand(SqlExpr operand, T12ToSnowReplacerContext ctx)
        {
            // Recorded metadata is checked before type resolution, so a Date or NotDate mark
            // overrides the resolved type.
            var kind = TdDecorations.GetAddMonthsResultKind(operand, ctx.ItemInstance);

            switch (kind)
            {
                case AddMonthsResultKind.Date:
                    return true;
                case AddMonthsResultKind.NotDate:
                    return false;
            }

            // Only reached when the metadata is neither Date nor NotDate.
            var symbolType = ctx.TypeSolver.GetType(operand, key => ctx.SymbolResolver.GetSymbol(key));

            // An unresolved type counts as not a date.
            return symbolType != null && symbolType.Value == SqlType.Date;
        }
    }
}
