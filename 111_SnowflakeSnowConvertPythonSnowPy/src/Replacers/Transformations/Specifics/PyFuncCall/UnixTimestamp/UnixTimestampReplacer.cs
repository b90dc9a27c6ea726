using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.UnixTimestamp;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

/// <summary>
/// Wraps the second argument with lit and reports calls with an unsupported number of arguments.
/// </summary>
public static class UnixTimestampReplacer
{
    private const string UnixTimestampFullName = "pyspark.sql.functions.unix_timestamp";

    /// <summary>
    /// Determines if the node should be transformed
    /// The supported transformations for this method are:
    /// - pyspark.sql.functions.unix_timestamp
    /// </summary>
    /// <param name="node">The python node</param>
    /// <param name="ctx">The context to use</param>
    /// <returns>True, if the node matches the supported transformations. False otherwise.</returns>
    public static bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
    {
        var symbol = ctx.PySymbolResolver.GetSymbol(node);
        return UnixTimestampFullName.Equals(symbol?.FullName);
    }

    public static PyFuncCall Transform(PyFuncCall node, IPySclReplacerContext ctx,
        PyFuncCall originalNode)
    {
        PyFuncCall transformedNode = originalNode;
        var argList = PyArgsResolver.GetArgsLiteral(node);
        // Zero arguments or more than two cannot be converted; one or two are accepted.
        var incorrectNumberOfParameters = argList.Length.Equals(0) || argList.Length > 2;
        if (incorrectNumberOfParameters)
        {
            // The warning names the resolved full function name, and the call is left as it was.
            var functionName = FuncCallHelper.GetFuncCallSymbol(node, ctx);
            var messageParameters = new[] { functionName.FullName };
            var issue = ctx.EwiCatalog.GetIssue(SmaIssues.Python.UnixTimestampNotSupportedArgs);
            PyReplacerUtils.GenerateEwiMessage(node, ctx, issue, messageParameters);
            return transformedNode;
        }

        // Only a literal second argument, such as a format string, is wrapped; a single argument
        // or a non-literal second one keeps the original node.
        var secondParamliteralValue = argList.Length.Equals(2) ? argList[1] : null;
        if (secondParamliteralValue is not null)
        {
            transformedNode = node.Copy(arguments: FuncCallHelper.WrapSecondParameterWithAFunction(node, "lit"));
        }
        return transformedNode;
    }
}
