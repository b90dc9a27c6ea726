/*
 * Turns a top-level PL/SQL procedure definition into a JavaScript program. The context's embedded
 * level goes up in BeforeChildren and back down in AfterChildren, bracketing the child
 * transformation. Transform then wraps the children's results as program statements. IsApplicable
 * accepts only nodes whose context has an empty parent list.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using static Zenletia.JavaScript.AST.JSEmitExt;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// The MEF export with the "Ora-&gt;Js" contract name makes this class available to the
    /// composition container as an extensible delegate.
    /// </summary>
    [Export("Ora->Js", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPackagePlProcedureDefinitionTransformer : OraBaseTransformAstDelegate<OraPlProcedureDefinition, OraToJsContext>
    {
        protected override ICompound DefaultValue => Js.Program();

        protected override void BeforeChildren(OraPlProcedureDefinition node, OraToJsContext ctx)
        {
            // Paired with the decrease in AfterChildren; the two calls must stay balanced.
            ctx.IncreaseEmbeddedLevel();
        }

        protected override bool IsApplicable(OraPlProcedureDefinition delegator, OraToJsContext context)
        {
            //In case of a Procedure inside SQL (not inside a package or store procedure) we need to skip.
            return (context.GetParents().Count == 0);
        }

        protected override bool Transform(OraPlProcedureDefinition node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            // Unlike the function transformer, this copies comments with
            // EmbeddedCommentsBehavior.All. They are taken from the routine body.
            var comments = CommentUtils.CopyNodeComments(node.RoutineBody.Value, EmbeddedCommentsBehavior.All);

            var jsStatements = new List<IJSProgramElement>();
            // Program elements are kept in order and string literals are wrapped as expression
            // statements. Any other kind of child result is skipped without a trace.
            for (var i = 0; i < postfixResult.Count; i++)
            {
                ICompound item = postfixResult[i];
                if (item is IJSProgramElement jsStatement)
                {
                    jsStatements.Add(jsStatement);
                    continue;
                }
                //If a JS Simple Literal appears as statement, convert into an expression statement
                if (item is JSSimpleLiteralExpr jsSimpleLiteral && jsSimpleLiteral.Literal.Kind == Zenletia.JavaScript.AST.SimpleLiteralKind.String)
                {
                    jsStatements.Add(Js.ExpressionStat(jsSimpleLiteral));
                }
            }

            // An empty postfixResult gives a program with no statements, only the body comments.
            result = Js.Program(jsStatements).AddOriginalComments(comments);
            return true;
        }

        protected override void AfterChildren(OraPlProcedureDefinition node, OraToJsContext ctx)
        {
            ctx.DecreaseEmbeddedLevel();
        }
    }
}
