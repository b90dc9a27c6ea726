/*
 * Turns a Scala expression into the text of the literal it holds by following a single chain:
 * expression, postfix, infix, prefix, simple, single, literal. A node of any other shape at any
 * level makes the result null, so calls, identifiers or operators yield null. Named arguments such
 * as name = "x" resolve through their right-hand side.
 */
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

/// <summary>
/// Resolves SclExpr AST nodes to their corresponding literal string values.
/// </summary>
public static class SclLiteralResolver
{
    public static string Resolve(SclExpr expr)
    {
        if (expr is SclExprExpr1 expr1)
        {
            return Resolve(expr1);
        }
        return null;
    }

    private static string Resolve(SclExprExpr1 expr1)
    {
        return expr1.Expr switch
        {
            SclExpr1PostfixExpr postFixExpr => Resolve(postFixExpr),
            SclIdAssignExpr1 assignExpr => Resolve(assignExpr),
            _ => null
        };
    }

    private static string Resolve(SclIdAssignExpr1 assignExpr)
    {
        return Resolve(assignExpr.Expr);
    }

    private static string Resolve(SclExpr1PostfixExpr postFixExpr)
    {

        if (postFixExpr.PostfixExpr.InfixExpr is SclInfixExpr infixExpr)
        {
            return Resolve(infixExpr);
        }

        return null;
    }

    private static string Resolve(SclInfixExpr infixExpr)
    {
        // Only the prefix form passes, so a real infix operation such as a + b yields null.
        if (infixExpr is SclPrefixExpr prefixExpr){
            return Resolve(prefixExpr);
        }

        return null;
    }

    private static string Resolve(SclPrefixExpr prefixExpr)
    {
        if (prefixExpr.Expr is SclSimpleExpr simpleExpr){
            return Resolve(simpleExpr);
        }

        return null;
    }

    private static string Resolve(SclSimpleExpr simpleExpr)
    {
        if (simpleExpr.SingleExpr is SclSingleExpr singleExpr){
            return Resolve(singleExpr);
        }

        return null;
    }

    private static string Resolve(SclSingleExpr singleExpr)
    {
        // Handle different simple expression types
        return singleExpr switch
        {
            SclSingleExprLiteral expr => Resolve(expr),
            _ => null
        };
    }

    private static string Resolve(SclSingleExprLiteral expr)
    {
        var literal = expr.Value;
        return Resolve(literal);
    }

    private static string Resolve(SclLiteralValue literal)
    {
        var resultValue = literal.Text;
        // String literals lose every double quote, including any inside the text, so "abc" becomes
        // abc.
        if (literal.Kind == LiteralKind.String)
        {
            resultValue = resultValue.Replace("\"", "");
        }
        else if (literal.Kind == LiteralKind.Double && resultValue.EndsWith('D'))
        {
            // Change the literal format from Decimal (i.e 1.0D) to Double (i.e 1.0)
            resultValue = resultValue[..(resultValue.Length - 1)];
        }
        else if (literal.Kind == LiteralKind.Boolean)
        {
            // Boolean text is lowercased, for example TRUE becomes true. Other literal kinds keep
            // their text unchanged.
            resultValue = resultValue.ToLower();
        }

        return resultValue;
    }
}
