/*
 * Parses a Teradata numeric FORMAT picture into an equivalent Snowflake TO_VARCHAR format, plus
 * the widths and flags a caller needs to render it. Parse upper-cases the text, ExpandRepeats
 * turns (n) repeat groups into plain characters, and Build scans the result once, mapping each
 * character and counting digit kinds. IsRenderable then rejects shapes outside the supported
 * subset. An unknown character, a misplaced symbol or a bad repeat makes Parse return null rather
 * than a partial result.
 */
using System;
using System.Text;

namespace Miberia.Snow.T12ToSnow.Utilities
{
    /// <summary>
    /// The supported Teradata numeric display-format subset.
    /// </summary>
    public sealed class TdNumericPicture
    {
        /// <summary>
        /// Bounds both a single repeat count and the combined total of integer and fraction digit
        /// positions.
        /// </summary>
        private const int MaximumDigitPositions = 38;
        private const char ZeroFilledDigit = '9';
        private const char SuppressedDigit = 'Z';
        private const char SignOrSuppressedDigit = '-';
        private const char BlankSeparator = 'B';
        private const char CommaSeparator = ',';
        private const char DecimalPoint = '.';
        private const char ColonSeparator = ':';
        private const char RepeatOpen = '(';
        private const char RepeatClose = ')';
        /// <summary>
        /// The digit symbols swap roles: Teradata 9 (zero-filled) becomes Snowflake 0, and Teradata
        /// Z (suppressed) becomes Snowflake 9.
        /// </summary>
        private const char SnowflakeZeroFilledDigit = '0';
        private const char SnowflakeSuppressedDigit = '9';
        private const char SnowflakeGroupSeparator = ',';

        private TdNumericPicture(
            string snowflakeFormat,
            int displayWidth,
            int integerDigits,
            int fractionDigits,
            bool hasSignPosition,
            bool hasBlankSeparators,
            bool isSignedZeroFilledInteger)
        {
            SnowflakeFormat = snowflakeFormat;
            DisplayWidth = displayWidth;
            IntegerDigits = integerDigits;
            FractionDigits = fractionDigits;
            HasSignPosition = hasSignPosition;
            HasBlankSeparators = hasBlankSeparators;
            IsSignedZeroFilledInteger = isSignedZeroFilledInteger;
        }

        /// <summary>Gets the equivalent Snowflake <c>TO_VARCHAR</c> format.</summary>
        public string SnowflakeFormat { get; }

        /// <summary>Gets the rendered width.</summary>
        public int DisplayWidth { get; }

        /// <summary>Gets the number of digit positions before the decimal point.</summary>
        public int IntegerDigits { get; }

        /// <summary>Gets the number of digit positions after the decimal point.</summary>
        public int FractionDigits { get; }

        /// <summary>
        /// HasSignPosition is true when the picture starts with at least one '-'.
        /// IsSignedZeroFilledInteger is true only for a single '-' followed solely by 9s, such as
        /// -999.
        /// </summary>
        public bool HasSignPosition { get; }
        public bool HasBlankSeparators { get; }
        public bool IsSignedZeroFilledInteger { get; }

        public static TdNumericPicture? Parse(string? picture)
        {
            if (string.IsNullOrWhiteSpace(picture))
            {
                return null;
            }

            var expanded = ExpandRepeats(picture!.ToUpperInvariant());
            return expanded == null ? null : Build(expanded);
        }

        private static string? ExpandRepeats(string picture)
        {
            var output = new StringBuilder();
            for (var index = 0; index < picture.Length; index++)
            {
                var current = picture[index];
                if (current != RepeatOpen)
                {
                    output.Append(current);
                    continue;
                }

                // A (n) group repeats a character n times in total, with n from 1 to 38; a missing
                // ')' or a non-numeric count rejects the picture.
                var close = picture.IndexOf(RepeatClose, index + 1);
                if (close < 0
                    || !int.TryParse(picture.Substring(index + 1, close - index - 1), out var repeat)
                    || repeat < 1 || repeat > MaximumDigitPositions)
                {
                    return null;
                }

                // After other text, (n) repeats the previous character by adding n-1 copies, so
                // 9(3) gives 999. At the start it repeats the character after ')' n times, so (3)9
                // also gives 999. A leading group with nothing after it fails.
                if (output.Length > 0)
                {
                    output.Append(output[output.Length - 1], repeat - 1);
                    index = close;
                }
                else if (close + 1 < picture.Length)
                {
                    output.Append(picture[close + 1], repeat);
                    index = close + 1;
                }
                else
                {
                    return null;
                }
            }

            return output.ToString();
        }

        private static TdNumericPicture? Build(string expanded)
        {
            var snowflakeFormat = new StringBuilder();
            var zeroFilledDigits = 0;
            var suppressedDigits = 0;
            var scaleDigits = 0;
            var fractionDigits = 0;
            var signPositions = 0;
            var possibleSignPositions = 0;
            var blankSeparators = 0;
            var commaSeparators = 0;
            var seenDecimalPoint = false;

            // The guards enforce order: leading '-' signs, then Z, then 9 before the decimal
            // point, and only 9 or Z after it. A symbol out of that order, a second '.', or a
            // separator after '.' falls to default and fails.
            foreach (var character in expanded)
            {
                switch (character)
                {
                    case SignOrSuppressedDigit when !seenDecimalPoint && suppressedDigits == 0 && scaleDigits == 0:
                        // The first '-' is a sign position and produces no output. Each further
                        // '-' is a digit counted in zeroFilledDigits and written as Snowflake 9,
                        // so --9 gives 90 with one sign position.
                        possibleSignPositions++;
                        if (possibleSignPositions > 1)
                        {
                            zeroFilledDigits++;
                            snowflakeFormat.Append(SnowflakeSuppressedDigit);
                        }
                        break;
                    case SuppressedDigit when !seenDecimalPoint && scaleDigits == 0:
                        suppressedDigits++;
                        snowflakeFormat.Append(SnowflakeSuppressedDigit);
                        break;
                    case ZeroFilledDigit when !seenDecimalPoint:
                        scaleDigits++;
                        snowflakeFormat.Append(SnowflakeZeroFilledDigit);
                        break;
                    case ZeroFilledDigit:
                    case SuppressedDigit when seenDecimalPoint:
                        fractionDigits++;
                        snowflakeFormat.Append(SnowflakeZeroFilledDigit);
                        break;
                    case BlankSeparator when !seenDecimalPoint:
                        blankSeparators++;
                        snowflakeFormat.Append(SnowflakeGroupSeparator);
                        break;
                    case CommaSeparator when !seenDecimalPoint:
                        commaSeparators++;
                        snowflakeFormat.Append(SnowflakeGroupSeparator);
                        break;
                    case DecimalPoint when !seenDecimalPoint:
                        seenDecimalPoint = true;
                        snowflakeFormat.Append(DecimalPoint);
                        break;
                    // Colons are copied through wherever they appear and count only toward
                    // DisplayWidth.
                    case ColonSeparator:
                        snowflakeFormat.Append(ColonSeparator);
                        break;
                    default:
                        return null;
                }
            }

            // Example: -ZZ9.99 gives format 990.00, with three integer digits, two fraction digits
            // and a sign position.
            var integerDigits = suppressedDigits + zeroFilledDigits + scaleDigits;
            if (!IsRenderable(integerDigits, fractionDigits, scaleDigits, blankSeparators, commaSeparators, seenDecimalPoint))
            {
                return null;
            }

            // DisplayWidth counts every expanded character, including the sign, separators and
            // colons, so -ZZ9.99 has width 7.
            return new TdNumericPicture(
                snowflakeFormat.ToString(),
                expanded.Length,
                integerDigits,
                fractionDigits,
                possibleSignPositions > 0,
                blankSeparators > 0,
                possibleSignPositions == 1 && expanded.Length == scaleDigits + 1 && integerDigits == scaleDigits && !seenDecimalPoint);
        }

        private static bool IsRenderable(
            int integerDigits,
            int fractionDigits,
            int mandatoryIntegerDigits,
            int blankSeparators,
            int commaSeparators,
            bool hasDecimalPoint)
        {
            // At least one 9 must come before the decimal point, so ZZZ alone is rejected. A
            // decimal point needs at least one fraction digit, B and comma separators cannot be
            // mixed, and the digit total is capped at 38.
            if (integerDigits < 1 || mandatoryIntegerDigits < 1)
            {
                return false;
            }

            if (hasDecimalPoint && fractionDigits < 1)
            {
                return false;
            }

            if (blankSeparators > 0 && commaSeparators > 0)
            {
                return false;
            }

            return integerDigits + fractionDigits <= MaximumDigitPositions;
        }
    }
}
