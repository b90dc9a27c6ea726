/*
 * Decides what happens to a DataFrameReader format call by looking ahead in the chain it belongs
 * to. It takes the nearest PyPrimary among ctx.Parents and searches its tail for a call named
 * load; without one, or without any PyPrimary parent, the node is returned untouched. With load
 * present, a known ctx.ReadFormat lets the format call be replaced by a null node. An unknown
 * format leaves the call in place and attaches an EWI naming the function and its first argument.
 */
using System.Linq;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.DataFrameReader
{
    using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

    public static class FormatReplacer
    {
        public static PyFuncCall Transform(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode)
        {
            var nextTailFunc = ctx.Parents.OfType<PyPrimary>().FirstOrDefault()?.Tail.OfType<PyTailFuncCall>()
                .FirstOrDefault(t => t.FuncCall.GetName().Equals("load"));
            if (nextTailFunc != null)
            {
                if (ctx.ReadFormat != SparkCommon.Contracts.Replacer.ReaderWriterFormat.Unknown)
                {
                    // The backslashed null node variant is chosen when the call carries
                    // backslashes.
                    return node.BackSlashes.Any() ? NullNodes.BackSlashedFuncCall : NullNodes.FuncCall;
                }
                GenerateFormatEWIMessage(originalNode, ctx);
            }
            return node;
        }

        private static void GenerateFormatEWIMessage(PyFuncCall formatNode, IPySclReplacerContext ctx)
        {
            var pySymbol = formatNode.GetFuncCallSymbol(ctx);
            // The second segment wraps the first argument's literal value in double quotes.
            string[] messageSegments = [
                $"{pySymbol.FullName.TrimStartSpecialErrorPackage()}",
                $"\"{PyArgsResolver.GetArgLiteralValue(formatNode, 0)}\"" ];

            var issue = ctx.EwiCatalog.GetIssue(SmaIssues.Python.FormatArgumentNotSupported);
            PyReplacerUtils.GenerateEwiMessage(formatNode, ctx, issue, messageSegments);
        }
    }
}
