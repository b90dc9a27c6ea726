using System;
using Snowflake.SnowConvert.Python.AST;
using System.Linq;
using Zenletia.Common.Tools.Composition;

using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.Collections.Generic;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.Repartition;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

/// <summary>
/// This part takes care of removing repartition function calls.
/// </summary>
[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyFuncCallRepartitionReplacer : PyReplacerBase<PyFuncCall, PyFuncCall>
{
    /// <inheritdoc cref="IExtensibleAstDelegate.Priority"/>
    public override int Priority => 14;

    /// <summary>
    /// Matching uses exact full names, so an alias or another class's repartition method is not
    /// removed.
    /// </summary>
    private static readonly HashSet<string> RepartitionFullNames = new HashSet<string>
    {
        "pyspark.sql.dataframe.DataFrame.repartition",
        "pyspark.sql.dataframe.DataFrame.repartitionByRange",
    };

    /// <summary>
    /// Verify if the function call is part of repartitions full names and an null conversion has
    /// to be applied
    /// </summary>
    /// <inheritdoc/>
    public override bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
    {
        // The nearest enclosing primary is needed to resolve the call against its receiver;
        // without one the call is left alone.
        var funcCallPrimary = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();

        if (funcCallPrimary == null)
        {
            return false;
        }

        var symbol = ctx.PySymbolResolver.GetSymbolWithParent(node, funcCallPrimary);
        // An unresolved symbol means the receiver type is unknown, so the call is kept rather than
        // removed.
        if (symbol == null)
        {
            return false;
        }

        return RepartitionFullNames.Contains(symbol.FullName);
    }

    /// <summary>
    /// Create an empty funccall replacing the repartition function
    /// </summary>
    /// <inheritdoc/>
    public override bool Transform(
        PyFuncCall node,
        IPySclReplacerContext ctx,
        PyFuncCall originalNode,
        out PyFuncCall result)
    {
        // The backslashed null node is chosen when the call spans line continuations, so the empty
        // form keeps that layout.
        var hasBackslashedArgs = node.BackSlashes.Any();
        result = hasBackslashedArgs ? NullNodes.BackSlashedFuncCall : NullNodes.FuncCall;
        return true;
    }
}
