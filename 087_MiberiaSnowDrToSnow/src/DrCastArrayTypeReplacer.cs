/*
 * Rewrites a cast to an array type as TRANSFORM(operand, x -> …). The lambda casts each element x
 * to the string type and then try-casts that string to the array's element type. It is exported
 * for the "Dr->Snow" pipeline and applies only when the cast target is a CalArrayDataType.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Cal.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.DrToSnow
{
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrCastArrayTypeReplacer : SingleReplaceAstDelegate<SqlCastSpecification, SqlExpr, DrToSnowContext>
    {
        /// <summary>
        /// The same name is used for the lambda parameter and for its use inside the lambda body,
        /// so the two always match.
        /// </summary>
        private const string LambdaParameter = "x";

        protected override bool IsApplicable(SqlCastSpecification node, DrToSnowContext context) =>
            node.Target is SqlCastTargetType { TypeTarget: CalArrayDataType };

        protected override SqlExpr NewNode(SqlCastSpecification node, DrToSnowContext ctx)
        {
            // This throws only if NewNode is given a node that IsApplicable would have rejected.
            var arrayType = (node.Target as SqlCastTargetType)?.TypeTarget as CalArrayDataType
                            ?? throw new InvalidOperationException("Array cast replacer received a non-array cast target.");

            var textElementCast = Sql.ExplicitCast(
                Sql.SingleNameExpr(LambdaParameter),
                Sf.StringType());

            // arrayType.DataType is the element type, so an INT[] cast try-casts each element to
            // INT.
            var innerTryCast = Sf.TryCastFunction(textElementCast, arrayType.DataType);

            var transformLambda = Sf.LambdaArrowExpression(
                Sql.SingleNameExpr(LambdaParameter),
                innerTryCast);

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("TRANSFORM"),
                Sql.ArgumentList(
                    Sql.Argument(node.CastOperand.Operand.Value1),
                    Sql.Argument(transformLambda)));
        }
    }
}
