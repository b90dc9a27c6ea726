/*
 * Converts a WHILE loop into a target WHILE that keeps the same condition and gets a rebuilt body.
 * The context's loop counter goes up in BeforeChildren and down in AfterChildren. Code visited
 * inside the loop therefore sees a count one higher, which requires the two changes to stay
 * paired.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Microsoft.Extensions.Logging;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]

    public class OraToSSWhileReplacer : OraToSSSingleReplaceAstDelegate<SqlWhile, SfWhile, OraToSnowContext>
    {
        protected override void BeforeChildren(SqlWhile node, OraToSnowContext ctx)
        {
            ctx.LoopCounter++;
            base.BeforeChildren(node, ctx);
        }

        protected override SfWhile NewNode(SqlWhile node, OraToSnowContext ctx)
        {
            // Procedure call captures are added to the body statements first. The result is then
            // guarded against being empty and copied into a new body sequence.
            var body = node.Body.Copy(Sequence.Create<ISqlStatement>(EmptyBranchGuard.EnsureNonEmpty(OraProcedureCallCaptureHelper.WithCaptures(node.Body.Statements, ctx.ItemInstance), ctx.ItemInstance)), trackerTokenSource: ctx);

            return Sf.While(node.Condition, body);
        }
        protected override void AfterChildren(SqlWhile node, OraToSnowContext ctx)
        {
            ctx.LoopCounter--;
            base.AfterChildren(node, ctx);
        }
    }
}
