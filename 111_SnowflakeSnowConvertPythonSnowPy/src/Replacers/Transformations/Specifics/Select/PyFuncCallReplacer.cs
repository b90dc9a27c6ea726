using System;
using System.Linq;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.Select;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

/// <summary>
/// This part replaces select arguments that name a known dataframe with the dataframe expression
/// </summary>
[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyFuncCallReplacer : PyReplacerBase<PyFuncCall, PyFuncCall>
{
    /// <inheritdoc cref="IExtensibleAstDelegate.Priority" />
    public override int Priority => 40;

    /// <summary>
    /// Verify if the funccall is pyspark.sql.dataframe.DataFrame.select
    /// </summary>
    /// <inheritdoc/>
    public override bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
    {
        // Only a call whose resolved symbol is exactly DataFrame.select qualifies; an unresolved
        // symbol gives a null name and so no match.
        var symbol = FuncCallHelper.GetFuncCallSymbol(node, ctx);
        return "pyspark.sql.dataframe.DataFrame.select".Equals(symbol?.FullName);
    }

    /// <summary>
    /// This transformation is in charge of replacing the original funccall select by another funccall select with the new argument
    /// </summary>
    /// <inheritdoc/>
    public override bool Transform(
        PyFuncCall node,
        IPySclReplacerContext ctx,
        PyFuncCall originalNode,
        out PyFuncCall result)
    {
        // A select with no positional argument expressions is left as it was, though the method
        // still reports success.
        if (node.Arguments.Value.Args is PyArgsExprs argExprs && argExprs.ArgExprs.Count > 0)
        {
            // For each argument that resolves to a literal naming an existing dataframe,
            // the argument is replaced by the expression built from that dataframe's tail.
            var dataFrameExpressionArgs = PyArgsResolver.Resolve(node).Where(a => PyLiteralResolver.Resolve(a.Expr, true) != null);
            // Each replacement builds on the previous result, so several dataframe arguments in
            // one select are all rewritten.
            PyFuncCall newArguments = node;
            foreach (var arg in dataFrameExpressionArgs)
            {
                var dataframeVariable = PyLiteralResolver.Resolve(arg.Expr, true);
                // A literal that names no known dataframe keeps its original argument at its
                // index.
                if (FuncCallHelper.DataFrameExists(ctx, dataframeVariable))
                {
                    var newTail = FuncCallHelper.ConvertTailListToNode(ctx, dataframeVariable, true);
                    // The tail expression is wrapped as a conditional expression because an
                    // argument slot holds that node kind.
                    var conditionalExpr = co.FExprIf(newTail, null);
                    newArguments = ArgExprReplacer.ReplaceArgExpr(newArguments, arg.Index, conditionalExpr);
                }
            }
            result = newArguments;
            return true;
        }
        // Returning true with the unchanged node means the rule counts as applied even when
        // nothing changed.
        result = originalNode;
        return true;
    }
}
