/*
 * Supplies, for SET TRANSACTION statements, the issue kind and message arguments that the
 * BaseCommentOutEwiReplacer base applies during Oracle-to-Snowflake conversion.
 */
using System.ComponentModel.Composition;
using System.Buffers;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSetTransactionReplacer : BaseCommentOutEwiReplacer<OraSetTransactionStatement, OraToSnowContext>
    {
        private const string SetTransactionName = "SET TRANSACTION";

        protected override IssueName IssueToApply(OraSetTransactionStatement node, OraToSnowContext ctx)
        {
            return IssueName.ProcedureOptionNotSupported;
        }

        /// <summary>
        /// The single argument is the constant statement name, so it is the same for every node;
        /// node and ctx are not consulted.
        /// </summary>
        protected override string[] EwiArguments(OraSetTransactionStatement node, OraToSnowContext ctx)
        {
            return new[] { SetTransactionName };
        }
    }
}
