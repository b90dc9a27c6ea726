/*
 * Supplies what BaseCommentOutEwiReplacer needs for OraNameObjectOptionalField nodes in the
 * Ora->Snow pipeline: the SCpLOCKED_MODE issue, with the node's friendly name as the only EWI
 * argument.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraNameObjectOptionalFieldReplacer : BaseCommentOutEwiReplacer<OraNameObjectOptionalField, OraToSnowContext>
    {
        protected override string[] EwiArguments(OraNameObjectOptionalField node, OraToSnowContext ctx)
            => [node.GetFriendlyName()];

        protected override IssueName IssueToApply(OraNameObjectOptionalField node, OraToSnowContext ctx)
            => IssueName.SCpLOCKED_MODE;
    }
}
