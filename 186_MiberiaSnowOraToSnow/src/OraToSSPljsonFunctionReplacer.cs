/*
 * Replaces PLJSON function calls with translated expressions. The selection keys narrow the
 * candidate calls, CustomIsApplicable makes a trial translation, and NewNode repeats it to get the
 * replacement.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.BuiltInPackages;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraToSSPljsonFunctionReplacer : OraToSSSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        protected override object[] GetSelectionKeys()
            => OraPljsonApiUtils.FunctionSelectionKeys;

        protected override bool CustomIsApplicable(SqlFunctionExpr node, OraToSnowContext context)
            => OraPljsonApiUtils.TryTranslateFunctionCall(node, context, out _);

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            if (!OraPljsonApiUtils.TryTranslateFunctionCall(node, ctx, out var replacement))
            {
                // If the translation fails here, the original call is kept.
                return node;
            }

            // Copies the original call's decorations onto the replacement so they are not lost in
            // the swap.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(replacement, node);
            if (OraPljsonApiUtils.IsToCharCall(node))
            {
                // A to_char call still gets its replacement, with a Snow1081 issue above it.
                this.EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.Snow1081, CommentPos.Above);
            }

            return replacement;
        }
    }
}
