/*
 * Runs second in a two-step removal of Scala calls that are not needed: the tail-call replacer in
 * the same folder swaps such calls for a shared null marker node, and this replacer rebuilds each
 * simple expression that has a tail, keeping every tail entry except that marker. For example, a
 * tail of three calls with the middle one marked becomes a tail of two.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Functions.NotRequired;

[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclFunctionNotRequiredReplacer : SclReplacer<SclSimpleExpr, SclSimpleExpr>
{
    public override int Priority => 1;
    protected override bool ShouldTransform(SclSimpleExpr node, PySclReplacerContext context)
        => !node.TailExpr.IsEmpty;

    protected override bool Transform(SclSimpleExpr node, PySclReplacerContext context, SclSimpleExpr originalNode, out SclSimpleExpr result)
    {
        var newTail = RemoveNullNodes(node.TailExpr);
        
        result = node.Copy(default, newTail, null);
        // Returns true even when no marker was found, so the expression is rebuilt whenever its
        // tail is non-empty.
        return true;
    }

    private List<SclTailExpr> RemoveNullNodes(IList<SclTailExpr> tail)
    {
        // Compares each entry against the single shared marker instance with !=.
        return tail.Where(x => x != SclNullNodeUtils.TailCallFunctionNullNode).ToList();
    }
}
