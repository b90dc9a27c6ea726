/*
 * Wraps a plus or minus operand of a concatenation in parentheses, so the additive expression
 * stays grouped as its own operand in the output. IsApplicable lets the rewrite run only when at
 * least one side is additive, and NewNode then copies the concatenation with each side passed
 * through the helper.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Expressions
{
    internal static class TdConcatenationAdditiveOperand
    {
        private static SqlEmit Sql => SqlEmit.Instance;

        /// <summary>
        /// Only SqlPlus and SqlMinus count as additive; any other node type gives false.
        /// </summary>
        internal static bool IsAdditive(SqlExpr operand) =>
            operand is SqlPlus || operand is SqlMinus;

        /// <summary>
        /// Returns null rather than the operand when it is not additive, so only additive sides
        /// receive a wrapped node.
        /// </summary>
        internal static SqlExpr? ParenthesizeIfAdditive(SqlExpr operand)
        {
            if (!IsAdditive(operand))
                return null;
            return Sql.ParenthesizedExpr(new List<SqlExpr>
            {
                operand
            });
        }
    }

    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdConcatenationArithmeticOperandReplacer
        : TdSingleReplaceAstDelegate<SqlConcatenation, SqlExpr, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(SqlConcatenation node, T12ToSnowReplacerContext context) =>
            base.IsApplicable(node, context)
                && (TdConcatenationAdditiveOperand.IsAdditive(node.Left)
                    || TdConcatenationAdditiveOperand.IsAdditive(node.Right));

        protected override SqlExpr NewNode(SqlConcatenation node, T12ToSnowReplacerContext ctx)
        {
            // Each side goes through the helper on its own, so for a + b || 'x' the left becomes
            // (a + b) and the right is passed as null.
            return node.Copy(
                TdConcatenationAdditiveOperand.ParenthesizeIfAdditive(node.Left),
                TdConcatenationAdditiveOperand.ParenthesizeIfAdditive(node.Right),
                ctx);
        }
    }
}
