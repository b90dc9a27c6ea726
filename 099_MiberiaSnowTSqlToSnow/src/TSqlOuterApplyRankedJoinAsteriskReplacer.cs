/*
 * Rewrites a qualified asterisk that reads from a ranked APPLY source so that the source's
 * synthetic key columns are left out of its output. KeyCount asks ApplyOuterOrderRankedJoinBuilder
 * to find such a source among the context's ancestors and returns the number of key columns it
 * reports. Both IsApplicable and NewNode call KeyCount, so a non-zero count is what selects a
 * node. NewNode builds an EXCLUDE call over the key column names and attaches it to the asterisk
 * through Sf.SelectAsterisk.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlQualifiedAsterisk, Miberia.AnsiSql.AST.SqlExpr, Miberia.Snow.TSqlToSnow.TSqlToSnowContext>;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Hides the synthetic key columns of a ranked APPLY source from a qualified asterisk over it
    /// by adding an <c>EXCLUDE</c> of those columns.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOuterApplyRankedJoinAsteriskReplacer : TSqlSingleReplaceAstDelegate<SqlQualifiedAsterisk, SqlExpr, TSqlToSnowContext>
    {
        /// <inheritdoc />
        public override PriorityLevel SCPriority => PriorityLevel.P10;

        /// <inheritdoc />
        protected override bool IsApplicable(SqlQualifiedAsterisk node, TSqlToSnowContext ctx)
            => KeyCount(node, ctx) > 0;

        /// <inheritdoc />
        protected override SqlExpr NewNode(SqlQualifiedAsterisk node, TSqlToSnowContext ctx)
        {
            int keyCount = KeyCount(node, ctx);

            // This repeats the applicability check; with no keys the asterisk is returned
            // unchanged.
            if (keyCount == 0)
            {
                return node;
            }

            var exclusions = new List<SqlArgumentBase>();

            // Keys are numbered from 1 through keyCount inclusive. For example, keyCount 2
            // produces two arguments, named by KeyColumnName(1) and KeyColumnName(2).
            for (int key = 1; key <= keyCount; key++)
            {
                exclusions.Add(Sql.Argument(
                    Sql.SingleNameExpr(ApplyOuterOrderRankedJoinBuilder.KeyColumnName(key))));
            }

            var excludeExpr = Sql.FunctionExpr(
                Sql.SingleNameExpr("EXCLUDE"),
                Sql.ArgumentList(exclusions));

            return Sf.SelectAsterisk(node, excludeExpr);
        }

        private static int KeyCount(SqlQualifiedAsterisk node, TSqlToSnowContext ctx)
        {
            // The bool result is ignored. Only the out count is used, and it alone decides whether
            // the asterisk is rewritten.
            ApplyOuterOrderRankedJoinBuilder.TryFindRankedApply(node,
                ApplyOuterOrderRankedJoinBuilder.Ancestors(ctx.GetParents()),
                ctx.ItemInstance, out int keyCount);

            return keyCount;
        }
    }
}
