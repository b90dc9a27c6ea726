/*
 * Rebuilds each loop so its body first gets procedure-call captures added and is then guarded
 * against being empty. This is the same order the IF replacer uses for its THEN block.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSLoopReplacer : OraToSSSingleReplaceAstDelegate<SqlLoop, SqlLoop, OraToSnowContext>
    {
        protected override SqlLoop NewNode(SqlLoop node, OraToSnowContext ctx)
        {
            var statements = EmptyBranchGuard.EnsureNonEmpty(
                OraProcedureCallCaptureHelper.WithCaptures(node.Body.Statements, ctx.ItemInstance),
                ctx.ItemInstance);
            return node.Copy(Sequence.Create<ISqlStatement>(statements), null, null, ctx);
        }
    }
}
