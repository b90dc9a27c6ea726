/*
 * Replaces PySpark from_json calls with Snowpark parse_json and keeps only the column argument.
 * ShouldTransform requires an exact, case-sensitive match of the resolved symbol's full name.
 * Transform renames the call and rebuilds its argument list from that single argument. It always
 * attaches a warning that the result may differ, whether or not any argument was dropped.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.FromJson;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

/// <summary>
/// Converts the computation of the pyspark
/// <a href="https://spark.apache.org/docs/3.5.4/api/python/reference/pyspark.sql/api/pyspark.sql.functions.from_json.html">
/// from_json: https://spark.apache.org/docs/3.5.4/api/python/reference/pyspark.sql/api/pyspark.sql.functions.from_json.html</a>
/// function that in Snowpark is <br/>
/// <a href="https://docs.snowflake.com/en/sql-reference/functions/parse_json">
/// parse_json: https://docs.snowflake.com/en/sql-reference/functions/parse_json</a><br/>
/// The transformation works for the first argument of the function, only when it has a literal
/// </summary>
public static class FromJsonReplacer
{
    private const string FromJsonFullName = "pyspark.sql.functions.from_json";

    /// <summary>
    /// The name written in place of from_json.
    /// </summary>
    private const string SnowparkName = "parse_json";

    /// <summary>
    /// Shared emitter used to build the new AST nodes.
    /// </summary>
    private static readonly PyEmit Py = PyEmit.Instance;

    public static bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
    {
        IPySymbol functionName = FuncCallHelper.GetFuncCallSymbol(node, ctx);
        // An unresolved symbol gives a null full name, which never equals the constant.
        return FromJsonFullName.Equals(functionName?.FullName);
    }

    public static PyFuncCall Transform(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode)
    {
        // Takes the argument at position 0, or the one passed as keyword col. Every other
        // argument, such as the schema, is left out of the new call.
        var arg = PyArgsResolver.GetArgExpr(node, 0, "col");
        var args = Sequence.Create<PyArgExpr, PyComma>(Py.ArgExprExpr(arg));

        // Reuses the call's existing argument node and replaces only its list of arguments.
        PyArguments arguments = node.Arguments.Value.Copy(args: Py.ArgsExprs(args));
        PyFuncCall transformedNode = node.Copy(name: PyEmit.Instance.Name(SnowparkName), arguments: arguments);

        var issue = ctx.EwiCatalog.GetIssue(SmaIssues.Python.FromJsonResultMayBeDifferent);
        // The warning is attached to originalNode, not to the renamed copy that is returned.
        FuncCallHelper.AddEwiMessage(originalNode, ctx, issue);

        return transformedNode;
    }
}
