/*
 * Rebuilds an ELSE branch after passing its statements first through the procedure-call capture
 * helper and then through the empty-branch guard, the same order the ELSIF replacer uses.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSElseReplacer : OraToSSSingleReplaceAstDelegate<SqlElse, SqlElse, OraToSnowContext>
{
    protected override SqlElse NewNode(SqlElse node, OraToSnowContext ctx) =>
        Sql.Else(
            EmptyBranchGuard.EnsureNonEmpty(OraProcedureCallCaptureHelper.WithCaptures(node.Statements, ctx.ItemInstance), ctx.ItemInstance));
}
