/*
 * Does the contains rewrite for an expression headed by a SingleExpr rather than a call.
 * ShouldTransform checks whether any tail resolves to a full name containing the Spark
 * Column.contains(scala.Any) text. Transform moves the head and the earlier tails into the first
 * argument. It then replaces the head with a path to Snowpark's functions.contains, followed by
 * one argument tail and then the tails that came after contains.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.Collections.Immutable;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Contains;

[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclSimpleExprContainsReplacer : SclReplacer<SclSimpleExpr, SclSimpleExpr>
{
    public override int Priority => 10;

    protected override bool ShouldTransform(SclSimpleExpr node, PySclReplacerContext context)
    {
        // The flag is reassigned on every resolved tail, but the loop returns as soon as it is
        // true, so it is false whenever the loop runs to the end.
        bool containsFullName = false;
        foreach (SclTailExpr tailExpr in node.TailExpr)
        {
            var symbol = context.SclSymbolResolver.GetSymbolWithParent(tailExpr, node);
            if (symbol is not null)
            {
                // This is a substring test, unlike the exact comparison in the call-function
                // variant, so any full name that contains this signature text also matches.
                containsFullName = symbol.FullName.Contains("org.apache.spark.sql.Column.contains(scala.Any)");
                if (containsFullName)
                {
                    return containsFullName;
                }
            }
        }
        return containsFullName;
    }

    /// <summary>
    /// Only call-function tails are searched here, whereas ShouldTransform accepts a resolved tail
    /// of any kind.
    /// </summary>
    protected override bool Transform(SclSimpleExpr node, PySclReplacerContext context, SclSimpleExpr originalNode, out SclSimpleExpr result)
    {
        // The contains call is the call tail that resolves to the Spark contains() signature.
        SclTailCallFunction containsNode = node.TailExpr.OfType<SclTailCallFunction>()
            .FirstOrDefault(tail => context.SclSymbolResolver.GetSymbolWithParent(tail, node)?.FullName
                .Contains("org.apache.spark.sql.Column.contains(scala.Any)") == true);
        // The receiver, with the tails before contains, becomes the first argument, e.g.
        // $"a".contains(x) becomes contains($"a", x).
        SclExpr firstArgument = GetReceiverAsExpr(node, containsNode);
        SclExpr secondArgument = SclContainsReplacerUtils.GetContainsCurrentArgumentAsColumnType(containsNode, context);
        SclTailExpr[] newContainsArgument = GetNewContainsArgument(containsNode, firstArgument, secondArgument);

        SclSingleExprPath newContainsId = GetNewContainsId();

        // Replaces the head and the tails up to contains; tails after contains are kept.
        SclSimpleExpr newNode = node.Copy(newContainsId, newContainsArgument
            .Concat(node.TailExpr.SkipWhile(tail => !ReferenceEquals(tail, containsNode)).Skip(1))
            .ToArray());
        result = newNode;

        return true;
    }

    private SclExpr GetReceiverAsExpr(SclSimpleExpr node, SclTailExpr containsNode)
    {
        // The receiver is the head plus every tail before contains; when contains is the first
        // tail, it is the head alone.
        return SclReplacerUtils.ToExpr(node.Copy(node.SingleExpr, [.. node.TailExpr.TakeWhile(tail => tail != containsNode)]));
    }

    /// <summary>
    /// The generated argument clause becomes a single tail placed right after the new head, so it
    /// reads as the argument list of functions.contains.
    /// </summary>
    private SclTailExpr[] GetNewContainsArgument(SclTailCallFunction containsNode, SclExpr firstArgument, SclExpr secondArgument)
    {
        SclParArgumentExprs parArgumentExprs = SclContainsReplacerUtils.GenerateNewContainsArgument(containsNode, firstArgument, secondArgument);
        return new[] { Scl.TailExprArgumentExprs(parArgumentExprs) };
    }

    private SclSingleExprPath GetNewContainsId()
    {
        SclPath1[] path = new[] { Scl.Path1Id("com.snowflake.snowpark.functions.contains") };
        return Scl.SingleExprPath(Scl.Path(path));
    }
}
