/*
 * Adjusts a DataFrameReader csv call: when the call has arguments, any parameter outside the CSV
 * option alias list raises an EWI, then the call is rebuilt through Copy with the argument list
 * RemoveExtraParameters returns. A call with no arguments is returned unchanged.
 */
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.DataFrameReader
{
    using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

    public static class CsvReplacer
    {
        public static PyFuncCall Transform(PyFuncCall node, IPySclReplacerContext ctx)
        {
            if (node.Arguments.HasValue)
            {
                // The EWI is only a note; the call is still rebuilt below whether or not it fires.
                if (FuncCallHelper.HasOtherParameters(node, ctx, FuncCallHelper.CsvOptionAliasList))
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
