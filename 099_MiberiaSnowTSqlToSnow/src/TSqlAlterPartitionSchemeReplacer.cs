/*
 * Comments out ALTER PARTITION SCHEME statements in the TSql->Snow pipeline and attaches an issue
 * marker explaining why. BeforeChildren stops the visitor from descending into the statement.
 * NewNode then decorates the node, comments it out and marks it as commented out. It returns the
 * same node, so nothing is rebuilt.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlAlterPartitionSchemeReplacer : BaseTopLevelReplaceAstDelegate<TSqlAlterPartitionScheme, TSqlAlterPartitionScheme, TSqlToSnowContext>
    {
        /// <summary>
        /// Passed as the single argument of the issue decoration, so this text appears in the
        /// emitted marker.
        /// </summary>
        public const string RemovalReason = "ALTER PARTITION SCHEME HAS NO SNOWFLAKE EQUIVALENT: SNOWFLAKE HAS NO FILEGROUPS AND MANAGES STORAGE AUTOMATICALLY WITH MICRO-PARTITIONS. THE NEXT USED FILEGROUP ASSIGNMENT IS NOT CARRIED OVER; IF THE PARTITIONING SERVED LARGE ORDERED SCANS, DEFINE A CLUSTERING KEY WITH ALTER TABLE ... CLUSTER BY (COLS) INSTEAD.";

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override void BeforeChildren(TSqlAlterPartitionScheme node, TSqlToSnowContext ctx)
        {
            base.BeforeChildren(node, ctx);
            // Children are skipped because the whole statement gets commented out, so converting
            // its parts would be wasted work.
            ctx.Visitor.SkipChildren();
        }

        protected override TSqlAlterPartitionScheme NewNode(TSqlAlterPartitionScheme node, TSqlToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.DropPartitionSchemeReplaced, args: [RemovalReason]);
            // The node is commented out first and then flagged with SetHasCommentOutMarker, both
            // against the current builder instance.
            PrettyPrinter.CommentOut(ctx.ItemInstance, node);
            node.SetHasCommentOutMarker(ctx.ItemInstance);
            return node;
        }
    }
}
