using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Rewrites a top-level DELETE when Oracle <c>table PARTITION (name)</c> was stripped but
    /// <see cref="OraPartitionContext"/> still has a bound predicate. Merges the partition WHERE
    /// with the DELETE WHERE when present; otherwise sets WHERE to the partition predicate.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDeleteStatementReplacer : OraTopLevelQueryReplaceAstDelegate<SqlDeleteStatement, SqlDeleteStatement>
    {
        /// <summary>
        /// Late priority lets earlier passes strip PARTITION and rebuild the statement before the
        /// predicate is recovered.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(SqlDeleteStatement node, OraToSnowContext context)
        {
            // Only DELETEs that still carry a partition predicate, on the node or on the original
            // Oracle node, are rewritten.
            return FindRecoverablePredicate(node, context) != null;
        }

        protected override bool ReplaceTopLevel(SqlDeleteStatement node, OraToSnowContext ctx, out SqlDeleteStatement result)
        {
            result = node;
            SqlExpr predicate = FindRecoverablePredicate(node, ctx);
            if (predicate == null)
                return false;

            // Any partition extension still on the FROM clause is removed so it cannot appear in
            // Snowflake output.
            SqlFromClause stripped = OraPartitionRecovery.StripPartitionExtension(node.GetFromClause(), ctx);
            // An existing WHERE is kept and merged with the partition predicate, so the delete's
            // own filter still applies.
            SqlWhereClause mergedWhere = Sql.WhereClause(
                Miberia.AnsiSql.AST.WhereClauseMerger.MergeCondition(node.Where.HasValue ? node.Where.Value : null, predicate));

            result = node.Copy((Option<SqlFromClause>)stripped, (Option<SqlWhereClause>)mergedWhere, null, ctx);

            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.OraPartitionCursorLoopRecovered, CommentPos.Below);
            return true;
        }

        private static SqlExpr FindRecoverablePredicate(SqlDeleteStatement node, OraToSnowContext ctx)
        {
            SqlExpr predicate = node.GetDecorationRecoverablePartitionPredicate(ctx.ItemInstance);
            if (predicate != null)
                return predicate;
            // Phase 2 DELETE copies can drop the column decoration when From/Where are replaced
            // without passing the source node's decorations. Check ReplaceState.OriginalNode (the
            // pre-traversal Oracle DELETE) — present for every delete, not only row-id cursor loops.
            if (!(ctx.OriginalNode is SqlDeleteStatement src))
                return null;
            // Falls back to the pre-traversal node when later copies have lost the decoration.
            return src.GetDecorationRecoverablePartitionPredicate(ctx.ItemInstance);
        }
    }
}
