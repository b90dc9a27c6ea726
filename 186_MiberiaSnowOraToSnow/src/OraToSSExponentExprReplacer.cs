/*
 * Rewrites an exponent expression into a call to the function POW, with the same two operands in
 * their original order.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSExponentExprReplacer
    : OraToSSSingleReplaceAstDelegate<OraPlExponentExpr, SqlFunctionExpr, OraToSnowContext>
{
    private const string Pow = "POW";
    protected override SqlFunctionExpr NewNode(OraPlExponentExpr node, OraToSnowContext ctx)
    {
        // POW takes the base first and the exponent second, so FirstExpr must stay first.
        var sqlArguments = new List<SqlArgumentBase>
        {
            Sql.Argument(node.FirstExpr),
            Sql.Argument(node.SecondExpr)
        };
        // The function name is built as a single plain identifier.
        return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)Pow), Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(sqlArguments)));
    }
}
