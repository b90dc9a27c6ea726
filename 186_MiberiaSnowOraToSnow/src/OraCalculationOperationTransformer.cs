/*
 * Transforms Oracle arithmetic and concatenation operations into JavaScript expressions once both
 * operands have been transformed. Plus, minus, divide and multiply map to their JavaScript
 * operators, and concatenation falls back to plus. Any other operator becomes an error expression
 * that carries the pretty-printed source under the pending-functional-equivalence issue. The
 * result is then saved as an interpolated expression of the node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using Operator = Miberia.AnsiSql.AST.Operator;

namespace Miberia.Snow.OraToSnow;
[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraCalculationOperationTransformer : OraBaseTransformAstDelegate<SqlCalculationOperation, OraToJsContext>
{
    protected override ICompound DefaultValue => JSDefaults.DefaultExpression;
    protected override bool IsApplicable(SqlCalculationOperation delegator, OraToJsContext context)
    {
        // Skipped only for a concatenation directly under a SqlConcatenation, whose chain is left
        // to the enclosing node's transformation; every other operator, and a concatenation
        // anywhere else, is handled here.
        return delegator.Operator.Kind != Operator.Concatenation || context.Parent is not SqlConcatenation;
    }
    protected override bool Transform(SqlCalculationOperation node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
    {
        // Index 0 holds the transformed left operand and index 1 the transformed right operand.
        JSExpr left = (JSExpr)postfixResult[0];
        JSExpr right = (JSExpr)postfixResult[1];

        result = GetEquivalentJsExpr(left, right, node, context);

        context.SaveInterpolatedExpressionDecoration(node, result);
        return true;
    }
    private JSExpr GetEquivalentJsExpr(JSExpr left, JSExpr right, SqlCalculationOperation node, OraToJsContext context)
    {
        switch (node.Operator.Kind)
        {
            case Operator.Plus:
                return Js.Plus(left, right);
            case Operator.Minus:
                return Js.Minus(left, right);
            case Operator.Divide:
                return Js.Div(left, right);
            case Operator.Multiply:
                return Js.Mult(left, right);
            default:
                // Fallback: CONCAT normally transformed to SfEmit.Nvl/NullIf and then to plus at the Snow->Js Stage.
                // This special handling is needed because we do not support generating Js Concatenation expression at the moment.
                if (node.Operator.Kind == Operator.Concatenation)
                {
                    return Js.Plus(left, right);
                }
                else
                {
                    return GeneratePendingFunctionalEquivalenceExpr(node, context);
                }
        }
    }
    private JSExpr GeneratePendingFunctionalEquivalenceExpr(SqlCalculationOperation node, OraToJsContext context)
    {
        // The original SQL text is pretty-printed so the error expression can quote what was not
        // translated.
        string textPretty = CommonUtils.PrettyPrint(node, context.CurrentFileLocator, true, false, context.ItemInstance);
        return ToJsCommentUtils.GetJsErrorExpression(node, Js.Null(), IssueName.PendingFunctionalEquivalence, context, new string[] { textPretty});
    }
}
