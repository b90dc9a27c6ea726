using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Temporal;

/// <summary>
/// Comments out a column definition in a table element list that is declared
/// GENERATED ALWAYS AS ROW START / END HIDDEN.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlHiddenRowPeriodColumnReplacer
    : BaseCommentOutEwiReplacer<SqlColumnDefinition, TSqlToSnowContext>
{
    protected override bool IsApplicable(
        SqlColumnDefinition node, TSqlToSnowContext context)
    {
        // Only columns listed directly in a table element list are commented out; a hidden
        // row-period column reached through some other parent is left to other replacers.
        return context.Parent is SqlTableElementList
            && TSqlSystemVersioningUtils.IsHiddenRowPeriodColumn(node);
    }

    /// <summary>
    /// Every temporal construct in this folder reports the same system-versioning issue, so one EWI
    /// code covers all of them.
    /// </summary>
    protected override IssueName IssueToApply(
        SqlColumnDefinition node, TSqlToSnowContext ctx)
        => IssueName.SystemVersioningNotSupported;
}
