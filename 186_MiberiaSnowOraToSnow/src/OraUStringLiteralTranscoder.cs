using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Transcodes an Oracle <c>U'...'</c> UTF-16 literal into the body of an equivalent Snowflake string literal.
    ///
    /// The body is decoded into code units: a doubled quote, a doubled backslash, or a backslash followed by four hex
    /// digits. Escaped control characters and dollar signs are re-emitted as <c>\uXXXX</c> with the digits copied from
    /// the Oracle source; every other character is emitted as is, with quotes and backslashes doubled.
    ///
    /// Refuses when the body carries an unknown escape sequence or an unpaired surrogate code unit.
    /// </summary>
    public static class OraUStringLiteralTranscoder
    {
        private const char Quote = '\'';
        private const char Backslash = '\\';
        private const char Dollar = '$';
        private const int HexDigitCount = 4;

        /// <param name="literalText">The literal exactly as written, sigil included — e.g. <c>U'\D83D\DE00'</c>.</param>
        /// <returns>True and the Snowflake body when the body decodes and has only paired surrogates; false otherwise.</returns>
        public static bool TryTranscode(string literalText, out string snowflakeBody)
        {
            snowflakeBody = string.Empty;

            // Everything before the first quote, such as the U sigil, is dropped. The body runs to
            // the last quote, so U'ab''c' gives ab''c.
            string body = Body(literalText);
            if (body is null)
            {
                return false;
            }

            List<DecodedUnit> units = Decode(body);
            // Decode failure and unpaired surrogates are both refused, and the out value stays
            // empty.
            if (units is null || !HasOnlyPairedSurrogates(units))
            {
                return false;
            }

            snowflakeBody = Encode(units);
            return true;
        }

        /// <summary>The body between the outermost quotes.</summary>
        private static string Body(string literalText)
        {
            if (literalText is null)
            {
                return null;
            }

            int open = literalText.IndexOf(Quote);
            int close = literalText.LastIndexOf(Quote);
            if (open < 0 || close <= open)
            {
                return null;
            }

            return literalText.Substring(open + 1, close - open - 1);
        }

        /// <summary>Walks the body once, decoding each escape to a code unit and copying each other character as is.</summary>
        private static List<DecodedUnit> Decode(string body)
        {
            var units = new List<DecodedUnit>(body.Length);

            int index = 0;
            while (index < body.Length)
            {
                char current = body[index];

                if (current == Quote)
                {
                    // A quote inside the body must be doubled.
                    if (index + 1 >= body.Length || body[index + 1] != Quote)
                    {
                        return null;
                    }

                    units.Add(new DecodedUnit(Quote));
                    index += 2;
                    continue;
                }

                if (current != Backslash)
                {
                    units.Add(new DecodedUnit(current));
                    index++;
                    continue;
                }

                // A backslash is either doubled or followed by four hex digits; anything else is refused.
                if (index + 1 < body.Length && body[index + 1] == Backslash)
                {
                    units.Add(new DecodedUnit(Backslash));
                    index += 2;
                }
                else if (index + HexDigitCount < body.Length &&
                    ushort.TryParse(body.AsSpan(index + 1, HexDigitCount), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out ushort codeUnit))
                {
                    // The digits are kept as written, so an escape such as \0024 can be re-emitted
                    // verbatim.
                    units.Add(new DecodedUnit(Convert.ToChar(codeUnit), body.Substring(index + 1, HexDigitCount)));
                    index += 1 + HexDigitCount;
                }
                else
                {
                    return null;
                }
            }

            return units;
        }

        /// <summary>
        /// True when every high surrogate is immediately followed by a low surrogate and no low surrogate appears
        /// alone.
        /// </summary>
        private static bool HasOnlyPairedSurrogates(List<DecodedUnit> units)
        {
            int index = 0;
            while (index < units.Count)
            {
                char value = units[index].Value;

                if (char.IsHighSurrogate(value))
                {
                    // A high surrogate must be directly followed by a low one. For example
                    // \D83D\DE00 passes, and \D83D on its own fails.
                    if (index + 1 >= units.Count || !char.IsLowSurrogate(units[index + 1].Value))
                    {
                        return false;
                    }

                    index += 2;
                    continue;
                }

                if (char.IsLowSurrogate(value))
                {
                    // A low surrogate reached here has no preceding high surrogate.
                    return false;
                }

                index++;
            }

            return true;
        }

        /// <summary>Re-emits the decoded sequence. Escaped control characters and <c>$</c> stay escaped.</summary>
        private static string Encode(List<DecodedUnit> units)
        {
            var builder = new StringBuilder(units.Count);

            foreach ((char value, string escapeDigits) in units)
            {
                // Quotes and backslashes are doubled even when they came from an escape, so \0027
                // is emitted as ''.
                if (value == Quote)
                {
                    builder.Append(Quote).Append(Quote);
                }
                else if (value == Backslash)
                {
                    builder.Append(Backslash).Append(Backslash);
                }
                else if (escapeDigits is not null && (char.IsControl(value) || value == Dollar))
                {
                    // The escape digits are copied verbatim from the Oracle source.
                    builder.Append(Backslash).Append('u').Append(escapeDigits);
                }
                else
                {
                    builder.Append(value);
                }
            }

            return builder.ToString();
        }

        /// <param name="Value">The decoded code unit.</param>
        /// <param name="EscapeDigits">The four hex digits exactly as Oracle wrote them, or null for a literal character.</param>
        private readonly record struct DecodedUnit(char Value, string EscapeDigits = null);
    }
}
