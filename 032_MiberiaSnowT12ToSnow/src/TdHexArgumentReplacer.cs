/*
 * Wraps any argument that carries the hex-format decoration, turning expression x into
 * HEX_DECODE_STRING(TO_VARCHAR(x)). Selection depends only on the decoration lookup in
 * TdDecorations, not on a function name.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdHexArgumentReplacer : TdSingleReplaceAstDelegate<SqlArgumentBase, SqlArgumentBase, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(SqlArgumentBase node, T12ToSnowReplacerContext context)
        {
            // The decoration is looked up with context.ItemInstance as well as the node itself.
            return TdDecorations.GetDecorationIsHexFormat(node, context.ItemInstance);
        }

        protected override SqlArgumentBase NewNode(SqlArgumentBase node, T12ToSnowReplacerContext ctx)
        {
            const string ToVarchar = "TO_VARCHAR";
            const string HexDecodeString = "HEX_DECODE_STRING";

            // The inner TO_VARCHAR call is built first from the argument's bare expression. The
            // finished call is then wrapped as a fresh argument, so the returned node is again an
            // argument.
            var argumentList1 = Sql.ArgumentList(new List<SqlArgumentBase>() { Sql.Argument(node.GetExpr())});
            var toVarcharFunctionExpr = Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)ToVarchar), argumentList1);
            var argumentList2 = Sql.ArgumentList(new List<SqlArgumentBase>() { Sql.Argument(toVarcharFunctionExpr) });
            var hexDecodeStringFunctionExpr = Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)HexDecodeString), argumentList2);
            return Sql.Argument(hexDecodeStringFunctionExpr);
        }
    }
}
