/*
 * Gives every table index node the NotSupportedTableIndex issue through the IssueToApply hook of
 * its base replacer, which handles the rest.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTableIndexReplacer : BaseCommentOutEwiReplacer<TSqlTableIndex, TSqlToSnowContext>
{
    protected override IssueName IssueToApply(TSqlTableIndex node, TSqlToSnowContext ctx) => IssueName.NotSupportedTableIndex;
}
