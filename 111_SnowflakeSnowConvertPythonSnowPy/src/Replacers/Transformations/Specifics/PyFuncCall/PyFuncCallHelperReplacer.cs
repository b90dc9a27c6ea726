/*
 * Rewrites Python function-call nodes by sending each to one of several specialized replacers,
 * such as to-DataFrame, timestamp, split, UDF, DataFrameWriter, SQL function, app name, from_json
 * and concat_ws. ShouldTransform claims a node when any replacer's check passes. Transform runs
 * every check first and then applies the first match in its own fixed order, returning that
 * replacer's output. The class itself keeps no state; each call depends only on the node, the
 * original node and the context.
 */
using Snowflake.SnowConvert.Python.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.ToDF;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.UnixTimestamp;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.UtcTimestamp;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.AppName;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.DataFrameWriter;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.Split;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.Udf;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.FromJson;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

/// <summary>
/// This part is the responsible of transformation all the funccall
/// </summary>
[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyFuncCallHelperReplacer : PyReplacerBase<PyFuncCall, PyFuncCall>
{
    /// <inheritdoc cref="IExtensibleAstDelegate.Priority" />
    public override int Priority => 40;

    /// <summary>
    /// Verify if should transform
    /// </summary>
    /// <inheritdoc/>
    public override bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
    {
        // The || chain stops at the first passing check, so its order only decides which checks
        // run. It does not decide which replacer is applied; Transform's if-chain does that.
        return
            ToDfReplacer.ShouldTransform(node, ctx)
            || UnixTimestampReplacer.ShouldTransform(node, ctx)
            || SplitReplacer.ShouldTransform(node, ctx)
            || UdfReplacer.ShouldTransform(node, ctx)
            || DataFrameWriterReplacer.ShouldTransform(node, ctx)
            || UtcTimestampReplacer.ShouldTransform(node, ctx)
            || SqlFunctionReplacer.ShouldTransform(node, ctx)
            || AppNameReplacer.ShouldTransform(node, ctx)
            || ConcatWsReplacer.ShouldTransform(node, ctx)
            || FromJsonReplacer.ShouldTransform(node, ctx);
    }

    /// <summary>
    /// This transformation is in charge of apply the variable function call transformations
    /// in order
    /// </summary>
    /// <inheritdoc/>
    public override bool Transform(
        PyFuncCall node,
        IPySclReplacerContext ctx,
        PyFuncCall originalNode,
        out PyFuncCall result)
    {
        // The ToDf, FromJson and ConcatWs checks look at the current node, while the other checks
        // look at originalNode. Only those three can therefore react to earlier rewrites of this
        // call.
        var isToDataFrame = ToDfReplacer.ShouldTransform(node, ctx);
        var isUnixTimestamp = UnixTimestampReplacer.ShouldTransform(originalNode, ctx);
        var isSplit = SplitReplacer.ShouldTransform(originalNode, ctx);
        var isUdf = UdfReplacer.ShouldTransform(originalNode, ctx);
        var isAppName = AppNameReplacer.ShouldTransform(originalNode, ctx);
        var isDataFrameWriter = DataFrameWriterReplacer.ShouldTransform(originalNode, ctx);
        var isUtcTimestamp = UtcTimestampReplacer.ShouldTransform(originalNode, ctx);
        var isSqlFunction = SqlFunctionReplacer.ShouldTransform(originalNode, ctx);
        var isFromJson = FromJsonReplacer.ShouldTransform(node, ctx);
        var isConcatWs = ConcatWsReplacer.ShouldTransform(node, ctx);

        // The first match wins and the rest are ignored, so order matters whenever several checks
        // pass. For example, a call matching both app name and SQL function gets only the app name
        // rewrite.
        if (isToDataFrame)
        {
            result = ToDfReplacer.Transform(node, ctx, originalNode);
            return true;
        }

        if (isUnixTimestamp)
        {
            result = UnixTimestampReplacer.Transform(node, ctx, originalNode);
            return true;
        }

        if (isSplit)
        {
            result = SplitReplacer.Transform(node, ctx, originalNode);
            return true;
        }

        if (isUdf)
        {
            result = UdfReplacer.Transform(node, ctx, originalNode);
            return true;
        }

        if (isDataFrameWriter)
        {
            result = DataFrameWriterReplacer.Transform(node, ctx, originalNode);
            return true;
        }

        if (isUtcTimestamp)
        {
            result = UtcTimestampReplacer.Transform(node, ctx, originalNode);
            return true;
        }

        if (isAppName)
        {
            result = AppNameReplacer.Transform(node, ctx, originalNode);
            return true;
        }

        // Here SQL function comes after app name, which is the reverse of their order in
        // ShouldTransform.
        if (isSqlFunction)
        {
            result = SqlFunctionReplacer.Transform(node, ctx, originalNode);
            return true;
        }

        if (isFromJson)
        {
            result = FromJsonReplacer.Transform(node, ctx, originalNode);
            return true;
        }

        // ConcatWs is tried last, after FromJson, which again is the reverse of ShouldTransform's
        // order.
        if (isConcatWs)
        {
            result = ConcatWsReplacer.Transform(node, ctx, originalNode);
            return true;
        }

        // This is reached when a check passed for node in ShouldTransform but every check fails
        // here, for example against originalNode. The result is originalNode rather than node, so
        // any rewrites already made to node are dropped, yet true is still returned.
        result = originalNode;
        return true;
    }
}
