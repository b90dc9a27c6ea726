using Zenletia.Common.Tools.Transform;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Issues;

/// <summary>
/// Base class for SCL replacers specifically designed to handle Spark Issues. These issues 
/// which contains a suffix "_INVALID_IDENTIFIER" (e.g., REFERENCE_INVALID_IDENTIFIER).
/// The issue is reported as a Python EWI (Issue). This situation occurs in cases where
/// the functionality is not implemented or the identifier is assessment but we are translating 
/// the target for example in Scala we do not have SQL file yet.
/// </summary>
/// <typeparam name="TNode">The type of SCL node this replacer handles</typeparam>
public abstract class SclIssueReplacer<TNode> : SclReplacer<TNode, TNode>
    where TNode : SclCompound, ISclAst
{
    /// <summary>
    /// Same priority as other specific replacers, ahead of the scope handlers.
    /// </summary>
    public override int Priority => 10;

    protected override bool ShouldTransform(TNode node, IPySclReplacerContext context)
    {
        // Only nodes that the utilities flag as carrying an issue are handled.
        return SclIssueReplacerUtils.IsIssueApplicableByNode(node, context);
    }

    protected override bool Transform(TNode node, 
        IPySclReplacerContext context, 
        TNode originalNode, 
        out TNode result)
    {
        // The message is built from the original node, so earlier rewrites of this node do not
        // change what is reported.
        var issueMessage = SclIssueReplacerUtils.GetIssueMessage(originalNode, context);

        context.CollectEwi(issueMessage);

        // The node is returned unchanged; the only effect is the collected issue, and returning
        // true marks the node as handled.
        result = node;
        return true;
    }
}
