using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// This class is in charge of handling the conversion of casts from string to json types.
    /// </summary>
    public static class CastStringToJson
    {

        /// <summary>
        /// It defines if the operand is of type character and the target is a json type.
        /// </summary>
        /// <param name="node">node to validate</param>
        /// <param name="type">type of the node</param>
        /// <returns>true if the node is a cast from a string to a json type. False otherwise.</returns>
        public static bool IsCastStringToJson(SqlCast node, SqlType type)
        {
            return CastSpecificationUtils.IsTypeString(type) && CastSpecificationUtils.IsTargetJson(node);
        }

        /// <summary>
        /// Handles the transformation of a cast specificion from a string to a json type. 
        /// </summary>
        public static SqlExpr TransformCastStringToJson(SqlCast node, T12ToSnowReplacerContext ctx)
        {
            SqlEmit _sql = SqlEmit.Instance;

            SqlExpr operand = CastSpecificationUtils.ObtainCastOperandExpr(node); 
            // A single parenthesized operand is unwrapped so PARSE_JSON gets the bare expression;
            // a list of several stays parenthesized.
            if (operand is SqlParenthesizedExpr parenthesizedExpr)
            {
                if (parenthesizedExpr.Expr.Count == 1)
                {
                    operand = parenthesizedExpr.Expr.First;
                }
            }
            List<SqlArgumentBase> _arguments = new List<SqlArgumentBase>() { _sql.Argument(operand) };

            // Without the cast-to-JSON decoration the original cast node is returned untouched and
            // nothing is registered.
            if (node is SqlCastSpecification sqlCastSpecification
                && Decorations.GetDecorationForCastToJson(sqlCastSpecification.CastOperand, ctx.ItemInstance))
            {
                var jsonTransformation = _sql.FunctionExpr(_sql.SingleNameExpr("PARSE_JSON"),
                        _sql.ArgumentList(_arguments));
                
                return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.VARIANT, ctx, ref jsonTransformation);
            }

            return node;
        }
    }
}
