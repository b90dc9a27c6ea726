/*
 * Decides whether a compound statement's CONTINUE and EXIT exception handlers can be split apart.
 * HasDispatchableHandlers is the shape check: each handler section must hold one supported
 * condition and name CONTINUE or EXIT. Proves is the meaning check: it sorts each section's single
 * condition into CONTINUE or EXIT lists of ContinueCondition descriptors, fails if any CONTINUE
 * descriptor shadows any EXIT descriptor, then checks every signaled name against the binding
 * scope and the names that handlers catch. Both methods read sections through
 * SqlExceptionHandlerSections.GetHandlerSections and use SingleCondition. Proves does not call
 * HasDispatchableHandlers, so a caller that needs both checks calls each one.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Procedure.SnowScript;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Checks whether a routine's CONTINUE and EXIT exception handlers can be
/// split. <see cref="Proves"/> checks that no CONTINUE condition shadows an
/// EXIT condition and that every signaled name has a matching handler.
/// </summary>
public static class TdMixedHandlerSplitProof
{
    /// <summary>
    /// IsSqlStateLiteral accepts a state only if its trimmed, unquoted text is exactly this long:
    /// '45000' passes and '4500' fails.
    /// </summary>
    private const int SqlStateLength = 5;

    /// <summary>
    /// Syntactic half of the split proof: each handler section is
    /// dispatchable, and the routine has at least one CONTINUE and one
    /// EXIT handler. A section with any other action fails the check.
    /// </summary>
    public static bool HasDispatchableHandlers(SqlCompoundStat node)
    {
        // Both flags must end up set, so a routine with only CONTINUE handlers, or with no handler
        // sections at all, returns false.
        bool hasContinueHandler = false;
        bool hasExitHandler = false;
        foreach (SqlExceptionHandlerSection section
            in SqlExceptionHandlerSections.GetHandlerSections(node))
        {
            SqlExceptionCondition condition = SingleCondition(section);
            // A null result means the section has no action, or does not have exactly one handler
            // with exactly one condition.
            if (condition is null || !IsDispatchable(condition))
            {
                return false;
            }
            var action = section.ExceptionActionHandler;
            // Case is ignored when comparing, and any option name other than CONTINUE or EXIT ends
            // the check with false.
            string actionName = action.Value.GetOptionName();
            if (actionName.Equals("CONTINUE", System.StringComparison.OrdinalIgnoreCase))
            {
                hasContinueHandler = true;
            }
            else if (actionName.Equals("EXIT", System.StringComparison.OrdinalIgnoreCase))
            {
                hasExitHandler = true;
            }
            else
            {
                return false;
            }
        }
        return hasContinueHandler && hasExitHandler;
    }

    /// <summary>
    /// Semantic half: the handlers' conditions are collected into CONTINUE
    /// and EXIT sets, and the split is rejected if any CONTINUE condition
    /// shadows an EXIT condition. Every signaled name must then be a bound
    /// signaled condition, or an unbound condition named by a handler.
    /// </summary>
    public static bool Proves(
        SqlCompoundStat node,
        List<string> signaledNames,
        TdConditionSqlStateBindingScope binding,
        IDecorable instance)
    {
        // Both lists hold ContinueCondition descriptors, so Shadows can compare a CONTINUE entry
        // with an EXIT entry.
        var continueConditions = new List<ContinueCondition>();
        var exitConditions = new List<ContinueCondition>();
        // Holds the condition names that TryAddName records, compared without regard to case.
        // SQLEXCEPTION handlers add nothing here.
        var catchAllNames = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);

        foreach (SqlExceptionHandlerSection section
            in SqlExceptionHandlerSections.GetHandlerSections(node))
        {
            SqlExceptionCondition condition = SingleCondition(section);
            if (condition is null)
            {
                return false;
            }
            // Any action type other than Continue is put in the EXIT list. The action name is not
            // checked against CONTINUE or EXIT here.
            List<ContinueCondition> conditions =
                SqlExceptionHandlerSections.DetermineActionType(section)
                    == ConditionHandler.Continue
                    ? continueConditions
                    : exitConditions;
            // One unsupported or unresolvable condition fails the whole proof.
            if (!TryAddConditions(
                condition,
                instance,
                conditions,
                catchAllNames))
            {
                return false;
            }
        }

        // Every CONTINUE and EXIT pair is compared, so 2 CONTINUE and 3 EXIT descriptors make 6
        // calls to Shadows, and the first shadowing pair fails the proof.
        foreach (ContinueCondition continueCondition in continueConditions)
        {
            foreach (ContinueCondition exitCondition in exitConditions)
            {
                if (continueCondition.Shadows(exitCondition))
                {
                    return false;
                }
            }
        }

        // An empty signaledNames list passes. An unbound name passes only if some handler section
        // named it.
        foreach (string signaledName in signaledNames)
        {
            bool matched = binding.SignaledBoundConditionNames.Contains(signaledName)
                || (binding.IsUnboundCondition(signaledName)
                    && catchAllNames.Contains(signaledName));
            if (!matched)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the only condition of the only handler, or null when the action value is missing or
    /// either count is not 1.
    /// </summary>
    private static SqlExceptionCondition SingleCondition(SqlExceptionHandlerSection section)
    {
        var action = section.ExceptionActionHandler;
        return action.Value is null
            || section.ExceptionHandlers.Count != 1
            || section.ExceptionHandlers.First.Condition.Count != 1
            ? null
            : section.ExceptionHandlers.First.Condition.First;
    }

    /// <summary>
    /// Accepts the same shapes that TryAddConditions handles. For a simple name only the syntax is
    /// checked here, and resolution happens later in TryAddName.
    /// </summary>
    private static bool IsDispatchable(SqlExceptionCondition condition)
    {
        return condition switch
        {
            SqlConditionHandlerValue conditionHandler => IsClassCondition(conditionHandler),
            SqlExceptionNotFound => true,
            SqlExceptionOrSequence { AdditionalExceptions: { Count: 0 } } sequence =>
                sequence.Exception switch
                {
                    SqlErrorStateCondition state => IsSqlStateLiteral(state),
                    SqlSimpleName => true,
                    _ => false,
                },
            _ => false,
        };
    }

    private static bool TryAddConditions(
        SqlExceptionCondition condition,
        IDecorable instance,
        List<ContinueCondition> conditions,
        HashSet<string> handledNames)
    {
        switch (condition)
        {
            case SqlConditionHandlerValue conditionHandler:
                if (conditionHandler.GetConditionType()
                    .Equals(nameof(ConditionHandlerValue.SqlException),
                        System.StringComparison.OrdinalIgnoreCase))
                {
                    // SQLEXCEPTION becomes the catch-all descriptor and SQLWARNING becomes the
                    // warning descriptor. Other condition types are rejected.
                    conditions.Add(ContinueCondition.CatchAll());
                    return true;
                }
                if (conditionHandler.GetConditionType()
                    .Equals(nameof(ConditionHandlerValue.SqlWarning),
                        System.StringComparison.OrdinalIgnoreCase))
                {
                    conditions.Add(ContinueCondition.Warning());
                    return true;
                }
                return false;
            case SqlExceptionNotFound:
                conditions.Add(ContinueCondition.NotFound());
                return true;
            case SqlExceptionOrSequence { AdditionalExceptions: { Count: 0 } } sequence:
                switch (sequence.Exception)
                {
                    // The literal is normalised by StateCode, so it matches the upper-cased states
                    // that TryAddName adds.
                    case SqlErrorStateCondition state when IsSqlStateLiteral(state):
                        conditions.Add(ContinueCondition.Exact(StateCode(state)));
                        return true;
                    case SqlSimpleName name:
                        return TryAddName(name, instance, conditions, handledNames);
                    default:
                        return false;
                }
            default:
                return false;
        }
    }

    /// <summary>
    /// Resolves the name in this order: a resolved SQLSTATE gives an exact entry; a signaled
    /// condition's SQLSTATE gives both an exact entry and a name entry; an unbound reference gives
    /// only a name entry. Anything else fails. Only the last two cases record the name in
    /// handledNames.
    /// </summary>
    private static bool TryAddName(
        SqlSimpleName reference,
        IDecorable instance,
        List<ContinueCondition> conditions,
        HashSet<string> handledNames)
    {
        string conditionName = reference.Name.Text;
        string resolvedSqlState = Decorations.GetDecorationResolvedConditionSqlState(
            reference,
            instance);
        if (resolvedSqlState is not null)
        {
            conditions.Add(ContinueCondition.Exact(resolvedSqlState.ToUpperInvariant()));
            return true;
        }
        string unboundSqlState = TdDecorations.GetSignaledConditionSqlState(
            reference,
            instance);
        if (unboundSqlState is not null)
        {
            conditions.Add(ContinueCondition.Exact(unboundSqlState.ToUpperInvariant()));
            // Adding both entries lets the handler be compared by its state and by its name.
            conditions.Add(ContinueCondition.Name(conditionName));
            handledNames.Add(conditionName);
            return true;
        }
        if (!TdDecorations.IsUnboundConditionReference(reference, instance))
        {
            return false;
        }
        conditions.Add(ContinueCondition.Name(conditionName));
        handledNames.Add(conditionName);
        return true;
    }

    private static bool IsClassCondition(SqlConditionHandlerValue condition)
    {
        string type = condition.GetConditionType();
        return type.Equals(nameof(ConditionHandlerValue.SqlException),
                   System.StringComparison.OrdinalIgnoreCase)
            || type.Equals(nameof(ConditionHandlerValue.SqlWarning),
                   System.StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsSqlStateLiteral(SqlErrorStateCondition state)
    {
        return state.StateCode is SqlLiteralExpr && StateCode(state).Length == SqlStateLength;
    }

    /// <summary>
    /// Null becomes an empty string, then spaces are trimmed, then single quotes, then the text is
    /// upper-cased. For example " 'ab12c' " becomes "AB12C", five characters long.
    /// </summary>
    private static string StateCode(SqlErrorStateCondition state)
    {
        return (state.StateCode.GetValue() ?? string.Empty)
            .Trim()
            .Trim('\'')
            .ToUpperInvariant();
    }
}
