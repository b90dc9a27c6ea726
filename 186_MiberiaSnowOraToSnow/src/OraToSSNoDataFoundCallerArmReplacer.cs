/*
 * Reworks an exception section whose handler for a converted no-data-found case calls a procedure,
 * so that its statements also run from an error-code dispatch. When an OTHERS handler exists, its
 * body becomes a dispatch that runs the no-data-found statements for the matching code and
 * otherwise runs the old OTHERS body. Without an OTHERS handler, a new statement-error handler is
 * appended whose dispatch re-raises anything else.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSNoDataFoundCallerArmReplacer :
        OraToSSSingleReplaceAstDelegate<SqlExceptionHandlerSection, SqlExceptionHandlerSection, OraToSnowContext>
    {
        protected override bool CustomIsApplicable(
            SqlExceptionHandlerSection node,
            OraToSnowContext context)
        {
            // FindCallerArmHandler returns -1 when no handler carries both the Converted and
            // CalledProcedure flags.
            if (FindCallerArmHandler(node, context) < 0)
            {
                return false;
            }

            // The section is skipped if any handler already has a statement-error code decoration
            // or if more than one handler is OTHERS.
            var sectionHasForeignStatementError = node.ExceptionHandlers.Any(handler =>
                OraDecorations.GetStatementErrorHandlerCode(handler, context.ItemInstance) != 0);

            return !sectionHasForeignStatementError &&
                   node.ExceptionHandlers.Count(IsOthersHandler) <= 1;
        }

        protected override SqlExceptionHandlerSection NewNode(
            SqlExceptionHandlerSection node,
            OraToSnowContext ctx)
        {
            // The handler position is found on the original section, whose decorations hold the
            // facts. It is reused on the rewritten list only when both sections have the same
            // handler count; otherwise the node is returned unchanged.
            if (ctx.OriginalNode is not SqlExceptionHandlerSection originalSection ||
                originalSection.ExceptionHandlers.Count != node.ExceptionHandlers.Count)
            {
                return node;
            }

            var index = FindCallerArmHandler(originalSection, ctx);
            var handlers = node.ExceptionHandlers.ToList();
            var noDataFoundHandler = handlers[index];
            var noDataFoundStatements = noDataFoundHandler.Statements;

            // Applicability allows at most one OTHERS handler, so this index points to the only
            // one when present.
            var othersIndex = handlers.FindIndex(IsOthersHandler);
            if (othersIndex >= 0)
            {
                var othersHandler = handlers[othersIndex];
                var dispatch = BuildCodeDispatch(noDataFoundStatements, Sql.Else(othersHandler.Statements));
                handlers[othersIndex] = othersHandler.Copy(null, null, null, Sequence.Create<ISqlStatement>(dispatch), ctx);
            }
            else
            {
                handlers.Add(BuildStatementErrorHandler(noDataFoundStatements));
            }

            return node.Copy(null, null, null, Sequence.Create<SqlExceptionHandler>(handlers), ctx);
        }

        /// <summary>
        /// Returns the zero-based position of the first handler whose facts include both flags. For
        /// facts [none, Converted, Converted|CalledProcedure] it returns 2.
        /// </summary>
        private static int FindCallerArmHandler(SqlExceptionHandlerSection section, OraToSnowContext ctx)
        {
            var index = 0;
            foreach (var handler in section.ExceptionHandlers)
            {
                var facts = OraDecorations.GetNoDataFoundHandlerFacts(handler, ctx.ItemInstance);
                if (facts.HasFlag(OraNoDataFoundHandlerFacts.Converted)
                    && facts.HasFlag(OraNoDataFoundHandlerFacts.CalledProcedure))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>
        /// A handler counts as OTHERS when any of its conditions has type OTHERS or OTHER, ignoring
        /// case.
        /// </summary>
        private static bool IsOthersHandler(SqlExceptionHandler handler)
            => handler.Condition.Any(cond =>
                cond.GetConditionType().Equals("OTHERS", System.StringComparison.OrdinalIgnoreCase) ||
                cond.GetConditionType().Equals("OTHER", System.StringComparison.OrdinalIgnoreCase));

        private static SqlExceptionHandler BuildStatementErrorHandler(
            Sequence<ISqlStatement> noDataFoundStatements)
            => OraStatementErrorCodeDispatch.StatementError(
                BuildCodeDispatch(noDataFoundStatements, OraStatementErrorCodeDispatch.Reraise()));

        /// <summary>
        /// Dispatches on a single fixed error code with an empty ELSE IF list, so a non-matching
        /// code always goes to the given else branch.
        /// </summary>
        private static ISqlStatement BuildCodeDispatch(
            Sequence<ISqlStatement> noDataFoundStatements,
            SqlElse otherwise)
            => OraStatementErrorCodeDispatch.Dispatch(
                -20403,
                noDataFoundStatements,
                Sequence.Create<SqlElseIf>(new System.Collections.Generic.List<SqlElseIf>()),
                otherwise);
    }
}
