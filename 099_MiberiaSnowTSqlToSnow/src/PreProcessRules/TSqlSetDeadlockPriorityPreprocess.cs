/*
 * Adds the SetDeadLockPriorityRemoval issue comment to every SET DEADLOCK_PRIORITY statement it
 * visits, with no condition on the statement's value or its position.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

using static Miberia.Snow.Common.Decorations;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class TSqlSetDeadlockPriorityPreprocess : BaseSearchAstDelegate<TSqlSetDeadlockPriority, TSqlPreProcessContext>
	{
		protected override void Visit(TSqlSetDeadlockPriority node, TSqlPreProcessContext ctx)
        {
			node.SetIssueCodeForComment(ctx.ItemInstance, IssueName.SetDeadLockPriorityRemoval);
		}
    }
}
