/*
 * Rebuilds an Oracle CASE expression as a chain of JavaScript logical operators. Each WHEN arrives
 * from the children as an AND of its condition and its result. For a simple CASE, that condition
 * is first compared with the case operand. The ANDs are then folded from last to first into ORs
 * that end in the ELSE value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;
[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraCaseExpressionTransformer : OraBaseTransformAstDelegate<SqlCaseExpr, OraToJsContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;
    protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

    protected override bool Transform(SqlCaseExpr node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
    {
        JSExpr? caseExpr = null;
        List<JSExpr> whenAnds = [];
        JSExpr? elseExpr = null;
        bool caseExprExists = node.Expr.HasValue;

        for (int i = 0; i < postfixResult.Count; i++)
        {
            ICompound value = postfixResult[i];

            if (value is JSAnd and)
            {
                whenAnds.Add(and);
                continue;
            }

            // In a simple CASE, the first non-AND expression seen is taken as the case operand;
            // every later one overwrites elseExpr, so the last one wins.
            if (value is JSExpr expr)
            {
                if (caseExprExists && caseExpr is null)
                {
                    caseExpr = expr;
                }
                else 
                {
                    elseExpr = expr;
                }
            }
        }

        if (caseExprExists)
        {
            whenAnds = AddExprToAndList(whenAnds, caseExpr);
        }

        result = GetResultExpression(whenAnds, elseExpr);
        context.SaveInterpolatedExpressionDecoration(node, result);
        return true;
    }

    private List<JSExpr> AddExprToAndList(List<JSExpr> whenAnds, JSExpr caseExpr)
    {
        List<JSExpr> result = [];

        foreach (JSAnd and in whenAnds)
        {
            // For a simple CASE, WHEN v THEN r with operand e becomes (e == v) && r.
            JSEql eqlExpr = Js.Eql(caseExpr, and.Left);
            JSAnd andExpr = Js.And(eqlExpr, and.Right);
            result.Add(andExpr);
        }

        return result;
    }

    private JSExpr GetResultExpression(List<JSExpr> whenAnds, JSExpr? elseExpr)
    {
        if (whenAnds.Count == 1 && elseExpr is null)
        {
            return whenAnds[0];
        }

        // Example: WHEN a THEN x WHEN b THEN y ELSE z gives a&&x || (b&&y || z); folding starts
        // from the last branch, and each earlier OR wraps the existing OR in parentheses.
        whenAnds.Reverse();
        JSExpr result = elseExpr;

        foreach (JSExpr whenAnd in whenAnds)
        {
            if (result is { })
            {
                if (result is JSOr)
                {
                    result = Js.Or(whenAnd, Js.Nested(result));
                }
                else
                {
                    result = Js.Or(whenAnd, result);
                }
            }
            else
            {
                result = whenAnd;
            }
        }

        return result;
    }
}
