using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Handles the parenthesized SELECT operand of a set operation, where
    /// SqlOrderBy has no enclosing SELECT body. A computed row-limit value is
    /// accepted only after it has been simplified to a Snowflake row count.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlParenthesizedRowLimitOrderByReplacer : TSqlSingleReplaceAstDelegate<TSqlOrderBy, TSqlOrderBy, TSqlToSnowContext>
    {
        private const string ComputedRowLimit = "OFFSET OR FETCH FORM AFTER A PARENTHESIZED QUERY";

        /// <summary>
        /// Only ORDER BY directly under a set operation is matched. Others go to
        /// TSqlRowLimitOrderByReplacer.
        /// </summary>
        protected override bool IsApplicable(TSqlOrderBy node, TSqlToSnowContext context)
            => context.Parent is SqlSetQuery
                && TSqlRowLimitOrderByReplacer.NeedsRewrite(node);

        protected override TSqlOrderBy NewNode(TSqlOrderBy node, TSqlToSnowContext ctx)
        {
            var limitedRows = TSqlRowLimitOrderByReplacer.GetOffsetRowCount(node);
            // Only an OFFSET with no FETCH and a count already simplified to a Snowflake row count
            // is rewritten. A computed count or an existing FETCH gets the NotSupported issue
            // instead.
            if (limitedRows is not null
                && node.Fetch is not { HasValue: true }
                && TSqlRowLimitQualifyBuilder.IsSnowflakeRowCount(limitedRows))
            {
                // A FETCH NEXT NULL ROWS ONLY is added, so the OFFSET has the FETCH form Snowflake
                // requires without capping rows.
                var fetch = Sql.FetchFirstClause(
                    FirstNextKeyword.Next,
                    RowRowsKeyword.Rows,
                    Sql.Keyword(Miberia.AnsiSql.AST.Keyword.Only),
                    Sql.FetchFirstQuantity(Sql.SingleNameExpr("NULL")));
                // The first two parts are cleared and the fetch is set. The rest of the node is
                // copied.
                return node.Copy(null, null, fetch, ctx);
            }

            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.NotSupported, default, ComputedRowLimit);
            return node;
        }
    }
}
