/*
 * Replaces a joined table marked as an eliminable type-catalog join with its own TableReference,
 * which drops the joined part. When the original node carries row-collapse data, it also puts a
 * cardinality-change issue before the kept reference. Both the transformation mark and the
 * collapse data come from ctx.OriginalNode. If that node is not a SqlJoinedTable, the reference is
 * returned with no mark and no issue.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlTypeCatalogJoinReplacer : TSqlSingleReplaceAstDelegate<SqlJoinedTable, SqlTableReference, TSqlToSnowContext>
    {
        protected override bool IsApplicable(SqlJoinedTable node, TSqlToSnowContext ctx)
        {
            return node.IsEliminableTypeCatalogJoin(ctx.ItemInstance);
        }

        protected override SqlTableReference NewNode(SqlJoinedTable node, TSqlToSnowContext ctx)
        {
            var tableReference = node.TableReference;
            if (ctx.OriginalNode is SqlJoinedTable originalJoinedTable)
            {
                // Marks the original join clause as transformed through the context.
                originalJoinedTable.Join.MarkTransformation(ctx);
                if (originalJoinedTable.TryGetTypeCatalogJoinRowCollapse(ctx.ItemInstance, out var typeCatalogSourceName, out var joinKeyColumn))
                {
                    EwiProcessor.AddEwiDecoration(
                        tableReference,
                        ctx,
                        Miberia.Snow.Issues.IssueName.SystemTypeCatalogJoinChangesRowCardinality,
                        Zenletia.Common.AST.CommentPos.BeforeNode,
                        [typeCatalogSourceName, joinKeyColumn]);
                }
            }

            return tableReference;
        }
    }
}
