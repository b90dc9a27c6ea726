/*
 * Rewrites a Druid insert body into the generic SQL insert body, carrying over the target, the
 * INTO flag and the inserted body. The partitioning and clustering contents are not passed to the
 * new node. Instead, each one that is present adds an EWI decoration to the right of the new node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Druid.Sql.Ast;

namespace Miberia.Snow.DrToSnow
{
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrInsertIntoBodyReplacer : SingleReplaceAstDelegate<DrInsertIntoBody, SqlInsertIntoBody, DrToSnowContext>
    {
        protected override bool IsApplicable(DrInsertIntoBody node, DrToSnowContext ctx) => true;

        protected override SqlInsertIntoBody NewNode(DrInsertIntoBody node, DrToSnowContext ctx)
        {
            // Partitioning counts as present unless IsAllSentinel holds for it.
            bool hasPartitionBy = !node.PartitionedBy.IsAllSentinel;
            bool hasClusterBy = node.ClusteredBy.HasValue;

            var newNode = Sql.InsertIntoBody(node.InsertionTarget, node.Into.HasValue, node.InsertBody.Value);

            if (hasPartitionBy)
                EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.PartitionByClause, CommentPos.Right);
            if (hasClusterBy)
                EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.ClusterByClause, CommentPos.Right);

            return newNode;
        }
    }
}
