/*
 * Flags WAITFOR statements whose item uses the TIME keyword with the TSqlWaitForTime issue.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlWaitForTimePreprocess : BaseSearchAstDelegate<TSqlWaitFor, TSqlPreProcessContext>
    {
        protected override void Visit(TSqlWaitFor node, TSqlPreProcessContext ctx)
        {
            // Any other item type or keyword leaves the visited node undecorated.
            if (node.Item is TSqlWaitForTimeOrDelay { TimeOrDelay: TSqlKeyword { Kind: Miberia.Transact.Sql.Ast.Keyword.Time } })
            {
                Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.TSqlWaitForTime);
            }
        }
    }
}
