/*
 * Applies the discarded-unsupported issue to every DB2 insertion query target, whatever its
 * contents, through the shared comment-out replacer base.
 */
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class Db2InsertionQueryTargetReplacer : BaseCommentOutEwiReplacer<Db2InsertionQueryTarget, Db2ToSnowContext>
{
    protected override IssueName IssueToApply(Db2InsertionQueryTarget node, Db2ToSnowContext ctx)
    {
        return IssueName.DiscardedUnsupportedIssue;
    }
}
