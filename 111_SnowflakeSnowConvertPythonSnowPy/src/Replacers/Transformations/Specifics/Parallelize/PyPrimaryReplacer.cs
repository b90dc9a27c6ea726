/*
 * Rewrites Spark `sparkContext.parallelize(...)` chains into `createDataFrame(...)`.
 * `ShouldTransform` walks a primary's atom and tails in order. It requires a SparkContext-typed
 * symbol named "...sparkContext" to appear before a `parallelize` call is reached. `Transform`
 * then rebuilds the tail list: it drops SparkContext tails, renames the `parallelize` function
 * call, and keeps the rest. For example, in `spark.sparkContext.parallelize(data)` the
 * `.sparkContext` tail is dropped and the call is renamed, giving `spark.createDataFrame(data)`.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Composition = System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.Parallelize;

/// <summary>
/// Remove the sparkContext symbols and rename parallelize to createDataFrame, when the sparkContext symbols call to the symbol parallelize
/// </summary>
[Composition.Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyPrimaryReplacer : PyReplacerBase<PyPrimary, PyPrimary>
{
    public override int Priority => 50;

    private const string SparkContext = "sparkContext";

    private const string SparkContextTypeFullName = "pyspark.context.SparkContext";

    private const string ParallelizeFunctionFullName = $"pyspark.context.SparkContext.parallelize";

    public override bool ShouldTransform(PyPrimary node, IPySclReplacerContext ctx)
    {
        // Both flags must be set for a match, so a `sparkContext` reference alone, or
        // `parallelize` on some other receiver, is left as it is.
        var isParallelizeUsage = false;
        var isSparkContext = false;

        if (node is PyPrimaryAtomElem atomElem)
        {
            var atomSymbol = ctx.PySymbolResolver.GetSymbol(atomElem.AtomElem);
            isSparkContext = IsSparkContextSymbol(atomSymbol);
        }

        // We only want to process the parallelize function, never sparkContext symbol alone.
        foreach (var tail in node.Tail)
        {
            // Each tail is resolved relative to the whole primary, so its symbol reflects the
            // chain before it.
            var tailSymbol = ctx.PySymbolResolver.GetSymbolWithParent(tail, node);
            if (tailSymbol == null)
            {
                continue;
            }
            if (IsSparkContextSymbol(tailSymbol))
            {
                isSparkContext = true;
            }
            else if (tailSymbol.FullName.Equals(ParallelizeFunctionFullName))
            {
                isParallelizeUsage = true;
                // The loop stops at the first `parallelize`, so a SparkContext tail that comes
                // only after it does not count.
                break;
            }
        }

        return isSparkContext && isParallelizeUsage;
    }

    public override bool Transform(
        PyPrimary node,
        IPySclReplacerContext ctx,
        PyPrimary originalNode,
        out PyPrimary result)
    {
        // Tails are read from `originalNode` and resolved against it, not against `node`.
        var newTails = new List<PyTail>();
        foreach (var tail in originalNode.Tail)
        {
            var tailSymbol = ctx.PySymbolResolver.GetSymbolWithParent(tail, originalNode);

            // Tails whose symbol doesn't resolve are left out along with SparkContext tails; only
            // resolved, non-SparkContext tails are carried over.
            if (tailSymbol == null || IsSparkContextSymbol(tailSymbol))
            {
                continue;
            }

            if (tailSymbol.FullName.Equals(ParallelizeFunctionFullName))
            {
                // A `parallelize` tail is kept only when it is a function call; it is then copied
                // with its function name replaced and its arguments unchanged.
                if (tail is PyTailFuncCall funcCall)
                {
                    var newFunctionCall = funcCall.FuncCall
                        .Copy(PyEmit.Instance.Name("createDataFrame"));
                    var newTail = funcCall.Copy(funcCall: newFunctionCall);
                    newTails.Add(newTail);
                }
            }
            else
            {
                newTails.Add(tail);
            }
        }

        // Only the tails change; the primary's atom is kept by `Copy`.
        result = originalNode.Copy(tail: newTails.ToArray());
        return true;
    }

    private bool IsSparkContextSymbol(IPySymbol symbol)
    {
        // Symbols without type information never count as a SparkContext.
        if (symbol is not IPySymbolWithType symbolWithType)
        {
            return false;
        }

        // Both conditions must hold: the full name ends with "sparkContext" (case-sensitive) and
        // the declared type is exactly `pyspark.context.SparkContext`.
        var isMatchParentName = symbolWithType.FullName.EndsWith(SparkContext);
        var isMatchParentType = symbolWithType.TypeFullName.Equals(SparkContextTypeFullName);
        return isMatchParentName && isMatchParentType;
    }
}
