using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Temporal;

/// <summary>
/// Comments out the period definition element an 'ALTER TABLE ... ADD PERIOD'
/// wraps. Only the period reached in place through the add-element is handled;
/// a standalone period elsewhere keeps its existing behavior.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTimePeriodAddElementReplacer
    : BaseCommentOutEwiReplacer<SqlAddColumnTableElement, TSqlToSnowContext>
{
    /// <summary>
    /// Higher priority lets the whole add element be commented out before the period definition
    /// inside it is visited on its own.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Higher;

    protected override bool IsApplicable(
        SqlAddColumnTableElement node, TSqlToSnowContext context)
    {
        // Any other wrapped element, such as a column, yields null and is not handled here.
        var period = node.Element as SqlTablePeriodDefinition;

        return period is not null && TSqlSystemVersioningUtils.IsSystemTimePeriod(period);
    }

    protected override IssueName IssueToApply(
        SqlAddColumnTableElement node, TSqlToSnowContext ctx)
        => IssueName.SystemVersioningNotSupported;
}
