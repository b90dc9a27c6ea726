/*
 * Supplies the base replacer with the issue for OraLeadLagExpression nodes, which is
 * LEAD_RESPECT_NEW_OPTION every time.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using IssueName = Miberia.Snow.Issues.IssueName;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Modifies <see cref="OraLeadLagExpression"/>
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraNotSupportedLeadLagExpressionReplacer : BaseCommentOutEwiReplacer<OraLeadLagExpression, OraToSnowContext>
    {
        protected override IssueName IssueToApply(OraLeadLagExpression node, OraToSnowContext ctx)
        {
            // Neither the node nor the context is inspected, so every lead/lag node gets this same
            // issue.
            return IssueName.LEAD_RESPECT_NEW_OPTION;
        }
    }
}
