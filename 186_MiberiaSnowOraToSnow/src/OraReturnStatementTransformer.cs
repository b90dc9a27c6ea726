/*
 * Translates an Oracle RETURN that carries a value into a JavaScript return of the
 * already-translated value expression. The node's comments are kept.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraReturnStatementTransformer : OraBaseTransformAstDelegate<SqlReturnStatement, OraToJsContext>
    {
        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        /// <summary>
        /// Only RETURN statements with a value qualify; a bare RETURN is not handled by this class.
        /// </summary>
        protected override bool IsApplicable(SqlReturnStatement delegator, OraToJsContext context) => delegator.ReturnValue.HasValue;

        protected override bool Transform(SqlReturnStatement node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            var nodeComments = CommentUtils.CopyNodeComments(node, EmbeddedCommentsBehavior.BlockCommentStyle);

            // The first postfix slot holds the translated return value, and the cast assumes it is
            // a JS expression.
            var returnValue = (JSExpr)postfixResult[0];
            var jsReturn = Js.Return(returnValue);
            result = jsReturn.AddOriginalComments(nodeComments);

            return true;
        }
    }
}
