/*
 * Rewrites BigQuery TIME_TRUNC calls for the Snow target and is exported under the "BQ->Snow"
 * contract as an IExtensibleAstDelegate. IsApplicable screens each matched call, and NewNode
 * builds the replacement from the original node.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    // TIME_TRUNC(t, part)   ->  DATE_TRUNC('PART', t)  (order swapped - BQ puts the TIME first).
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQTimeTruncReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        protected override object SelectionKey => "TIME_TRUNC";

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            // Only two-argument calls qualify, which lets NewNode index Arguments[0] and
            // Arguments[1] without checking bounds.
            return node.ArgumentList.Arguments.Count == 2;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // The part argument is read with GetValue and re-emitted as a string literal, so a
            // bare name becomes a quoted part.
            var snowPart = Sql.Argument(Sql.LiteralExpr(node.ArgumentList.Arguments[1].GetValue()));
            var argList = Sql.ArgumentList(new List<SqlArgumentBase> { snowPart, node.ArgumentList.Arguments[0] });
            // node.Copy builds the result from the original node with the new name and argument
            // list, passing ctx along.
            return node.Copy(Sql.SingleNameExpr("DATE_TRUNC"), argList, ctx);
        }
    }
}
