/*
 * Comments out nested Oracle procedure calls; the base class performs the commenting out and this
 * class only picks the issue, PROCEDURE_CALL_NOT_SUPPORTED, for every node regardless of context.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSsNotSupportedNestedProcedureCallsReplacer : BaseCommentOutEwiReplacer<OraPlNestedCall, OraToSnowContext>
    {
        protected override IssueName IssueToApply(OraPlNestedCall node, OraToSnowContext ctx)
        {
            return IssueName.PROCEDURE_CALL_NOT_SUPPORTED;
        }
    }
}
