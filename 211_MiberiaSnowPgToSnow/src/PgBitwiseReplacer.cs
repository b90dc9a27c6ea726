/*
 * Turns logical AND and OR operations into BITAND and BITOR function calls. IsApplicable picks
 * only SqlLogicalAnd and SqlLogicalOr nodes. NewNode takes the function name from the operator
 * kind and asks PgVarbyteBitwiseOperandValidator to build the arguments from both operands and the
 * context's symbol resolver.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using System.Collections.Generic;
using Miberia.Snow.PgToSnow;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    /// <summary> Replaces the Bitwise on booleans expression to the
    /// numeric modification.
    /// 
    /// <see cref="PostgreSQL.Validation.rules.PgType.PgBitType.PgBitWiseBooleanNotSupportedValidator"/>
    /// </summary>
    public class PgBitwiseReplacer : SingleReplaceAstDelegate<SqlCalculationOperation, SqlFunctionExpr, PgToSnowContext>
    {
        /// <summary>
        /// NewNode indexes this map directly, so any operator kind missing from it throws
        /// KeyNotFoundException. It must stay in step with the node types accepted in IsApplicable.
        /// </summary>
        private readonly Dictionary<Operator, string> bitwiseOperators = new Dictionary<Operator, string>
        {
            { Operator.And, "BITAND"},
            { Operator.Or, "BITOR"},
        };

        /// <summary>
        /// Every other calculation operation, such as arithmetic, is left untouched.
        /// </summary>
        protected override bool IsApplicable(SqlCalculationOperation node, PgToSnowContext context)
            => node is SqlLogicalAnd || node is SqlLogicalOr;

        protected override SqlFunctionExpr NewNode(SqlCalculationOperation node, PgToSnowContext ctx)
        {
            var name = Sql.SingleNameExpr(bitwiseOperators[node.Operator.Kind]);
            // The helper receives left, right and the resolver and returns the whole argument
            // list, so operand order and type handling are decided there.
            var args = PgVarbyteBitwiseOperandValidator.AddLeftParameterToBitwiseOperation(node.Left, node.Right, ctx.SymbolResolver);

            return Sql.FunctionExpr(name, args);
        }
    }
}
