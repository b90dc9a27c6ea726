/*
 * Comments out every TSqlColumnIndex node through BaseCommentOutEwiReplacer and tags it with the
 * ColumnStoreIndex issue, regardless of node or context.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Tables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlColumnIndexReplacer
    : BaseCommentOutEwiReplacer<TSqlColumnIndex, TSqlToSnowContext>
{
    protected override IssueName IssueToApply(TSqlColumnIndex node, TSqlToSnowContext ctx)
        => IssueName.ColumnStoreIndex;
}
