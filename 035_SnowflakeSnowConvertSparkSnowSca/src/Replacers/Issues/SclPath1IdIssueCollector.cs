using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Issues;

/// <summary>
/// Replacer to process `SCLPath1Id` nodes. These nodes usually represent regular variables in the source code.<br/>
/// For example: `contractorFirstName`.
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclPath1IdIssueCollector : SclIssueReplacer<SclPath1Id>
{
    /// <summary>
    /// Replacers like 'SclSelectArgsCallFunctionSimpleExprIdIssueCollector' override the same SclPath1Id.
    /// To make sure the collectors executes last, we use a higher value.
    /// </summary>
    public override int Priority => 10;

    /// <summary>
    /// Only applies to the segments of a qualified path, outside imports and type positions, which
    /// other collectors handle.
    /// </summary>
    protected override bool ShouldTransform(SclPath1Id node, PySclReplacerContext context)
    {
        // Paths with a single segment are plain variables and are not reported here.
        if (context.Parent is SclPath path && SclIssueReplacerUtils.IsIssueApplicableByNode(node, context) && path is { Paths.Count: > 1 } &&
            context.Parents.All(x => x is not (SclTopStatImport or SclType)))
        {
            return true;
        }

        return false;
    }

    protected override bool Transform(SclPath1Id node, PySclReplacerContext context, SclPath1Id originalNode,
        out SclPath1Id result)
    {
        var comment = SclIssueReplacerUtils.GetIssueMessage(node, context);
        context.CollectEwi(comment);
        result = node;
        return true;
    }
}
