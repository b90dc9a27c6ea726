/*
 * Supplies the SCpSELECT_PARTITIONS issue that BaseCommentOutEwiReplacer applies to
 * OraOptionalPartitionExtensionClause nodes, at high priority in the Ora->Snow pipeline; unlike
 * the name-field replacer, it overrides no EWI arguments.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraOptionalPartitionExtensionClauseReplacer : BaseCommentOutEwiReplacer
        <OraOptionalPartitionExtensionClause, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override IssueName IssueToApply(OraOptionalPartitionExtensionClause node, OraToSnowContext ctx)
            => IssueName.SCpSELECT_PARTITIONS;
    }
}
