/*
 * Comments out Oracle $IF conditional-compilation statements through the base comment-out
 * replacer. It reports each one as an unsupported transformation with the node's friendly name as
 * the issue argument.
 */
namespace Miberia.Snow.OraToSnow
{
    #region Using Directives

    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools.Composition;
    using Miberia.Ora.Sql.Ast;
    using Miberia.Snow.Assessment;
    using Miberia.Snow.Common;
    using Miberia.Snow.Issues;

    #endregion

    /// <summary>
    /// Comments out $IF statements, reporting them as unsupported.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDollarIfStatementReplacer :
        BaseCommentOutEwiReplacer<OraDollarIfStatement, OraToSnowContext>
    {

        /// <inheritdoc />
        protected override IssueName IssueToApply(OraDollarIfStatement node, OraToSnowContext ctx)
        {
            return IssueName.UNSUPPORTEDTRANSFORMATION;
        }

        /// <inheritdoc />
        protected override string[] EwiArguments(
            OraDollarIfStatement node,
            OraToSnowContext ctx)
        {
            // The friendly name fills the single placeholder of the unsupported-transformation
            // issue.
            var nodeType = node.GetFriendlyName();
            return new[] { nodeType };
        }
    }
}
