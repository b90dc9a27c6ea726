/*
 * Comments out a SORTKEY AUTO table option and attaches the RsTableSortkeyAuto issue. Other sort
 * key options are not matched, because IsApplicable accepts only the RSSortkeyAuto subtype.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSSortkeyAutoOptionReplacer
    : BaseCommentOutEwiReplacer<RSSortkeyOption, RSToSnowContext>
{
    protected override bool IsApplicable(
        RSSortkeyOption node,
        RSToSnowContext context) =>
        node is RSSortkeyAuto;

    /// <summary>
    /// AUTO has no column list to name, so the issue gets the fixed option text.
    /// </summary>
    protected override string[] EwiArguments(RSSortkeyOption node, RSToSnowContext ctx) => ["SORTKEY AUTO"];

    protected override IssueName IssueToApply(RSSortkeyOption node, RSToSnowContext ctx) =>
        IssueName.RsTableSortkeyAuto;
}
