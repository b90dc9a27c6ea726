using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Replace SET TIME ZONE AST node with ALTER SESSION SET TIMEZONE to change session default time zone.
    /// Or ALTER SESSION UNSET TIMEZONE to remove customized session time zone.
    /// </summary>
    /// <remarks>
    /// This replacer is for handling SET TIME ZONE {USER|expr|'expr'} but not LOCAL.
    /// </remarks>
    [Export(T12ToSnowChain.TdTransformations, typeof(IExtensibleAstDelegate))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S101:Types should be named in camel case", Justification = "Generated file")]
    public class TdSetTimeZoneReplacer : TdSingleReplaceAstDelegate<TdSetTimeZone, SqlStat, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// EWI argument for any time zone value that none of the cases below match.
        /// </summary>
        private const string Local = "LOCAL";
        /// <summary>
        /// Snowflake session parameter name for both SET and UNSET.
        /// </summary>
        private const string TimeZone = "TIMEZONE";

        /// <inheritdoc />
        protected override bool ReplaceNode(TdSetTimeZone node, T12ToSnowReplacerContext ctx, out SqlStat result)
        {
            var valueExpr = node.TimeZoneValue;
            // USER resets the session zone; string and expression values become a Snowflake zone
            // name; anything else is kept with an EWI.
            switch(valueExpr)
            {
                case TdSetTimeZoneUser _:
                    return GenerateAlterSessionUnsetTimeZone(node, ctx, out result);
                case TdSetTimeZoneString tdString:
                    // The sign is held separately from the literal, so it is passed in to decide
                    // the offset direction.
                    var (str, isRounded) = GetSnowflakeTimeZoneStringFromStringLiteral(tdString.TimeZoneString, (SqlSign)tdString.Sign);
                    return GenerateAlterSessionSetTimeZone(node, str, isRounded, ctx, out result);
                case TdSetTimeZoneExpr tdExpr:
                    var (timeZone, offsetRounded) = GetSnowflakeTimeZoneStringFromExpression(tdExpr.Expression);
                    return GenerateAlterSessionSetTimeZone(node, timeZone, offsetRounded, ctx, out result);
                default:
                    // The unconverted node is returned but still reported as replaced, so it stays
                    // in the output with its warning.
                    result = node;
                    EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SetTimeZone, CommentPos.Left, Local);
                    return true;
            }
        }

        #region SetTimeZoneExpr Transformation
        /// <summary>
        /// Generate result statement for ALTER SESSION UNSET TIME ZONE
        /// </summary>
        /// <param name="node">The original AST node</param>
        /// <param name="context">A <see cref="T12ToSnowReplacerContext"/> containing all the methods needed by the transformation tool.</param>
        /// <param name="result">Returned transformation result</param>
        private bool GenerateAlterSessionUnsetTimeZone(TdSetTimeZone node, T12ToSnowReplacerContext context, out SqlStat result)
        {
            //NOTE Identifiers are always case sensitive and enclosed in double-quotes: https://docs.snowflake.com/en/user-guide/identifiers-syntax.html#label-identifier-casing
            var unsetLst = new List<SqlName> { Sql.SimpleName(TimeZone) };
            var unsetTimeZoneStmt = Sf.AlterSessionUnset(unsetLst);

            result = Sf.AlterSession(unsetTimeZoneStmt);
            // UNSET falls back to the Snowflake default and not the user's own zone, so it is
            // always flagged for review.
            EwiProcessor.AddEwiDecoration(result, context, IssueName.SetTimeZoneUnset, CommentPos.Left);

            return true;
        }

        /// <summary>
        /// Generate result statement for ALTER SESSION SET TIME ZONE
        /// </summary>
        /// <param name="node">The original AST node</param>
        /// <param name="timeZone">Converted value to use for ALTER SESSION SET TIMEZONE</param>
        /// <param name="offsetRounded">Flag indicating whether the time zone offset has been rounded to minutes</param>
        /// <param name="context">A <see cref="T12ToSnowReplacerContext"/> containing all the methods needed by the transformation tool.</param>
        /// <param name="result">Returned transformation result</param>
        private bool GenerateAlterSessionSetTimeZone(TdSetTimeZone node, string timeZone, bool offsetRounded, T12ToSnowReplacerContext context, out SqlStat result)
        {
            //NOTE Identifiers are always case sensitive and enclosed in double-quotes: https://docs.snowflake.com/en/user-guide/identifiers-syntax.html#label-identifier-casing
            var paramters = Sf.AlterSessionSetParameter(Sql.SimpleName(TimeZone),
                                                        Sql.LiteralExpr(Sql.Literal(timeZone)));
            var paramsLst = new List<SfAlterSessionSetParameter> { paramters };
            var setTimeZoneStmt = Sf.AlterSessionSet(paramsLst);

            var setTimeZone = Sf.AlterSession(setTimeZoneStmt);
            // The statement is the same in both branches; rounding only adds a warning that the
            // offset lost precision.
            if (offsetRounded)
            {
                result = setTimeZone;
                EwiProcessor.AddEwiDecoration(result, context, IssueName.TimeZoneIntervalLiteralRounded, CommentPos.Left);
            }
            else
            {
                result = setTimeZone;
            }
            return true;
        }

        private (string, bool) GetSnowflakeTimeZoneStringFromExpression(SqlExpr expression)
        {
            // The sign is read before the unary wrapper is stripped; a unary plus unwraps the same
            // way but keeps a positive offset.
            var isNegativeOffset = expression is SqlNegate;
            var expr = (expression is SqlUnaryExpr unaryExpr) ? unaryExpr.Expr : expression;

            if (expr is SqlSignedNumericLiteral numericLiteral)
            {
                return GetSnowflakeTimeZoneStringFromNumericLiteral(numericLiteral, isNegativeOffset);
            }
            else //Try to get hours and/or minutes from interval literal
            {
                // Any non-numeric operand is cast straight to an interval literal; other
                // expression kinds throw InvalidCastException here.
                var intervalLiteral = (SqlIntervalLiteral)expr;
                return GetSnowflakeTimeZoneStringFromIntervalLiteral(intervalLiteral);
            }
        }

        private (string, bool) GetSnowflakeTimeZoneStringFromIntervalLiteral(SqlIntervalLiteral intervalLiteral)
        {
            int timeZoneHours = 0;
            int timeZoneMinutes = 0;

            // Only an explicit leading minus makes the offset negative.
            var isNegativeOffset = intervalLiteral.Sign.HasValue && intervalLiteral.Sign.Value.Operator.Text == "-";

            // Quotes and spaces are stripped so that '-05 : 30' splits into ["-05", "30"].
            var intervalParts = intervalLiteral.Literal.Text.Trim('\'').Replace(" ", string.Empty).Split(':');

            // Ranged qualifiers such as HOUR TO MINUTE need both fields; a single field uses only
            // the first part.
            if (intervalLiteral.IntervalQualifier.Value is SqlIntervalQualifier rangedIntervalQualifier && rangedIntervalQualifier.To.HasValue)
            {                
                (timeZoneHours, timeZoneMinutes) = GetHoursAndMinutesFromStartToEndQualifier(intervalLiteral.IntervalQualifier.Value, intervalParts);
            }
            else if (!intervalLiteral.IntervalQualifier.Value.Start.Keyword.Value.Text.Equals("SECOND", StringComparison.OrdinalIgnoreCase))
            {
                (timeZoneHours, timeZoneMinutes) = GetHoursAndMinutesFromNonSecondDateFieldQualifier(intervalLiteral.IntervalQualifier.Value.Start, intervalParts[0]);
            }
            // A SECOND-only qualifier skips both branches and yields a zero offset.
            return TdUtcHelper.GetTimeZoneFromUtcOffset(timeZoneHours, timeZoneMinutes, isNegativeOffset);
        }

        /// <summary>
        /// Any qualifier other than HOUR or MINUTE, such as DAY, gives a zero offset.
        /// </summary>
        private (int, int) GetHoursAndMinutesFromNonSecondDateFieldQualifier(SqlSingleDateTimeField nonSecondQualifier, string intervalValue)
        {
            int timeZoneHours = 0;
            int timeZoneMinutes = 0;

            if (nonSecondQualifier.Keyword.Value.Text.Equals("HOUR", StringComparison.OrdinalIgnoreCase))
            {
                // int.Parse throws FormatException on a non-integer interval value.
                timeZoneHours = int.Parse(intervalValue);
            }
            else if (nonSecondQualifier.Keyword.Value.Text.Equals("MINUTE", StringComparison.OrdinalIgnoreCase))
            {
                timeZoneMinutes = int.Parse(intervalValue);
            }
            return (timeZoneHours, timeZoneMinutes);
        }

        private (int, int) GetHoursAndMinutesFromStartToEndQualifier(SqlIntervalQualifier startToEndQualifier, string[] intervalParts)
        {
            int timeZoneHours = 0;
            int timeZoneMinutes = 0;
            // DAY TO HOUR reads only the first part as hours; the day/hour split is not applied.
            var isDayToHours = startToEndQualifier.Start.Keyword.Value.Text.Equals("DAY", StringComparison.OrdinalIgnoreCase)
                && startToEndQualifier.End.Value.Keyword.Value.Text.Equals("HOUR", StringComparison.OrdinalIgnoreCase);
            if (startToEndQualifier.Start.Keyword.Value.Text.Equals("MINUTE", StringComparison.OrdinalIgnoreCase))
            {
                // MINUTE TO SECOND reads minutes only; seconds are dropped.
                timeZoneMinutes = int.Parse(intervalParts[0]);
            }
            else if (isDayToHours)
            {
                timeZoneHours = int.Parse(intervalParts[0]);
            }
            else
            {
                // Every other range, such as HOUR TO MINUTE, expects at least two parts; with
                // fewer, index 1 throws IndexOutOfRangeException.
                timeZoneHours = int.Parse(intervalParts[0]);
                timeZoneMinutes = int.Parse(intervalParts[1]);
            }
            return (timeZoneHours, timeZoneMinutes);
        }

        /// <summary>
        /// Retrieve time zone value for Snowflake to use based on TD numeric literal
        /// </summary>
        /// <param name="numericLiteral">TD numeric literal</param>
        /// <param name="isNegativeOffset">Flag indicating whether the time zone is a negative offset</param>
        /// <returns>Time zone value for Snowflake to user</returns>        
        private (string, bool) GetSnowflakeTimeZoneStringFromNumericLiteral(SqlSignedNumericLiteral numericLiteral, bool isNegativeOffset)
        {
            var tdTimeZoneString = numericLiteral.Literal.Text.Trim('\'');
            if (int.TryParse(tdTimeZoneString, out int wholeHour))
            {
                // A whole-hour offset becomes an Etc/GMT zone name, with the sign chosen by
                // TdUtcHelper.GetGmtTimeZoneSign.
                return (string.Concat("Etc/GMT", TdUtcHelper.GetGmtTimeZoneSign(isNegativeOffset), wholeHour), false);
            }
            else // time zone is not a whole number hour offset, e.g. '-02.31'
            {
                // A fractional part is read as a decimal fraction of an hour, not as minutes: 2.5
                // gives 2 hours 30 minutes.
                var doubleOffset = double.Parse(tdTimeZoneString, System.Globalization.CultureInfo.InvariantCulture);
                var hours = (int)Math.Truncate(doubleOffset);
                // Truncation drops sub-minute remainders, for example 2.31 gives 2 hours 18
                // minutes (0.31 × 60 = 18.6).
                var minutes = (int)Math.Truncate((doubleOffset - hours) * 60d);
                return TdUtcHelper.GetTimeZoneFromUtcOffset(hours, minutes, isNegativeOffset);
            }
        }

        /// <summary>
        /// Retrieve time zone value for Snowflake to use based on TD string literal
        /// </summary>
        /// <param name="literal">TD string literal</param>
        /// <returns>Time zone value for Snowflake to user</returns>
        private (string, bool) GetSnowflakeTimeZoneStringFromStringLiteral(SqlLiteral literal, SqlSign sign)
        {
            // A null sign means a positive offset.
            var isNegativeOffset = sign != null && sign.Operator.Text == "-";
            var trimmedLiteralValue = literal.Text.Trim('\'');


            // Named zones are mapped first and returned without a rounding warning.
            if (TdUtcHelper.TryGetTimeZoneMap(trimmedLiteralValue, out var timeZone))
            {
                return (timeZone, false);
            }

            var hourMinuteOffset = trimmedLiteralValue.Split(':');
            // hour minute time zone e.g. '-05:01'
            var hasMinutes = hourMinuteOffset.Length > 1;
            // Anything left must be numeric hours with optional minutes; other text throws
            // FormatException.
            var hours = int.Parse(hourMinuteOffset[0]);
            var minutes = hasMinutes ? int.Parse(hourMinuteOffset[1]) : 0;
            return TdUtcHelper.GetTimeZoneFromUtcOffset(hours, minutes, isNegativeOffset);            
        }
        #endregion
    }
}
