/*
 * Rewrites a number format string into another element set through a fixed order of string steps.
 * ConvertNumberFormat upper-cases the format and expands repeat-count forms such as 9(5) or (5)9,
 * with an optional sign and a .9(n) fraction. It then maps basic characters, replaces '-', and
 * settles Z and 9 on each side of the decimal point. ConvertDefaultNumberFormat works apart from
 * that path and builds an FM format from a fixed run of 9s.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Miberia.Snow.T12ToSnow
{
    public class NumberFormatConvertUtils
    {
        /// <summary>
        /// Whole-string match of an optional sign, a digit count written as (n)9 or 9(n), and an
        /// optional .9(n) fraction; for example, +9(3).9(2) gives sign +, s_count 3 and f_count 2.
        /// </summary>
        private const string NumericPattern = @"^(?<sign>[+-])?(?:\((?<p_count>\d+)\)9|9\((?<s_count>\d+)\))(?:\.9\((?<f_count>\d+)\))?$";

        private static NumberFormatConvertUtils instance;

        /// <summary>
        /// Created on first access; the public constructor still allows separate instances.
        /// </summary>
        public static NumberFormatConvertUtils Instance => instance ??= new NumberFormatConvertUtils();

        public NumberFormatConvertUtils() { }

        private readonly List<KeyValuePair<string, string>> teradataFormatMap = new()
        {
            new KeyValuePair<string, string>("B", " "),
            new KeyValuePair<string, string>("+", "S")
        };

        public string ConvertNumberFormat(string originalFormat, bool isNumeric = true)
        {
            originalFormat = originalFormat.ToUpper();

            // Example: +9(3).9(2) expands to S999.99, keeps its 9s because the pattern matched,
            // and ends as S999.00 once the fraction's 9s become 0.
            var numericFormatMatchs = IsNumericFormat(originalFormat);
            if (numericFormatMatchs.Success)
            {
                originalFormat = ConvertNumericFormat(numericFormatMatchs);
            }

            // Only a format that did not match the pattern has 9 turned into 0 here; expanded
            // counts keep their 9s.
            originalFormat = ConvertBasicFormatCharacters(originalFormat, !numericFormatMatchs.Success);
            originalFormat = ReplaceMinusSign(originalFormat, isNumeric);

            return GetConvertedFormat(originalFormat);
        }

        public static string ConvertDefaultNumberFormat(string originalFormat)
        {
            // Text after the first '.' is kept as the fraction: 999.99 gives the FM prefix
            // followed by .99, and a format without '.' gives the prefix alone.
            var split = originalFormat.Split('.');
            if (split.Length <= 1)
            {
                return "FM9999999999999999999";
            }

            return "FM9999999999999999999." + split[1];
        }

        public static Match IsNumericFormat(string format) =>
            Regex.Match(format, NumericPattern);

        private static string GetConvertedFormat(string originalFormat)
        {
            if (!originalFormat.Contains('.'))
            {
                return originalFormat.Replace('Z', '9');
            }

            return ConvertDecimalFormat(originalFormat);
        }

        private static string ReplaceMinusSign(string format, bool isNumeric)
        {
            // A '-' becomes the digit 9 for numeric use, otherwise the MI element.
            var replacementValue = isNumeric ? "9" : "MI";
            return format.Replace("-", replacementValue);
        }

        private static string ConvertDecimalFormat(string format)
        {
            var split = format.Split('.');
            // Z becomes 9 before the point and 0 after it, and fraction 9s also become 0. Through
            // ConvertNumberFormat, ZZ9.99 has already become ZZ0.00 by this point and ends as
            // 990.00.
            string integerPart = split[0].Replace('Z', '9');
            string decimalPart = split[1]?.Replace('Z', '0');

            decimalPart = decimalPart?.Replace('9', '0');

            return integerPart + "." + decimalPart;
        }

        private static string ConvertNumericFormat(Match match)
        {
            var stringBuilder = new StringBuilder();

            if (match.Groups["sign"].Success)
            {
                stringBuilder.Append('S');
            }

            int digitCount = match.Groups["p_count"].Success
                ? int.Parse(match.Groups["p_count"].Value)
                : match.Groups["s_count"].Success
                    ? int.Parse(match.Groups["s_count"].Value)
                    : 0;

            stringBuilder.Append(new string('9', digitCount));

            if (match.Groups["f_count"].Success)
            {
                stringBuilder.Append('.');
                stringBuilder.Append(new string('9', int.Parse(match.Groups["f_count"].Value)));
            }

            return stringBuilder.ToString();
        }

        private string ConvertBasicFormatCharacters(string format, bool shouldTransformDigitFormat)
        {
            if (shouldTransformDigitFormat)
            {
                format = format.Replace('9', '0');
            }

            // Pairs apply in list order: B becomes a space and + becomes S.
            return teradataFormatMap.Aggregate(format, (current, pair) => current.Replace(pair.Key, pair.Value));
        }
    }
}
