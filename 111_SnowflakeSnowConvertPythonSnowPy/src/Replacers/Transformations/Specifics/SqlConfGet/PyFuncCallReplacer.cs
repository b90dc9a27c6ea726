/*
 * Flags Spark runtime configuration get/set calls whose first argument names a key family with no
 * Snowflake counterpart. ShouldTransform resolves the call against the first PyPrimary found in
 * ctx.Parents and checks it against the two RuntimeConfig method names. Transform never changes
 * the call; it only emits an EWI on the original node. GetEwiArgumentMessage builds that message's
 * arguments from the call's arguments.
 */
using IssueResources = Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.SqlConfGet;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyFuncCallReplacer : PyReplacerBase<PyFuncCall, PyFuncCall>
{
    private static readonly HashSet<string> SparkConf = new()
    {
        "pyspark.sql.conf.RuntimeConfig.get",
        "pyspark.sql.conf.RuntimeConfig.set"
    };

    /// <summary>
    /// Key fragments tested as case-insensitive substrings anywhere in the key, not as prefixes.
    /// For example, both "spark.sql.x" and "my.hive.x" match.
    /// </summary>
    private static readonly HashSet<string> SqlConfKeysNotSupported = new()
    {
        "spark",
        "yarn",
        "hadoop",
        "dfs",
        "livy",
        "hive",
        "zookeeper"
    };

    public override int Priority => 40;

    /// <summary>
    /// A null symbol gives a null full name, and HashSet.Contains(null) is false here, so
    /// unresolved calls are skipped.
    /// </summary>
    public override bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
        => SparkConf.Contains(ctx.PySymbolResolver.GetSymbolWithParent(node, ctx.Parents.OfType<PyPrimary>().FirstOrDefault())?.FullName);
    
    public override bool Transform(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode, out PyFuncCall result)
    {
        // Only a first argument that resolves to a literal string is inspected. Other calls pass
        // through with no message.
        if (PyArgsResolver.GetArgLiteralValue(node, 0) is { } literalValue)
        {
            foreach(var key in SqlConfKeysNotSupported)
            {
                // The first matching fragment emits one EWI and returns, so a key that contains
                // several fragments still produces a single message.
                if(literalValue.IndexOf(key, 0, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    var arg = GetEwiArgumentMessage(node, ctx, originalNode);
                    var ewi = ctx.EwiCatalog.GetIssue(IssueResources.SmaIssues.Python.SqlSessionSparkSessionConfKeyNotSupported);
                    PyReplacerUtils.GenerateEwiMessage(originalNode, ctx, ewi, arg);
                    result = node;
                    return true;
                }
            }
        }

        result = node;
        return true;
    }


    /// <summary>
    /// Null arguments are dropped. Each remaining argument becomes its literal value or, when it is
    /// not a literal, the call's full name. The first entry is then prefixed with that name. For
    /// example, `get("spark.x")` gives ["pyspark.sql.conf.RuntimeConfig.get method with spark.x"].
    /// Indexing args[0] depends on Transform calling this only after argument 0 was found.
    /// </summary>
    private string[] GetEwiArgumentMessage(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode)
    {
        var pyPrimary = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
        IPySymbol? symbol = ctx.PySymbolResolver.GetSymbolWithParent(node, pyPrimary);
        var args = PyArgsResolver.Resolve(node)
                .Where(x => x is not null)
                .Select(x => PyLiteralResolver.Resolve(x!.Expr) ?? symbol?.FullName)
                .ToArray();

        args[0] = symbol?.FullName + " method with " + args[0];

        return args;
    }
}
