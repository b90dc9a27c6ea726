/*
 * Translates an EXIT flow-interruption statement into JavaScript. Transform scans the translated
 * children in postfixResult and keeps the last identifier and the last other expression. It then
 * emits one of three things: an empty statement carrying an ExitLoop issue when an identifier is
 * present, a break inside an if when only an expression is present, or a plain break. The node's
 * original comments are copied first and reattached to whichever output is built.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using Miberia.Snow.Issues;
using System;
using static Miberia.AnsiSql.AST.SqlKeyword;
using c = System.ComponentModel.Composition;
namespace Miberia.Snow.OraToSnow.Procedure
{
    [c.Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraExitStatementTransformer : OraBaseTransformAstDelegate<SqlFlowInterruptionStatement, OraToJsContext>
    {
        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;
        protected override bool IsApplicable(SqlFlowInterruptionStatement delegator, OraToJsContext context)
        {
            return delegator.Action.Kind == Miberia.AnsiSql.AST.Keyword.Exit;
        }

        protected override bool Transform(SqlFlowInterruptionStatement node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            var keyvalues = node.CopyNodeComments();
            JSSingleAccess jsIdent = null;
            JSExpr expr = null;

            for (int i = 0; i < postfixResult.Count; i++)
            {
                ICompound child = postfixResult[i];

                // The identifier test comes first, so an identifier child is never taken as the
                // condition, and a later child of either kind overwrites an earlier one.
                if (child is JSSingleAccess ident)
                {
                    jsIdent = ident;
                }
                else if (child is JSExpr jSExpr)
                {
                    expr = jSExpr;
                }
            }
            
            // An identifier wins even when a condition is also present, so no break is emitted and
            // only the issue marker is produced.
            if(jsIdent != null)
            {
                var mergeZerError = ToJsCommentUtils.GenerateEmptyStatWithEwi(node, IssueName.ExitLoop, context);
                result = mergeZerError.AddOriginalComments(keyvalues);
                return true;
            }

            if (expr != null)
            {
                var block = Js.Block(Js.Break());

                result = Js.If(expr, block).AddOriginalComments(keyvalues);
                return true;
            }

            result = Js.Break().AddOriginalComments(keyvalues);
            return true;
        }
    }
}
