/*
 * Classifies column format pictures and rewrites datetime ones into TO_DATE, TO_TIMESTAMP or
 * TO_TIME calls. Format information travels as a nullable (FormatValue, TypeValue) pair.
 * ToFormatInfo builds that pair from a table symbol, looked up by column name, by column position
 * or from a column expression. FilterTransformableDatetimeFormat or FilterNumericFormat can then
 * narrow it before BuildConversionFunction consumes it. The picture predicates strip the outer
 * quotes and test the picture against shared static compiled regexes to decide what kind of value
 * the picture describes. No method here writes to the static sets, patterns or providers after
 * initialization.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.FormatTransformer;

using CommonUtils = Miberia.Snow.Common.CommonUtils;
using BaseFormatTransformer = Miberia.Snow.Common.Utils.FormatTransformer.FormatTransformer;
using ColumnSymbol = Miberia.AnsiSql.SymbolTable.Interfaces.IColumnSymbol;
using TableSymbol = Miberia.AnsiSql.SymbolTable.Interfaces.ITableSymbol;
using ISqlTypeSymbol = Miberia.AnsiSql.SymbolTable.Interfaces.ISqlTypeSymbol;

namespace Miberia.Snow.T12ToSnow.Utilities
{
    /// <summary>
    /// Shared helper for converting Teradata format phrases to Snowflake conversion functions.
    /// </summary>
    public static class TdColumnFormatHelper
    {
        /// <summary>
        /// Shared emitter that CreateFunctionCall uses to build the argument list and function AST
        /// nodes.
        /// </summary>
        static readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>
        /// One provider serves both the unsupported-element check and the actual transformation, so
        /// a picture judged transformable is transformed with the same element table.
        /// </summary>
        static readonly TdDatetimeFormatInformationProvider DatetimeFormatProvider =
            new TdDatetimeFormatInformationProvider();

        /// <summary>
        /// Only the keys of its FormatElementsToInlineMappings are read, by
        /// IsPictureEvidencedWeekdayNameFormat.
        /// </summary>
        static readonly TdToCharDatetimeFormatInformationProvider ToCharDatetimeFormatProvider =
            new TdToCharDatetimeFormatInformationProvider();

        static readonly HashSet<SqlType> DateTypes = new HashSet<SqlType>
        {
            SqlType.Date
        };

        static readonly HashSet<SqlType> TimestampTypes = new HashSet<SqlType>
        {
            SqlType.Timestamp,
            SqlType.Timestamptz,
            SqlType.Timestamp_LTZ
        };

        static readonly HashSet<SqlType> TimeTypes = new HashSet<SqlType>
        {
            SqlType.Time,
            SqlType.Timetz
        };

        static readonly HashSet<SqlType> CharacterTypes = new HashSet<SqlType>
        {
            SqlType.Varchar,
            SqlType.Char,
            SqlType.Char,
            SqlType.Clob
        };

        /// <summary>
        /// Union of the date, timestamp and time sets; its members are the same types that
        /// GetConversionFunctionName maps to a function.
        /// </summary>
        static readonly HashSet<SqlType> AllDatetimeTypes = new HashSet<SqlType>(
            DateTypes.Concat(TimestampTypes).Concat(TimeTypes)
        );

        /// <summary>
        /// Matches the whole literal with its quotes, such as 'X(20)' or 'x(20)';
        /// IsCharacterDisplayOnlyPicture re-adds the quotes so it can reuse this pattern.
        /// </summary>
        static readonly Regex XFormatPattern = new Regex(
            @"^'X\(\d+\)'$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// The lookahead demands at least one 9 or Z. The rest may use only 9, Z, comma, B, colon,
        /// period, hyphen or a parenthesized count. For example "ZZ9.99" matches, but ",.-" alone
        /// does not.
        /// </summary>
        static readonly Regex NumericDisplayPicturePattern = new Regex(
            @"^(?=.*[9Z])(?:[9Z,B:.\-]|\(\d+\))+$",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Order matters: callers index 0 as year, 1 as month and 2 as day. These are substring
        /// tests, so "DDD" also satisfies DD.
        /// </summary>
        static readonly Regex[] CalendarEvidenceElements =
        {
            new Regex(@"YY|Y4", RegexOptions.IgnoreCase | RegexOptions.Compiled),
            new Regex(@"MM|M3|M4", RegexOptions.IgnoreCase | RegexOptions.Compiled),
            new Regex(@"DD", RegexOptions.IgnoreCase | RegexOptions.Compiled)
        };

        /// <summary>
        /// Index 0 is hour and 1 is minute; IsPictureEvidencedHourAndMonthFormat relies on these
        /// positions.
        /// </summary>
        static readonly Regex[] TimestampTimeEvidenceElements =
        {
            new Regex(@"HH", RegexOptions.IgnoreCase | RegexOptions.Compiled),
            new Regex(@"MI", RegexOptions.IgnoreCase | RegexOptions.Compiled)
        };

        static readonly Regex[] TimestampEvidenceElements =
            CalendarEvidenceElements.Concat(TimestampTimeEvidenceElements).ToArray();

        /// <summary>
        /// The whole picture must be year, month or day tokens with no separators, such as
        /// "YYYYMMDD" or "YYDDD".
        /// </summary>
        static readonly Regex UndelimitedNumericDatePicturePattern = new Regex(
            @"^(?:Y4|YYYY|YY|MM|DDD|DD)+$",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// The negative lookaheads reject longer runs of the same letter. "YYYY-MM-DD" matches, but
        /// "MMMM" and "DDD" fail because no alternative can consume them.
        /// </summary>
        static readonly Regex FixedWidthCalendarPicturePattern = new Regex(
            @"^(?:Y4|YYYY|YY|M3|MMM(?!M)|MM(?!M)|DD(?!D)|B|[\s\-/.,:])+$",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Digit groups joined by colons, such as "99:99:99"; a single group without a colon does
        /// not match.
        /// </summary>
        static readonly Regex ColonGroupedDigitPicturePattern = new Regex(
            @"^9+(?::9+)+$",
            RegexOptions.Compiled);

        static readonly Regex DigitOnlyPicturePattern = new Regex(
            @"^9+$",
            RegexOptions.Compiled);

        /// <summary>
        /// Looked up after the outer quotes are stripped, ignoring case, so 'YY-MM' qualifies as
        /// well.
        /// </summary>
        static readonly HashSet<string> MeasuredYearMonthPictures =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "yy-mm"
            };

        /// <summary>
        /// The comparison includes the quotes, so an unquoted yyyy-mm-dd never counts as standard.
        /// </summary>
        static readonly Dictionary<SqlType, string> SnowflakeStandardFormats =
            new Dictionary<SqlType, string>
            {
                { SqlType.Date, "'yyyy-mm-dd'" },
                { SqlType.Time, "'hh:mi:ss'" },
                { SqlType.Timetz, "'hh:mi:ss'" },
                { SqlType.Timestamp, "'yyyy-mm-ddbhh:mi:ss'" },
                { SqlType.Timestamptz, "'yyyy-mm-ddbhh:mi:ss'" },
                { SqlType.Timestamp_LTZ, "'yyyy-mm-ddbhh:mi:ss'" }
            };

        internal static bool IsDatetimeType(SqlType typeValue)
        {
            return AllDatetimeTypes.Contains(typeValue);
        }

        /// <summary>
        /// For a period type, the element datetime type is returned in place of the period's own
        /// type value.
        /// </summary>
        internal static SqlType GetEffectiveDatetimeType(SqlDataType dataType)
        {
            if (dataType is TdPeriodType periodType)
            {
                return periodType.DateTime.Value;
            }

            return dataType.Value;
        }

        /// <summary>
        /// A null format, or a type with no entry in the table, yields false.
        /// </summary>
        internal static bool IsSnowflakeStandardFormat(SqlType typeValue, string formatValue)
        {
            return formatValue != null
                && SnowflakeStandardFormats.TryGetValue(typeValue, out var standardFormat)
                && formatValue.Equals(standardFormat, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Strips leading and trailing B or b. "BYYYYB" becomes "YYYY". "BB" would trim to empty,
        /// so the original "BB" is returned instead. A null picture throws.
        /// </summary>
        internal static string TrimEdgeBlankSeparators(string picture)
        {
            var trimmed = picture.Trim('B', 'b');
            return trimmed.Length == 0 ? picture : trimmed;
        }

        internal static bool IsCharacterWithDisplayOnlyFormat(SqlType typeValue, string formatValue)
        {
            return formatValue != null
                && CharacterTypes.Contains(typeValue)
                && XFormatPattern.IsMatch(formatValue);
        }

        /// <summary>
        /// Transformable means a datetime type whose picture contains no element the datetime
        /// provider reports as unsupported.
        /// </summary>
        internal static bool IsTransformableDatetimeFormat(SqlType typeValue, string formatValue)
        {
            if (formatValue == null || !AllDatetimeTypes.Contains(typeValue))
            {
                return false;
            }

            return !BaseFormatTransformer.HasUnsupportedFormatElements(
                formatValue,
                DatetimeFormatProvider);
        }

        /// <summary>
        /// Applies only to Timestamptz pictures that fail the plain check. Every Z or z is replaced
        /// by a space, and the result is checked again; true means the Z characters were the only
        /// obstacle.
        /// </summary>
        internal static bool IsTimeZoneOffsetOnlyUntransformableFormat(
            SqlType typeValue,
            string formatValue)
        {
            if (typeValue != SqlType.Timestamptz
                || formatValue == null
                || IsTransformableDatetimeFormat(typeValue, formatValue))
            {
                return false;
            }

            var formatWithBareZ = formatValue.Replace("Z", " ", StringComparison.OrdinalIgnoreCase);
            return IsTransformableDatetimeFormat(typeValue, formatWithBareZ);
        }

        /// <summary>
        /// All five elements must be present: year, month, day, hour and minute. "YYYY-MM-DDBHH:MI"
        /// passes the regex part, while "YYYY-MM-DD" does not.
        /// </summary>
        internal static bool IsPictureEvidencedTimestampFormat(string formatValue)
        {
            if (string.IsNullOrWhiteSpace(formatValue)
                || !IsTransformableDatetimeFormat(SqlType.Timestamp, formatValue))
            {
                return false;
            }

            var unquoted = formatValue.Trim('\'');
            var picture = BaseFormatTransformer.MaskQuotedText(unquoted);
            return TimestampEvidenceElements.All(element => element.IsMatch(picture));
        }

        /// <summary>
        /// Requires year, month and day, and rejects any picture that also contains HH or MI.
        /// </summary>
        internal static bool IsPictureEvidencedDateFormat(string formatValue)
        {
            if (string.IsNullOrWhiteSpace(formatValue)
                || !IsTransformableDatetimeFormat(SqlType.Date, formatValue))
            {
                return false;
            }

            var unquoted = formatValue.Trim('\'');
            var picture = BaseFormatTransformer.MaskQuotedText(unquoted);
            return CalendarEvidenceElements.All(element => element.IsMatch(picture))
                && !TimestampTimeEvidenceElements.Any(element => element.IsMatch(picture));
        }

        /// <summary>
        /// Only year and month are required, so "YY-MM" passes the regex part. Any HH or MI rejects
        /// the picture.
        /// </summary>
        internal static bool IsPictureEvidencedCalendarFormat(string formatValue)
        {
            if (string.IsNullOrWhiteSpace(formatValue)
                || !IsTransformableDatetimeFormat(SqlType.Date, formatValue))
            {
                return false;
            }

            var unquoted = formatValue.Trim('\'');
            var picture = BaseFormatTransformer.MaskQuotedText(unquoted);
            return CalendarEvidenceElements[0].IsMatch(picture)
                && CalendarEvidenceElements[1].IsMatch(picture)
                && !TimestampTimeEvidenceElements.Any(element => element.IsMatch(picture));
        }

        /// <summary>
        /// Exact membership in the measured list comes first, so only "yy-mm" (any case) can pass,
        /// and it must also pass the calendar check.
        /// </summary>
        internal static bool IsPictureEvidencedYearMonthFormat(string formatValue)
        {
            return formatValue != null
                && MeasuredYearMonthPictures.Contains(formatValue.Trim('\''))
                && IsPictureEvidencedCalendarFormat(formatValue);
        }

        /// <summary>
        /// Hour and month must be present and minute absent. The year and day patterns are not
        /// consulted.
        /// </summary>
        internal static bool IsPictureEvidencedHourAndMonthFormat(string formatValue)
        {
            if (string.IsNullOrWhiteSpace(formatValue)
                || !IsTransformableDatetimeFormat(SqlType.Timestamp, formatValue))
            {
                return false;
            }

            var unquoted = formatValue.Trim('\'');
            var picture = BaseFormatTransformer.MaskQuotedText(unquoted);
            return TimestampTimeEvidenceElements[0].IsMatch(picture)
                && CalendarEvidenceElements[1].IsMatch(picture)
                && !TimestampTimeEvidenceElements[1].IsMatch(picture);
        }

        /// <summary>
        /// The calendar evidence check runs first. The fixed-width pattern then limits the picture
        /// to year, month and day tokens, B and separators.
        /// </summary>
        internal static bool IsFixedWidthCalendarPicture(string formatValue)
        {
            return formatValue != null
                && IsPictureEvidencedCalendarFormat(formatValue)
                && FixedWidthCalendarPicturePattern.IsMatch(formatValue.Trim('\''));
        }

        internal static bool IsNumericDisplayPicture(string formatValue)
        {
            return !string.IsNullOrWhiteSpace(formatValue)
                && NumericDisplayPicturePattern.IsMatch(formatValue.Trim('\''));
        }

        internal static bool IsColonGroupedDigitPicture(string formatValue)
        {
            return !string.IsNullOrWhiteSpace(formatValue)
                && ColonGroupedDigitPicturePattern.IsMatch(formatValue.Trim('\''));
        }

        /// <summary>
        /// "999" passes, while "9,999" and "99:99" fail.
        /// </summary>
        internal static bool IsDigitOnlyPicture(string formatValue)
        {
            return !string.IsNullOrWhiteSpace(formatValue)
                && DigitOnlyPicturePattern.IsMatch(formatValue.Trim('\''));
        }

        /// <summary>
        /// Re-wrapping in single quotes lets both X(10) and 'X(10)' match the quoted pattern.
        /// </summary>
        internal static bool IsCharacterDisplayOnlyPicture(string formatValue)
        {
            return !string.IsNullOrWhiteSpace(formatValue)
                && XFormatPattern.IsMatch($"'{formatValue.Trim('\'')}'");
        }

        internal static bool IsCharacterType(SqlType typeValue)
        {
            return CharacterTypes.Contains(typeValue);
        }

        /// <summary>
        /// The checks are tried in order and stop at the first true result.
        /// </summary>
        internal static bool IsPictureEvidencedDatetimeDisplayFormat(string formatValue)
        {
            return IsPictureEvidencedTimestampFormat(formatValue)
                || IsPictureEvidencedDateFormat(formatValue)
                || IsPictureEvidencedYearMonthFormat(formatValue);
        }

        /// <summary>
        /// True only when the picture parses to a non-null value whose display width exactly equals
        /// the target width.
        /// </summary>
        internal static bool IsPictureEvidencedFixedWidthNumericFormat(
            string formatValue,
            int stringTargetWidth)
        {
            var picture = TdNumericPicture.Parse(formatValue);
            return picture != null && picture.DisplayWidth == stringTargetWidth;
        }

        internal static bool IsUndelimitedNumericDatePicture(string formatValue)
        {
            if (string.IsNullOrWhiteSpace(formatValue))
            {
                return false;
            }

            return UndelimitedNumericDatePicturePattern.IsMatch(formatValue.Trim('\''));
        }

        /// <summary>
        /// The whole unquoted picture must be a key of the inline mappings; a picture that merely
        /// contains such an element does not match.
        /// </summary>
        internal static bool IsPictureEvidencedWeekdayNameFormat(string formatValue)
        {
            if (string.IsNullOrWhiteSpace(formatValue))
            {
                return false;
            }

            var unquoted = formatValue.Trim('\'');
            return ToCharDatetimeFormatProvider.FormatElementsToInlineMappings
                .ContainsKey(unquoted);
        }

        internal static bool IsNumericType(SqlType typeValue)
        {
            return CastSpecificationUtils.IsTypeNumeric(typeValue);
        }

        /// <summary>
        /// Returns the same pair when it is transformable and null otherwise, so callers can chain
        /// it on a resolver result.
        /// </summary>
        internal static (string FormatValue, SqlType TypeValue)? FilterTransformableDatetimeFormat(
            (string FormatValue, SqlType TypeValue)? formatInfo)
        {
            if (formatInfo == null)
            {
                return null;
            }

            var (formatValue, typeValue) = formatInfo.Value;
            return IsTransformableDatetimeFormat(typeValue, formatValue) ? formatInfo : null;
        }

        internal static (string FormatValue, SqlType TypeValue)? FilterNumericFormat(
            (string FormatValue, SqlType TypeValue)? formatInfo)
        {
            if (formatInfo == null)
            {
                return null;
            }

            return IsNumericType(formatInfo.Value.TypeValue) ? formatInfo : null;
        }

        /// <summary>
        /// The outer quotes are removed before conversion; a null format throws.
        /// </summary>
        internal static string ConvertNumericFormatToSnowflake(string teradataFormat)
        {
            return NumberFormatConvertUtils.Instance.ConvertNumberFormat(
                teradataFormat.Trim('\''));
        }

        /// <summary>
        /// True only for a literal whose text both starts and ends with a single quote; a missing
        /// literal or text gives false.
        /// </summary>
        internal static bool IsStringLiteral(SqlExpr expr)
        {
            return expr is SqlLiteralExpr literalExpr
                && literalExpr.Literal?.Text is string literalText
                && CommonUtils.StartsAndEndsWithSingleQuotes(literalText);
        }

        /// <summary>
        /// A qualified name yields only its rightmost part, and any other expression kind yields
        /// null.
        /// </summary>
        internal static string GetColumnNameText(SqlExpr expr)
        {
            return expr switch
            {
                SqlSingleNameExpr single => single.Name.Text,
                SqlQualifiedNameExpr qualified => qualified.Right.GetName(NameFormat.IncludeAll),
                SqlExprName name => name.GetName(NameFormat.IncludeAll),
                _ => null
            };
        }

        /// <summary>
        /// A missing context, resolver, table or column yields null. The column name is matched
        /// case-insensitively, and the first match wins.
        /// </summary>
        internal static (string FormatValue, SqlType TypeValue)? ResolveFormatFromTableSymbol(
            string tableName,
            string columnName,
            ISymbolResolverContext ctx)
        {
            if (ctx?.SymbolResolver == null)
            {
                return null;
            }

            var tableSymbol = ctx.SymbolResolver.GetSymbol<TableSymbol>(tableName);
            var column = tableSymbol?.Symbols?
                .OfType<ColumnSymbol>()
                .FirstOrDefault(c =>
                    c.Name.Equals(columnName, StringComparison.OrdinalIgnoreCase));
            return ToFormatInfo(column);
        }

        /// <summary>
        /// The position counts only ColumnSymbol entries, so other symbol kinds do not shift it. An
        /// index past the last column yields null through ElementAtOrDefault.
        /// </summary>
        internal static (string FormatValue, SqlType TypeValue)? ResolveFormatByColumnIndex(
            string tableName,
            int columnIndex,
            ISymbolResolverContext ctx)
        {
            if (string.IsNullOrEmpty(tableName)
                || columnIndex < 0
                || ctx?.SymbolResolver == null)
            {
                return null;
            }

            var tableSymbol = ctx.SymbolResolver.GetSymbol<TableSymbol>(tableName);
            var columns = tableSymbol?.Symbols?.OfType<ColumnSymbol>();
            var column = columns?.ElementAtOrDefault(columnIndex);
            return ToFormatInfo(column);
        }

        /// <summary>
        /// Unlike the other resolvers, this one does not null-check ctx, so ctx must be non-null.
        /// </summary>
        internal static (string FormatValue, SqlType TypeValue)? ResolveFormatFromColumnExpression(
            SqlExpr columnExpr,
            ISymbolResolverContext ctx)
        {
            return ToFormatInfo(TdToSnowTransformationUtilities.GetColumnSymbol(
                ctx.SymbolResolver, columnExpr));
        }

        /// <summary>
        /// The format is transformed before the type is checked. For a non-datetime type the value
        /// expression is returned unchanged and the format is dropped. For a Date, the result is
        /// TO_DATE(value, transformed format).
        /// </summary>
        internal static SqlExpr BuildConversionFunction(SqlExpr valueExpr, string formatValue, SqlType typeValue)
        {
            var snowFormat = TransformToSnowflakeFormat(formatValue);
            var functionName = GetConversionFunctionName(typeValue);

            if (functionName == null)
            {
                return valueExpr;
            }

            return CreateFunctionCall(functionName, valueExpr, snowFormat);
        }

        private static string GetConversionFunctionName(SqlType typeValue)
        {
            return typeValue switch
            {
                SqlType.Date => "TO_DATE",
                SqlType.Timestamp or SqlType.Timestamp_LTZ or SqlType.Timestamptz => "TO_TIMESTAMP",
                SqlType.Time or SqlType.Timetz => "TO_TIME",
                _ => null
            };
        }

        /// <summary>
        /// A column with no format or no type gives null, the same result as a column that was not
        /// found.
        /// </summary>
        private static (string FormatValue, SqlType TypeValue)? ToFormatInfo(ColumnSymbol col)
        {
            if (col == null
                || string.IsNullOrEmpty(col.ColumnFormatValue)
                || col.Type == null)
            {
                return null;
            }

            return (col.ColumnFormatValue, col.Type.Value);
        }

        /// <summary>
        /// Builds name(value, format). The format text becomes the literal as given, so it must
        /// already carry its quotes.
        /// </summary>
        private static SqlExpr CreateFunctionCall(
            string functionName,
            SqlExpr valueExpr,
            string formatLiteral)
        {
            var argList = Sql.ArgumentList(new SqlArgumentBase[]
            {
                Sql.Argument(valueExpr),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(formatLiteral)))
            });

            return Sql.FunctionExpr(
                Sql.SingleNameExpr(functionName),
                argList);
        }

        /// <summary>
        /// Uses the same provider as IsTransformableDatetimeFormat, so a picture that passed that
        /// check uses the same element table here.
        /// </summary>
        private static string TransformToSnowflakeFormat(string formatValue)
        {
            return BaseFormatTransformer.TransformFormat(formatValue, DatetimeFormatProvider, true);
        }
    }
}
