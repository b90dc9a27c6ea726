using System;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Zenletia.Common.AST;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.RDD;

/// <summary>
/// This part takes care Remove any node in the tail containing a rdd function.
/// </summary>
[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyPrimaryReplacer : PyReplacerBase<PyPrimary, PyPrimary>
{
    private const string RddFunctionFullName =
        "pyspark.sql.dataframe.DataFrame.rdd";
    /// <inheritdoc cref="IExtensibleAstDelegate.Priority"/>
    public override int Priority => 40;

    /// <summary>
    ///  Verify if the function call is the one that has to be reemoved
    /// </summary>
    /// <inheritdoc/>
    public override bool ShouldTransform(PyPrimary node, IPySclReplacerContext ctx)
    {
        // The rule applies when any tail element, not just the last, resolves to DataFrame.rdd.
        return
            node.Tail
                .Any(tail =>
                    IsRddFunction(node, tail, ctx));
    }

    /// <summary>
    /// This transformation is in charge of removing any node in the tail containing a rdd function.
    /// </summary>
    /// <inheritdoc/>
    public override bool Transform(
        PyPrimary node,
        IPySclReplacerContext ctx,
        PyPrimary originalNode,
        out PyPrimary result)
    {
        // Every element resolving to rdd is removed; for df.rdd.map(f) only the rdd access goes,
        // leaving df.map(f).
        var tail = originalNode.Tail
            .Where(
                tail =>
                    !IsRddFunction(originalNode, tail, ctx)
            ).ToArray();
        // Elements are filtered from the original node but copied onto the current one, so
        // resolution uses the untouched tree.
        result = node.Copy(tail: (Sequence<PyTail>)tail);
        return true;
    }

    private bool IsRddFunction(PyPrimary node, PyTail tail, IPySclReplacerContext ctx)
    {
       // An element whose symbol does not resolve is treated as not rdd and kept.
       return ctx.PySymbolResolver.GetSymbolWithParent(tail, node)?.FullName.Equals(RddFunctionFullName)
            ?? false;
    }

}
