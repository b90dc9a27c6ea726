/*
 * Replaces an entire SparkContext.getOrCreate expression with a generated session builder. A
 * primary qualifies in one of two ways. The first is when its tail elements resolve to names
 * including both "SparkContext" and "getOrCreate". The second is when the primary's own symbol
 * resolves to the full getOrCreate name. Transform ignores the original node's contents entirely.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.SparkContext;

[PyProviderExport(PythonSnowConst.Spark_Snowpark_Provider)]
public class PyPrimaryReplacer : PyReplacerBase<PyPrimary, PyPrimary>
{
    private const string SparkBuilderFullName = "pyspark.context.SparkContext.getOrCreate";
    private const string TailSparkContextName = "SparkContext";
    private const string SessionGetOrCreateFunc = "getOrCreate";
    public override int Priority => 50;

    public override bool ShouldTransform(PyPrimary node, IPySclReplacerContext ctx)
    {
        return IsSparkContextGetOrCreate(node, ctx) || IsSparkContextGetOrCreateAtom(node, ctx);
    }

    public override bool Transform(PyPrimary node, IPySclReplacerContext ctx, PyPrimary originalNode, out PyPrimary result)
    {
        var sessionBuilder = PyReplacerUtils.GenerateSessionBuilder();
        result = sessionBuilder;
        return true;
    }

    private bool HasTailElement(PyPrimary node, IPySclReplacerContext ctx, string element)
    {
        // Each tail is resolved in the context of the whole primary node, and only its short Name
        // is compared, not its full name.
        foreach (var tail in node.Tail)
        {
            var tailSymbol = ctx.PySymbolResolver.GetSymbolWithParent(tail, node);
            if (tailSymbol is not null && tailSymbol.Name == element)
            {
                return true;
            }
        }

        return false;
    }
    private bool IsSparkContextGetOrCreate(
        PyPrimary node,
        IPySclReplacerContext ctx)
    {
        // Both names must appear somewhere in the tail, in any order. For example,
        // pyspark.SparkContext.getOrCreate() matches, but SparkContext() alone does not.
        var hasSparkTailName = HasTailElement(node, ctx, TailSparkContextName);
        var hasFunctionNameGetOrCreate = HasTailElement(node, ctx, SessionGetOrCreateFunc);

        return hasSparkTailName && hasFunctionNameGetOrCreate;
    }

    private bool IsSparkContextGetOrCreateAtom(
        PyPrimary node,
        IPySclReplacerContext ctx)
    {
        var primarySymbol = ctx.PySymbolResolver.GetSymbol(node);

        return primarySymbol?.FullName == SparkBuilderFullName;
    }
}
