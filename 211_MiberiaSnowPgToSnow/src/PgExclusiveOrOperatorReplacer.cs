/*
 * Replaces the exclusive-or operator node with a BITXOR function call whose argument list is built
 * from both operands.
 */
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
public class PgExclusiveOrOperatorReplacer :
    SingleReplaceAstDelegate<PgExclusiveOrOperator, SqlFunctionExpr, PgToSnowContext>
{
    protected override SqlFunctionExpr NewNode(PgExclusiveOrOperator node, PgToSnowContext ctx)
    {
        var functionName = Sql.SingleNameExpr("BITXOR");
        // The helper receives the symbol resolver as well as both operands, so it can inspect
        // operand symbols while building the arguments.
        var args = PgVarbyteBitwiseOperandValidator.AddLeftParameterToBitwiseOperation(node.Left, node.Right, ctx.SymbolResolver);
        return Sql.FunctionExpr(functionName, args);
    }
}
