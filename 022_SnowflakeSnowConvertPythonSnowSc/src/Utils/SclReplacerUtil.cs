/*
 * Helpers for rewriting tail calls with SclTailCallFunctionCountReplacer.GenerateArgument.
 * MatchFullName checks a call's resolved symbol for an exact full-name match. GetCountFunction
 * rebuilds a call with one argument list, wrapping the arguments under a column path when the call
 * name matches.
 */
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Count;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Utils;

public static class SclReplacerUtil
{
    internal static bool MatchFullName(
        SclTailCallFunction node,
        IPySclReplacerContext context,
        string countFullName
    )
    {
        var symbol = context.SclSymbolResolver.GetSymbol(node);
        if (symbol is null)
        {
            return false;
        }
        // This is equality, not a prefix test, so longer full names do not match; an unresolved
        // symbol gives false.
        return symbol.FullName.Equals(countFullName);
    }

    internal static SclTailCallFunction GetCountFunction(
        SclTailCallFunction node,
        string name,
        string col
    )
    {
        var idName = node.Id.GetName();
        var adaptArgs = node.Arguments.First;
        if (idName.Equals(name))
        {
            adaptArgs = GenerateOneArgumentCase(adaptArgs, col);
        }
        // Only the first argument list is kept, so later argument lists are dropped whether or not
        // the name matched.
        return node.Copy(arguments: new List<SclArgumentExprs> { adaptArgs });
    }

    private static SclArgumentExprs GenerateOneArgumentCase(SclArgumentExprs exprs, string col)
    {
        var literalExpr = GenerateParArgumentLit(exprs, col);
        return SclEmit.Instance.ParArgumentExprs(
            SclEmit.Instance.Exprs(new List<SclExpr> { literalExpr })
        );
    }

    private static SclExpr GenerateParArgumentLit(SclArgumentExprs exprs, string col)
    {
        var args = SclTailCallFunctionCountReplacer.GenerateArgument(exprs);
        var expr = SclEmit.Instance.TailExprArgumentExprs(args);
        // The result has the shape col(args): a path expression for col followed by an argument
        // tail built from the original arguments.
        var singleExpr = SclReplacerUtils.CreateSingleExprPath(col);
        return SclReplacerUtils.ToExpr(
            SclEmit.Instance.SimpleExpr(singleExpr, new SclTailExpr[] { expr })
        );
    }
}
