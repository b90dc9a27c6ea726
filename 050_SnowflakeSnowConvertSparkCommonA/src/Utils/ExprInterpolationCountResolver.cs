/*
 * Counts the embedded expressions in a Scala interpolated string literal by walking down a fixed
 * chain of expression wrappers to SclInterpolation nodes. Binary expressions add the counts of
 * both operands, so the counts for concatenated literals are totalled. Any node type not handled
 * along the way counts as 0.
 */
using System.Linq;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

public static class ExprInterpolationCountResolver
{
    /// <summary>
    /// Any other SclExpr subtype yields 0.
    /// </summary>
    public static int ResolveExpr(SclExpr expr)
    {
        return expr is SclExprExpr1 caseExprExpr1 ?
             ResolveExpr(caseExprExpr1)
             : 0;

    }

    private static int ResolveExpr(SclExprExpr1 expr1)
    {
        var result = expr1.Expr switch
        {
            SclExpr1PostfixExpr caseExpr1PostfixExpr => ResolveExpr(caseExpr1PostfixExpr),
            SclIdAssignExpr1 caseIdAssignExpr1 => ResolveExpr(caseIdAssignExpr1),
            _ => 0,
        };

        return result;
    }

    private static int ResolveExpr(SclIdAssignExpr1 assignExpr)
    {
        // The walk restarts at SclExpr with the assignment's inner Expr.
        return ResolveExpr(assignExpr.Expr);
    }

    private static int ResolveExpr(SclExpr1PostfixExpr postFixExpr)
    {
        return postFixExpr.PostfixExpr.InfixExpr is { } result ?
                ResolveExpr(result)
                : 0;
    }

    private static int ResolveExpr(SclInfixExpr infixExpr)
    {
        return infixExpr switch
        {
            SclBinaryIdentExpr caseBinaryExpr => ResolveExpr(caseBinaryExpr),
            SclPrefixExpr casePrefixExpr => ResolveExpr(casePrefixExpr),
            _ => 0,
        };

    }

    private static int ResolveExpr(SclBinaryIdentExpr binaryExpr)
    {
        // Both operands recurse independently and are summed, so their order does not affect the
        // result; two interpolations with 2 and 1 embedded expressions give 3.
        var binaryRightCount = ResolveExpr(binaryExpr.Left);
        var binaryLeftCount = ResolveExpr(binaryExpr.Right);

        return binaryLeftCount + binaryRightCount;

    }

    private static int ResolveExpr(SclPrefixExpr prefixExpr)
    {
        return prefixExpr.Expr is SclSimpleExpr simpleExpr ?
                ResolveExpr(simpleExpr)
                : 0;
    }
    private static int ResolveExpr(SclSimpleExpr simpleExpr)
    {
        return simpleExpr.SingleExpr is { } result ?
                ResolveExpr(result)
                : 0;
    }

    private static int ResolveExpr(SclSingleExpr singleExpr)
    {
        return singleExpr is SclInterpolation interpolation ?
                             ResolveInterpolation(interpolation)
                             : 0;
    }

    private static int ResolveInterpolation(SclInterpolation interpolation)
    {
        // Only items that are not SclInterpolatedString are counted; for items
        // [SclInterpolatedString, e1, SclInterpolatedString, e2] the result is 2.
        bool IsExprInterpolatedString(SclInterpolationItem x) => x is not SclInterpolatedString;
        return interpolation
            .InterpolationItems
            .Where(IsExprInterpolatedString)
            .Count();
    }
}
