/*
 * Rewrites a cast from a character string to a date, time or timestamp into a call of TO_DATE,
 * TO_TIME, TO_TIMESTAMP or TO_TIMESTAMP_TZ. The function is chosen from the kind of cast target.
 * The second argument is either the cast's own FORMAT, converted from its Teradata form, or a
 * default format taken from the context settings. After the call is built, the original format
 * decides whether a warning or a format comment is attached. The call is then registered against
 * the source node with the target's type.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// This class is in charge of handling the conversion of casts from string to date time types.
    /// </summary>
    public static class CastStringToDateTime
    {
        /// <summary>
        /// Fractional-seconds element that a default timestamp format may end with; it is swapped
        /// for the target's declared precision.
        /// </summary>
        private const string DefaultFractionalSeconds = "FF6";
        /// <summary>
        /// It defines if the operand is of type character and the target is a date time type.
        /// </summary>
        /// <param name="node">node to validate</param>
        /// <param name="type">type of the node</param>
        /// <returns>true if the node is a cast from a string to a date time type. False otherwise.</returns>
        public static bool IsCastStringToDateTime(SqlCast node, SqlType type)
        {
            // Both conditions must hold: the operand is character-typed and the target is a
            // date/time type.
            return CastSpecificationUtils.IsTypeString(type) && CastSpecificationUtils.IsTargetDateTime(node);
        }

        /// <summary>
        /// Handles the transformation of a cast specificion from a string to a date time type. 
        /// </summary>
        public static SqlExpr TransformCastStringToDateTime(SqlCast node, T12ToSnowReplacerContext ctx)
        {
            SqlExpr _result = null;
            SqlEmit _sql = SqlEmit.Instance;

            SqlExpr operand = CastSpecificationUtils.ObtainCastOperandExpr(node);
            List<SqlArgumentBase> _arguments = new List<SqlArgumentBase>() { _sql.Argument(operand) };
            // Besides the function name, this yields the type used when registering the result and
            // the default format used when the cast has no FORMAT.
            string toTypeFunction = GetToDateTimeFunctionName(CastSpecificationUtils.GetTargetDateTime(node), out SqlType _myType, out string defaultValue, ctx);

            string castFormat = CastSpecificationUtils.ObtainCastFormat(node);
            // Starts equal to castFormat so that the check after the call can tell whether
            // conversion actually changed the format.
            string convertedFormat = castFormat;
            if (!string.IsNullOrEmpty(castFormat))
            {
                convertedFormat = TimestampFormatConvertUtils.Instance.ConvertTeradataTimestampFormat(convertedFormat);
                _arguments.Add(_sql.Argument(_sql.LiteralExpr(_sql.Literal(convertedFormat))));
            }
            else
            {
                // A literal operand with no FORMAT gets the default format, and its text is
                // rewritten with every dash turned into a slash and every single quote removed, so
                // '2020-01-15' becomes 2020/01/15.
                if ((operand as SqlLiteralExpr)?.Literal is SqlLiteral operandLiteral)
                {
                    _arguments.Add(_sql.Argument(_sql.LiteralExpr(_sql.Literal(defaultValue))));
                    var literalConverted = _sql.LiteralExpr(operandLiteral.Text.Replace('-', '/').Replace("'", null));
                    _arguments[0] = _sql.Argument(literalConverted);
                }
                else if (toTypeFunction == "TO_TIMESTAMP"
                    && ContainsTimezoneOffsetLiteral(operand))
                {
                    toTypeFunction = "TO_TIMESTAMP_TZ";
                }
                else if (toTypeFunction != "TO_TIMESTAMP")
                {
                    _arguments.Add(_sql.Argument(_sql.LiteralExpr(_sql.Literal(defaultValue))));
                }
            }
            _result = _sql.FunctionExpr(_sql.SingleNameExpr(toTypeFunction), _sql.ArgumentList(_arguments));

            // This branch runs only when a FORMAT existed and its conversion differs
            // (case-insensitively) from the original. Otherwise the original format is checked
            // directly for unprocessable elements.
            if (!string.IsNullOrEmpty(convertedFormat)
                && !convertedFormat.Equals(castFormat, System.StringComparison.OrdinalIgnoreCase))
            {
                if (HasUnsupportedInputPictureElement(castFormat))
                {
                    CheckUnsupportedInputFormatWarning(node, _result, castFormat, ctx);
                }
                else
                {
                    _result = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, _result, ctx, new TdDatetimeFormatInformationProvider());
                }
            }
            else
            {
                CheckInputFormatWarning(_result, castFormat, ctx);
            }

            // Every path ends here, so the built call is always registered with the type chosen
            // above.
            return CastSpecificationUtils.RegisterNodeWithComments(node, _myType, ctx, ref _result);
        }

        /// <summary>
        /// Retrieves the name of the function used to convert from string to date time type
        /// Based on the kind of the target 
        /// </summary>
        private static string GetToDateTimeFunctionName(SqlDateTime dateTimeTarget, out SqlType type, out string defaultValue, T12ToSnowReplacerContext ctx)
        {
            // The checks run in order: time, date, decorated timestamp with time zone, and finally
            // plain timestamp.
            if (dateTimeTarget is SqlTime)
            {
                type = SqlType.Time;
                defaultValue = ctx.CastTransformationObject.DefaultTimeFormat;
                return "TO_TIME";
            }
            else if (dateTimeTarget is SqlDate)
            {
                type = SqlType.Date;
                defaultValue = ctx.CastTransformationObject?.DefaultDateFormat;
                return "TO_DATE";
            }
            else if (ctx.ItemInstance != null
                && Decorations.GetDecorationForTimestamp(dateTimeTarget, ctx.ItemInstance))
            {
                type = SqlType.Timestamp;
                defaultValue = GetTimestampDefaultFormatValue((SqlTimestamp)dateTimeTarget, ctx);
                return "TO_TIMESTAMP_TZ";
            }
            type = SqlType.Timestamp;
            defaultValue = GetTimestampDefaultFormatValue((SqlTimestamp)dateTimeTarget, ctx);
                return "TO_TIMESTAMP";
        }

        /// <summary>
        /// Fits the configured default timestamp format to the target's fractional precision. With
        /// no precision, the default is returned unchanged. For example, default "YYYY-MM-DD
        /// HH24:MI:SS" with precision 3 gives "YYYY-MM-DD HH24:MI:SS.FF3". A default ending in FF6
        /// with precision 2 gets FF2 instead. Any other ending is kept as is.
        /// </summary>
        private static string GetTimestampDefaultFormatValue(SqlTimestamp timestamp, T12ToSnowReplacerContext ctx)
        {
            string defaultFormat = ctx.CastTransformationObject.DefaultTimestampFormat;

            if (timestamp.TimePrecision.Value?.TypePrecision?.GetPrecisionValue() is not string precision)
            {
                return defaultFormat;
            }

            if (defaultFormat.EndsWith(":ss", System.StringComparison.OrdinalIgnoreCase))
            {
                return AppendFractionalSeconds(defaultFormat, precision);
            }

            if (!defaultFormat.EndsWith(DefaultFractionalSeconds, System.StringComparison.OrdinalIgnoreCase))
            {
                return defaultFormat;
            }

            return ReplaceFractionalSeconds(defaultFormat, precision);
        }

        private static string AppendFractionalSeconds(string defaultValue, string precision)
        {
            return defaultValue + ".FF" + precision;
        }

        private static string ReplaceFractionalSeconds(string defaultValue, string precision)
        {
            return defaultValue.Replace(DefaultFractionalSeconds, "FF" + precision);
        }

        /// <summary>
        /// A null or empty format is treated as having no unsupported elements.
        /// </summary>
        private static bool HasUnsupportedInputPictureElement(string formatString)
        {
            return !string.IsNullOrEmpty(formatString)
                && FormatTransformer.HasUnsupportedFormatElements(
                    formatString,
                    new TdDatetimeFormatInformationProvider());
        }

        private static void CheckUnsupportedInputFormatWarning(
            SqlCast node,
            SqlExpr newNode,
            string formatString,
            T12ToSnowReplacerContext ctx)
        {
            // The warning is suppressed when an enclosing cast consumes this result, or when the
            // node is decorated to drop its format silently.
            if (CastSpecificationUtils.IsEnclosingCastConsumer(ctx)
                || TdDecorations.GetDecorationShouldRemoveCastFormatWithoutWarning(node, ctx.ItemInstance))
            {
                return;
            }

            CheckInputFormatWarning(newNode, formatString, ctx);
        }

        private static void CheckInputFormatWarning(
            SqlExpr newNode,
            string formatString,
            T12ToSnowReplacerContext ctx)
        {
            if (FormatTransformer.HasUnsupportedFormatElements(
                    formatString,
                    new TdDatetimeFormatInformationProvider()))
            {
                // Attaches the unprocessable-format issue before the new call, carrying the
                // original format string.
                ctx.EwiProcessor.AddEwiDecoration(
                    newNode,
                    ctx,
                    IssueName.UnprocessableTdDatetimeFormatElement,
                    CommentPos.Before,
                    formatString);
            }
        }

        /// <summary>
        /// Only a literal whose whole text is a quoted sign, two digits, a colon and two digits
        /// matches. Concatenations are searched on both sides recursively, and any other expression
        /// yields false.
        /// </summary>
        private static bool ContainsTimezoneOffsetLiteral(SqlExpr expr)
        {
            if (expr is SqlLiteralExpr literalExpr)
            {
                return Regex.IsMatch(
                    literalExpr.Literal.Text,
                    @"^'[+-]\d{2}:\d{2}'$");
            }

            if (expr is SqlConcatenation concatenation)
            {
                return ContainsTimezoneOffsetLiteral(concatenation.Left)
                    || ContainsTimezoneOffsetLiteral(concatenation.Right);
            }

            return false;
        }
    }
}
