/*
 * Builds a JavaScript program from an Oracle CREATE PROCEDURE node in the same way as the function
 * transformer. Comments come from RoutineBody, and the base class's BeforeChildren and
 * AfterChildren hooks also run. The embedded level is raised before the children are visited and
 * lowered after them, so the children are transformed one level deeper.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common.Delegates;
using Miberia.Snow.Constants;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraCreateProcedureTransformer : OraBaseTransformAstDelegate<SqlCreateProcedure, OraToJsContext>
    {
        protected override ICompound DefaultValue => Js.Program();

        protected override void BeforeChildren(SqlCreateProcedure node, OraToJsContext ctx)
        {
            // The level is raised before the base hook runs, so the base hook already sees the
            // deeper level.
            ctx.IncreaseEmbeddedLevel();
            base.BeforeChildren(node, ctx);
        }
        protected override void AfterChildren(SqlCreateProcedure node, OraToJsContext ctx)
        {
            // The level is lowered before the base hook runs, so the base hook sees the restored
            // level, the one that held before this node.
            ctx.DecreaseEmbeddedLevel();
            base.AfterChildren(node, ctx);
        }

        protected override bool Transform(SqlCreateProcedure node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            // Comments are taken from RoutineBody with all embedded comments and reattached to the
            // program once it is built.
            var commentsDic = Miberia.Snow.Common.CommentUtils.CopyNodeComments(node.RoutineBody, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);

            var stmts = new List<IJSProgramElement>();
            // A program element is kept as it is, a string literal becomes an expression
            // statement, and any other child result is discarded, in the original order.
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
