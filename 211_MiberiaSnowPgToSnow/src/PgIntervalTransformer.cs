/*
 * Rewrites Postgres interval literal text into comma-separated unit lists, each returned as a new
 * SqlIntervalLiteral, or null when the shape isn't recognised. Three entry points try different
 * shapes: a bare decimal number of seconds, a run of unit terms such as years, months, days,
 * hours, minutes and seconds, and an hh:mm:ss time optionally preceded by such terms.
 * TryTransformHour reuses TryTransformDate for the part before the time, then checks the combined
 * text against a final pattern and adds an interval-format issue when it fails. TryTransformDate
 * passes each matched unit through ProcessIfSeconds.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Miberia.Snow.PgToSnow
{
    public static class PgIntervalTransformer
    {
        /// <summary>
        /// IgnorePatternWhitespace drops the layout spaces and newlines of the multi-line pattern,
        /// so every real space in these patterns must be written as \s.
        /// </summary>
        private const RegexOptions FormatOpts = RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase;

        /// <summary>
        /// Example: '01:02:03.5' captures hour 01, minutes 02, seconds 03 and mseconds .5.
        /// </summary>
        private const string HourRegex = @"(?<hour>\d+)\s*:\s*(?<minutes>\d+)\s*:\s*(?<seconds>\d+)(?<mseconds>\s*.\s*\d+)?";
        /// <summary>
        /// No whitespace is allowed before "second". Example: '1.5seconds' gives seconds 1 and
        /// mseconds 5; decimal digits beyond the third match \d* and are dropped.
        /// </summary>
        private const string SecondRegex = @"(?<seconds>\d+)\.?(?<mseconds>\d{1,3})?\d*second[s]?";
        /// <summary>
        /// Units must appear in this fixed order, each at most once. The lookahead makes a match
        /// start only where a number is followed by a unit letter. Example: '2 years 3 mons' fills
        /// YEAR with '2 years' and MONTH with '3 mons'.
        /// </summary>
        private const string RegexIntervalFullDate = @"(?=\d+\s*(y[a-z]*?|mon[a-z]*?|d[a-z]*?|h[a-z]*?|min[a-z]*?|s[a-z]*?))
                   (?<YEAR>\d+\s*y[a-z]*)?\s*
                   (?<MONTH>\d+\s*mon[a-z]*)?\s*
                   (?<DAY>\d+\s*d(ays|ay)?)?\s*
                   (?<HOUR>\d+\s*h[a-z]*)?\s*
                   (?<MINUTES>\d+\s*m[a-z]*)?\s*
                   (?<SECOND>\d+(\.\d{1,3}\d*)?\s*s[a-z]*)?";

        /// <summary>
        /// Items of the form 'number word' separated by commas, e.g. '2 years, 1 hour, 2 minutes'.
        /// </summary>
        private const string AfterTranformationValidation = @"\d+\s*\w+\s*(,\s*\d+\s*\w+)*";

        #region PUBLIC

        // Regex for situations of 2 years 3 mons
        public static SqlIntervalLiteral TryTransformDateWithOutCommas(string originalLiteral)
        {
            // Null and empty both mean the text was not recognised. Returning null lets the caller
            // try the next shape.
            string transformedLiteral = TryTransformDate(originalLiteral);
            if (!string.IsNullOrEmpty(transformedLiteral))
            {
                return Sql.IntervalLiteral(Sql.Literal(transformedLiteral), null, null);
            }

            return null;
        }
        /// <summary>
        /// Returns the input unchanged when it has no seconds term written without a space.
        /// Otherwise it returns only the rebuilt seconds text, dropping anything around the match.
        /// </summary>
        static string ProcessIfSeconds(string literal)
        {
            Regex HOUR = new Regex(SecondRegex, FormatOpts);

            Match m = HOUR.Match(literal);

            if (!m.Success)
                return literal;

            string transformedLiteral = string.Empty;

            if (m.Groups.TryGetValue("seconds", out var gseconds) && !string.IsNullOrEmpty(gseconds.Value))
            {
                transformedLiteral = gseconds.Value.Replace(" ", string.Empty) + " seconds";
            }
            if (m.Groups.TryGetValue("mseconds", out var gmseconds) && !string.IsNullOrEmpty(gmseconds.Value))
            {
                // The fraction is padded to three digits: '5' becomes 500 ms and '05' becomes 050
                // ms. At most three digits are captured, so no truncation is needed.
                transformedLiteral += ", " + gmseconds.Value.Replace(" ", string.Empty).PadRight(3, '0') + " ms";
            }

            return transformedLiteral;
        }

        // Regex for situations of '2 years 3 mons 00:00:00'
        public static SqlIntervalLiteral TryTransformHour(string literal, IEwiProcessor ewiProcessor, PgToSnowContext ctx)
        {
            /*
            FOR THOSE ONES:
                '1 mon -1 days';
                '1 day - 1 minute'

            It will return null.
            */

            Regex HOUR = new Regex(HourRegex, FormatOpts);
            // The first time found anywhere in the text is used. Text without one gives null,
            // which PgIntervalLiteralReplacer turns into an IntervalFormatWithoutAutomaticFix
            // decoration.
            Match m = HOUR.Match(literal);

            if (!m.Success)
                return null;

            // Digits are kept as written, so '01:02:03' yields '01 hour, 02 minutes, 03 seconds'.
            string[] directGroups = new string[] { "hour", "minutes", "seconds" };
            var stringList = new List<string>();

            foreach (string group in directGroups)
            {
                if (m.Groups.TryGetValue(group, out var g) && !string.IsNullOrEmpty(g.Value))
                {
                    stringList.Add(g.Value + " " + group);
                }
            }
            if (m.Groups.TryGetValue("mseconds", out var mseconds) && !string.IsNullOrEmpty(mseconds.Value))
            {
                // Only dots are removed, then the value is cut or padded to three digits: '.5'
                // gives 500 ms and '.123456' gives 123 ms.
                string pureValue = mseconds.Value.Replace(".", string.Empty);
                string limitedValue = pureValue.Length > 3 ? pureValue.Substring(0, 3) : pureValue.PadRight(3, '0');
                stringList.Add(limitedValue + " ms");
            }

            string hours = string.Join(", ", stringList);
            // The regex ran on the possibly quoted text. The quotes are trimmed only for the
            // comparisons and the rebuilding below.
            string originalLiteralWithoutQuotes = literal.Trim('\'');

            // A literal that is nothing but the time needs no date handling.
            if (m.Value == originalLiteralWithoutQuotes)
            {
                return Sql.IntervalLiteral(Sql.Literal(hours), null, null);
            }

            // Fallback used when the text outside the time is not a recognised run of units: the
            // time is swapped in place, leaving the rest as written.
            string initialTransformation = originalLiteralWithoutQuotes.Replace(m.Value, ", " + hours);
            string dateValue = originalLiteralWithoutQuotes.Replace(m.Value, string.Empty);
            // Example: '2 years 3 mons 01:02:03' leaves '2 years 3 mons ', which becomes '2 years,
            // 3 mons', giving '2 years, 3 mons, 01 hour, 02 minutes, 03 seconds'.
            dateValue = TryTransformDate(dateValue);

            if (!string.IsNullOrEmpty(dateValue))
            {
                initialTransformation = (dateValue + ", " + hours).Trim(' ');
            }

            var result = Sql.IntervalLiteral(Sql.Literal(initialTransformation), null, null);

            Regex afterTranformation = new Regex(AfterTranformationValidation, FormatOpts);
            m = afterTranformation.Match(initialTransformation);

            // Group 0 is the full match, so this accepts the result only when the pattern covers
            // the entire text.
            if (m.Success)
            {
                foreach (var group in m.Groups)
                {
                    if (((Group)group).Value == initialTransformation)
                    {
                        return result;
                    }
                }
            }

            // Failing the check doesn't discard the rewrite: the caller still receives it,
            // carrying this decoration.
            ewiProcessor.AddEwiDecoration(result, ctx, IssueName.IntervalFormatWithoutAutomaticFix, CommentPos.Right, "INTERVAL FORMAT");

            return result;
        }
        #endregion

        #region PRIVATE

        /// <summary>
        /// Shared emitter for building the interval and string literal nodes.
        /// </summary>
        private static SqlEmit Sql = SqlEmit.Instance;

        private static string TryTransformDate(string originalLiteral)
        {
            Regex FULLDATE = new Regex(RegexIntervalFullDate, FormatOpts);
            Match m = FULLDATE.Match(originalLiteral);

            // Whole-text rule: any leftover, as in '1 mon -1 days', where the match stops at '1
            // mon ', makes the match shorter than the text and gives null. An empty text passes
            // and yields an empty result, which callers treat like null.
            if (m.Value != originalLiteral.Trim('\''))
                return null;

            string transformedLiteral = string.Empty;

            foreach (Group group in m.Groups)
            {
                // Numbered groups (the whole match and the unnamed inner groups) are skipped by
                // their names, so only named unit groups that captured text are joined, e.g. '2
                // years, 3 mons'.
                if (!int.TryParse(group.Name, out _) && !string.IsNullOrEmpty(group.Value))
                {
                    // Only a seconds term written without a space, e.g. '1.5seconds', is
                    // rewritten; '1.5 seconds' passes through unchanged.
                    string currentString = ProcessIfSeconds(group.Value);
                    if (string.IsNullOrEmpty(transformedLiteral))
                    {
                        transformedLiteral += currentString;
                    }
                    else
                    {
                        transformedLiteral = transformedLiteral + ", " + currentString;
                    }
                }
            }

            return transformedLiteral;
        }

        public static SqlIntervalLiteral TryTransformSimpleSeconds(string literal)
        {
            var literalParts = LiteralEmitterUtils.RemoveQuotes(literal).Split('.');

            // Accepts only text that parses as a number and has exactly one dot, e.g. '1.5' gives
            // "1 seconds, 500 ms"; whole numbers return null.
            if (!float.TryParse(LiteralEmitterUtils.RemoveQuotes(literal), out _) || literalParts.Length != 2)
                return null;

            // The fraction is truncated or padded to three digits: '2.25' gives 250 ms and
            // '2.12345' gives 123 ms.
            string milisecond = literalParts[1].Length > 3 ? literalParts[1].Substring(0, 3) : literalParts[1].PadRight(3, '0');

            // The integer part is kept as written, so '007.5' gives '007 seconds, 500 ms'.
            string literalTransformed = literalParts[0] + " seconds, " + milisecond + " ms";

            return Sql.IntervalLiteral(Sql.Literal(literalTransformed), null, null);
        }
        #endregion
    }
}
