/*
 * Rewrites the PostgreSQL prefix square root, cube root and absolute value operators into SQRT,
 * CBRT and ABS calls, with the operand as the only argument. IsApplicable and the name switch
 * cover the same three operator types. Any other type would get an empty function name from the
 * switch.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgUnaryOperatorReplacer : SingleReplaceAstDelegate<PgUnaryExpr, SqlFunctionExpr, PgToSnowContext>
    {
        protected override bool IsApplicable(PgUnaryExpr node, PgToSnowContext context)
        {
            return node is PgSquareRootOperator ||
                   node is PgCubeRootOperator ||
                   node is PgAbsoluteOperator;
        }

        protected override SqlFunctionExpr NewNode(PgUnaryExpr node, PgToSnowContext ctx)
        {
            // The operand is passed through untouched as the single argument, so a cube root of x
            // becomes CBRT(x).
            var functionName = GetSnowflakeEquivalentFunctionName(node);           return Sql.FunctionExpr(
                Sql.SingleNameExpr(Sql.Ident(functionName)),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(node.Expr) }));
        }

        private string GetSnowflakeEquivalentFunctionName(PgUnaryExpr node)
        {
            return node switch
            {
                PgSquareRootOperator => "SQRT",
                PgCubeRootOperator => "CBRT",
                PgAbsoluteOperator => "ABS",
                _ => string.Empty
            };
        }
    }
}
