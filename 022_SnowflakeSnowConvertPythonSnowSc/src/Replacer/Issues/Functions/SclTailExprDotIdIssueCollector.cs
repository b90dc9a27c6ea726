/*
 * Reports an issue for a dot-identifier tail expression whose resolved Spark symbol has an EWI
 * code. The node is returned unchanged.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Issues.Functions
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class SclTailExprDotIdIssueCollector : SclIssueReplacer<SclTailExprDotId>
    {
        public override int Priority => 10;

        protected override bool ShouldTransform(SclTailExprDotId node, IPySclReplacerContext context)
        {
            var shouldTransform = SclIssueReplacerUtils.IsIssueApplicableByNode(node, context);
            // A dot-id whose direct parent is an SclTailCallFunction is skipped here even when
            // applicable. That tail-call node has its own collector,
            // SclTailCallFunctionIssueCollector.
            return context.ReplaceContext.Parent is not SclTailCallFunction && shouldTransform;
        }

        protected override bool Transform(SclTailExprDotId node, IPySclReplacerContext context, SclTailExprDotId originalNode, out SclTailExprDotId result)
        {
            string ewiMessage = SclIssueReplacerUtils.GetIssueMessage(node, context);
            context.CollectEwi(ewiMessage);
            result = node;
            return true;
        }
    }
}
