/*
 * Two replacers handle derived period columns. When the period datatype option is on and the
 * column is a plain derived period not flagged as an error, the first returns an empty array of
 * table elements. When the column is not plain, or the option is off, the second comments it out
 * with a drop-column-as-derived issue.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDerivedPeriodColumnDropReplacer : TdMultiReplaceAstDelegate<TdDerivedPeriodColumn, SqlTableElement, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(TdDerivedPeriodColumn node, T12ToSnowReplacerContext context) =>
        context.UsePeriodDatatype && !node.IsError && TdDerivedPeriodUtils.IsPlainDerivedPeriod(node);
    protected override SqlTableElement[]? NewNodes(TdDerivedPeriodColumn node, T12ToSnowReplacerContext ctx)
    {
        // An empty array rather than null is the replacement, so no table element takes the
        // column's place.
        return [];
    }
}

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDerivedPeriodColumnReplacer : BaseCommentOutEwiReplacer<TdDerivedPeriodColumn, T12ToSnowReplacerContext>
{
    /// <summary>
    /// This condition is not the exact inverse of the drop replacer's condition, because the drop
    /// replacer also requires the node not to be an error.
    /// </summary>
    protected override bool IsApplicable(TdDerivedPeriodColumn node, T12ToSnowReplacerContext context) =>
        !TdDerivedPeriodUtils.IsPlainDerivedPeriod(node) || !context.UsePeriodDatatype;

    protected override IssueName IssueToApply(TdDerivedPeriodColumn node, T12ToSnowReplacerContext ctx) =>
        IssueName.DropColumnAsDerived;
}
