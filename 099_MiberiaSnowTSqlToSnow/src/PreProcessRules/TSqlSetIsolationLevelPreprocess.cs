/*
 * Adds the SetIsolationLevelRemoval issue comment to every SET TRANSACTION ISOLATION LEVEL
 * statement it visits, whatever the level named.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
	[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
	public class TSqlSetIsolationLevelPreprocess : BaseSearchAstDelegate<TSqlSetIsolationLevelStatement, TSqlPreProcessContext>
	{
        protected override void Visit(TSqlSetIsolationLevelStatement node, TSqlPreProcessContext ctx)
        {
            node.SetIssueCodeForComment(ctx.ItemInstance, IssueName.SetIsolationLevelRemoval);
		}
	}
}
