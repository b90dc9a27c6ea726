using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Issues;

/// <summary>
/// Base issue collector replacer.<br/>
/// Use this base class for AST issue replacers.<br/>
/// To create a new replacer, simply use the attribute <code>[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]</code> and inherit from this class.
/// </summary>
/// <typeparam name="TNode">Type of the concrete AST node that is collecting the issue.</typeparam>
public abstract class SclIssueReplacer<TNode> : SclReplacer<TNode, TNode>
    where TNode : SclCompound, ISclAst
{
    /// <summary>
    /// Replacers like 'SclSelectArgsCallFunctionSimpleExprIdIssueCollector' override the same SclTailCallFunction.
    /// To make sure the collectors executes last, we use a higher value.
    /// </summary>
    public override int Priority => 10;

    /// <summary>
    /// Issue replacers should always check for issues.
    /// </summary>
    protected override bool ShouldTransform(TNode node, PySclReplacerContext context)
        => SclIssueReplacerUtils.IsIssueApplicableByNode(node, context);

    /// <summary>
    /// When transformed, the node gets an issue collected.
    /// </summary>
    protected override bool Transform(TNode node, PySclReplacerContext context, TNode originalNode, out TNode result)
    {
        // The issue is built from the original node so the message reflects the source before
        // other replacers changed it.
        var comment = SclIssueReplacerUtils.GetIssueMessage(originalNode, context);
        context.CollectEwi(comment);
        // The node is returned unchanged; collectors only record issues.
        result = node;
        return true;
    }
}
