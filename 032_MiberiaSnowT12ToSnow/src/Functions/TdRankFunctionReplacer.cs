/*
 * Rewrites RANK calls that carry arguments into window form. The arguments become ORDER BY
 * columns, sorted descending with nulls first, attached to an argument-less RANK function.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow.Functions
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdRankFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr,
        T12ToSnowReplacerContext>
    {
        private const string Rank = "RANK";

        protected override object SelectionKey => Rank;

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            // RANK with no arguments is not rewritten by this replacer.
            return !node.ArgumentList.Arguments.IsEmpty;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            SqlSingleNameExpr expr = Sql.SingleNameExpr(Rank);
            SqlFunctionExpr function = Sql.FunctionExpr(expr, null);
                
            // The sort subsequence starts at argument index 0, each column taking DESC NULLS
            // FIRST. For example, RANK(sales) becomes RANK() OVER (ORDER BY sales DESC NULLS
            // FIRST).
            SqlOrderBy orderBy = Sql.OrderBy(
                columns: node.ArgumentList.Arguments.GetSubSequenceForSort(0, -1, Direction.Desc, NullDirection.First)
            );

            // Only the ORDER BY part of the window specification is supplied; the other two slots
            // are null.
            SqlWindowSpecification sqlWindowSpecification = Sql.WindowSpecification(null, null, orderBy);
            SqlWindowNameOrSpecification windowSpec = Sql.WindowNameOrSpecification(sqlWindowSpecification);

            return SqlEmit.Instance.WindowFunctionExpr(function, windowSpec);
        }
    }
}
