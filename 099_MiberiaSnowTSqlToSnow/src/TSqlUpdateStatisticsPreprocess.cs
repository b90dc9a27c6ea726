/*
 * Marks every UPDATE STATISTICS statement with the TSqlUpdateStatistics issue, passing the
 * statement's statistics operation as the comment argument, with no condition checked first.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlUpdateStatisticsPreprocess : BaseSearchAstDelegate<TSqlUpdateStatisticsStatement, TSqlPreProcessContext>
    {
        protected override void Visit(
            TSqlUpdateStatisticsStatement node,
            TSqlPreProcessContext ctx)
        {
            Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.TSqlUpdateStatistics, node.StatisticsOperation);
        }
    }
}
