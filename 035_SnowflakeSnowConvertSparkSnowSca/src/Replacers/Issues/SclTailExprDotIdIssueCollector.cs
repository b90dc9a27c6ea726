using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Issues;

/// <summary>
/// Replacer to process `SclTailExprDotId` nodes. These nodes usually represent method calls with property invocations.<br/>
/// A common example are invocations like `obj.With.Trim`.
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclTailExprDotIdIssueCollector : SclIssueReplacer<SclTailExprDotId>
{
    /// <summary>
    /// Replacers like 'SclSelectArgsCallFunctionSimpleExprIdIssueCollector' override the same SclTailExprDotId.
    /// To make sure the collectors executes last, we use a higher value.
    /// </summary>
    public override int Priority => 10;

    /// <summary>
    /// Nodes directly under a tail call are skipped here because the tail call collector reports
    /// them.
    /// </summary>
    protected override bool ShouldTransform(SclTailExprDotId node, PySclReplacerContext context)
    {
        var IsIssueApplicableByNode = SclIssueReplacerUtils.IsIssueApplicableByNode(node, context);

        // The non-short-circuit `&` evaluates both operands, so the applicability check always
        // runs.
        return context.Parent is not SclTailCallFunction & IsIssueApplicableByNode;
    }

    protected override bool Transform(SclTailExprDotId node, PySclReplacerContext context, SclTailExprDotId originalNode,
        out SclTailExprDotId result)
    {
        var comment = SclIssueReplacerUtils.GetIssueMessage(node, context);
        context.CollectEwi(comment);
        result = node;
        return true;
    }
}
