/*
 * Marks every Oracle LOCK TABLE node with an unsupported-statement EWI through the comment-out
 * base, giving the node's friendly name as the EWI argument.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraLockTableReplacer : BaseCommentOutEwiReplacer<OraLockTable, OraToSnowContext>
    {
        protected override IssueName IssueToApply(OraLockTable node, OraToSnowContext ctx)
        {
            return IssueName.UnsupportedStatement;
        }

        protected override string[] EwiArguments(OraLockTable node, OraToSnowContext ctx)
        {
            return new[] { node.GetFriendlyName() };
        }
    }
}
