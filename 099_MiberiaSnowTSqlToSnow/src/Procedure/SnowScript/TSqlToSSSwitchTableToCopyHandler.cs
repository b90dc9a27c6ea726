/*
 * Replaces a T-SQL statement whose decorations ask for a Copy switch-table rewrite, inside a
 * script node during SnowScript migration, with a copy statement that
 * TSqlSwitchTableRewriteBuilder builds from the statement's source and target names. When the
 * context holds the original statement, that statement is marked as migrated, and its target name
 * is used for the table lookup. If the symbol resolver finds no table under that name, the
 * replacement gets a prepended issue naming it.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.AlterTable;
using Miberia.Transact.Sql.Ast;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript
{
    [Export(typeof(ITSqlStatHandler))]
    public class TSqlToSSSwitchTableToCopyHandler : TSqlStatHandler
    {
        public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            return context.ShouldMigrateToSnowScript
                && context.IsInsideScriptNode()
                && TSqlDecorations.GetSwitchTableRewriteKind(node, context.ItemInstance) == TSqlSwitchTableRewriteKind.Copy;
        }

        protected override SqlStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
        {
            // Without both names no copy can be built, so the handler returns null.
            if (!TSqlSwitchTableRewriteBuilder.TryGetNames(node.Stat, out SqlName sourceOut, out SqlName targetOut, out _))
            {
                return null;
            }

            // Defaults to the target of the node being rewritten; the original statement's target
            // replaces it when that statement's names can be read.
            SqlName existenceCheckName = targetOut;

            if (ctx.OriginalNode is TSqlStat originalStat)
            {
                originalStat.Stat.MarkTransformation(ctx, AssessmentStatus.Migrated, false, true, null);

                if (TSqlSwitchTableRewriteBuilder.TryGetNames(originalStat.Stat, out _, out SqlName originalTarget, out _))
                {
                    existenceCheckName = originalTarget;
                }
            }

            SqlStat replacementNode = TSql.Stat(
                TSqlSwitchTableRewriteBuilder.BuildCopy(sourceOut, targetOut),
                true);

            if (ctx.SymbolResolver.GetSymbol<ITableSymbol>(existenceCheckName) == null)
            {
                // A null ewiProcessor skips the decoration, but the copy is still returned.
                ewiProcessor?.AddEwiDecoration(
                    replacementNode,
                    ctx,
                    IssueName.SwitchTableCopySourceNotFound,
                    CommentPos.Prepended,
                    existenceCheckName.GetName());
            }

            return [replacementNode];
        }
    }
}
