/*
 * Converts a TdBeginEndRequest node into JavaScript that runs its inner statements as one
 * transaction. Transform first emits a TRANSACTION_HANDLER variable holding a function that
 * rethrows its error. It then emits a try statement whose body executes 'BEGIN', the converted
 * inner statements and finally 'COMMIT', while its catch executes 'ROLLBACK'. Inner statements get
 * the handler name as their catch function, and the try carries this construct's warning as a line
 * comment.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.Procedure
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdBeginEndRequestTransformer : TdBaseTransformAstDelegate<TdBeginEndRequest, T12ToJsTransformerContext>
    {
        private const String BeginKeyword = "BEGIN";
        private const String CommitKeyword = "COMMIT";
        private const String RollbackKeyword = "ROLLBACK";
        private const String Handler = "TRANSACTION_HANDLER";
        public override PriorityLevel SCPriority => PriorityLevel.Primary1;

        protected override void Transform(TdBeginEndRequest node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            // The handler declaration goes into the target ahead of the try, so it exists before
            // any inner statement names it.
            TargetUtils.Add(target, CreateHandlerFunction());

            var js = JSEmit.Instance;
            var tryStatBuilder = GetTryCatchStatement(ctx);
            // The warning is recorded here but reaches the output only as the try's comment, set
            // in the build callback.
            var warning = EwiProcessor.ProcessEWI(node, ctx, IssueName.TDBeginRequestAndEndRequestCheck);
            // Receive ALL the comments of node
            var nodeComments = CommentUtils.CutNodeComments<TdBeginEndRequest>(ref node, EmbeddedCommentsBehavior.All);

            var bodyStats = tryStatBuilder.GetBodyBuilder().StatsBuilder;
            var begin = js.Literal(BeginKeyword, QuoteType.SingleQuote);
            // Comments cut from the node are attached to the BEGIN call, so they stay with the
            // first emitted statement.
            var beginExpr = TdExecHelperGenerator.Instance.CreateJSStatementExecCallJs(begin, nodeComments, ctx.IsErrorHandler, ctx.ItemInstance);

            bodyStats.Add(js.ExpressionStat(beginExpr, true));
            // Converted inner statements land after BEGIN in the try body.
            InsertStatements(node.Statements, bodyStats, ctx);

            // COMMIT is added in this callback rather than now, so it follows everything already
            // in the body when building starts; the callback also sets the warning as the try's
            // comment.
            tryStatBuilder.OnBuildStarted = builder =>
            {
                var tryBuilder = (JSTry.Builder)builder;
                var commit = js.Literal(CommitKeyword, QuoteType.SingleQuote);
                var commitExpr = TdExecHelperGenerator.Instance.CreateJSStatementExecCallJs(commit, null, ctx.IsErrorHandler, ctx.ItemInstance);
                var bodyBuilder = tryBuilder.GetBodyBuilder();
                bodyBuilder.StatsBuilder.Add(js.ExpressionStat(commitExpr, true));
                tryBuilder.Comments = default(Comments).Add(
                    new List<IComment> { js.LineComment(CommentUtils.CheckAsteriskComment(warning)) }, null, null, null);
            };

            TargetUtils.AddWithBuilder<JSTry, JSTry.Builder>(target, tryStatBuilder);
        }

        /// <summary>
        /// Builds the try with an empty body and a catch(error) block that only executes
        /// 'ROLLBACK'.
        /// </summary>
        private JSTry.Builder GetTryCatchStatement(T12ToJsTransformerContext ctx)
        {
            var js = JSEmit.Instance;
            var rollback = js.Literal(RollbackKeyword, QuoteType.SingleQuote);
            var rollbackExpr = TdExecHelperGenerator.Instance.CreateJSStatementExecCallJs(rollback, null, ctx.IsErrorHandler, ctx.ItemInstance);
            var catchBlock = js.Block(js.ExpressionStat(rollbackExpr, true));
            var catchStat = js.Catch("error", catchBlock);
            var builder = new JSTry.Builder(null) { Catch = catchStat };
            return builder;
        }

        /// <summary>
        /// Emits `var TRANSACTION_HANDLER = function (error) { throw error; };`.
        /// </summary>
        private JSStat CreateHandlerFunction()
        {
            var js = JSEmit.Instance;
            var paramList = js.ParamList(js.Param("error"));
            var body = js.Block(js.Throw(js.SingleAccess("error")));
            var functionExpr = js.FunctionExpr(paramList, body);
            var varStats = js.VarDeclarator(Handler, js.VarInit(functionExpr));
            return js.VarStat(varStats);
        }
        /// <summary>
        /// Each converted statement is appended with the handler as its catch function; a statement
        /// whose conversion yields null is skipped.
        /// </summary>
        private void InsertStatements(Sequence<ISqlStatement> stats, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            foreach (var stat in stats)
            {
                var tdStat = (TdStat)TdToSnowTransformationUtilities.TransformNodeToSnow(stat, ctx, out T12EmbeddedStatementContext embeddedStatementContext);
                if (tdStat is not null)
                {
                    TdToJsTransformationUtilities.Instance.AddJsStatementCheckingParameters(tdStat.Stat, target, embeddedStatementContext,
                        catchExecFunction: Handler);
                }
            }
        }
    }
}
