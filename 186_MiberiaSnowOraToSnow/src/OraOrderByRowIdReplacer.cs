/*
 * Marks top-level SELECTs that sort by ROWID with the SCpORDER_IMPLICIT issue, at high priority in
 * the Ora->Snow pipeline, and leaves the query itself unchanged.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraOrderByRowIdReplacer : OraTopLevelQueryReplaceAstDelegate<SqlSelect, SqlSelect>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(SqlSelect node, OraToSnowContext context)
        {
            // Selects for which the CONNECT BY NOCYCLE analyzer returns rewrite info are skipped,
            // so they never receive the note here.
            if (OraConnectByNoCycleAnalyzer.GetRewriteInfo(node.SelectBody) is not null)
                return false;

            return OraRowIdTransformationUtils.HasRowIdSortKey(node.SelectBody);
        }

        protected override bool ReplaceTopLevel(SqlSelect node, OraToSnowContext ctx, out SqlSelect result)
        {
            // The result is the same node, so returning true reports a replacement whose only
            // effect is the added decoration.
            result = node;
            base.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SCpORDER_IMPLICIT);
            return true;
        }
    }
}
