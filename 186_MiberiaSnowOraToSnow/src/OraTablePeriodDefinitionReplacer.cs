/*
 * Supplies, for table period definitions, the issue kind and construct label that the
 * BaseCommentOutEwiReplacer base applies during Oracle-to-Snowflake conversion.
 */
using System.ComponentModel.Composition;
using System.Buffers;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraTablePeriodDefinitionReplacer : BaseCommentOutEwiReplacer<SqlTablePeriodDefinition, OraToSnowContext>
    {
        protected override IssueName IssueToApply(SqlTablePeriodDefinition node, OraToSnowContext ctx)
        {
            return IssueName.SymantecTechConstructNotSupported;
        }

        protected override string[] EwiArguments(SqlTablePeriodDefinition node, OraToSnowContext ctx)
        {
            // The label is fixed text, identical for every node, and ctx is not consulted.
            return new[] { "TABLE PERIOD DEFINITION" };
        }
    }
}
