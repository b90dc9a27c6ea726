using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.AnsiToSnow
{
    /// <summary>
    ///   <para>
    ///     Emits a mixed-condition SQLSTATE EXCEPTION SECTION as a chained IF/ELSEIF/ELSE RAISE statement.
    ///   </para>
    /// </summary>
    public static class SqlConditionSqlStateDispatchEmitter
    {
        private static readonly SfEmit Sf = SfEmit.Instance;
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private const string ContinueAction = "CONTINUE";
        private const string SqlStateName = "SQLSTATE";

        /// <summary>
        ///   <para>
        ///     Resolves the Snow SQLSTATE literal for a single ANSI SQL error-state condition.
        ///   </para>
        /// </summary>
        /// <param name="condition">
        ///   <para>
        ///     The ANSI SQL exception condition whose state should be resolved.
        ///   </para>
        /// </param>
        /// <param name="instance">
        ///   <para>
        ///     The decoration owner for the condition.
        ///   </para>
        /// </param>
        /// <returns>
        ///   <para>
        ///     The Snow SQLSTATE literal, or <c>null</c> when the condition cannot be represented as an
        ///     error-state condition.
        ///   </para>
        /// </returns>
        public static string GetResolvedSqlState(
            SqlExceptionCondition condition,
            IDecorable instance)
        {
            // Only a single named condition with no OR-ed alternatives can map to one SQLSTATE;
            // any other shape returns null and blocks dispatch.
            if (!(condition is SqlExceptionOrSequence { Exception: SqlSimpleName simpleName, AdditionalExceptions.Count: 0 }))
                return null;

            return Decorations.GetDecorationResolvedConditionSqlState(simpleName, instance);
        }

        /// <summary>
        ///   <para>
        ///     Determines whether every handler in the collection contains exactly one resolvable SQLSTATE condition.
        ///   </para>
        /// </summary>
        /// <param name="sections">
        ///   <para>
        ///     The ANSI SQL exception-handler sections.
        ///   </para>
        /// </param>
        /// <param name="instance">
        ///   <para>
        ///     The decoration owner for conditions.
        ///   </para>
        /// </param>
        /// <returns>
        ///   <para>
        ///     <c>true</c> when every handler can participate in SQLSTATE dispatch.
        ///   </para>
        /// </returns>
        public static bool AllHandlersResolved(
            List<SqlExceptionHandlerSection> sections,
            IDecorable instance)
        {
            // An empty section list is treated as not resolvable, so no dispatch chain is built
            // from nothing.
            if (sections.Count == 0)
                return false;

            // Each handler must have exactly one condition; a handler listing several conditions
            // cannot become one equality test.
            return sections.All(section =>
                section.ExceptionHandlers.All(handler =>
                    handler.Condition.Count == 1
                    && GetResolvedSqlState(handler.Condition.First, instance) != null));
        }

        /// <summary>
        ///   <para>
        ///     Determines whether rendering a Continue handler as a dispatch chain would lose the resume point.
        ///   </para>
        /// </summary>
        public static bool ContinueRenderingLosesResumePoint(
            List<SqlExceptionHandlerSection> sections,
            IDecorable instance)
        {
            // Without a Continue section there is no resume point to lose.
            var hasContinue = sections.Any(IsContinueSection);
            if (!hasContinue) return false;

            // True as soon as any single-condition handler resolves, whether or not it belongs to
            // the Continue section.
            return sections.Any(section =>
                section.ExceptionHandlers.Any(handler =>
                    handler.Condition.Count == 1
                    && GetResolvedSqlState(handler.Condition.First, instance) != null));
        }

        /// <summary>
        ///   <para>
        ///     Determines whether the statements are simple enough for this dispatch emitter.
        ///   </para>
        /// </summary>
        public static bool StatementsSupportRewrite(
            List<ISqlStatement> statements,
            List<SqlExceptionHandlerSection> sections)
        {
            // Exit-only sections leave statements in place, so any statement shape is allowed.
            if (!sections.Any(IsContinueSection))
                return true;

            // Continue wrapping puts each statement in its own block, so a declaration there would
            // go out of scope for the statements after it.
            return statements.All(statement => !DeclaresBlockScopedName(statement));
        }

        /// <summary>
        ///   <para>
        ///     Builds the replacement statements for a mixed-condition SQLSTATE EXCEPTION SECTION.
        /// </para>
        /// </summary>
        /// <param name="statements">
        ///   <para>
        ///     The original statements from the BEGIN...END block.
        ///   </para>
        /// </param>
        /// <param name="sections">
        ///   <para>
        ///     The ANSI SQL exception-handler sections.
        ///   </para>
        /// </param>
        /// <param name="instance">
        ///   <para>
        ///     The decoration owner for condition resolution.
        ///   </para>
        /// </param>
        /// <returns>
        ///   <para>
        ///     The replacement statement list.
        ///   </para>
        /// </returns>
        public static List<ISqlStatement> BuildStatements(
            List<ISqlStatement> statements,
            List<SqlExceptionHandlerSection> sections,
            IDecorable instance)
        {
            var continueHandlers = new List<SqlExceptionHandler>();
            var exitHandlers = new List<SqlExceptionHandler>();

            foreach (var section in sections)
            {
                (IsContinueSection(section) ? continueHandlers : exitHandlers)
                    .AddRange(section.ExceptionHandlers);
            }

            // When no Continue handlers exist this aliases the caller's list, so the Add below
            // mutates the input list.
            var replacedStatements = statements;
            if (continueHandlers.Count > 0)
            {
                // Each statement gets its own handler block so execution resumes at the next
                // statement after an error.
                replacedStatements = replacedStatements
                    .Select(statement => WrapForContinue(statement, continueHandlers, instance))
                    .ToList();
            }

            if (exitHandlers.Count > 0)
            {
                // Exit handlers become one trailing statement holding the dispatch section.
                replacedStatements.Add(Sf.Stat(
                    BuildSection(exitHandlers, instance),
                    false));
            }

            return replacedStatements;
        }

        /// <summary>
        ///   <para>
        ///     Wraps a statement for Continue semantics: the statement is placed in its own block
        ///     whose exception section evaluates the SQLSTATE handlers.
        ///   </para>
        /// </summary>
        private static ISqlStatement WrapForContinue(
            ISqlStatement statement,
            List<SqlExceptionHandler> continueHandlers,
            IDecorable instance)
        {
            var inner = SqlStatementUtils.GetStatement(statement);
            // Empty statements are left unwrapped; a block around them would add nothing.
            if (inner is SfEmptyQuery || statement is SfEmptyQuery)
                return statement;

            return Sf.Stat(
                Sf.CompoundStat(null, Sequence.Create(statement), BuildSection(continueHandlers, instance)),
                true);
        }

        public static bool MixesContinueAndExit(List<SqlExceptionHandlerSection> sections)
        {
            return sections.Any(IsContinueSection)
                   && sections.Any(section => !IsContinueSection(section));
        }

        private static bool DeclaresBlockScopedName(ISqlStatement statement)
        {
            var inner = SqlStatementUtils.GetStatement(statement);
            return inner is ISqlDeclarationItem or SfInlineDeclaration;
        }

        private static bool IsContinueSection(SqlExceptionHandlerSection section)
        {
            // A section with no action, or a null action, counts as Exit.
            return section.ExceptionActionHandler.HasValue
                   && section.ExceptionActionHandler.Value != null
                   && section.ExceptionActionHandler.Value.GetOptionName()
                     .Equals(ContinueAction, StringComparison.OrdinalIgnoreCase);
        }

        private static SqlExceptionHandlerSection BuildSection(
            List<SqlExceptionHandler> handlers,
            IDecorable instance)
        {
            // Expects at least one handler; an empty list throws on index 0.
            var statement = BuildDispatch(handlers, 0, instance);

            // Use the catch-all WHEN OTHER EXCEPTION condition for the data-driven dispatcher.
            var otherCondition = Sf.ExceptionOther();
            
            // The target catches every error with WHEN OTHER and then tests SQLSTATE in the body,
            // because handlers are chosen here by state value.
            var handler = Sql.ExceptionHandler(
                true,
                Sequence.Create<SqlExceptionCondition, SqlComma>(otherCondition),
                true,
                Sequence.Create(statement));
            
            return Sql.ExceptionHandlerSection(
                DeclareOrExceptionKeyword.Exception,
                null,
                false,
                Sequence.Create(handler));
        }

        private static ISqlStatement BuildDispatch(
            List<SqlExceptionHandler> handlers,
            int index,
            IDecorable instance)
        {
            // Handler order sets test order; for two handlers A and B the output is IF SQLSTATE =
            // A THEN ... ELSE IF SQLSTATE = B THEN ... ELSE RAISE.
            var handler = handlers[index];
            // Assumes the state resolves; callers are expected to check AllHandlersResolved first,
            // or a null literal is emitted.
            var sqlState = GetResolvedSqlState(handler.Condition.First, instance);
            var condition = Sql.Eql(
                Sql.SingleNameExpr(Sql.Ident(SqlStateName)),
                Sql.LiteralExpr(sqlState));

            ISqlStatement elseStatement;
            if (index + 1 < handlers.Count)
            {
                elseStatement = BuildDispatch(handlers, index + 1, instance);
            }
            else
            {
                // After the last handler, an unmatched state is re-raised so errors no handler
                // covers still propagate.
                elseStatement = Sf.Stat(Sql.Raise(), false);
            }

            var elseClause = Sql.Else(Sequence.Create(elseStatement));
            return Sf.Stat(
                Sf.IfStatement(
                    condition,
                    Sequence.Create(handler.Statements.ToArray()),
                    null,
                    elseClause));
        }
    }
}
