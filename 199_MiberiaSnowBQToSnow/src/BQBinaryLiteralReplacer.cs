/*
 * Turns a BigQuery bytes literal into a TRY_TO_BINARY call that takes the literal text and
 * 'utf-8'.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQBinaryLiteralReplacer : SingleReplaceAstDelegate<BQBytesLiteralExpr, SqlFunctionExpr, BQToSnowContext>
    {
        private const string Utf8 = "utf-8";
        protected override SqlFunctionExpr NewNode(BQBytesLiteralExpr node, BQToSnowContext ctx)
        {
            var nodeValueText = node.LiteralValue.Text.Remove(0, 1); //Remove the leading b before the first '
            // Any single quote left after RemoveMultipleQuotes is doubled so it stays escaped
            // inside the generated string literal.
            var literalText = LiteralEmitterUtils.RemoveMultipleQuotes(nodeValueText).Replace("'", "''");
            var parameters = Sql.ArgumentList(new List<SqlArgumentBase>() { Sql.Argument(Sql.LiteralExpr(literalText)), Sql.Argument(Sql.LiteralExpr(Utf8)) });
            return Sql.FunctionExpr(Sql.SingleNameExpr("TRY_TO_BINARY"), parameters);
        }
    }
}
