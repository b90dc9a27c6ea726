/*
 * Static helpers for calls that resolve to pyspark.sql.functions.unix_timestamp. Transform starts
 * from the original node. With zero or more than two literal-resolved arguments, it attaches an
 * UnixTimestampNotSupportedArgs EWI naming the function and returns the call unchanged. With two
 * arguments whose second entry resolved to a value, it returns a copy whose second argument is
 * wrapped in lit. A single argument passes through untouched.
 */
using IssueResources = Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using System;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Python.AST;
using static Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources.SmaIssues;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.UnixTimestamp;

public static class UnixTimestamp
{
    const string UnixTimestampFullName = "pyspark.sql.functions.unix_timestamp";

    public static bool ShouldTransform(Python.AST.PyFuncCall node, IPySclReplacerContext ctx)
    {
        var symbol = ctx.PySymbolResolver.GetSymbol(node);

        return UnixTimestampFullName.Equals(symbol?.FullName);
    }

    public static Python.AST.PyFuncCall Transform(Python.AST.PyFuncCall node, IPySclReplacerContext ctx,
        Python.AST.PyFuncCall originalNode)
    {
        var result = originalNode;
        var args = PyArgsResolver.GetArgsLiteral(node);
        var hasNoArguments = args.Length.Equals(0);
        // Example: unix_timestamp() or a three-argument call takes this branch, while
        // unix_timestamp(col) skips both branches and returns the original.
        var hasMoreThanTwoArguments = args.Length > 2;
        if (hasNoArguments || hasMoreThanTwoArguments)
        {
            var functionCallSymbol = FuncCallHelper.GetFuncCallSymbol(node, ctx);
            string[] EwiArgument = { functionCallSymbol.FullName};
            PyReplacerUtils.GenerateEwiMessage(node, ctx, ctx.EwiCatalog.GetIssue(IssueResources.SmaIssues.Python.UnixTimestampNotSupportedArgs), EwiArgument);
            return result;
        }
        // Wrap second argument with lit function
        if (args.Length.Equals(2) && args[1] is not null)
        {
            // Example: unix_timestamp(col, "yyyy-MM-dd") gets its second argument wrapped with
            // lit. The new arguments are built from node but copied onto originalNode.
            result = result.Copy(arguments: FuncCallHelper.WrapSecondParameterWithAFunction(node, "lit"));

        }

        return result;
    }
}
