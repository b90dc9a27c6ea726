/*
 * Handles a DataFrameReader json call the same way as the csv replacer, but checks parameters
 * against the JSON option alias list. Any other parameter raises an EWI, and the call is then
 * rebuilt from the argument list RemoveExtraParameters returns.
 */
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.DataFrameReader
{
    using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

    public static class JsonReplacer
    {
        public static PyFuncCall Transform(PyFuncCall node, IPySclReplacerContext ctx)
        {
            // Calls without arguments have nothing to check or strip and pass through as they are.
            if (node.Arguments.HasValue)
            {
                if (FuncCallHelper.HasOtherParameters(node, ctx, FuncCallHelper.JsonOptionAliasList))
                {
                    var issue = ctx.EwiCatalog.GetIssue(SmaIssues.Python.ParametersInReaderNotSupported);
                    FuncCallHelper.AddEwiMessage(node, ctx, issue);
                }
                var arguments = FuncCallHelper.RemoveExtraParameters(node);
                node = node.Copy(arguments: arguments);
            }
            return node;
        }
    }
}
