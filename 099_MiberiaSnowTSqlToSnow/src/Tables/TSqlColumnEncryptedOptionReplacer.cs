/*
 * Comments out every TSqlColumnEncryptedOption node through BaseCommentOutEwiReplacer and tags it
 * with the ColumnEncrypted issue, whatever the node or context holds.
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
public class TSqlColumnEncryptedOptionReplacer
    : BaseCommentOutEwiReplacer<TSqlColumnEncryptedOption, TSqlToSnowContext>
{
    protected override IssueName IssueToApply(TSqlColumnEncryptedOption node, TSqlToSnowContext ctx)
        => IssueName.ColumnEncrypted;
}
