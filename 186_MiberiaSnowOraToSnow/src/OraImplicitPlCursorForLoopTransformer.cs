/*
 * Translates an Oracle cursor FOR loop over an inline query into a JavaScript for loop driven by a
 * cursor helper object, followed by a statement that closes that cursor. Transform sorts the
 * postfix results into the record name, an optional EXEC call already holding the query, and the
 * body statements. CreateForVarNode builds the cursor from that EXEC call's arguments or from a
 * fresh transformation of the query. It also attaches review comments and the missing-dependencies
 * issue to the loop.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraImplicitPlCursorForLoopTransformer : OraScopeTransformAstDelegate<OraPlCursorForLoop, OraToJsContext>
    {
        /// <summary>
        /// Appended to the record name to name the cursor variable, for example REC becomes
        /// REC_CURSOR.
        /// </summary>
        private const string CursorSuffix = "_CURSOR";
        private readonly IdentifierConverter ProceduralIdentifierConverter;
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;
        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        [ImportingConstructor]
        public OraImplicitPlCursorForLoopTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            this.ProceduralIdentifierConverter = proceduralIdentifierConverter;
        }
        protected override bool IsApplicable(OraPlCursorForLoop delegator, OraToJsContext context)
        {
            return delegator.CursorOrSelect.HasValue2;
        }

        protected override bool Transform(OraPlCursorForLoop node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound[] result)
        {
            var comments = CommentUtils.CopyNodeComments(node, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);
            // Registers the CURSOR helper generator so the output includes the cursor helper these
            // calls rely on.
            context.HelpersManager.AddHelperGenerator<OraToJsContext>("CURSOR", OraCursorHelperGenerator.Instance.GetCursorHelper);
            JSSingleAccess cursorName = null;
            var loopStats = new List<JSStat>();
            JSExpressionStat queryExec = null;
            // Only the first JSSingleAccess is kept as the record name and only the first EXEC
            // call as the query; a later EXEC call and every other statement fall through to the
            // loop body, in order.
            for (int i = 0; i < postfixResult.Count; i++)
            {
                var res = postfixResult[i];
                if (res is JSSingleAccess cursor)
                {
                    if (cursorName is null)
                    {
                        cursorName = cursor;
                    }
                }
                else if (res is JSExpressionStat expressionStat && IsExecQuery(expressionStat) && queryExec is null)
                {
                    queryExec = expressionStat;
                }
                else if (res is JSStat statement)
                {
                    loopStats.Add(statement);
                }
            }

            var newCursorName = cursorName.Name.Text + CursorSuffix;
            var forVar = CreateForVarNode(node, context, cursorName, newCursorName, loopStats, queryExec).AddOriginalComments(comments);
            // The CLOSE call is returned as a separate statement placed after the loop.
            var closeStatement = Js.ExpressionStat(Js.Call(Js.ExprMemberAccess(Js.SingleAccess(newCursorName), ("CLOSE"))), semicolon: true);
            context.PreserveEwisDecoration(cursorName, forVar);
            result = new ICompound[] { forVar, closeStatement };
            return true;
        }

        private JSForVar CreateForVarNode(OraPlCursorForLoop node, OraToJsContext context, JSSingleAccess cursorName, string newCursorName, List<JSStat> loopStatements, JSExpressionStat queryExec)
        {
            // The update-current statement goes first in the body, so each iteration refreshes the
            // record from the cursor before any original statement reads it.
            loopStatements.Insert(0, OraCursorHelperGenerator.Instance.CreateUpdateCurrentStatement(cursorName.Name, newCursorName));

            bool addMissingDependenciesEwi = false;
            // An EXEC call found among the children supplies the SQL and bindings; otherwise the
            // query is transformed here, which is the only path that can request the
            // missing-dependencies issue.
            var stmt = queryExec == null ? TransformQuery(node.CursorOrSelect.Value2, context, out addMissingDependenciesEwi) : GetStatementAndBindings(queryExec);
            var cursorInit = OraCursorHelperGenerator.Instance.CreateCursorInit(newCursorName, stmt, true);
            var loopBlock = Js.Block(loopStatements);

            // Builds a let-declared loop whose declaration creates REC_CURSOR and whose
            // REC_CURSOR.NEXT() call (the upper-cased "next") drives the iterations; the last
            // argument is null.
            var forVar = Js.ForVar(
                VarDeclarationKeyword.Let,
                loopBlock,
                new List<JSVarDecl> { cursorInit },
                Js.Call(Js.ExprMemberAccess(Js.SingleAccess(newCursorName), "next".ToUpper())),
                null);
            forVar = AddPerformanceComments(node, context, forVar);

            // When the query came from an EXEC call, that call's comments move onto the loop,
            // because the EXEC statement itself is not placed in the body.
            if(queryExec != null)
            {
                var cursorQueryComments = CommentUtils.CopyNodeComments(queryExec, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);
                forVar = forVar.AddOriginalComments(cursorQueryComments);
            }
            else
            {
                if (addMissingDependenciesEwi)
                {
                    context.EwiManager.AddEwiDecoration(node, node.CursorOrSelect.Value2, context, Issues.IssueName.AddingMissingDependencies);
                }
            }

            return forVar;
        }

        private JSArgumentList TransformQuery(SqlSetQuery query, OraToJsContext context, out bool addMissingDependenciesEwi)
        {
            // The query is converted on its own; the printed SQL is trimmed into a string literal
            // and the returned context's bindings become the values array, giving arguments (sql,
            // [bindings]).
            var transformedQuery = OraToSnowTransformationUtils.TransformNodeToSnow(query, context, out var ctx);
            var sqlText = Js.Literal(CommonUtils.PrettyPrint(transformedQuery, context.CurrentFileLocator, true, false, context.ItemInstance).Trim());
            var values = Js.ArrayLiteral((ctx?.Bindings));
            // True only with at least one binding and missing dependencies; a null context makes
            // the lifted comparison false.
            addMissingDependenciesEwi = (ctx?.Bindings?.Count > 0 && ctx.StatementHasMissingDependencies);
            return Js.ArgList(sqlText, values);
        }

        private JSArgumentList GetStatementAndBindings(JSExpressionStat stat)
        {
            var oldArgumentList = (JSArgList)((JSCall)stat.Expr).Arguments;
            // EXEC argument lists of any length other than one are reused unchanged; a lone SQL
            // argument gets an empty bindings array, so EXEC(sql) yields (sql, []).
            if (oldArgumentList.Arguments.Count != 1)
            {
                return oldArgumentList;
            }

            return Js.ArgList(oldArgumentList.Arguments.First, Js.ArrayLiteral());
        }

        private JSForVar AddPerformanceComments(OraPlCursorForLoop node, OraToJsContext ctx, JSForVar forStat)
        {
            var newComments = new List<string>();
            // Review comments are gathered from the loop node and its body statements, then each
            // is attached before the for loop.
            OraToJsCommentUtils.AddPerformanceReviewComments(node, ctx, newComments, node.Loop.Statements);
            foreach (var comment in newComments)
            {
                forStat = forStat.AddCommentInPosition(CommentPos.Before, comment);
            }
            return forStat;
        }


        private bool IsExecQuery(JSExpressionStat expressionStat)
        {
            // Matches only a call whose callee is a bare identifier spelled exactly EXEC; member
            // calls such as x.EXEC(...) or other casing do not match.
            return (expressionStat.Expr as JSCall) is JSCall call
                    && (call.Method as JSSingleAccess) is JSSingleAccess singleAccess
                    && singleAccess.Name.Text == "EXEC";
        }
    }
}
