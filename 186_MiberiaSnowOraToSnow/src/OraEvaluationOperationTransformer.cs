/*
 * Converts a SQL comparison or logical operator node into the matching JavaScript binary
 * expression, using the two operands its children already produced. The class is exported under
 * the "Ora->Js" contract so composition can find it. After building the expression, it records an
 * interpolated-expression decoration on the context for the source node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;
using static Zenletia.JavaScript.AST.JSEmitExt;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraEvaluationOperationTransformer : OraBaseTransformAstDelegate<SqlEvaluationOperation, OraToJsContext>
    {
        protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

        protected override bool Transform(SqlEvaluationOperation node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            // Assumes the first two transformed children are the left and right operands; the
            // casts throw if either is not a JSExpr.
            var leftExpression = (JSExpr)postfixResult[0];
            var rightExpression = (JSExpr)postfixResult[1];
            result = GetEquivalentOperation(node, leftExpression, rightExpression, context);
            context.SaveInterpolatedExpressionDecoration(node, result);
            return true;
        }

        /// <summary>
        /// Both SqlDifferent and SqlNotEq become NotEql. Any other operator type throws
        /// NotImplementedException instead of falling back to DefaultValue.
        /// </summary>
        private JSExpr GetEquivalentOperation(SqlEvaluationOperation node, JSExpr left, JSExpr right, OraToJsContext context) =>
             node switch
             {
                 SqlEql => Js.Eql(left, right),
                 SqlLt => Js.Lt(left, right),
                 SqlGt => Js.Gt(left, right),
                 SqlDifferent or SqlNotEq => Js.NotEql(left, right),
                 SqlLtEq => Js.LtEq(left, right),
                 SqlGtEq => Js.GtEq(left, right),
                 SqlAnd => Js.And(left, right),
                 SqlOr => Js.Or(left, right),
                 _ => throw new NotImplementedException($"Operator {node.GetType()} not yet implemented"),
             };
    }
}
