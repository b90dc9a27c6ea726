/*
 * Adapts PySpark to_utc_timestamp and from_utc_timestamp calls by wrapping their second argument
 * in lit when that argument is a string value. ShouldTransform checks the resolved symbol against
 * the supported names. ItNeedsWrapper decides whether the call needs wrapping, and Transform
 * copies the call only in that case. No warnings are raised.
 */
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.Python.SymbolTable;
using System;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.UtcTimestamp;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

public static class UtcTimestampReplacer
{
    /// <summary>
    /// Set of supported full names for the UTC timestamp functions.
    /// </summary>
    private static readonly HashSet<string> UctTimestampFullName = new()
    {
        "pyspark.sql.functions.to_utc_timestamp",
        "pyspark.sql.functions.from_utc_timestamp"
    };

    private static readonly PyEmit Py = PyEmit.Instance;

    public static bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
    {
        // The nearest PyPrimary ancestor, or null, used to resolve the symbol in context.
        var parent = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
        IPySymbol symbol = ctx.PySymbolResolver.GetSymbolWithParent(node, parent);
        // An unresolved symbol gives a null full name. The set does not contain null, so the
        // result is false.
        return UctTimestampFullName.Contains(symbol?.FullName);
    }

    public static PyFuncCall Transform(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode)
    {
        // Starts from node, so when no wrapping is needed any changes already made to node
        // are kept.
        PyFuncCall transformedNode = node;
        if (ItNeedsWrapper(node, ctx))
        {
            transformedNode = node.Copy(arguments: FuncCallHelper.WrapSecondParameterWithAFunction(node, "lit"));
        }
        return transformedNode;
    }

    private static bool ItNeedsWrapper(PyFuncCall node, IPySclReplacerContext ctx)
    {
        // A literal in the second slot, such as "UTC", is enough to require wrapping.
        if (PyArgsResolver.GetArgLiteralValue(node, 1, null) is not null)
        {
            return true;
        }
        // Otherwise wrapping is done only when the last positional argument resolves to the type
        // str, for example a variable holding a time zone string.
        var args = (PyArgsExprs)node.Arguments.Value.Args;
        return string.Equals(ctx.PySymbolResolver.ResolveType(args.ArgExprs.LastOrDefault())?.FullName, "str");
    }
}
