/*
 * Rewrites each exception handler when converting from Oracle to Snowflake. BeforeChildren and
 * AfterChildren bracket the handler's children with enter and exit calls on the context. NewNode
 * reads no-data-found facts from the original handler, builds the new handler, and then attaches
 * issue markers to it. Depending on those facts, BuildHandler either appends a return of
 * error_results inside a freshly built handler or copies the node with a body that is guaranteed
 * not to be empty.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraExceptionHandlerReplacer : OraSingleReplaceAstDelegate<SqlExceptionHandler, SqlExceptionHandler, OraToSnowContext>
    {
        /// <summary>
        /// These three strings are the source argument of the uninstrumented no-data-found issue,
        /// and AddNoDataFoundMarkers picks one of them from two flags.
        /// </summary>
        private const string CalledRoutineSource = "A CALLED ROUTINE";
        private const string DynamicSqlSource = "EXECUTE IMMEDIATE";
        private const string CalledRoutineOrDynamicSqlSource = "A CALLED ROUTINE OR EXECUTE IMMEDIATE";

        protected override void BeforeChildren(SqlExceptionHandler node, OraToSnowContext ctx)
        {
            // This call is paired with ExitExceptionHandler in AfterChildren, so while nested
            // nodes are converted the context reports that they are inside a handler.
            ctx.EnterExceptionHandler();
        }

        protected override void AfterChildren(SqlExceptionHandler node, OraToSnowContext ctx)
        {
            ctx.ExitExceptionHandler();
        }

        protected override SqlExceptionHandler NewNode(SqlExceptionHandler node, OraToSnowContext ctx)
        {
            // This stays None when ctx.OriginalNode is not an SqlExceptionHandler, so no markers
            // are added and AppendsAnonymousReturn sees no Converted flag.
            OraNoDataFoundHandlerFacts noDataFoundFacts = OraNoDataFoundHandlerFacts.None;
            if (ctx.OriginalNode is SqlExceptionHandler originalHandler)
            {
                noDataFoundFacts = OraDecorations.GetNoDataFoundHandlerFacts(originalHandler, ctx.ItemInstance);
            }

            SqlExceptionHandler result = BuildHandler(node, noDataFoundFacts, ctx);
            // Markers go on the returned node, which may be a newly built handler rather than a
            // copy of node.
            AddNoDataFoundMarkers(result, noDataFoundFacts, ctx);
            return result;
        }

        /// <summary>
        /// Returns false inside a top-level anonymous block whose top block does not declare error
        /// results, and a null TopBlock counts as not declared. Otherwise it returns true unless
        /// the facts say Converted without OwnedByTopAnonymousBlock. For example, Converted alone
        /// gives false, and Converted with OwnedByTopAnonymousBlock gives true.
        /// </summary>
        private static bool AppendsAnonymousReturn(OraNoDataFoundHandlerFacts noDataFoundFacts, OraToSnowContext ctx)
        {
            if (ctx.IsTopLevelAnonymousBlock() && ctx.TopBlock?.IsAnonymousErrorResultDeclaration(ctx.ItemInstance) != true) return false;
            return !noDataFoundFacts.HasFlag(OraNoDataFoundHandlerFacts.Converted)
                   || noDataFoundFacts.HasFlag(OraNoDataFoundHandlerFacts.OwnedByTopAnonymousBlock);
        }

        private void AddNoDataFoundMarkers(SqlExceptionHandler result, OraNoDataFoundHandlerFacts facts, OraToSnowContext ctx)
        {
            bool routine = facts.HasFlag(OraNoDataFoundHandlerFacts.RaisedByCalledRoutine);
            bool dynamic = facts.HasFlag(OraNoDataFoundHandlerFacts.RaisedByDynamicSql);
            // Routine and dynamic together give the combined text, routine alone gives
            // CalledRoutineSource, dynamic alone gives DynamicSqlSource, and neither gives null,
            // so no marker is added.
            string source = routine
                ? (dynamic ? CalledRoutineOrDynamicSqlSource : CalledRoutineSource)
                : (dynamic ? DynamicSqlSource : null);

            if (source != null)
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.NoDataFoundFromUninstrumentedSourceNotCaught, default(CommentPos), source);
            // The remaining flags are checked independently, so one handler can carry up to three
            // markers.
            if (facts.HasFlag(OraNoDataFoundHandlerFacts.ReadsErrorState))
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.NoDataFoundHandlerErrorStateDiffers);
            if (facts.HasFlag(OraNoDataFoundHandlerFacts.NotDeclaredInScope))
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.NoDataFoundEmulationShadowed);
        }

        private static SqlExceptionHandler BuildHandler(SqlExceptionHandler node, OraNoDataFoundHandlerFacts noDataFoundFacts, OraToSnowContext ctx)
        {
            // Commit and rollback pairing runs first, so both returned shapes use the paired body.
            var handlerBody = OraAutonomousScopedTransactionHelper.PairCommitRollbackUnits(node.Statements, ctx);
            var Sf = BaseReplaceAstDelegate<SqlExceptionHandler, SqlExceptionHandler, OraToSnowContext>.Sf;
            var Sql = BaseReplaceAstDelegate<SqlExceptionHandler, SqlExceptionHandler, OraToSnowContext>.Sql;

            if (AppendsAnonymousReturn(noDataFoundFacts, ctx))
            {
                handlerBody.Add(Sf.Stat(Sql.ReturnStatement(Sql.SingleNameExpr("error_results"))));

                // The new handler keeps the original condition and the body that now ends in the
                // return statement.
                var errorReturnHandler = Sql.ExceptionHandler(true, Sequence.Create<SqlExceptionCondition, SqlComma>(node.Condition, null, false), true, handlerBody);

                var errorReturnStatementCode = OraDecorations.GetStatementErrorHandlerCode(node, ctx.ItemInstance);
                // The statement error handler code is carried over only when it is nonzero.
                if (errorReturnStatementCode != 0)
                {
                    OraDecorations.SetStatementErrorHandlerCode(errorReturnHandler, ctx.ItemInstance, errorReturnStatementCode);
                }

                return errorReturnHandler;
            }

            // If the body has no executable statement, the version from EnsureNonEmpty is used in
            // the copy.
            if (!Miberia.Snow.Common.EmptyBranchGuard.HasExecutableStatement(handlerBody, ctx.ItemInstance))
            {
                var safeBody = Miberia.Snow.Common.EmptyBranchGuard.EnsureNonEmpty(handlerBody, ctx.ItemInstance);
                return node.Copy(null, null, null, SequenceExt.ToSeq(safeBody), ctx);
            }

            return node.Copy(null, null, null, SequenceExt.ToSeq(handlerBody), ctx);
        }
    }
}
