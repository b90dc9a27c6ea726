using System.Linq;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

/// <summary>
/// Specific resolvers to obtain Scala arguments from SclTailCallFunction
/// </summary>
public static class SclArgsResolver
{
    /// <summary>
    /// Gets the name and argument node from a call function.
    /// </summary>
    public static SclArgInfo[] GetArgsInfo(SclTailCallFunction callFunction)
    {
        return Resolve(callFunction.Arguments.ToArray());
    }

        /// <summary>
    /// Gets the string literal argument from a call function.
    /// </summary>
    public static string[] GetArgsLiteral(SclTailCallFunction callFunction)
    {
        // Entries that are not plain literals resolve to null, so the array lines up with the
        // arguments one for one.
        var result = Resolve(callFunction.Arguments.ToArray()).Select(a => SclLiteralResolver.Resolve(a.Expr)).ToArray();
        return result;
    }

    public static SclArgInfo GetArgInfo(SclTailCallFunction callFunction, int index)
    {
        if (callFunction == null)
        {
            return null;
        }

        var argExprList = Resolve(callFunction.Arguments.ToArray());
        // Indexes out of range, including negative ones, return null instead of throwing.
        if (index >= 0 && index < argExprList.Length)
        {
            return argExprList[index];
        }

        return null;
    }

    /// <summary>
    /// Gets the string literal argument from a call function.
    /// </summary>
    public static string GetArgLiteral(SclTailCallFunction callFunction, int index)
    {
        var argNode = GetArgInfo(callFunction, index);

        if (argNode != null)
        {
            var argLiteral = SclLiteralResolver.Resolve(argNode.Expr);
            return argLiteral;
        }

        return null;
    }

    private static SclArgInfo[] Resolve(SclArgumentExprs[] argExprList)
    {
        var result = Array.Empty<SclArgInfo>();

        foreach (var argExpr in argExprList)
        {
            var innerArgs = Resolve(argExpr) ?? Array.Empty<SclArgInfo>();
            // Flattens every argument group in call order. Indexes restart at 0 in each group, so
            // they are positions within the group, not within the call.
            result = [.. result.Concat(innerArgs)];
        }

        return result;
    }

    /// <summary>
    /// Resolves the argument node from SclArgumentExprs.
    /// Converts the different types of SclArgumentExprs to SclExpr arguments.
    /// </summary>
    private static SclArgInfo[] Resolve(SclArgumentExprs argExpr)
    {
        return argExpr switch
        {
            SclParArgumentExprs parArgs => Resolve(parArgs),
            SclBraceArgumentExprs braceArgs => Resolve(braceArgs),
            SclArgumentExprsPostfixExpr postfixExprArgs => Resolve(postfixExprArgs),
            _ => null
        };
    }

    /// <summary>
    /// Resolves the argument from SclParArgumentExprs (parentheses arguments).
    /// </summary>
    private static SclArgInfo[] Resolve(SclParArgumentExprs parArgExprs)
    {
        // A missing expression list becomes an empty array, so an empty "()" gives no arguments.
        var garbage = parArgExprs.Exprs.Value?.Exprs?.ToArray() ?? null;

        if (garbage == null) garbage = [];

        return Resolve(garbage);
    }

    /// <summary>
    /// Resolves the argument from SclBraceArgumentExprs (brace arguments/lambda block).
    /// </summary>
    private static SclArgInfo[] Resolve(SclBraceArgumentExprs braceArgExprs)
    {
        var exprList = braceArgExprs.Exprs.Value?
            .Exprs.ToArray() ?? null;
        // A null list is handled by the array overload, which returns an empty result.
        return Resolve(exprList);
    }

    /// <summary>
    /// Resolves the argument from SclArgumentExprsPostfixExpr.
    /// </summary>
    private static SclArgInfo[] Resolve(SclArgumentExprsPostfixExpr postfixExprArgExprs)
    {
        var exprList = postfixExprArgExprs.Exprs.Value?
            .Exprs.Exprs.ToArray() ?? null;
        return Resolve(exprList);
    }

    private static SclArgInfo[] Resolve(SclExpr[] exprList)
    {
        var result = new List<SclArgInfo>();
        var index = 0;

        if (exprList == null)
        {
            return result.ToArray();
        }

        foreach (var expr in exprList)
        {
            var newArgInfo = Resolve(expr, index);
            result.Add(newArgInfo);
            index += 1;
        }

        return result.ToArray();
    }

    private static SclArgInfo Resolve(SclExpr expr, int index)
    {
        var resultExpr = expr;
        var argName = string.Empty;
        // A named argument, e.g. "path = x", records "path" as the name and "x" as the value.
        // Unnamed arguments keep an empty name.
        if (expr is SclExprExpr1 expr1)
        {
            if (expr1.Expr is SclIdAssignExpr1 assignExpr1)
            {
                argName = assignExpr1.Id.Text;
                resultExpr = assignExpr1.Expr;
            }
        }

        return new SclArgInfo(resultExpr, index, argName);
    }
}

/// <summary>
/// Holds one call argument: its value expression, its position within its argument group, and its
/// name if it was given by name.
/// </summary>
public class SclArgInfo
{
    public SclArgInfo(SclExpr expr, int idx, string name = null)
    {
        Expr = expr;
        Index = idx;
        Name = name;
    }

    public int Index{ get; set; }
    public string Name { get; set; }
    public SclExpr Expr { get; set; }
}
