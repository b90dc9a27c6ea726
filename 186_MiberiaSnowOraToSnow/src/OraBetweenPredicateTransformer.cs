/*
 * Turns an Oracle BETWEEN predicate into JavaScript by handing its three transformed operands to
 * the shared between-predicate transformer, then saving the result as an interpolated expression
 * of the node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;
[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraBetweenPredicateTransformer : OraBaseTransformAstDelegate<SqlBetweenPredicate, OraToJsContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;
    protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

    protected override bool Transform(SqlBetweenPredicate node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
    {
        // The postfix results hold the children in order: the tested value, then the lower bound,
        // then the upper bound; the list passed on keeps that order.
        JSExpr? orig = (JSExpr)postfixResult[0];
        JSExpr? low = (JSExpr)postfixResult[1];
        JSExpr? high = (JSExpr)postfixResult[2];

        List<JSExpr> list = [orig, low, high];

        result = BetweenPredicateTransformer.TransformBetweenPredicate(node, context, Js.Null(), context.HelpersManager, list);
        context.SaveInterpolatedExpressionDecoration(node, result);
        return true;
    }
}
