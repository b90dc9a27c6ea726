/*
 * Rewrites a compound statement that carries exception handler sections so that its handlers are
 * regrouped for the target dialect. NewNode first separates the body statements from any inline
 * handler sections. If every handler resolves and the body allows it, the work goes to
 * SqlConditionSqlStateDispatchEmitter. Otherwise TransformExceptionHandlerSection sorts every
 * handler into a continue bucket and an exit bucket of CASE arms, and
 * CreateExceptionHandlerSection turns each bucket into one catch-all handler section appended
 * after the body. The ref parameters of ProcessHandlerSection carry the bucket state across all
 * sections, and subclasses adjust the output through UseNativeHandlers and
 * ShouldUnwrapSingleTrueWhenArm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using Miberia.Ansi.Script.Ast;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using static Miberia.Snow.AnsiToSnow.Utils.SqlStatementUtils;
using Atom = Zenletia.Common.AST.Atom;

namespace Miberia.Snow.AnsiToSnow
{
    // Not exported for Teradata: 032's TdSqlExceptionSectionHandlerReplacer rewrites its blocks (as RS's own does for
    // RS), and the walk would hand that rewrite on to this replacer, which wrapped it again.
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlExceptionSectionHandlerReplacer : SingleReplaceAstDelegate<SqlCompoundStat, SqlCompoundStat, ToSnowContext>
    {
        /// <summary>
        /// Compared case-insensitively with a handler's continue-or-exit option name in
        /// IsContinueHandlerSection.
        /// </summary>
        protected const string ContinueAction = "CONTINUE";
        /// <summary>
        /// Compared case-insensitively with a section's action handler option name in
        /// IsUndoHandler.
        /// </summary>
        protected const string UndoAction = "UNDO";
        /// <summary>
        /// Identifier placed on the left of the equality that GetConditionExpr builds for a
        /// resolved state.
        /// </summary>
        protected const string SqlStateName = "SQLSTATE";
        /// <summary>
        /// Passed as the extra argument of the warning added to continue sections in NewNode.
        /// </summary>
        private const string StatementLevelContinueHandler = "STATEMENT-LEVEL CONTINUE HANDLER";
        /// <summary>
        /// May be null, because the import allows a default; IsTeradataSource then returns false.
        /// </summary>
        private readonly IMigrationDataService migrationDataService;

        [ImportingConstructor]
        public SqlExceptionSectionHandlerReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService = null)
        {
            this.migrationDataService = migrationDataService;
        }

        /// <summary>
        /// The rewrite applies when the node has its own exception section, or when a decoration on
        /// the item marks it as a compound statement with a handler.
        /// </summary>
        protected override bool IsApplicable(SqlCompoundStat node, ToSnowContext context)
        {
            return node.Exception.HasValue || Decorations.IsCompoundStatWithExceptionHandler(node, context.ItemInstance);
        }

        protected override SqlCompoundStat NewNode(SqlCompoundStat node, ToSnowContext ctx)
        {
            // The body without inline handler sections; both output paths rebuild the statement
            // list from it.
            var baseStatements = node.Statements.Where(
                statement => statement.GetStatement() is not SqlExceptionHandlerSection).ToList();
            var handlerSections = GetHandlerSections(node);

            // Both checks must pass for the resolved dispatch path; if either fails, the general
            // bucket rewrite below is used.
            if (SqlConditionSqlStateDispatchEmitter.AllHandlersResolved(handlerSections, ctx.ItemInstance) &&
                SqlConditionSqlStateDispatchEmitter.StatementsSupportRewrite(baseStatements, handlerSections))
                return EmitResolvedSqlStateDispatch(node, baseStatements, handlerSections, ctx);

            var useNativeHandlers = UseNativeHandlers(node, ctx);
            var exceptionHandlerSections = TransformExceptionHandlerSection(
                node.Exception.Value, node.Statements, ctx, useNativeHandlers);

            // When continue rendering loses its resume point, every continue section in the result
            // gets a warning tagged as statement-level, since the handler no longer resumes at the
            // failing statement.
            if (SqlConditionSqlStateDispatchEmitter.ContinueRenderingLosesResumePoint(handlerSections, ctx.ItemInstance))
                foreach (var section in exceptionHandlerSections.Where(IsContinueHandlerSection))
                    EwiProcessor.AddEwiDecoration(
                        section,
                        ctx,
                        IssueName.SemanticSeverityErrorToWarningConversion,
                        default(CommentPos),
                        StatementLevelContinueHandler);

            // The produced list is the body followed by the regrouped handler sections.
            var beginSection = BuildBeginSection(baseStatements, exceptionHandlerSections, ctx.ItemInstance);

            // The copy receives the combined list and an empty exception option, so the handlers
            // now live only in the statement list.
            return node.Copy((Sequence<ISqlStatement>)beginSection, Option.Empty, null, ctx);
        }

        private static List<ISqlStatement> BuildBeginSection(
            IEnumerable<ISqlStatement> statements,
            IEnumerable<SqlExceptionHandlerSection> exceptionSections,
            IDecorable instance)
        {
            // EnsureNonEmpty returns a list that is then extended in place, so the handler
            // sections always come after the body, even when the body was empty.
            var result = EmptyBranchGuard.EnsureNonEmpty(statements, instance);
            result.AddRange(exceptionSections);
            return result;
        }

        private static bool IsContinueHandlerSection(SqlExceptionHandlerSection section)
        {
            // Only SfExceptionHandler instances are inspected; a section counts as continue if any
            // one of them names CONTINUE.
            return section.ExceptionHandlers.OfType<SfExceptionHandler>().Any(handler =>
                handler.ContinueOrExit.HasValue && handler.ContinueOrExit.Value != null &&
                handler.ContinueOrExit.Value.GetOptionName().Equals(ContinueAction, System.StringComparison.OrdinalIgnoreCase));
        }

        protected static List<SqlExceptionHandlerSection> GetHandlerSections(SqlCompoundStat node)
        {
            return SqlExceptionHandlerSections.GetHandlerSections(node);
        }

        private SqlCompoundStat EmitResolvedSqlStateDispatch(
            SqlCompoundStat node,
            List<ISqlStatement> statements,
            List<SqlExceptionHandlerSection> sections,
            ToSnowContext ctx)
        {
            // The emitter builds the whole statement list, body and dispatch included, from the
            // resolved handlers.
            var resolvedStatements = SqlConditionSqlStateDispatchEmitter.BuildStatements(statements, sections, ctx.ItemInstance);
            if (SqlConditionSqlStateDispatchEmitter.MixesContinueAndExit(sections))
            {
                // When continue and exit handlers are mixed, only the last emitted handler section
                // is marked as lowered; if the emitter produced none, no warning is added.
                var emittedDispatch = resolvedStatements
                    .Select(statement => statement.GetStatement())
                    .OfType<SqlExceptionHandlerSection>()
                    .LastOrDefault();

                if (emittedDispatch != null)
                    EwiProcessor.AddEwiDecoration(
                        emittedDispatch,
                        ctx,
                        IssueName.SemanticExceptionHandlerActionLowered);
            }

            return node.Copy((Sequence<ISqlStatement>)resolvedStatements, Option.Empty, null, ctx);
        }

        private static List<ISqlStatement> BuildHandlerArm(IEnumerable<ISqlStatement> statements, IDecorable instance)
        {
            // Keeps each CASE arm non-empty, because an arm built from a handler with no
            // statements would otherwise have no body.
            return EmptyBranchGuard.EnsureNonEmpty(statements, instance);
        }

        private List<SqlExceptionHandlerSection> TransformExceptionHandlerSection(SqlExceptionHandlerSection section, Sequence<ISqlStatement> statements, ToSnowContext ctx, bool useNativeHandlers)
        {
            // Accumulators shared with ProcessHandlerSection: WHEN arms collect in order, while an
            // else slot is overwritten, so the last catch-all seen wins.
            var continueWhenList = new List<SqlCaseWhenStatement>();
            var exitWhenList = new List<SqlCaseWhenStatement>();
            SqlCaseElseStatement continueElse = null;
            SqlCaseElseStatement exitElse = null;
            var hasUndoHandler = false;

            // Inline sections in the body are processed first and the node's own section last, so
            // a catch-all in the node's own section overrides an inline one of the same action.
            foreach (var statement in statements)
            {
                if (statement.GetStatement() is SqlExceptionHandlerSection handlerSection)
                    ProcessHandlerSection(handlerSection, continueWhenList, exitWhenList, ref continueElse, ref exitElse, ref hasUndoHandler, ctx);
            }

            if (section != null)
                ProcessHandlerSection(section, continueWhenList, exitWhenList, ref continueElse, ref exitElse, ref hasUndoHandler, ctx);

            var result = new List<SqlExceptionHandlerSection>();
            // Lets the exit section know a continue section was also emitted, so that it carries
            // the lowered-action warning.
            var hasContinueHandler = false;

            // At most two sections result, continue before exit. For example, a continue handler
            // on condition A plus an exit catch-all yield a continue CASE with WHEN A, then an
            // exit section built from the catch-all statements alone.
            if (continueWhenList.Any() || continueElse != null)
            {
                result.Add(CreateExceptionHandlerSection(
                    ConditionHandler.Continue,
                    continueWhenList,
                    continueElse,
                    ctx,
                    useNativeHandlers));
                hasContinueHandler = true;
            }
            if (exitWhenList.Any() || exitElse != null)
            {
                result.Add(CreateExceptionHandlerSection(
                    ConditionHandler.Exit,
                    exitWhenList,
                    exitElse,
                    ctx,
                    useNativeHandlers,
                    hasContinueHandler,
                    hasUndoHandler));
            }

            return result;
        }

        private void ProcessHandlerSection(SqlExceptionHandlerSection handlerSection, List<SqlCaseWhenStatement> continueWhenList, List<SqlCaseWhenStatement> exitWhenList, ref SqlCaseElseStatement continueElse, ref SqlCaseElseStatement exitElse, ref bool hasUndoHandler, ToSnowContext ctx)
        {
            // One action type applies to every handler in the section; null is treated like exit,
            // and any other value puts the handler in neither bucket.
            var actionType = DetermineActionType(handlerSection);

            // Once set, the flag stays true for all later sections.
            if (IsUndoHandler(handlerSection))
                hasUndoHandler = true;

            foreach (var handler in handlerSection.ExceptionHandlers)
            {
                // Only the first condition of a handler decides whether it is the catch-all, so a
                // catch-all listed after other conditions becomes a WHEN arm instead.
                if (ctx.IsCatchAllExceptionCondition(handler.Condition.First))
                {
                    var caseElseStatements = BuildHandlerArm(handler.Statements, ctx.ItemInstance);
                    if (actionType == null || actionType == ConditionHandler.Exit)
                    {
                        exitElse = Sql.CaseElseStatement(caseElseStatements);
                    }
                    else if (actionType == ConditionHandler.Continue)
                    {
                        continueElse = Sql.CaseElseStatement(caseElseStatements);
                    }
                }
                else
                {
                    // All of the handler's conditions are OR'ed into the single WHEN expression of
                    // its arm.
                    var condition = handler.Condition;
                    var caseWhenStatement = Sql.CaseWhenStatement(
                        Sequence.Create<SqlExpr, SqlComma>(GetCombinedConditionExpression(condition, ctx)),
                        BuildHandlerArm(handler.Statements, ctx.ItemInstance));

                    if (actionType == null || actionType == ConditionHandler.Exit)
                    {
                        exitWhenList.Add(caseWhenStatement);
                    }
                    else if (actionType == ConditionHandler.Continue)
                    {
                        continueWhenList.Add(caseWhenStatement);
                    }
                }
            }
        }

        private SqlExceptionHandlerSection CreateExceptionHandlerSection(ConditionHandler handlerType, List<SqlCaseWhenStatement> whenList, SqlCaseElseStatement elseStatement, ToSnowContext ctx, bool useNativeHandlers, bool hasContinueHandler = false, bool hasUndoHandler = false)
        {
            // Every produced section catches the generic "other" condition, and the CASE inside it
            // picks the arm.
            var exceptionOtherCondition = Sf.ExceptionOther();
            var handleSection = Sf;
            var snowSQL = Sql;
            // Raise and rollback are built up front but only reach the output through
            // AppendTeradataExitHandlerStatementsIfApplicable.
            var raiseStatement = handleSection.Stat(snowSQL.Raise(), true);
            var rollbackStatement = handleSection.Stat(
                snowSQL.Rollback(), true);
            // With only a catch-all in the bucket, its statements become the handler body
            // directly, with no CASE around them.
            if (!whenList.Any() && elseStatement != null)
            {
                return BuildHandlerSectionFromStatements(
                    elseStatement.Stats,
                    exceptionOtherCondition,
                    handlerType,
                    ctx,
                    useNativeHandlers,
                    hasUndoHandler,
                    rollbackStatement,
                    raiseStatement);
            }

            // A subclass may flatten a lone WHEN TRUE arm into the handler body in the same way.
            if (ShouldUnwrapSingleTrueWhenArm(whenList, elseStatement))
            {
                return BuildHandlerSectionFromStatements(
                    whenList[0].Stats,
                    exceptionOtherCondition,
                    handlerType,
                    ctx,
                    useNativeHandlers,
                    hasUndoHandler,
                    rollbackStatement,
                    raiseStatement);
            }

            // General shape: one CASE holding every WHEN arm and the optional else.
            var caseStatement = handleSection.Stat(snowSQL.CaseStatement(null, whenList, elseStatement), true);
            var handlerStatements = new List<ISqlStatement> { caseStatement };
            AppendTeradataExitHandlerStatementsIfApplicable(handlerStatements, handlerType, hasUndoHandler, rollbackStatement, raiseStatement);
            var exceptionSection = BuildExceptionHandlerSection(exceptionOtherCondition, handlerType, handlerStatements, ctx, useNativeHandlers);
            // The lowered-action warning is added only on this CASE path; the two flattened paths
            // above return without it.
            if (hasContinueHandler)
                EwiProcessor.AddEwiDecoration(
                    exceptionSection,
                    ctx,
                    IssueName.SemanticExceptionHandlerActionLowered);

            return exceptionSection;
        }

        private SqlExceptionHandlerSection BuildHandlerSectionFromStatements(
            IEnumerable<ISqlStatement> sourceStatements,
            SqlExceptionCondition otherCondition,
            ConditionHandler handlerType,
            ToSnowContext ctx,
            bool useNativeHandlers,
            bool hasUndoHandler,
            ISqlStatement rollbackStatement,
            ISqlStatement raiseStatement)
        {
            // Copies into a new list so that the append below does not change the CASE arm's own
            // statements.
            var handlerStatements = new List<ISqlStatement>(sourceStatements);
            AppendTeradataExitHandlerStatementsIfApplicable(handlerStatements, handlerType, hasUndoHandler, rollbackStatement, raiseStatement);
            return BuildExceptionHandlerSection(otherCondition, handlerType, handlerStatements, ctx, useNativeHandlers);
        }

        private void AppendTeradataExitHandlerStatementsIfApplicable(
            List<ISqlStatement> handlerStatements,
            ConditionHandler handlerType,
            bool hasUndoHandler,
            ISqlStatement rollbackStatement,
            ISqlStatement raiseStatement)
        {
            // Only exit handlers are extended, and only when IsTeradataSource is true; otherwise
            // the list stays unchanged.
            if (handlerType != ConditionHandler.Exit || !IsTeradataSource())
            {
                return;
            }

            if (hasUndoHandler)
            {
                // For example, [CASE] with an undo handler becomes [ROLLBACK, CASE, RAISE];
                // without one it becomes [CASE, RAISE].
                handlerStatements.Insert(0, rollbackStatement);
            }

            handlerStatements.Add(raiseStatement);
        }

        private static SqlExceptionHandlerSection BuildExceptionHandlerSection(
            SqlExceptionCondition otherCondition,
            ConditionHandler handlerType,
            List<ISqlStatement> statements,
            ToSnowContext ctx,
            bool useNativeHandlers)
        {
            // Ensures the handler body is non-empty before it is wrapped in a single handler on
            // the other condition with the given action keyword.
            var handlerStatements = EmptyBranchGuard.EnsureNonEmpty(statements, ctx.ItemInstance);
            var conditions = Sequence.Create<SqlExceptionCondition, SqlComma>(otherCondition);
            var exceptionHandler = Sf.ExceptionHandler(true, conditions,
                    Sql.ContinueOrExitWithHandler((SqlConditionHandlerKeyword)handlerType), true, handlerStatements);

            // For native handlers the handler is re-created through Copy with Option.Empty as its
            // third argument and null for the rest.
            if (useNativeHandlers && exceptionHandler != null)
            {
                exceptionHandler = exceptionHandler.Copy(null, null, Option.Empty, null, null, ctx);
            }

            // The result is an EXCEPTION-keyword section holding exactly this one handler.
            return Sql.ExceptionHandlerSection(DeclareOrExceptionKeyword.Exception, null,
                    false, Sequence.Create<SqlExceptionHandler>(exceptionHandler));
        }

        private SqlExpr GetCombinedConditionExpression(Sequence<SqlExceptionCondition, SqlComma> conditions, ToSnowContext ctx)
        {
            // Conditions with no expression (GetConditionExpr returned null) are skipped rather
            // than failing.
            var expressions = new List<SqlExpr>();
            foreach (var condition in conditions)
            {
                var expr = GetConditionExpr(condition, ctx);
                if (expr != null)
                {
                    // A parenthesized equality whose right side is the literal '01%' is kept but
                    // marked with an inline-conversion warning.
                    if (expr is SqlParenthesizedExpr parenExpr && parenExpr.Expr.First is SqlEql
                        {
                            Right: SqlLiteralExpr { Literal.Text: "'01%'" }
                        })
                    {
                        EwiProcessor.AddEwiDecoration(
                            expr,
                            ctx,
                            IssueName.SemanticWarningInlineConversion);
                    }

                    expressions.Add(expr);
                }
            }

            // With no usable conditions the arm matches always; IsSingleTrueWhenArm recognizes
            // this literal.
            if (expressions.Count == 0)
                return Sql.LiteralExpr("TRUE");
            if (expressions.Count == 1)
                return expressions[0];

            // Combines left-nested: conditions A, B, C give ((A OR B) OR C).
            SqlExpr combined = expressions[0];
            for (int i = 1; i < expressions.Count; i++)
            {
                combined = Sql.Or(combined, expressions[i]);
            }
            return combined;
        }

        private SqlExpr GetConditionExpr(SqlExceptionCondition condition, ToSnowContext ctx)
        {
            // A resolved SQLSTATE takes precedence over the condition's own form and yields
            // (SQLSTATE = literal).
            var resolvedSqlState = SqlConditionSqlStateDispatchEmitter.GetResolvedSqlState(
                condition,
                ctx.ItemInstance);
            if (resolvedSqlState != null)
            {
                return Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(
                    Sql.Eql(
                        Sql.SingleNameExpr(Sql.Ident(SqlStateName)),
                        Sql.LiteralExpr(resolvedSqlState))));
            }

            // Only an exception-or-sequence condition is translated further; any other kind yields
            // null and is dropped by the caller.
            if (condition is not SqlExceptionOrSequence { Exception: var exception })
            {
                return null;
            }

            return GetExceptionValue(exception);
        }

        protected static SqlExpr GetExceptionValue(ISqlExceptionValue value)
        {
            // An error-state condition becomes a parenthesized equality of its own SqlState text,
            // as an identifier, with its state code; a simple name becomes a name reference;
            // anything else gives null.
            return value switch
            {
                SqlErrorStateCondition cond => Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(
                    Sql.Eql(Sql.SingleNameExpr(Sql.Ident(cond.SqlState.Value.Text)),
                            cond.StateCode))),
                SqlSimpleName name => Sql.SingleNameExpr(Sql.Ident(name.Name.Text)),
                _ => null
            };
        }

        protected static ConditionHandler? DetermineActionType(SqlExceptionHandlerSection handlerSection)
        {
            return Miberia.Snow.AnsiToSnow.Utils.SqlExceptionHandlerSections.DetermineActionType(handlerSection);
        }

        protected static bool IsUndoHandler(SqlExceptionHandlerSection handlerSection)
        {
            // True when the section's action option name equals UNDO, ignoring case.
            return handlerSection.ExceptionActionHandler.Value != null && handlerSection.ExceptionActionHandler.Value.GetOptionName().Equals(UndoAction, System.StringComparison.OrdinalIgnoreCase);
        }

        protected virtual bool UseNativeHandlers(SqlCompoundStat node, ToSnowContext ctx)
        {
            // Off by default; subclasses override it to request the native handler copy in
            // BuildExceptionHandlerSection.
            return false;
        }

        protected virtual bool ShouldUnwrapSingleTrueWhenArm(List<SqlCaseWhenStatement> whenList, SqlCaseElseStatement elseStatement)
        {
            // Off by default, so a WHEN TRUE arm stays wrapped in a CASE.
            return false;
        }

        protected static bool IsSingleTrueWhenArm(List<SqlCaseWhenStatement> whenList, SqlCaseElseStatement elseStatement)
        {
            // Matches only with no else and exactly one arm whose first expression is a literal
            // reading TRUE, quoted or not, in any case.
            if (elseStatement != null || whenList.Count != 1)
                return false;

            if (whenList[0].CaseExpr.FirstOrDefault() is not SqlLiteralExpr literal)
                return false;

            return literal.Literal.Text.Trim('\'').Equals("TRUE", StringComparison.OrdinalIgnoreCase);
        }

        private bool IsTeradataSource()
        {
            // Compares the configured source language case-insensitively; with no injected service
            // the result is false.
            return migrationDataService?.SourceLanguage.Equals("Teradata", StringComparison.OrdinalIgnoreCase) ?? false;
        }

    }
}
