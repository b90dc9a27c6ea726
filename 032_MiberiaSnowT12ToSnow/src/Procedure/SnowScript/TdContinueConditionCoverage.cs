/*
 * Decides whether a nested block's CONTINUE handlers reproduce every CONTINUE condition of an
 * enclosing block. The CONTINUE handler sections of each block are flattened into a list of
 * ContinueCondition values. Any condition form that cannot be turned into one makes collection
 * fail, and a failed collection makes Covers return false rather than guess. Covers then requires
 * each enclosing condition to be covered by at least one nested condition, as judged by
 * ContinueCondition.Covers.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.AnsiToSnow.Utils;

namespace Miberia.Snow.T12ToSnow.Procedure.SnowScript
{
    /// <summary>
    /// Determines whether two CONTINUE handler sections have a provably
    /// nested condition set.
    /// </summary>
    public static class TdContinueConditionCoverage
    {
        /// <summary>
        /// LIKE is matched ignoring case, and the equality option is matched exactly.
        /// </summary>
        private const string LikeOption = "LIKE";
        private const string EqualsOption = "=";
        private const string NotFoundPattern = "02%";

        /// <summary>
        /// Returns true only when every condition in the enclosing block is
        /// reproduced by the nested block.
        /// </summary>
        public static bool Covers(
            SqlCompoundStat nested,
            SqlCompoundStat enclosing,
            IDecorable instance)
        {
            // An enclosing block with no CONTINUE conditions gives false, as does one whose
            // conditions cannot all be collected.
            if (!TryCollectContinueConditions(enclosing, instance, out List<ContinueCondition> outerConditions)
                || outerConditions.Count == 0)
            {
                return false;
            }

            // A nested block that collects successfully but has no conditions still fails the loop
            // below, because nothing covers the first outer condition.
            if (!TryCollectContinueConditions(nested, instance, out List<ContinueCondition> nestedConditions))
            {
                return false;
            }

            // Every outer condition needs at least one nested match. Order does not matter, and
            // extra nested conditions are ignored.
            foreach (ContinueCondition outerCondition in outerConditions)
            {
                bool covered = false;
                foreach (ContinueCondition nestedCondition in nestedConditions)
                {
                    if (nestedCondition.Covers(outerCondition))
                    {
                        covered = true;
                        break;
                    }
                }

                if (!covered)
                {
                    return false;
                }
            }

            return true;
        }

        private static bool TryCollectContinueConditions(
            SqlCompoundStat block,
            IDecorable instance,
            out List<ContinueCondition> conditions)
        {
            // Sections whose action type is not Continue are skipped, so a block with only other
            // handlers collects an empty list.
            conditions = new List<ContinueCondition>();
            foreach (SqlExceptionHandlerSection section
                in SqlExceptionHandlerSections.GetHandlerSections(block))
            {
                if (SqlExceptionHandlerSections.DetermineActionType(section) != ConditionHandler.Continue)
                {
                    continue;
                }

                // A CONTINUE section with missing handlers, or a handler with no conditions, fails
                // the whole block instead of being left out of the list.
                if (section.ExceptionHandlers is null)
                {
                    return false;
                }

                foreach (SqlExceptionHandler handler in section.ExceptionHandlers)
                {
                    if (handler.Condition is null || handler.Condition.Count == 0)
                    {
                        return false;
                    }

                    // Only the first condition of each handler counts as leading, and only
                    // SQLEXCEPTION uses that flag.
                    bool leadingCondition = true;
                    foreach (SqlExceptionCondition condition in handler.Condition)
                    {
                        if (!TryAddCondition(
                            condition,
                            instance,
                            conditions,
                            leadingCondition))
                        {
                            return false;
                        }

                        leadingCondition = false;
                    }
                }
            }

            return true;
        }

        private static bool TryAddCondition(
            SqlExceptionCondition condition,
            IDecorable instance,
            List<ContinueCondition> conditions,
            bool leadingCondition)
        {
            if (condition is null)
            {
                return false;
            }

            // A condition whose SQLSTATE can be resolved is recorded as an exact normalized code
            // before its syntactic form is examined.
            string resolvedState = SqlConditionSqlStateDispatchEmitter
                .GetResolvedSqlState(condition, instance);
            if (resolvedState is not null)
            {
                conditions.Add(ContinueCondition.Exact(
                    NormalizeCode(resolvedState)));
                return true;
            }

            // Named classes, NOT FOUND and exception-or sequences are tried in turn, and any other
            // form fails collection.
            if (condition is SqlConditionHandlerValue conditionType)
            {
                return TryAddNamedClass(
                    conditionType.GetConditionType(),
                    conditions,
                    leadingCondition);
            }

            if (condition is SqlExceptionNotFound)
            {
                conditions.Add(ContinueCondition.NotFound());
                return true;
            }

            if (condition is not SqlExceptionOrSequence exceptionOr)
            {
                return false;
            }

            return TryAddValue(exceptionOr.Exception, conditions);
        }

        private static bool TryAddNamedClass(
            string conditionType,
            List<ContinueCondition> conditions,
            bool leadingCondition)
        {
            // Names are compared ignoring case, and any name other than SQLEXCEPTION or SQLWARNING
            // fails.
            if (conditionType.Equals("SQLEXCEPTION", StringComparison.OrdinalIgnoreCase))
            {
                // SQLEXCEPTION adds a catch-all only in the leading position. In a later position
                // it cannot be compared, so collection fails.
                if (!leadingCondition)
                {
                    return false;
                }

                conditions.Add(ContinueCondition.CatchAll());
                return true;
            }

            if (conditionType.Equals("SQLWARNING", StringComparison.OrdinalIgnoreCase))
            {
                conditions.Add(ContinueCondition.Warning());
                return true;
            }

            return false;
        }

        private static bool TryAddValue(
            ISqlExceptionValue value,
            List<ContinueCondition> conditions)
        {
            if (value is SqlErrorStateCondition errorState)
            {
                return TryAddErrorState(errorState, conditions);
            }

            // A named exception is kept as a Name condition under its text, and a missing or empty
            // name fails.
            if (value is SqlSimpleName simpleName && simpleName.Name is not null)
            {
                string text = simpleName.Name.Text;
                if (string.IsNullOrEmpty(text))
                {
                    return false;
                }

                conditions.Add(ContinueCondition.Name(text));
                return true;
            }

            return false;
        }

        private static bool TryAddErrorState(
            SqlErrorStateCondition errorState,
            List<ContinueCondition> conditions)
        {
            // For example, a state code literal written as '02%' normalizes to 02% and becomes
            // NotFound under LIKE, but an exact code under equality.
            string code = NormalizeCode(StateCodeText(errorState.StateCode));
            if (code.Length == 0)
            {
                return false;
            }

            if (!errorState.Value.HasValue
                || errorState.Value.Value.Text.Equals(EqualsOption, StringComparison.Ordinal))
            {
                // An absent option is SnowScript equality, not a wildcard.
                conditions.Add(ContinueCondition.Exact(code));
                return true;
            }

            // Only the LIKE patterns 01% and 02% are understood; any other LIKE pattern, or any
            // other option, fails collection.
            if (errorState.Value.Value.Text.Equals(LikeOption, StringComparison.OrdinalIgnoreCase)
                && code.Equals("01%", StringComparison.OrdinalIgnoreCase))
            {
                conditions.Add(ContinueCondition.Warning());
                return true;
            }

            if (errorState.Value.Value.Text.Equals(LikeOption, StringComparison.OrdinalIgnoreCase)
                && code.Equals(NotFoundPattern, StringComparison.OrdinalIgnoreCase))
            {
                conditions.Add(ContinueCondition.NotFound());
                return true;
            }

            return false;
        }

        private static string StateCodeText(SqlExpr stateCode)
        {
            // Literals give their text and other expressions fall back to GetValue. Null becomes
            // empty, so the length check in TryAddErrorState rejects it.
            if (stateCode is SqlLiteralExpr literal)
            {
                return literal.Literal.Text ?? string.Empty;
            }

            return stateCode.GetValue() ?? string.Empty;
        }

        private static string NormalizeCode(string text)
        {
            // Trims whitespace first, then the surrounding single quotes, then upper-cases the
            // result; for example, " 'ab1' " becomes AB1.
            return text.Trim().Trim('\'').ToUpperInvariant();
        }
    }
}
