/*
 * Rewrites a Scala call chain holding a call resolved as Spark's Column.contains(scala.Any) into a
 * call to Snowpark's functions.contains. GetContainsNode picks the first matching tail. Transform
 * moves the call head and the tails before it into the first argument, and keeps the later tails
 * on the new call, so col("a").cast(t).contains(x).alias("y") becomes contains(col("a").cast(t),
 * x).alias("y").
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Contains;

[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclCallFunctionExprContainsReplacer : SclReplacer<SclCallFunctionExpr, SclCallFunctionExpr>
{
    /// <summary>
    /// Same priority value as the contains replacer for simple expressions.
    /// </summary>
    public override int Priority => 10;

    protected override bool ShouldTransform(SclCallFunctionExpr node, PySclReplacerContext context)
    {
        return GetContainsNode(node, context) is not null;
    }

    protected override bool Transform(SclCallFunctionExpr node, PySclReplacerContext context, SclCallFunctionExpr originalNode, out SclCallFunctionExpr result)
    {
        // The as-cast gives null when the matched tail is not a call-function tail.
        SclTailCallFunction containsNode = GetContainsNode(originalNode, context) as SclTailCallFunction;
        // The receiver call, with the tails before contains, becomes the first argument:
        // col("a").contains(x) becomes contains(col("a"), x).
        SclExpr firstArgument = GetCallFunctionAsExpr(originalNode, containsNode);
        SclExpr secondArgument = SclContainsReplacerUtils.GetContainsCurrentArgumentAsColumnType(containsNode, context);
        Sequence<SclArgumentExprs> newContainsArgument = GetNewContainsArgument(containsNode, firstArgument, secondArgument);

        SclPath1Id newId = Scl.Path1Id("com.snowflake.snowpark.functions.contains");
        var containsCall = containsNode.Copy(false, null, newId, null, newContainsArgument);

        // The tails after contains are kept on the rewritten contains call.
        result = originalNode.Copy(containsCall, [.. originalNode.TailExpr.SkipWhile(tail => tail != containsNode).Skip(1)]);
        return true;
    }

    /// <summary>
    /// Wraps the helper's parenthesised argument clause in a one-element list, so the new call gets
    /// exactly one argument clause holding both arguments.
    /// </summary>
    private Sequence<SclArgumentExprs> GetNewContainsArgument(SclTailCallFunction containsNode, SclExpr firstArgument, SclExpr secondArgument)
    {
        SclParArgumentExprs parArgumentExprs = SclContainsReplacerUtils.GenerateNewContainsArgument(containsNode, firstArgument, secondArgument);
        return new List<SclArgumentExprs> { parArgumentExprs };
    }

    private SclExpr GetCallFunctionAsExpr(SclCallFunctionExpr node, SclTailExpr containsNode)
    {
        // If contains is the first tail, TakeWhile yields nothing and the receiver is the bare
        // CallFunction.
        return SclReplacerUtils.ToExpr(node.Copy(node.CallFunction, [.. node.TailExpr.TakeWhile(tail => tail != containsNode)]));
    }

    private SclTailExpr GetContainsNode(SclCallFunctionExpr node, IPySclReplacerContext context)
    {
        foreach (SclTailExpr tailExpr in node.TailExpr)
        {
            var symbol = context.SclSymbolResolver.GetSymbolWithParent(tailExpr, node);
            // Exact match on the full signature, so a symbol with any other full name, or an
            // unresolved one, is skipped.
            if (symbol is not null && symbol.FullName.Equals("org.apache.spark.sql.Column.contains(scala.Any)"))
            {
                return tailExpr;
            }
        }
        return null;
    }
}
