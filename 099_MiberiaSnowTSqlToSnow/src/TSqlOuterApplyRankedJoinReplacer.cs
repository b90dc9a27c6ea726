using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlJoinedTable, Miberia.AnsiSql.AST.SqlTableReference, Miberia.Snow.TSqlToSnow.TSqlToSnowContext>;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Rewrites an APPLY over a ranked source as a join on the key/rank columns; when no such
    /// join can be built, emits a LEFT OUTER JOIN over the apply source and flags it.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOuterApplyRankedJoinReplacer : TSqlSingleReplaceAstDelegate<SqlJoinedTable, SqlTableReference, TSqlToSnowContext>
    {
        /// <inheritdoc />
        public override PriorityLevel SCPriority => PriorityLevel.P10;

        /// <inheritdoc />
        protected override bool IsApplicable(SqlJoinedTable node, TSqlToSnowContext ctx)
            => KeyCount(node, ctx) > 0;

        /// <inheritdoc />
        protected override SqlTableReference NewNode(SqlJoinedTable node, TSqlToSnowContext ctx)
        {
            // Returns the node unchanged when the join is not an apply clause with a right-hand
            // reference, because there is no source to rewrite.
            if (node.Join is not TSqlCrossOuterApplyClause apply || !apply.TableReference2.HasValue)
            {
                return node;
            }

            // The key count is computed again rather than reused from IsApplicable; IsApplicable
            // required it to be greater than zero.
            int keyCount = KeyCount(node, ctx);
            var join = ApplyOuterOrderRankedJoinBuilder.TryBuild(node, keyCount, ctx.ItemInstance);

            if (join != null)
            {
                // Only the join part is replaced, and the rest of the joined table is copied over.
                return node.Copy(null, join, ctx);
            }

            // No ranked join could be built: emit a LEFT OUTER JOIN over the apply source.
            var primaryFallback = Sql.NaturalQualifiedJoin(
                partitionBy: null,
                natural: null,
                type: Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left), true),
                tableReference2: apply.TableReference2.Value);

            // When the original node is an apply clause, the issue is attached with reference to
            // that clause so it points at the source construct.
            if (ctx.OriginalNode is SqlJoinedTable { Join: TSqlCrossOuterApplyClause originalApply })
            {
                EwiProcessor.AddEwiDecoration(primaryFallback, originalApply, ctx, IssueName.QualifiedJoinUnsupported);
            }
            else
            {
                EwiProcessor.AddEwiDecoration(primaryFallback, ctx, IssueName.QualifiedJoinUnsupported);
            }

            return node.Copy(null, primaryFallback, ctx);
        }

        /// <summary>
        /// Counts the ranked key columns for this joined table in its ancestor context; zero means
        /// the replacer does not apply.
        /// </summary>
        private static int KeyCount(SqlJoinedTable node, TSqlToSnowContext ctx)
        {
            return ApplyOuterOrderRankedJoinBuilder.RankedKeyCount(node,
                ApplyOuterOrderRankedJoinBuilder.Ancestors(ctx.GetParents()), 0, ctx.ItemInstance);
        }
    }
}
