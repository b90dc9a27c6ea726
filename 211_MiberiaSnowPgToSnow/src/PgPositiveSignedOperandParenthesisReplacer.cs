/*
 * Applies the shared signed-operand parenthesis rewrite to unary plus in the four exported
 * pipelines.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Pg.Script.Ast;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgPositiveSignedOperandParenthesisReplacer
        : PgSignedOperandParenthesisReplacerBase<SqlPositive>
    {
        /// <summary>
        /// Copy keeps the node a unary plus while replacing its operand, so + -2 becomes +(-2).
        /// </summary>
        protected override SqlExpr CopyWithOperand(SqlPositive node, SqlExpr operand)
            => node.Copy(operand);
    }
}
