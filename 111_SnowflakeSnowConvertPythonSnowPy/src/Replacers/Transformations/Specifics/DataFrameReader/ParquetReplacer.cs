/*
 * Handles a DataFrameReader parquet call like the csv and json replacers, using the Parquet option
 * alias list. Whenever the call has arguments, it also attaches a workaround EWI before the call
 * is rebuilt with the argument list from RemoveExtraParameters.
 */
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.DataFrameReader
{
    using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

    public static class ParquetReplacer
    {
        public static PyFuncCall Transform(PyFuncCall node, IPySclReplacerContext ctx)
        {
            if (node.Arguments.HasValue)
            {
                if (FuncCallHelper.HasOtherParameters(node, ctx, FuncCallHelper.ParquetOptionAliasList))
                {
                    var issue = ctx.EwiCatalog.GetIssue(SmaIssues.Python.ParametersInReaderNotSupported);
                    FuncCallHelper.AddEwiMessage(node, ctx, issue);
                }
                // Unlike the unsupported-parameter EWI above, this one is added no matter which
                // parameters are present.
                var workaroundIssue = ctx.EwiCatalog.GetIssue(SmaIssues.Python.ParquetHasWorkaround);
                FuncCallHelper.AddEwiMessage(node, ctx, workaroundIssue);
                var arguments = FuncCallHelper.RemoveExtraParameters(node);
                node = node.Copy(arguments: arguments);
            }
            return node;
        }
    }
}
