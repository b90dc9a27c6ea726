/*
 * Static helper that recognises `SparkSession.Builder.appName(...)` calls by their resolved full
 * name and rewrites them as `app_name(...)`. The original argument expressions are kept and a
 * literal `True` is appended. For example, `appName("job")` becomes `app_name("job", True)`.
 */
using System.Linq;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.AppName;

public static class AppNameReplacer
{
    private const string AppNameFullName = "pyspark.sql.session.SparkSession.Builder.appName";
    private const string SnowparkName = "app_name";

    public static bool ShouldTransform(
        Snowflake.SnowConvert.Python.AST.PyFuncCall node,
        IPySclReplacerContext ctx)
    {
        // A call whose symbol doesn't resolve gives a null full name and fails the comparison.
        return AppNameFullName.Equals(FuncCallHelper.GetFuncCallSymbol(node, ctx)?.FullName);
    }

    /// <summary>
    /// This caches the shared `PyEmit` instance used to build the extra argument.
    /// </summary>
    private static readonly PyEmit Py = PyEmit.Instance;

    public static Snowflake.SnowConvert.Python.AST.PyFuncCall Transform(
        Snowflake.SnowConvert.Python.AST.PyFuncCall node,
        IPySclReplacerContext ctx,
        Snowflake.SnowConvert.Python.AST.PyFuncCall originalNode)
    {
        // Only `node` is used here; `ctx` and `originalNode` play no part in the result.
        return node.Copy(
            PyEmit.Instance.Name(SnowparkName),
            arguments: GetNewArguments(node)
            );
    }
    
    private static PyArguments GetNewArguments(
        Snowflake.SnowConvert.Python.AST.PyFuncCall node)
    {
        // This requires the call to have arguments whose `Args` is a `PyArgsExprs`; otherwise the
        // `as` cast yields null and `.ArgExprs` throws a `NullReferenceException`.
        var argExprs = (node.Arguments.Value.Args as PyArgsExprs).ArgExprs.ToList();
        // The literal `True` is added last, after every original argument.
        argExprs.Add(Py.ArgExprExpr(Py.Expr_Literal(LiteralValue.True)));
        
        // The existing `PyArguments` is copied with only its argument list replaced.
        return node.Arguments.Value.Copy(Py.ArgsExprs(argExprs));
    }
}
