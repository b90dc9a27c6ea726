/*
 * Replaces a simple name that carries a reused REF CURSOR emit-name decoration with that recorded
 * name. Both applicability and replacement read the decoration from the current item instance.
 */
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Replaces a reference to a reused REF CURSOR variable with the name recorded for it to emit.
    /// </summary>
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraToSSReusedRefCursorNameReplacer : OraToSSSingleReplaceAstDelegate<SqlSimpleName, SqlSimpleName, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool CustomIsApplicable(SqlSimpleName node, OraToSnowContext context)
        {
            return OraDecorations.GetReusedRefCursorEmitName(node, context.ItemInstance) != null;
        }

        protected override SqlSimpleName NewNode(SqlSimpleName node, OraToSnowContext ctx)
        {
            var emitName = OraDecorations.GetReusedRefCursorEmitName(node, ctx.ItemInstance);
            // If the decoration has gone by now, the original name is kept.
            if (emitName == null)
                return node;

            // Only the identifier changes; the node is copied with the emit name in place of the
            // old one.
            return node.Copy(Sql.Ident(emitName), ctx);
        }
    }
}
