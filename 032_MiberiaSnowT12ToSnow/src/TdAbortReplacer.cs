/*
 * Rewrites a Teradata ABORT node as a bare SQL ROLLBACK, but only when the node has no FROM
 * option, no message and no WHERE condition; this replacer does not rewrite any other ABORT form.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdAbortReplacer : TdSingleReplaceAstDelegate<TdAbort, SqlRollback, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        /// <summary>
        /// If any one of the three clauses is present the node is skipped, so an ABORT with a
        /// message is not turned into a ROLLBACK here.
        /// </summary>
        protected override bool IsApplicable(TdAbort node, T12ToSnowReplacerContext context)
        {
            return !node.FromOption.HasValue && !node.Message.HasValue && !node.Where.HasValue;
        }

        protected override SqlRollback NewNode(TdAbort node, T12ToSnowReplacerContext ctx) 
        {
            return Sql.Rollback();
        }
    }
}
