/*
 * Turns the exponentiation operator into a POWER call, keeping the left operand as the base and
 * the right operand as the exponent, in their original order.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow;

[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
public class PgExponentiationReplacer : SingleReplaceAstDelegate<PgExponentiationOperator, SqlFunctionExpr, PgToSnowContext>
{
    protected override SqlFunctionExpr NewNode(PgExponentiationOperator node, PgToSnowContext ctx)
    {
        // POWER takes exactly two arguments, and swapping them would change the result.
        var functionName = Sql.SingleNameExpr("POWER");
        var args = Sql.ArgumentList(new List<SqlArgumentBase>
        {
            Sql.Argument(node.Left),
            Sql.Argument(node.Right)
        });
        return Sql.FunctionExpr(functionName, args);
    }
}
