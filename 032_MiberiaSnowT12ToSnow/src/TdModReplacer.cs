/*
 * Rewrites the T12 infix MOD operator as a two-argument function call, so a MOD b becomes MOD(a,
 * b).
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdModReplacer
    : TdSingleReplaceAstDelegate<TdMod, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    protected override SqlFunctionExpr NewNode(TdMod node, T12ToSnowReplacerContext ctx)
    {
        var argumentList = new List<SqlArgumentBase>()
            {
                Sql.Argument(node.Left),
                Sql.Argument(node.Right)
            };

        // The function name is the operator token's own text, so its spelling and case carry over
        // unchanged.
        return Sql.FunctionExpr(Sql.SingleNameExpr(node.Mod.Text.ToString()), Sql.ArgumentList(argumentList));
    }
}
