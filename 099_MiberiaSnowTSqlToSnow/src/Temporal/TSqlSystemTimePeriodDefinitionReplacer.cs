using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Temporal;

/// <summary>
/// Comments out PERIOD FOR SYSTEM_TIME (...) only when it is an element
/// directly inside table-element-list column list, like 'CREATE TABLE' elements.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTimePeriodDefinitionReplacer
    : BaseCommentOutEwiReplacer<SqlTablePeriodDefinition, TSqlToSnowContext>
{
    protected override bool IsApplicable(
        SqlTablePeriodDefinition node, TSqlToSnowContext context)
    {
        // Periods inside an ALTER TABLE ADD are left to the add-element replacer, which comments
        // out the wrapping element.
        return context.Parent is SqlTableElementList
            && TSqlSystemVersioningUtils.IsSystemTimePeriod(node);
    }

    protected override IssueName IssueToApply(
        SqlTablePeriodDefinition node, TSqlToSnowContext ctx)
        => IssueName.SystemVersioningNotSupported;
}
