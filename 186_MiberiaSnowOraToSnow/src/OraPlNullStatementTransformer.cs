/*
 * Turns a PL/SQL NULL statement into the JavaScript statement null; and keeps the comments of the
 * enclosing node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPlNullStatementTransformer : OraBaseTransformAstDelegate<SqlNullStatement, OraToJsContext>
    {
        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        protected override bool Transform(SqlNullStatement node,
            ref Zenletia.Common.Tools.Composition.PostfixResult postfixResult, OraToJsContext context,
            out ICompound result)
        {
            // The comments come from context.Parent, not from the null statement itself, and are
            // attached to the emitted statement.
            var comments = CommentUtils.CopyNodeComments(context.Parent, EmbeddedCommentsBehavior.ApostilleWithOriginalParent);

            // For example, NULL; becomes null; with the semicolon written explicitly.
            result = Js.ExpressionStat(Js.Null(), semicolon: true)
                .AddOriginalComments(comments);

            return true;
        }
    }
}
