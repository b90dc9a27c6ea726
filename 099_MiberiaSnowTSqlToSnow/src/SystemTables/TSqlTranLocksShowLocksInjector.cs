/*
 * Surrounds a T-SQL statement with Snowflake SHOW LOCKS statements according to two decorations.
 * With the injection mark, one is placed before the statement; with the reinjection mark, one is
 * placed after it; with both, the statement ends up between two of them. Running at first
 * priority, it also adds a terminating semicolon to the original statement where one is needed.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlTranLocksShowLocksInjector : TSqlMultiReplaceAstDelegate<TSqlStat, SqlStat, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.First;

        protected override object SelectionKey => AnyKey;

        protected override bool IsApplicable(TSqlStat node, TSqlToSnowContext ctx)
        {
            return TSqlTranLocksDecorations.IsTranLocksShowInjection(node, ctx.ItemInstance)
                || TSqlTranLocksDecorations.IsTranLocksShowReinjection(node, ctx.ItemInstance);
        }

        protected override SqlStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
        {
            var statements = new List<SqlStat>();
            // The injection mark puts the lock listing ahead of the statement, so it captures
            // locks as they were before it runs.
            if (TSqlTranLocksDecorations.IsTranLocksShowInjection(node, ctx.ItemInstance))
            {
                statements.Add(BuildShowLocksCommand());
            }

            // The original always stays in the output, between any added commands, so the result
            // holds one to three statements.
            statements.Add(Terminate(node, ctx));

            // The reinjection mark adds the lock listing after the statement, so the locks it left
            // behind are shown too.
            if (TSqlTranLocksDecorations.IsTranLocksShowReinjection(node, ctx.ItemInstance))
            {
                statements.Add(BuildShowLocksCommand());
            }

            return statements.ToArray();
        }

        private static SqlStat Terminate(TSqlStat node, TSqlToSnowContext ctx)
        {
            // A statement that already has a semicolon, failed to parse, or is commented out is
            // returned as it is; adding a terminator there would give a doubled semicolon or code
            // inside a comment.
            if (node.Semicolon.HasValue
                || node.Stat.IsError
                || Decorations.IsCommented(node.Stat, ctx.ItemInstance)
                || Decorations.IsCommented(node, ctx.ItemInstance))
            {
                return node;
            }

            // The same inner statement is wrapped again with the terminator flag set, so it is
            // kept apart from the following SHOW LOCKS statement.
            return TSql.Stat(node.Stat, true);
        }

        private static SqlStat BuildShowLocksCommand()
        {
            return TSqlTranLocksSupport.BuildShowLocksStatement();
        }
    }
}
