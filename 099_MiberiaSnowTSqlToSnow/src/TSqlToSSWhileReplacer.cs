/*
 * Converts a T-SQL WHILE loop into a Snow scripting WHILE, but only when the context migrates to
 * Snow scripting and the loop carries no cursor-for-loop info. The context's loop counter goes up
 * before the children are visited and back down after them. The top-level replacement first
 * rewrites the body with an in-loop error-guard pass. It then parenthesizes the condition if
 * needed, guards nested blocks, and appends a BREAK when nothing executable is left. Comments cut
 * from the WHILE node move to the new WHILE, and comments cut from the body are flattened onto the
 * new loop body.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Transact.Sql.Ast;
using System.Linq;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlToSSWhileReplacer : TopLevelUnitReplaceAstDelegate<SqlWhile, SqlWhile, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.HighPriority;

        /// <summary>
        /// Loops that have cursor-for-loop info are not taken by this replacer.
        /// </summary>
        protected override bool IsApplicable(SqlWhile node, TSqlToSnowContext context)
            => context.ShouldMigrateToSnowScript
                && TSqlDecorations.GetCursorForLoopInfo(node, context.ItemInstance) == null;

        protected override void BeforeChildren(SqlWhile node, TSqlToSnowContext ctx)
        {
            // Paired with the decrement in AfterChildren, so while a loop's children are visited
            // the counter equals the nesting depth; for example, a WHILE inside a WHILE sees 2.
            ctx.LoopCounter++;
            base.BeforeChildren(node, ctx);
        }

        protected override bool ReplaceTopLevel(SqlWhile node, TSqlToSnowContext ctx, out SqlWhile result)
        {
            var rawBody = node.Body;
            var condition = node.Condition;
            var statements = TSqlErrorGuardShape.RewriteStatementSequence(rawBody.Statements, ctx, insideLoop: true);
            // The condition is wrapped only when it is not already parenthesized, so @i < 10
            // becomes (@i < 10) while (@i < 10) is kept as is and never doubled.
            var replacementCondition = condition is SqlParenthesizedExpr
                || condition is SqlParenthesizedBooleanValueExpression
                ? condition
                : Sql.ParenthesizedBooleanValueExpression(condition);
            // Emptiness is judged on the error-guard output, before the branch guard adds anything
            // to the statements.
            var hasEmptyBody = HasEmptyBody(statements, ctx);
            var guardedStatements = TSqlSnowScriptBranchGuard.GuardNestedBlocks(statements, ctx);
            if (hasEmptyBody)
            {
                // A body with nothing executable gets a BREAK, so the
                // converted loop ends instead of spinning on an unchanged condition.
                guardedStatements = AddDefaultBreak(guardedStatements);
            }

            // Both cuts take the node by ref and strip all comments, embedded ones included, so
            // the rebuilt loop does not carry them twice.
            var whileComments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
            var bodyComments = CommentUtils.CutNodeComments(ref rawBody, EmbeddedCommentsBehavior.All);
            var emptyStatComments = new Comments();
            // The body's comments are flattened into a single entry and attached to the new loop
            // body.
            emptyStatComments.Add(null, null, null, NodeCommentsUtils.GetFlatComments(bodyComments));
            var body = Sql.LoopBody(guardedStatements, end_: true, comments: emptyStatComments);

            result = Sql.While(replacementCondition, body, whileComments.ToCommentsStruct());
            return true;
        }

        protected override void AfterChildren(SqlWhile node, TSqlToSnowContext ctx)
        {
            ctx.LoopCounter--;
            base.AfterChildren(node, ctx);
        }

        /// <summary>
        /// Skips TSqlEmptyStat entries and returns false at the first statement that the branch
        /// guard says emits executable output; an empty sequence, or one holding only empty
        /// statements, yields true.
        /// </summary>
        private static bool HasEmptyBody(Sequence<ISqlStatement> statements, TSqlToSnowContext context)
        {
            foreach (var statement in statements)
            {
                if (statement is TSqlEmptyStat)
                    continue;

                if (TSqlSnowScriptBranchGuard.EmitsExecutableStatement([statement], context.ItemInstance))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a one-element sequence when the input is empty; otherwise it copies the
        /// statements to a list and puts the BREAK last.
        /// </summary>
        private Sequence<ISqlStatement> AddDefaultBreak(Sequence<ISqlStatement> statements)
        {
            var breakStat = Sf.Stat(Sql.FlowInterruptionStatement(FlowInterruptionAction.Break));
            if (statements.IsEmpty)
                return [breakStat];

            var result = statements.ToList();
            result.Add(breakStat);
            return result;
        }
    }
}
