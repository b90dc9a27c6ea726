/*
 * Supplies, for an Oracle VERSIONS clause, the issue kind and construct label that
 * BaseCommentOutEwiReplacer applies while converting Oracle code to Snowflake.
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
    public class OraVersionsClauseReplacer : BaseCommentOutEwiReplacer<OraVersionsClause, OraToSnowContext>
    {
        protected override IssueName IssueToApply(OraVersionsClause node, OraToSnowContext ctx)
        {
            return IssueName.SymantecTechConstructNotSupported;
        }

        protected override string[] EwiArguments(OraVersionsClause node, OraToSnowContext ctx)
        {
            // The same fixed label is returned for every node; node and ctx are unused.
            return new[] { "VERSIONS CLAUSE" };
        }
    }
}
