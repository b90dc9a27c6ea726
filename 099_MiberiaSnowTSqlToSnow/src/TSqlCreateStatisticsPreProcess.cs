using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Pre-conversion comment for <c>CREATE STATISTICS</c> statements, marked with an issue that carries
/// the statistics operation.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlCreateStatisticsPreprocess
    : BaseSearchAstDelegate<TSqlCreateStatisticsStatement, TSqlPreProcessContext>
{
    protected override void Visit(TSqlCreateStatisticsStatement node, TSqlPreProcessContext ctx)
    {
        // The statistics operation goes with the issue so the comment can name which statistics
        // action is being commented out.
        Decorations.SetIssueCodeForComment(
            node,
            ctx.ItemInstance,
            IssueName.CreateStatisticsStatementIssue,
            node.StatisticsOperation);
    }
}
