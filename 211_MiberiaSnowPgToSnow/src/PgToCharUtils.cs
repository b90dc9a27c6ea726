/*
 * Shared helpers for the TO_CHAR and TO_DATE replacers that read and vet format strings.
 * GetLiteralExpr pulls the literal format from a two-argument call. IsInvalidFormat masks quoted
 * text and runs year, day, ISO and unsupported-element regex checks on the result.
 * TryTransformRedshiftDateTimeFormat rewrites a date format through FormatTransformer, but only
 * when the source language is RedShift and the rewritten format passes those same checks. Other
 * members test whether the first argument resolves to a numeric type, rebuild timestamp literal
 * arguments and read the format from the last argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Issues;
using SqlFunctionExpr = Miberia.AnsiSql.AST.SqlFunctionExpr;

namespace Miberia.Snow.PgToSnow
{
    public static class PgToCharUtils
    {
        private static SqlEmit Sql => SqlEmit.Instance;
        /// <summary>
        /// This provider is the default and is replaced only when the masked format contains a
        /// meridian marker.
        /// </summary>
        private static readonly PgParseDateFormatInformationProvider TwentyFourHourParseProvider = new PgParseDateFormatInformationProvider(true);
        private static readonly PgParseDateFormatInformationProvider TwelveHourParseProvider = new PgParseDateFormatInformationProvider(false);
        /// <summary>
        /// Matches AM or PM as whole words, or A.M. and P.M., in any case. Example: "HH12:MI AM"
        /// matches, "HH24:MI" does not, and the word boundaries keep "AMOUNT" from matching.
        /// </summary>
        private static readonly Regex MeridianFormatRegex = new Regex(@"\bAM\b|\bPM\b|A\.M\.|P\.M\.", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// All the supported formats for TO_DATE/TO_CHAR can be found here: https://docs.snowflake.com/en/sql-reference/functions-conversion#date-and-time-formats-in-conversion-functions
        /// </summary>
        private static HashSet<string> UnsupportedFormats { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "DDD",
            "DAY",
            "FM",
            "FX",
            "TM",
            "TH",
            "SP",
            "SSSS",
            "SSS",
            "CC",
            "HH",
            "MONTH",
            "MS",
            "BC",
            "AD",
            "B.C.",
            "A.D.",
            "A.M.",
            "P.M.",
            "Y,YYY",
            "RM",
            "W",
            "WW",
            "TZ",
            "J",
            "OF",
            "US",
            "Q",
        };

        /// <summary>
        /// A resolved first-argument type found in this set makes TO_CHAR use the numeric format
        /// provider.
        /// </summary>
        private static HashSet<SqlType> NumericTypes { get; } = new HashSet<SqlType>
        {
            SqlType.Int,
            (SqlType)PgType.Int2,
            (SqlType)PgType.Int4,
            SqlType.Int8,
            SqlType.Byteint,
            SqlType.Smallint,
            SqlType.Integer,
            SqlType.Bigint,
            SqlType.Bigint,
            SqlType.Decimal,
            SqlType.Numeric,
        };

        /// <summary>
        /// Extracts the format literal from the second argument of TO_CHAR or TO_DATE functions
        /// </summary>
        public static string GetLiteralExpr(SqlFunctionExpr node)
        {
            // Any other shape, such as three arguments or a column as the format, yields an empty
            // string.
            if (node.ArgumentList.Arguments.Count == 2
               && node.ArgumentList.Arguments[1] is SqlArgument argument
               && argument.Expr is SqlLiteralExpr literal)
            {
                // Quotes are stripped, so 'YYYY-MM-DD' becomes YYYY-MM-DD before any pattern
                // check.
                return literal.Literal.Text.RemoveQuotes();
            }

            return string.Empty;
        }

        public static bool IsInvalidFormat(SqlFunctionExpr node)
        {
            return IsInvalidFormat(GetLiteralExpr(node));
        }

        private static bool IsInvalidFormat(string literal)
        {
            // The patterns run on the masked form, and a match from any single check makes the
            // whole format invalid.
            var maskedLiteral = FormatTransformer.MaskQuotedText(literal);
            return IsInvalidYearFormat(maskedLiteral)
                   || IsInvalidDayFormat(maskedLiteral)
                   || IsInvalidISOFormat(maskedLiteral)
                   || IsUnsupportedFormat(maskedLiteral);
        }

        public static bool TryTransformRedshiftDateTimeFormat(
            SqlFunctionExpr node,
            PgToSnowContext context,
            out SqlFunctionExpr transformed)
        {
            // On every false return the caller still gets the original node back.
            transformed = node;

            if (!TryGetRedshiftDateTimeFormat(GetLiteralExpr(node), context, out var snowflakeFormat))
            {
                return false;
            }

            // Index 1 is present here, because a non-empty format from GetLiteralExpr means the
            // call had exactly two arguments.
            var arguments = node.ArgumentList.Arguments.ToList();
            arguments[1] = Sql.Argument(Sql.LiteralExpr(snowflakeFormat));
            // Only the format argument is replaced; the first argument is reused as is.
            transformed = node.Copy(null, Sql.ArgumentList(arguments), context);
            return true;
        }

        private static bool TryGetRedshiftDateTimeFormat(string sourceFormat, PgToSnowContext context, out string snowflakeFormat)
        {
            snowflakeFormat = sourceFormat;

            // An empty format, or a source language other than RedShift (compared
            // case-insensitively), returns false before any work is done.
            if (string.IsNullOrEmpty(sourceFormat)
                || !string.Equals(context.SourceLanguage, "RedShift", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            var maskedFormat = FormatTransformer.MaskQuotedText(sourceFormat);
            // Example: "HH:MI PM" contains a meridian marker and gets the twelve-hour provider;
            // "HH24:MI" keeps the default.
            var provider = TwentyFourHourParseProvider;
            if (MeridianFormatRegex.IsMatch(maskedFormat))
            {
                provider = TwelveHourParseProvider;
            }

            // The transform is given the unmasked source format; masking only decides which
            // provider is used.
            snowflakeFormat = FormatTransformer.TransformFormat(sourceFormat, provider);
            // True only when the rewritten format passes the validity checks and actually differs
            // from the source. An unchanged result returns false, so callers keep their original
            // node.
            return !IsInvalidFormat(snowflakeFormat)
                   && !string.Equals(sourceFormat, snowflakeFormat, StringComparison.Ordinal);
        }

        public static SqlExpr ExtractArgumentExprFromFunction(SqlFunctionExpr node, int position = 0)
        {
            // Returns null instead of throwing when the argument at the position isn't a
            // SqlArgument; the default position reads the first argument.
            if (!(node.ArgumentList.Arguments[position] is SqlArgument argument))
            {
                return null;
            }

            return argument.Expr;
        }

        public static bool IsFirstArgumentNumericType(
            SqlFunctionExpr node,
            PgToSnowContext context)
        {
            var firstArgument = ExtractArgumentExprFromFunction(node);

            var type = PgTypeSolver.Instance.GetType(
                firstArgument,
                key => context.SymbolResolver.GetSymbol(key));

            // An unresolved type gives null, which makes the check false.
            return type != null && NumericTypes.Contains(type.Value);
        }

        /// <summary>
        /// Matches invalid formats with the following rules:
        /// y or yyy not followed by y.
        /// y not preceded by y or d unless preceded by dy or dd (but not ddy).
        /// </summary>
        public static bool IsInvalidYearFormat(string literal)
        {
            // Example: in "YYYY" every candidate is either followed by y or preceded by y, so
            // nothing matches and the format is valid. "YYY" alone matches yyy at the start with
            // no y after it, so it is invalid.
            const string yearFormat = @"(((?<=(dy|dd))(?<!ddy))|(?<!(y|d)))(yyy|y)(?!y)";
            return Regex.IsMatch(literal, yearFormat, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Matches invalid formats with the following rules:
        /// d not preceded by d.
        /// d not followed by y or d.
        /// </summary>
        public static bool IsInvalidDayFormat(string literal)
        {
            // Example: "DD" passes, because the first d is followed by d and the second is
            // preceded by d. A lone d, as in "D-MM", matches and is invalid.
            const string dayFormat = @"(?<!d)d(?!(y|d))";
            return Regex.IsMatch(literal, dayFormat, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Matches invalid formats with the following rules:
        /// i not preceded by m.
        /// </summary>
        public static bool IsInvalidISOFormat(string literal)
        {
            // Example: "HH24:MI" passes because its i follows m, while "IYYY" matches at its
            // leading i.
            const string isoFormat = @"(?<!m)i";
            return Regex.IsMatch(literal, isoFormat, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Matches unsupported formats.
        /// </summary>
        public static bool IsUnsupportedFormat(string literal)
        {
            // Each set entry is used as a case-insensitive regex with a no-digit lookahead.
            // Example: "HH" flags "HH:MI" but not "HH24" or "HH12", where the pair is followed by
            // a digit.
            return UnsupportedFormats.Any(format => Regex.IsMatch(literal, format + @"(?!\d)", RegexOptions.IgnoreCase));
        }

        public static SqlFunctionExpr TranformSqlTimestampLiteralNode(
            SqlFunctionExpr node,
            PgToSnowContext ctx,
            SqlTimestampLiteral timestampLiteral)
        {
            // Only PgTimestampLiteral inputs are rebuilt; any other timestamp literal returns the
            // node unchanged.
            if (!(timestampLiteral is PgTimestampLiteral))
            {
                return node;
            }

            // The format is taken as the last argument, and the cast throws if that argument isn't
            // a SqlArgument.
            var format = (SqlArgument)node.ArgumentList.Arguments.Last;
            // The new list holds exactly two arguments: a timestamp literal built from the
            // original literal's text, then the untouched format argument.
            var argumentList = Sql.ArgumentList(new List<SqlArgumentBase>{
                    Sql.Argument(Sql.TimestampLiteral(timestampLiteral.Literal)),
                    format,
                });

            // The copy keeps the function and swaps only its argument list.
            return node.Copy(null, argumentList);

        }


        /// <summary>
        /// Extracts the string within single quotes from the given TO_CHAR function node.
        /// </summary>
        /// <param name="node">The SqlFunctionExpr representing the TO_CHAR function.</param>
        /// <returns>
        /// The format passed to the TO_CHAR.
        /// </returns>
        public static string ExtractFormat(SqlFunctionExpr node)
        {
            //format used always last parameter
            return FunctionArgumentUtils.ExtractLiteralArgument(node, node.ArgumentList.Arguments.Count-1);
        }
    }
}
