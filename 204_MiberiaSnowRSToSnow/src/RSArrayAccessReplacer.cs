/*
 * Replaces an array access with a call to GET that takes two arguments: the accessed expression
 * first, then the expression from its dimension part.
 */
namespace Miberia.Snow.RSToSnow;

using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSArrayAccessReplacer : SingleReplaceAstDelegate<SqlArrayAccess, SqlFunctionExpr, RSToSnowContext>
{
    protected override SqlFunctionExpr NewNode(SqlArrayAccess node, RSToSnowContext ctx)
    {
        var args = new List<SqlArgumentBase>(2)
        {
            Sql.Argument(node.Expr),
            Sql.Argument(node.DimsExpr.Expr),
        };

        return Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"GET"),
            Sql.ArgumentList(args));
    }
}
