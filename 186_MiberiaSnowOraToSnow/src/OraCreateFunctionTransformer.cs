/*
 * Builds a JavaScript program from an Oracle CREATE FUNCTION node. The context's embedded level is
 * raised before the children are visited and lowered after them, so the children are transformed
 * one level deeper. Transform then gathers the children's results into program statements and
 * attaches the comments copied from the function body.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraCreateFunctionTransformer : OraBaseTransformAstDelegate<SqlCreateFunction, OraToJsContext>
    {
        protected override ICompound DefaultValue => Js.Program();

        /// <summary>
        /// This call pairs with the decrease in AfterChildren, so the level after the node equals
        /// the level before it.
        /// </summary>
        protected override void BeforeChildren(SqlCreateFunction node, OraToJsContext ctx)
        {
            ctx.IncreaseEmbeddedLevel();
        }
        protected override void AfterChildren(SqlCreateFunction node, OraToJsContext ctx)
        {
            ctx.DecreaseEmbeddedLevel();
        }

        protected override bool Transform(SqlCreateFunction node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            // The body's comments are copied with all embedded comments included, then reattached
            // to the program built below.
            var commentsDic = Miberia.Snow.Common.CommentUtils.CopyNodeComments(node.Body.Value, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);

            var stmts = new List<IJSProgramElement>();
            // Child results keep their order: a program element is kept as it is, a string literal
            // is wrapped in an expression statement, and any other result is dropped.
            for (int i = 0; i < postfixResult.Count; i++)
            {
                if (postfixResult[i] is IJSProgramElement stat) { stmts.Add(stat); continue; }
                if (postfixResult[i] is JSSimpleLiteralExpr es && es.Literal.Kind == SimpleLiteralKind.String)
                    stmts.Add(Js.ExpressionStat(es));
            }

            result = Js.Program(stmts).AddOriginalComments(commentsDic);
            return true;
        }
    }
}
