/*
 * Rewrites window specifications in the T12-to-Snow translation; MEF exports it as an AST
 * delegate, and the base class calls NewNode for each SqlWindowSpecification node. NewNode adds
 * ORDER BY 1 when a frame has no ordering. For a partitioned window whose ordering has a reset
 * expression, it either appends a new_dynamic_part partition column and drops the reset, or
 * empties the reset and attaches a warning. IsResetWhenClauseTransformationSupported makes that
 * choice using the enclosing select and the imported helper.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdWindowFunctionSpecificationReplacer : TdSingleReplaceAstDelegate<SqlWindowSpecification, SqlWindowSpecification, T12ToSnowReplacerContext>
    {
        private const string NewDynamicPart = "new_dynamic_part";

        /// <summary>
        /// With AllowDefault set, MEF passes null here when no IResetWhenHelper export is
        /// available.
        /// </summary>
        internal readonly IResetWhenHelper ResetWhenHelper;

        [ImportingConstructor]
        public TdWindowFunctionSpecificationReplacer([Import(AllowDefault = true)] IResetWhenHelper resetWhenHelper)
        {
            this.ResetWhenHelper = resetWhenHelper;
        }

        protected override SqlWindowSpecification NewNode(SqlWindowSpecification node, T12ToSnowReplacerContext ctx)
        {
            SqlWindowSpecification sqlWindowSpecification = node;
            // Only an ordering that carries a reset expression marks the select as having RESET WHEN.
            if (node.OrderByClause.HasValue && node.OrderByClause.Value is TdWindowOrderBy { Expression.HasValue: true })
                ctx.SelectHasResetWhenClause = true;
            // A frame with no ordering gets the constant sort key ORDER BY 1; for example, ROWS
            // UNBOUNDED PRECEDING alone becomes ORDER BY 1 ROWS UNBOUNDED PRECEDING.
            if (!node.OrderByClause.HasValue && node.FrameClause.HasValue)
                sqlWindowSpecification = node.Copy(orderByClause: new Option<ISqlWindowOrdering>(Sql.OrderBy(new SequenceBuilder<SqlOrderByValue, SqlComma>()
                {
                    Sql.OrderDirection(Sql.LiteralExpr(Sql.Literal((LiteralValue)1)))
                }.Build())));
            bool flag;
            // This branch requires an ORDER BY, so the ORDER BY 1 step above cannot have run and
            // sqlWindowSpecification still equals node.
            if (node.PartitionClause.HasValue && node.OrderByClause.Value is TdWindowOrderBy && ((TdWindowOrderBy)node.OrderByClause.Value).Expression.HasValue)
            {
                TdWindowOrderBy orderByClause = (TdWindowOrderBy)node.OrderByClause.Value;
                flag = this.IsResetWhenClauseTransformationSupported(ctx, orderByClause);
                if (flag)
                {
                    // In the supported case, PARTITION BY a becomes PARTITION BY a,
                    // new_dynamic_part, and the ordering is rebuilt from its criteria alone, which
                    // leaves the reset expression out.
                    List<SqlExpr> partitionElements = node.PartitionClause.Value.GetPartitionElements().ToList();
                    partitionElements.Add(Sql.SingleNameExpr(Sql.Ident("new_dynamic_part")));
                    SqlWindowPartitionClause sqlWindowPartitionClause = Sql.WindowPartitionClause(new bool?(), new SequenceBuilder<SqlExpr, SqlComma>((Sequence<SqlExpr, SqlComma>)partitionElements).Build(), new bool?());
                    sqlWindowSpecification = sqlWindowSpecification.Copy(partitionClause: new Option<ISqlWindowPartitioning>(sqlWindowPartitionClause), orderByClause: new Option<ISqlWindowOrdering>(Sql.OrderBy(node.OrderByClause.Value.GetOrderingCriteria())));
                }
                else
                {
                    // In the unsupported case, the ordering is kept but its reset expression is
                    // replaced by an empty expression.
                    var orderByCopy = orderByClause.Copy(null, new bool?(false), new bool?(false), new Option<SqlExpr>(Td.EmptyExpr()), ctx);
                    // The warning goes on the kept ordering and refers back to the original node.
                    this.EwiProcessor.AddEwiDecoration(orderByCopy, ctx.OriginalNode, ctx, IssueName.ResetWhenUnsupported);
                    sqlWindowSpecification = sqlWindowSpecification.Copy(orderByClause: new Option<ISqlWindowOrdering>(orderByCopy));
                }
            }
            return sqlWindowSpecification;
        }

        /// <summary>
        /// Returns true only when the nearest enclosing select body has a FROM clause, the reset
        /// condition is a binary operation such as x &gt; 0, and the helper confirms it against the
        /// select's columns; a bare RESET WHEN flag returns false, and the helper's out values are
        /// discarded.
        /// </summary>
        private bool IsResetWhenClauseTransformationSupported(T12ToSnowReplacerContext ctx, TdWindowOrderBy windowOrderBy)
        {
            SqlExpr sqlExpr = windowOrderBy.Expression.Value;
            SqlSelectBody selectBody = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
            if (selectBody.SelectBodyClauses.FirstOrDefault(clause => clause is SqlFromClause) is SqlFromClause
                && sqlExpr is SqlBinaryOperation criteriaExpr)
            {
                return ResetWhenHelper.FoundConditionalWindowFunction(criteriaExpr, selectBody.Columns, out TdWindowUDF _, out SqlName _);
            }

            return false;
        }
    }
}
