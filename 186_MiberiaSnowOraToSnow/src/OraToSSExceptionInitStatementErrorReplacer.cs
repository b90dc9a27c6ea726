/*
 * A handler counts as a statement-error handler when OraDecorations returns a nonzero code for it,
 * and 0 means an ordinary handler. NewNode gathers the (code, statements) pairs of those handlers
 * in their order. BuildStatementErrorHandler folds them into one dispatch handler. A final loop
 * rebuilds the handler list with that merged handler at the position of the first statement-error
 * handler.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

    /// <summary>
    /// Rewrites an exception-handler section that contains handlers for
    /// statement-error codes declared via PRAGMA EXCEPTION_INIT(name, code).
    /// All such handlers are merged into a single handler placed where the first
    /// one was: the first code gets an <c>IF SQLCODE = &lt;code&gt;</c> branch, each
    /// further code its own ELSEIF branch with its statements, and any other
    /// error is raised again. Other handlers are kept as they are.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSExceptionInitStatementErrorReplacer
        : OraToSSSingleReplaceAstDelegate<SqlExceptionHandlerSection, SqlExceptionHandlerSection, OraToSnowContext>
    {
        /// <summary>
        /// The section is rewritten only when at least one handler carries a nonzero code.
        /// </summary>
        protected override bool CustomIsApplicable(SqlExceptionHandlerSection node, OraToSnowContext context)
            => node.ExceptionHandlers.Any() &&
               node.ExceptionHandlers.Any(handler => OraDecorations.GetStatementErrorHandlerCode(handler, context.ItemInstance) != 0);

        protected override SqlExceptionHandlerSection NewNode(SqlExceptionHandlerSection node, OraToSnowContext ctx)
        {
            // The list keeps handler order and is non-empty whenever CustomIsApplicable held.
            // BuildStatementErrorHandler needs this because it reads branches[0].
            var replacement = BuildStatementErrorHandler(
                node.ExceptionHandlers
                    .Where(handler => OraDecorations.GetStatementErrorHandlerCode(handler, ctx.ItemInstance) != 0)
                    .Select(handler => (
                        Code: OraDecorations.GetStatementErrorHandlerCode(handler, ctx.ItemInstance),
                        Statements: handler.Statements))
                    .ToList());

            var rewrittenHandlers = new List<SqlExceptionHandler>();
            // Example: handlers A(0), B(100), C(0), D(200) become A, merged, C. B and D appear
            // only inside the merged handler.
            var replacementAdded = false;
            foreach (var handler in node.ExceptionHandlers)
            {
                var code = OraDecorations.GetStatementErrorHandlerCode(handler, ctx.ItemInstance);
                if (code == 0)
                {
                    rewrittenHandlers.Add(handler);
                }
                else if (!replacementAdded)
                {
                    rewrittenHandlers.Add(replacement);
                    replacementAdded = true;
                }
            }

            // Only the rebuilt handler list is carried into the new section, which uses the
            // Exception keyword and has no action handler.
            return Sql.ExceptionHandlerSection(
                DeclareOrExceptionKeyword.Exception,
                exceptionActionHandler: null,
                exceptionHandlers: Sequence.Create(rewrittenHandlers));
        }

        private static SqlExceptionHandler BuildStatementErrorHandler(
            IReadOnlyList<(int Code, Sequence<ISqlStatement> Statements)> branches)
        {
            // The first branch becomes the IF, so it is skipped here. Each later code becomes an
            // ELSEIF that tests SQLCODE against it. The sequence is lazy until ToList in the
            // overload.
            var additional = branches.Skip(1)
                .Select(branch => Sf.ElseIf(
                    Sql.ElseIfStartDefinition(),
                    BuildCodeCheck(branch.Code),
                    then: true,
                    branch.Statements));
            return BuildStatementErrorHandler(branches[0].Code, branches[0].Statements, additional);
        }

        /// <summary>
        /// Dispatch receives the first code and its statements, then the ELSEIF list, and a reraise
        /// as the final branch. A null list becomes empty, so a single code yields one IF plus the
        /// reraise.
        /// </summary>
        private static SqlExceptionHandler BuildStatementErrorHandler(
            int code, Sequence<ISqlStatement> statements, IEnumerable<SqlElseIf>? additionalBranches = null)
            => OraStatementErrorCodeDispatch.StatementError(
                OraStatementErrorCodeDispatch.Dispatch(
                    code,
                    statements,
                    Sequence.Create((additionalBranches ?? Enumerable.Empty<SqlElseIf>()).ToList()),
                    OraStatementErrorCodeDispatch.Reraise()));

        /// <summary>
        /// The code is used unchanged from the decoration value.
        /// </summary>
        private static SqlExpr BuildCodeCheck(int snowflakeCode)
            => OraStatementErrorCodeDispatch.SqlCodeEquals(snowflakeCode);
    }
