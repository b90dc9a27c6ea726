/*
 * Rewrites DB2 row-limiting syntax in SELECT bodies for the Db2->Snow transformation in two
 * passes. BeforeChildren inspects the node and records decorations on ctx.ItemInstance, one for a
 * LIMIT with an offset part and one for a keyworded OFFSET clause. NewNode later reads those
 * decorations, plus a create-table-as-with-no-data one that this class reads but never sets, and
 * builds the replacement body. The rewrite helpers take their clauses from ctx.OriginalNode rather
 * than from the node being replaced.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class Db2SelectBodyReplacer : SingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, Db2ToSnowContext>
    {
        protected override void BeforeChildren(SqlSelectBody node, Db2ToSnowContext ctx)
        {
            SqlLimitClause? limitClause = node.LimitClause;
            // Only a LIMIT carrying an offset part is marked; with no limit clause the
            // null-conditional gives null and nothing is set.
            if (limitClause?.OffsetWithin.Value != null)
            {
                Common.Decorations.SetDecorationLimitCommaSyntax(node, ctx.ItemInstance);
            }
            ValidateOffsetClause(node, ctx);
            base.BeforeChildren(node, ctx);
        }

        protected virtual void ValidateOffsetClause(SqlSelectBody node, Db2ToSnowContext ctx)
        {
            // DB2 OFFSET n ROWS must be transformed to LIMIT NULL OFFSET n (target dialect = Snowflake).
            foreach (var bodyClause in node.SelectBodyClauses)
            {
                if (bodyClause is SqlResultOffsetClause resultOffsetClause)
                {
                    // An offset clause without a keyword leaves the body unmarked.
                    if (resultOffsetClause.Keyword.HasValue)
                    {
                        Common.Decorations.SetDecorationSelectHasOffsetClause(node, ctx.ItemInstance);
                    }
                }
            }
        }

        /// <summary>
        /// Each branch starts again from node, not from result, so when several decorations hold,
        /// the last matching branch wins and earlier additions such as the LIMIT 0 are not kept.
        /// </summary>
        protected override SqlSelectBody NewNode(SqlSelectBody node, Db2ToSnowContext ctx)
        {
            SqlSelectBody result = node;
            if (Common.Decorations.GetDecorationCTAWithNoData(node, ctx.ItemInstance))
            {
                var newBodyClauses = node.SelectBodyClauses.ToBuilder();
                newBodyClauses.Add(Sql.LimitClause(Sql.LiteralExpr(0)));
                result = node.Copy(startOptions: null, columns: null, newBodyClauses.Build());
            }

            if (Common.Decorations.GetDecorationLimitCommaSyntax(node, ctx.ItemInstance))
            {
                result = TransformLimitToOffsetFetch(node, ctx);
            }
            // Snowflake spec defines OFFSET and FETCH, NULL could be used in order to get similar behavior to DB2 OFFSET command.
            if (Common.Decorations.GetDecorationSelectHasOffsetClause(node, ctx.ItemInstance))
            {
                result = TransformOffsetToLimitNullOffset(node, ctx);
            }

            return result;
        }

        private static SqlSelectBody TransformOffsetToLimitNullOffset(SqlSelectBody node, Db2ToSnowContext ctx)
        {
            var originalNode = ((SqlSelectBody)ctx.OriginalNode);

            var rowCount = originalNode.ResultOffsetClause.OffsetRowCount;
            var resultOffsetClause = Sql.ResultOffsetClause(rowCount);
            // The new clauses go after the existing ones, LIMIT first; an original row count of 20
            // yields a LIMIT NULL clause followed by an offset of 20.
            var limitClause = Sql.LimitClause(Sql.SingleNameExpr((SqlIdent)"NULL"));

            var bodyClauses = node.SelectBodyClauses.ToBuilder();
            bodyClauses.Add(limitClause);
            bodyClauses.Add(resultOffsetClause);

            return node.Copy(startOptions: null, columns: null, bodyClauses.Build());
        }

        private static SqlSelectBody TransformLimitToOffsetFetch(SqlSelectBody node, Db2ToSnowContext ctx)
        {
            var originalNode = ((SqlSelectBody)ctx.OriginalNode);
            var limitClause = originalNode.LimitClause;

            // The null-forgiving operator relies on the offset part that BeforeChildren checked
            // before setting the decoration; an offset value of 5 and a limit value of 10 become
            // OFFSET 5 ROWS FETCH FIRST 10 ROWS ONLY.
            var resultOffsetClause = SqlEmit.Instance.ResultOffsetClause(limitClause.OffsetWithin!.Value.OffsetValue, RowRowsKeyword.Rows);

            var fetchQuantity = SqlEmit.Instance.FetchFirstQuantity(limitClause.LimitValue);
            var fetchFirstClause = SqlEmit.Instance.FetchFirstClause(FirstNextKeyword.First, RowRowsKeyword.Rows, (SqlKeyword)Keyword.Only, fetchQuantity);

            var bodyClauses = node.SelectBodyClauses.ToBuilder();
            bodyClauses.Add(resultOffsetClause);
            bodyClauses.Add(fetchFirstClause);

            return node.Copy(startOptions: null, columns: null, bodyClauses.Build());
        }
    }
}
