/*
 * Rebuilds each FETCH FIRST clause for Snowflake, keeping its keywords and ONLY flag.
 */
namespace Miberia.Snow.OraToSnow
{
    using AnsiSql.AST;
    using Common;
    using Zenletia.Common.Tools.Composition;
    using System.ComponentModel.Composition;
    /// <summary>
    /// Replacer for fetchFirstClause()
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraFetchFirstClauseReplacer : OraSingleReplaceAstDelegate<SqlFetchFirstClause, SqlFetchFirstClause, OraToSnowContext>
    {
        protected override SqlFetchFirstClause NewNode(SqlFetchFirstClause node, OraToSnowContext ctx)
        {
            // A clause written without a quantity is given an explicit literal 1.
            SqlFetchFirstQuantity quantity = node.Quantity.HasValue
                ? node.Quantity.Value
                : Sql.FetchFirstQuantity(Sql.LiteralExpr(1));

            // Keyword tokens are carried over by casting their Kind to the emitter's keyword
            // enums.
            return Sql.FetchFirstClause((FirstNextKeyword)node.FirstNextKeyword.Kind, (RowRowsKeyword)node.RowRowsKeyword.Kind, node.Only, quantity);
        }
    }
}
