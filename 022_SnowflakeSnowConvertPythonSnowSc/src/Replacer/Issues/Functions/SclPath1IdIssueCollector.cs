/*
 * Reports an issue for an SclPath1Id that is one segment of a multi-segment SclPath, when the
 * resolved Spark symbol has an EWI code. The node is returned unchanged; only the message is
 * handed to context.CollectEwi.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Issues.Functions
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class SclPath1IdIssueCollector : SclIssueReplacer<SclPath1Id>
    {
        public override int Priority => 10;

        protected override bool ShouldTransform(SclPath1Id node, IPySclReplacerContext context)
        {
            // A path with a single segment never qualifies. The direct parent must be an SclPath
            // with more than one entry, and the node must pass the symbol-based applicability
            // check.
            if (context.ReplaceContext.Parent is SclPath parentPath &&
                SclIssueReplacerUtils.IsIssueApplicableByNode(node, context) &&
                parentPath is { Paths.Count: > 1 })
            {
                // Segments anywhere under an import statement or a type reference are skipped,
                // even when every other condition holds.
                return !context.Parents.Any(x => x is SclTopStatImport or SclType);
            }

            return false;
        }

        protected override bool Transform(SclPath1Id node, IPySclReplacerContext context, SclPath1Id originalNode, out SclPath1Id result)
        {
            var ewiMessage = SclIssueReplacerUtils.GetIssueMessage(node, context);
            context.CollectEwi(ewiMessage);
            result = node;
            return true;
        }
    }
}
