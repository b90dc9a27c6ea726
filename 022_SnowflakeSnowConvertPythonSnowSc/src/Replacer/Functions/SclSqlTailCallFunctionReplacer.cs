/*
 * Flags tail-call functions that contain an unsupported embedded SQL expression. It registers an
 * embedded-not-processed issue for the node, adds that issue to the inventory, and collects the
 * issue key on the context. The node itself is returned unchanged, yet Transform reports true.
 */
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Functions
{
    [Export("Spark->Snowpark", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class SclSqlTailCallFunctionReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
    {
        public override int Priority => 2;

        protected override bool ShouldTransform(SclTailCallFunction node, IPySclReplacerContext context) =>
            Decorations.IsUnsupportedSqlEmbeddedExpr(node, context.ItemInstance);

        protected override bool Transform(SclTailCallFunction node, IPySclReplacerContext context, SclTailCallFunction originalNode, out SclTailCallFunction result)
        {
            // The output is the input node, because this replacer only records an issue and does
            // not rewrite anything.
            result = node;
            var issue = context.EwiCatalog.GetIssue(SmaIssues.Scala.EmbeddedNotProcessed);
            var issueKey = context.IssueManager.RegisterIssue(issue, context.ProjectId, node, shouldAddEwiToInventory: true);
            // The key returned by registration is what gets collected, which ties the issue to the
            // node it was registered for.
            context.CollectEwi(issueKey);
            return true;
        }
    }
}
