using System;
using Snowflake.SnowConvert.Python.AST;
using System.Linq;
using Zenletia.Common.Tools.Composition;

using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.Collections.Immutable;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.clearCache;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

/// <summary>
/// This part takes care of removing function calls that have no equivalent, such as clearCache.
/// </summary>
[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyFuncCallReplacer : PyReplacerBase<PyFuncCall, PyFuncCall>
{
    /// <summary>
    /// Config calls on the session builder are dropped together with cache clearing and unpersist,
    /// as they all lack an equivalent here.
    /// </summary>
    private ImmutableList<string> referencesList { get; } = ImmutableList.Create(
    [
        "pyspark.sql.catalog.Catalog.clearCache",
        "pyspark.sql.dataframe.DataFrame.unpersist",
        "pyspark.sql.session.SparkSession.Builder.config"
    ]);

    /// <inheritdoc cref="IExtensibleAstDelegate.Priority"/>
    public override int Priority => 14;

    /// <summary>
    /// Verify if the function call is part of removable functions and an null conversion has
    /// to be applied
    /// </summary>
    /// <inheritdoc/>
    public override bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
    {
        var value = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
        // A missing parent primary or unresolved symbol yields a null name, which the list never
        // contains, so nothing is removed.
        var funcCallFullName = ctx.PySymbolResolver.GetSymbolWithParent(node, value)?.FullName;

        return referencesList.Contains(funcCallFullName);
    }

    /// <summary>
    /// Create an empty funccall replacing the removable function
    /// </summary>
    /// <inheritdoc/>
    public override bool Transform(
        PyFuncCall node,
        IPySclReplacerContext ctx,
        PyFuncCall originalNode,
        out PyFuncCall result)
    {
        // Same null-node choice as for repartition: line continuations pick the backslashed form.
        var hasBackslashedArgs = node.BackSlashes.Any();
        result = hasBackslashedArgs ? NullNodes.BackSlashedFuncCall : NullNodes.FuncCall;
        return true;
    }

}
