/*
 * Reports an issue for an SclSimpleExpr whose only tail element is a type-argument suffix, when
 * its resolved Spark symbol has an EWI code. The node itself is returned unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Issues.Functions
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class SclSimpleExprReplacer : SclIssueReplacer<SclSimpleExpr>
    {

        public override int Priority => 10;

        protected override bool ShouldTransform(SclSimpleExpr node, IPySclReplacerContext ctx)
        {
            var result = false;
            // Any other tail shape gives false without resolving a symbol. That includes no tail,
            // two or more tail elements, or a single non-type-argument tail.
            if (node.TailExpr.Count == 1 && node.TailExpr.First is SclTailExprTypeArgs)
            {
                result = SclIssueReplacerUtils.IsIssueApplicableByNode(node, ctx);
            }

            return result;
        }

        /// <summary>
        /// Registers the issue, hands the message to ctx.CollectEwi and keeps the node as it is.
        /// </summary>
        protected override bool Transform(SclSimpleExpr node, IPySclReplacerContext ctx, SclSimpleExpr originalNode, out SclSimpleExpr result)
        {
            var ewiMessage = SclIssueReplacerUtils.GetIssueMessage(node, ctx);
            ctx.CollectEwi(ewiMessage);
            result = node;
            return true;
        }
    }
}
