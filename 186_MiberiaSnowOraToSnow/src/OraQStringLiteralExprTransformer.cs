/*
 * Turns an Oracle q-quoted string literal into a JavaScript backtick literal and keeps the node's
 * comments. It also records the node with its result in the context's interpolated-expression
 * decorations.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraQStringLiteralExprTransformer : OraBaseTransformAstDelegate<OraQStringLiteralExpr, OraToJsContext>
    {
        protected override ICompound DefaultValue => JSDefaults.DefaultExpression;
        protected override bool Transform(OraQStringLiteralExpr node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            var nodeComments = CommentUtils.CopyNodeComments(node, EmbeddedCommentsBehavior.BlockCommentStyle);
            // The raw literal text goes through FixQStringLiteral with a single quote as the
            // second argument. The rewritten content is then emitted with backtick quoting.
            var jsSimpleLiteralExpr = Js.Literal(LiteralEmitterUtils.FixQStringLiteral(node.LiteralValue.Text, "'"), QuoteType.BackTick);
            result = jsSimpleLiteralExpr.AddOriginalComments(nodeComments);

            // The pairing of the original node and its JS literal is stored in the context.
            context.SaveInterpolatedExpressionDecoration(node, result);
            return true;
        }
    }
}
