/*
 * Turns a top-level PL/SQL function definition into a JavaScript program. BeforeChildren raises
 * the context's embedded level and AfterChildren lowers it again, so each definition leaves the
 * level where it found it. Between those two calls, Transform collects the child results into
 * program statements and attaches the comments copied from the routine body. IsApplicable limits
 * the delegate to definitions whose context reports no parents.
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
    /// Exported through MEF under the "Ora-&gt;Js" contract name, so a composition container can
    /// find it among the other delegates of the same interface.
    /// </summary>
    [Export("Ora->Js", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPackagePlFunctionDefinitionTransformer : OraBaseTransformAstDelegate<OraPlFunctionDefinition, OraToJsContext>
    {
        protected override ICompound DefaultValue => Js.Program();

        protected override void BeforeChildren(OraPlFunctionDefinition node, OraToJsContext ctx)
        {
            // Matched by DecreaseEmbeddedLevel in AfterChildren. Removing either call would leave
            // the level off by one for every later node.
            ctx.IncreaseEmbeddedLevel();
        }

        protected override bool IsApplicable(OraPlFunctionDefinition delegator, OraToJsContext context)
        {
            //In case of a function inside SQL (not inside a package or store procedure) we need to skip.
            return (context.GetParents().Count == 0);
        }

        protected override bool Transform(OraPlFunctionDefinition node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            // The comments are copied from the routine body rather than from the definition node
            // itself. They are kept aside until the finished program is built.
            var comments = CommentUtils.CopyNodeComments(node.RoutineBody.Value, EmbeddedCommentsBehavior.ApostilleWithOriginalParent);

            var jsStatements = new List<IJSProgramElement>();
            // Each child result keeps its position in the output. Results that are neither program
            // elements nor string literals are dropped; a numeric literal result, for example,
            // adds no statement.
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

            // With zero child results this yields an empty program that carries only the copied
            // comments.
            result = Js.Program(jsStatements).AddOriginalComments(comments);
            return true;
        }

        protected override void AfterChildren(OraPlFunctionDefinition node, OraToJsContext ctx)
        {
            ctx.DecreaseEmbeddedLevel();
        }
    }
}
