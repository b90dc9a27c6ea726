/*
 * Counts SIGNAL and RESIGNAL statements on the shared context as statements are visited. A SIGNAL
 * with a SQLSTATE is counted as unproven unless its state is a literal exception class, and a
 * literal that is not an exception class also raises the class-zero-one-two counter. A SIGNAL of a
 * named condition with no SET clause and outside any handler body records the condition name
 * instead. A RESIGNAL that keeps the caught condition raises only the resignal count; any other
 * SIGNAL or RESIGNAL raises the unproven count, and a RESIGNAL also raises the resignal count.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Procedure.SnowScript;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdUnprovenSignalCountPreProcess : BaseSearchAstDelegate<SqlStat, T12PreProcessContext>
    {
        private const int SqlStateLength = 5;

        protected override void Visit(SqlStat node, T12PreProcessContext ctx)
        {
            if (node is SqlSignal sqlSignal)
            {
                if (sqlSignal.Condition is SqlConditionSqlState sqlState)
                {
                    // A state code that is not a literal, or not five characters long, also counts
                    // as unproven, because IsExceptionClassLiteral returns false for it.
                    if (!IsExceptionClassLiteral(sqlState.StateCode.StateCode))
                    {
                        ctx.UnprovenSignalCount++;
                    }

                    // Only a readable five-character literal that is not an exception class counts
                    // here, so such a state raises both counters.
                    if (IsClassZeroOneTwoLiteral(sqlState.StateCode.StateCode))
                    {
                        ctx.ClassZeroOneTwoSignalCount++;
                    }

                    return;
                }

                // A SIGNAL with a SET clause, or one inside a handler body, falls through to the
                // unproven count below.
                if (!sqlSignal.SignalSet.HasValue &&
                    sqlSignal.Condition is SqlConditionName { ConditionName: { } conditionName } &&
                    !IsInsideHandlerBody(node, ctx))
                {
                    ctx.SignaledConditionNames.Add(conditionName.GetName(NameFormat.Unquoted));
                    return;
                }
            }
            else if (node is SqlResignal sqlResignal)
            {
                if (TdCaughtConditionResignalRecognizer.KeepsCaughtCondition(sqlResignal, ctx))
                {
                    ctx.ResignalCount++;
                    return;
                }
            }
            else
            {
                return;
            }

            // Reached by a SIGNAL not handled above, or by a RESIGNAL that does not keep the
            // caught condition; the RESIGNAL raises both counters.
            if (node is SqlResignal)
            {
                ctx.ResignalCount++;
            }

            ctx.UnprovenSignalCount++;
        }

        /// <summary>
        /// Walks the ancestors in GetParents order and stops at the first handler (true) or
        /// procedure (false); if neither appears, it returns false.
        /// </summary>
        private static bool IsInsideHandlerBody(SqlStat node, T12PreProcessContext ctx)
        {
            // The parent list may contain the node itself, so skip it.
            foreach (var ancestor in ctx.GetParents())
            {
                if (ReferenceEquals(ancestor, node))
                {
                    continue;
                }

                if (ancestor is SqlExceptionHandler)
                {
                    return true;
                }

                if (ancestor is SqlCreateProcedure)
                {
                    // The procedure's own body is not a handler body.
                    return false;
                }
            }

            return false;
        }

        private static bool IsExceptionClassLiteral(SqlExpr stateCode)
        {
            if (!TryGetLiteralSqlState(stateCode, out var state))
            {
                return false;
            }

            return ContinueCondition.IsExceptionClass(state);
        }

        private static bool IsClassZeroOneTwoLiteral(SqlExpr stateCode)
        {
            return TryGetLiteralSqlState(stateCode, out var state) && !ContinueCondition.IsExceptionClass(state);
        }

        /// <summary>
        /// Accepts only string, Unicode or national string literals, strips quote characters from
        /// both ends and requires exactly five characters; the literal 'ABC' fails and leaves state
        /// empty.
        /// </summary>
        private static bool TryGetLiteralSqlState(SqlExpr stateCode, out string state)
        {
            state = string.Empty;

            if (stateCode is not SqlLiteralExpr { Literal.Kind: LiteralKind.String or LiteralKind.UnicodeString or LiteralKind.NationalString } sqlLiteralExpr)
            {
                return false;
            }

            var text = sqlLiteralExpr.Literal.Text.Trim('\'');
            if (text.Length != SqlStateLength)
            {
                return false;
            }

            state = text;
            return true;
        }
    }
}
