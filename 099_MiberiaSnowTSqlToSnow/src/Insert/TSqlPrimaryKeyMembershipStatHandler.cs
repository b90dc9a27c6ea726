/*
 * Two handlers apply the same rewrite, one to TSqlStat nodes and one to TSqlsStat nodes. Each
 * fires when TSqlPrimaryKeyMembershipDecorations allows the rewrite for the context and node, and
 * marks the wrapped SqlInsertStatement as a primary key membership statement. The insert is then
 * placed after SHOW PRIMARY KEYS in a pipe statement. That pipe is decorated with an
 * EquivalentBehaviorWithContextVariability issue and returned as the single replacement statement.
 */
using Zenletia.Common.Tools;
using CommentPos = Zenletia.Common.AST.CommentPos;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Insert
{
    /// <summary>
    /// Rewrites a scripting primary key membership insert as a <c>SHOW PRIMARY KEYS</c>
    /// statement piped into the insert.
    /// </summary>
    [Export(typeof(ITSqlStatHandler))]
    public class TSqlPrimaryKeyMembershipScriptingStatHandler : TSqlStatHandler
    {
        public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            return TSqlPrimaryKeyMembershipDecorations.CanEmitPrimaryKeyMembershipRewrite(context, node) &&
                node.Stat is SqlInsertStatement insertStatement &&
                TSqlPrimaryKeyMembershipDecorations.IsPrimaryKeyMembershipStatement(insertStatement, context.ItemInstance);
        }

        protected override SqlStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
        {
            // The insert becomes the pipe's second part as a SqlStat. If Stat is not one, null is
            // returned instead of replacement nodes.
            if (node.Stat is not SqlStat insert)
            {
                return null;
            }

            var pipeStatement = Sf.PipeStatement(
                Sf.ShowPrimaryKeysStatement(),
                insert,
                default);
            // ewiProcessor may be null; then no issue is attached, but the rewrite still goes
            // ahead.
            ewiProcessor?.AddEwiDecoration(pipeStatement, ctx, IssueName.EquivalentBehaviorWithContextVariability, CommentPos.Empty);

            return
            [
                TSql.Stat(pipeStatement, semicolon: true),
            ];
        }
    }

    /// <summary>
    /// Statement form of the primary key membership insert rewrite.
    /// </summary>
    [Export(typeof(ITSqlsStatHandler))]
    public class TSqlPrimaryKeyMembershipStatHandler : TSqlsStatHandler
    {
        /// <summary>
        /// Of the two handlers in this file, only this statement-level one sets its priority
        /// explicitly.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.High;

        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {
            return TSqlPrimaryKeyMembershipDecorations.CanEmitPrimaryKeyMembershipRewrite(context, node) &&
                node.Statement is SqlInsertStatement insertStatement &&
                TSqlPrimaryKeyMembershipDecorations.IsPrimaryKeyMembershipStatement(insertStatement, context.ItemInstance);
        }

        protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
        {
            if (node.Statement is not SqlStat insert)
            {
                return null;
            }

            var pipeStatement = Sf.PipeStatement(
                Sf.ShowPrimaryKeysStatement(),
                insert,
                default);
            ewiProcessor?.AddEwiDecoration(pipeStatement, ctx, IssueName.EquivalentBehaviorWithContextVariability, CommentPos.Empty);

            // Wrapped as a TSqls statement with null termination, unlike the TSqlStat form above,
            // which requests a semicolon.
            return
            [
                TSqls.Stat(
                    pipeStatement,
                    null),
            ];
        }
    }
}
