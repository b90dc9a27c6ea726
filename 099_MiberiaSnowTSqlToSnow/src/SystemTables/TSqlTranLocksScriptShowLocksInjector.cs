/*
 * Handles a script statement whose inner SQL statement is decorated for lock-display injection by
 * putting an EXECUTE IMMEDIATE 'SHOW LOCKS' command in front of it. The original statement node
 * follows unchanged. It runs at first priority with any selection key.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlTranLocksScriptShowLocksInjector : TSqlMultiReplaceAstDelegate<TSqlsStat, ITSqlsStatement, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.First;

        protected override object SelectionKey => AnyKey;

        protected override bool IsApplicable(TSqlsStat node, TSqlToSnowContext ctx)
        {
            return node.Statement is SqlStat sql && TSqlTranLocksDecorations.IsTranLocksShowInjection(sql, ctx.ItemInstance);
        }

        protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
        {
            // The semicolon ends the injected command, so it stays a separate statement from the
            // original one that follows it.
            TSqlsStatementTermination termination = TSqls.StatementTermination(StatementTerminationEnum.Semicolon);
            return new ITSqlsStatement[]
            {
                TSqls.Stat(TSqlTranLocksSupport.BuildShowLocksCommand(), termination),
                node
            };
        }
    }
}
