/*
 * Hands VtInheritedPrivileges nodes to the base comment-out replacer. It always attaches the
 * VT0040I_PRIVILEGE_IS_IGNORED issue, whatever the node or context.
 */
using System.ComponentModel.Composition;

using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Vt.Sql.Ast;

namespace Miberia.Snow.VtToSnow
{
    [Export("Vt->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class VtInheritedPrivilegesReplacer : BaseCommentOutEwiReplacer<VtInheritedPrivileges, VtToSnowContext>
    {
        protected override IssueName IssueToApply(VtInheritedPrivileges node, VtToSnowContext ctx)
            => IssueName.VT0040I_PRIVILEGE_IS_IGNORED;
    }
}
