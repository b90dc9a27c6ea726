/*
 * Drops PySpark RDD.toDF calls by returning a null placeholder node in their place.
 * ShouldTransform matches only calls that sit inside a PyPrimary, resolving the symbol together
 * with that parent. Transform chooses the placeholder variant that matches whether the call
 * carries backslashes.
 */
using System.Linq;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.PythonSnow.Assessment;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.ToDF;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

public static class ToDfReplacer
{
    private const string ToDfFunctionFullName = "pyspark.rdd.RDD.toDF";

    public static bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
    {
        var parent = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
        // Without an enclosing PyPrimary the call is never matched.
        if (parent is not null)
            return ctx.PySymbolResolver.GetSymbolWithParent(node, parent)?.FullName.Equals(ToDfFunctionFullName) ?? false;
        return false;
    }

    public static PyFuncCall Transform(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode)
    {
        // A call with no backslashes gets the plain placeholder. Otherwise the backslash-aware
        // variant is used.
        if (!node.BackSlashes.Any())
        {
            return NullNodes.FuncCall;
        }
        return NullNodes.BackSlashedFuncCall;
    }
}
