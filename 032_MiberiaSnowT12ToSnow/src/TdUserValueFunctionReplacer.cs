/*
 * Replaces every TdUserValueFunction node with a CURRENT_USER function call.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [System.ComponentModel.Composition.Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdUserValueFunctionReplacer : TdSingleReplaceAstDelegate<TdUserValueFunction, SqlExpr, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(TdUserValueFunction node, T12ToSnowReplacerContext context)
        {
            // There is no condition, so every node of this type is rewritten.
            return true;
        }

        protected override SqlExpr NewNode(TdUserValueFunction node, T12ToSnowReplacerContext ctx)
        {
            // The argument list is empty because CURRENT_USER takes no arguments here.
            return Sql.FunctionExpr(
                name: Sql.SingleNameExpr(Sql.Ident("CURRENT_USER")),
                argumentList: Sql.ArgumentList()
            );
        }
    }
}
