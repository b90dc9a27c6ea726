#nullable enable
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Produces the per-option detailed report for statements written with the
/// compound <c>SET o1 o2 … ON|OFF</c> syntax.
/// </summary>
internal static class TSqlCompoundSetOptionReport
{
    /// <summary>
    /// One option written in a compound SET statement, with the statement's
    /// state ("ON"/"OFF"), the option's own issue and its arguments.
    /// </summary>
    internal readonly record struct ReportedOption(
        SqlName Option,
        string State,
        IssueName Issue,
        bool IsBreaking,
        string[] Arguments);

    internal static List<ReportedOption> Read(
        TSqlCompoundSetStatement node,
        TSqlToSnowContext ctx,
        IEwiInformationService ewiInformationService,
        out bool mixed)
    {
        // Computed once, because every option in the statement shares the same ON or OFF state.
        var isOnState = TSqlSetOptionIssues.IsOnState(node.Argument, out var state);

        var report = new List<ReportedOption>();
        var anyPassThrough = false;
        var anyBreaking = false;
        foreach (var option in node.Values)
        {
            var reported = Resolve(node, option, isOnState, state, ctx, ewiInformationService);
            anyPassThrough |= !reported.IsBreaking;
            anyBreaking |= reported.IsBreaking;
            report.Add(reported);
        }

        // True only when both breaking and non-breaking options appear; an empty value list gives
        // false.
        mixed = anyPassThrough && anyBreaking;
        return report;
    }

    /// <summary>
    /// Resolves the issue reported for one option. For <c>SET XACT_ABORT ON</c>
    /// the issue depends on whether an exception handler observes it or it
    /// runs outside a caller's transaction. The option counts as breaking
    /// when its issue is a warning or an error.
    /// </summary>
    private static ReportedOption Resolve(
        TSqlCompoundSetStatement node,
        SqlName optionName,
        bool isOn,
        string state,
        TSqlToSnowContext ctx,
        IEwiInformationService ewiInformationService)
    {
        // Unquoted name is used for the lookup, and its upper-case form for the reported text.
        var name = optionName.GetName(NameFormat.Unquoted);
        var soleName = name.ToUpperInvariant();

        // Options with no known issue are reported as a breaking not-applicable clause, with SET
        // NAME as the argument.
        if (!TSqlSetOptionIssues.TryGetIssue(name, isOn, out var issue,
                out var breaking))
        {
            return new ReportedOption(optionName, state,
                IssueName.NotApplicableClause, true,
                new[] { "SET " + soleName });
        }

        // Only XACT_ABORT ON is refined; a handler that observes it takes precedence over the
        // outside-transaction case.
        if (isOn && name.Equals("XACT_ABORT", StringComparison.OrdinalIgnoreCase))
        {
            if (TSqlDecorations.IsXactAbortObservedByHandler(node, ctx.ItemInstance))
            {
                issue = IssueName.XactAbortRollbackInsideExceptionHandler;
            }
            else if (TSqlDecorations.IsXactAbortOnOutsideCallerTransaction(
                         node, ctx.ItemInstance))
            {
                issue = IssueName.XactAbortRollbackSemanticChange;
                // Outside a caller's transaction this becomes non-breaking, so it yields no
                // arguments.
                breaking = false;
            }
        }

        // IsBreaking comes from warning or error severity, not from the breaking flag, which only
        // chooses the argument array.
        var needsActualization = ewiInformationService.IsWarning(issue)
                                 || ewiInformationService.IsError(issue);

        if (!breaking)
        {
            return new ReportedOption(optionName, state, issue, needsActualization,
                Array.Empty<string>());
        }

        return new ReportedOption(optionName, state, issue, needsActualization,
            new[] { soleName, state });
    }
}
