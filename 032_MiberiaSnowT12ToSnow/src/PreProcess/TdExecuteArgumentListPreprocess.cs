/*
 * Flags each argument of an EXECUTE argument list written as an equality expression, so that it
 * can later be turned into a named argument.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow.PreProcess;


[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdExecuteArgumentListPreprocess : BaseSearchAstDelegate<SqlExecuteBodyArgumentList,T12PreProcessContext>
{
    protected override void Visit(SqlExecuteBodyArgumentList node, T12PreProcessContext ctx)
    {
        foreach (var arg in node.ArgumentList.Arguments)
        {
            // Only arguments whose expression is an SqlEql are decorated; other arguments are left
            // unchanged.
            if (arg is SqlArgument namedArg &&
                namedArg.Expr is SqlEql eqlExpr)
            {
                TdDecorations.SetDecorationShouldTransformToNamedArgument(eqlExpr, ctx.ItemInstance);
            }
        }
    }
}
