/*
 * Classifies the exception-handler sections declared on a compound statement so the translator can
 * pick a handler strategy. Classify reduces the handlers to a coarse plan, and SQLSTATE resolution
 * is consulted only for a mixture of CONTINUE and non-CONTINUE handlers. The boolean helpers
 * recognise narrow fixed shapes: one CONTINUE SQLWARNING plus one EXIT SQLEXCEPTION, or a lone
 * EXIT on SQLSTATE '01%'. ClassifyNamedConditionDispatch builds a plan from unbound named
 * conditions plus a single SQLEXCEPTION catch-all, and returns null for any other shape. All
 * members only read the node and its decorations.
 */
namespace Miberia.Snow.T12ToSnow;

using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.Utils;

public static class TdContinueHandlerPlanClassifier
{
    /// <summary>
    /// Classifies a compound's handler sections into the handler shape it declares:
    /// none at all, only CONTINUE handlers, only non-CONTINUE handlers, or a
    /// mixture of both, split by whether all handlers resolve. Pure metadata
    /// inspection with no side effects.
    /// </summary>
    public static TdContinueHandlerPlan Classify(
        SqlCompoundStat node,
        IDecorable instance)
    {
        var sections = SqlExceptionHandlerSections.GetHandlerSections(node);

        bool hasContinue = false;
        bool hasExit = false;

        foreach (var section in sections)
        {
            var action = SqlExceptionHandlerSections.DetermineActionType(section);

            // Any action other than CONTINUE sets hasExit, not just EXIT, so ExitOnly and the
            // mixed plans mean "some non-CONTINUE handler".
            if (action == ConditionHandler.Continue)
                hasContinue = true;
            else
                hasExit = true;
        }

        // Only reachable when the compound has no handler sections at all.
        if (!hasContinue && !hasExit)
            return TdContinueHandlerPlan.None;

        if (hasContinue && !hasExit)
            return TdContinueHandlerPlan.ContinueOnly;

        // Here hasExit must be true, so a false hasContinue means every section is non-CONTINUE.
        if (!hasContinue)
            return TdContinueHandlerPlan.ExitOnly;

        // Resolution is checked only in the mixed case; the other plans do not depend on instance.
        bool allResolved = SqlConditionSqlStateDispatchEmitter.AllHandlersResolved(sections, instance);

        return allResolved
            ? TdContinueHandlerPlan.MixedResolved
            : TdContinueHandlerPlan.MixedUnresolved;
    }

    public static bool DeclaresOnlyWarningContinueAndSqlExceptionExit(SqlCompoundStat node)
    {
        var sections = SqlExceptionHandlerSections.GetHandlerSections(node);
        // Exactly two sections are required, so any third handler rejects the shape even if the
        // two expected ones are present.
        if (sections.Count != 2)
            return false;

        var hasWarningContinue = false;
        var hasSqlExceptionExit = false;

        foreach (var section in sections)
        {
            // Every section must have one handler, an action, and a single
            // SqlConditionHandlerValue condition, or the whole shape is rejected.
            if (section.ExceptionHandlers.Count != 1)
                return false;

            if (section.ExceptionActionHandler.Value is not { } action)
                return false;

            if (section.ExceptionHandlers.First.Condition.Count != 1)
                return false;

            if (section.ExceptionHandlers.First.Condition.First
                is not SqlConditionHandlerValue handlerValue)
                return false;

            var actionName = action.GetOptionName();
            // A section matching neither pair does not return false; it just sets no flag.
            // CONTINUE SQLWARNING with EXIT NOT FOUND therefore still yields false through the
            // final check.
            if (actionName.Equals("CONTINUE", StringComparison.OrdinalIgnoreCase)
                && handlerValue.ConditionValue.Kind == Keyword.SqlWarning)
                hasWarningContinue = true;
            else if (actionName.Equals("EXIT", StringComparison.OrdinalIgnoreCase)
                && handlerValue.ConditionValue.Kind == Keyword.SqlException)
                hasSqlExceptionExit = true;
        }

        return hasWarningContinue && hasSqlExceptionExit;
    }

    /// <summary>
    /// True when the compound declares exactly one handler section holding a
    /// single bare warning-class (<c>'01%'</c>) SQLSTATE condition with an
    /// <c>EXIT</c> action.
    /// </summary>
    public static bool DeclaresOnlyWarningHandler(SqlCompoundStat node)
    {
        var sections = SqlExceptionHandlerSections.GetHandlerSections(node);
        if (sections.Count != 1)
            return false;

        var section = sections[0];
        return section.ExceptionHandlers.Count == 1
            && section.ExceptionHandlers.First.Condition.Count == 1
            && IsExactlyExitAction(section)
            && IsBareSqlWarningCondition(section.ExceptionHandlers.First.Condition.First);
    }

    /// <summary>
    /// Matches only an SqlExceptionOrSequence whose main exception is an SQLSTATE condition with a
    /// literal code.
    /// </summary>
    public static bool IsBareSqlWarningCondition(SqlExceptionCondition condition)
    {
        if (condition is SqlExceptionOrSequence
            {
                Exception: SqlErrorStateCondition { StateCode: SqlLiteralExpr stateCode },
            })
        {
            // Quotes are trimmed from both ends before comparing, so '01%' matches but '01000' or
            // '02%' do not.
            return stateCode.Literal.Text.Trim('\'')
                .Equals("01%", StringComparison.OrdinalIgnoreCase);
        }

        return false;
    }

    public static NamedConditionDispatchPlan? ClassifyNamedConditionDispatch(
        SqlCompoundStat node,
        IDecorable instance)
    {
        // A lone EXIT '01%' handler yields no dispatch plan before the loop inspects anything.
        if (DeclaresOnlyWarningHandler(node))
            return null;

        var namedSections = new List<SqlExceptionHandlerSection>();
        SqlExceptionHandlerSection? catchAllSection = null;

        foreach (var section in SqlExceptionHandlerSections.GetHandlerSections(node))
        {
            // Every section must carry exactly one handler with exactly one condition; one section
            // of another shape cancels the plan.
            if (section.ExceptionHandlers.Count != 1
                || section.ExceptionHandlers.First.Condition.Count != 1)
                return null;

            var condition = section.ExceptionHandlers.First.Condition.First;
            // A condition that already resolves to an SQLSTATE disqualifies the plan, so it covers
            // only conditions left unresolved.
            if (SqlConditionSqlStateDispatchEmitter.GetResolvedSqlState(condition, instance)
                is not null)
                return null;

            // Bare '01%' conditions are skipped; they belong neither to the named list nor to the
            // catch-all.
            if (IsBareSqlWarningCondition(condition))
                continue;

            if (condition.GetConditionType().Equals("SQLEXCEPTION", StringComparison.OrdinalIgnoreCase))
            {
                // At most one SQLEXCEPTION section may serve as the catch-all, and it must not be
                // CONTINUE.
                if (catchAllSection is not null
                    || SqlExceptionHandlerSections.DetermineActionType(section)
                        == ConditionHandler.Continue)
                    return null;

                catchAllSection = section;
                continue;
            }

            // Every remaining section must name a single simple condition with no extra
            // alternatives, and TdDecorations must report it as unbound.
            if (condition is not SqlExceptionOrSequence
                {
                    Exception: SqlSimpleName exceptionName,
                    AdditionalExceptions.Count: 0,
                }
                || !TdDecorations.IsUnboundConditionReference(exceptionName, instance))
            {
                return null;
            }

            namedSections.Add(section);
        }

        // A plan needs both a catch-all and at least one named section. For example, EXIT my_cond
        // plus EXIT SQLEXCEPTION yields NamedSections holding the my_cond section, provided
        // HasNoClassZeroOneTwoSignal holds.
        return catchAllSection is not null
            && namedSections.Count > 0
            && TdDecorations.HasNoClassZeroOneTwoSignal(node, instance)
                ? new NamedConditionDispatchPlan(namedSections, catchAllSection)
                : null;
    }

    /// <summary>
    /// A section with no action value counts as not EXIT.
    /// </summary>
    private static bool IsExactlyExitAction(SqlExceptionHandlerSection section)
        => section.ExceptionActionHandler.Value is { } action
            && action.GetOptionName().Equals("EXIT", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// NamedSections keeps the order in which GetHandlerSections returned the sections.
    /// </summary>
    public readonly record struct NamedConditionDispatchPlan(
        List<SqlExceptionHandlerSection> NamedSections,
        SqlExceptionHandlerSection CatchAllSection);
}
