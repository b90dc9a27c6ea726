/*
 * Static helpers that recognise calls resolving to RDD.toDF and replace them with
 * NullNodes.FuncCall. The class carries no export attribute of its own.
 */
using System.Linq;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.ToDF;
public class ToDF
{
    const string ToDfFunctionFullName = "pyspark.rdd.RDD.toDF";

    public static bool ShouldTransform(Python.AST.PyFuncCall node, IPySclReplacerContext ctx)
    {
        var parent = ctx.Parents.OfType<Snowflake.SnowConvert.Python.AST.PyPrimary>().FirstOrDefault();
        // A call with no enclosing PyPrimary is never treated as toDF, because its symbol is
        // resolved only relative to that parent.
        if (parent is not null) { return ctx.PySymbolResolver.GetSymbolWithParent(node, parent)?.FullName.Equals(ToDfFunctionFullName) ?? false; }

        return false;
    }

    public static Python.AST.PyFuncCall Transform(Python.AST.PyFuncCall node, IPySclReplacerContext ctx,
        Python.AST.PyFuncCall originalNode)
    {
        return NullNodes.FuncCall;
    }
}
