/*
 * Rewrites a col call whose first argument names a known DataFrame into a node built by
 * FuncCallHelper. ShouldTransform needs both the resolved full name pyspark.sql.functions.col and
 * a positive DataFrameExists check on the literal first argument. Transform then reads that
 * literal again, checks whether the call sits inside DataFrame.select, and passes that flag into
 * the conversion.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.Col
{
    using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyPrimaryFuncCallReplacer : PyReplacerBase<PyPrimaryFuncCall, PyPrimaryAtomElem>
    {
        public override int Priority => 30;

        public override bool ShouldTransform(PyPrimaryFuncCall node, IPySclReplacerContext ctx)
        {
            // A null symbol yields a null name, which Equals treats as no match.
            var functionFullName = ctx.PySymbolResolver.GetSymbol(node)?.FullName;
            var colFunctionDetected = "pyspark.sql.functions.col".Equals(functionFullName);
            var argValue = PyArgsResolver.GetArgLiteralValue(node.FuncCall, 0);
            var dfExists = FuncCallHelper.DataFrameExists(ctx, argValue);

            return colFunctionDetected && dfExists;
        }

        public override bool Transform(PyPrimaryFuncCall node, IPySclReplacerContext ctx, PyPrimaryFuncCall originalNode, out PyPrimaryAtomElem result)
        {
            var argValue = PyArgsResolver.GetArgLiteralValue(node.FuncCall, 0);
            // Only the first PyFuncCall found in ctx.Parents is checked, so a select further out
            // is not considered.
            var parentFuncCall = ctx.Parents.OfType<PyFuncCall>().FirstOrDefault();
            var isSelectExpressionFreeArg = false;

            if (parentFuncCall is not null)
            {
                // Checks if we are in the form df.select(col("columnName"))
                var funcCallsymbol = FuncCallHelper.GetFuncCallSymbol(parentFuncCall, ctx);

                if ("pyspark.sql.dataframe.DataFrame.select".Equals(funcCallsymbol?.FullName))
                {
                    isSelectExpressionFreeArg = true;
                }
            }
            // The flag stays false for any parent other than select, including when there is no
            // parent call.
            result = FuncCallHelper.ConvertTailListToNode(ctx, argValue!, isSelectExpressionFreeArg);

            return true;
        }
    }
}
