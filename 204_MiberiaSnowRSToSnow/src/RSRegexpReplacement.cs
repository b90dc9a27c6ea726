/*
 * Rewrites the replacement argument of a function call from dollar group references to the
 * double-backslash form and reports what came of it. Rewrite takes the third argument, decodes its
 * quoted literal into characters paired with their source spelling, then scans it once, turning $N
 * and ${N} into \\N and collapsing escaped dollars. The result is an RSRegexpReplacement whose
 * LiteralText is filled only for the Rewritten outcome and holds the new value without surrounding
 * quotes.
 */
using System.Collections.Generic;
using System.Text;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.RSToSnow
{
    public readonly record struct RSRegexpReplacement(
        RSRegexpReplacementOutcome Outcome,
        string LiteralText)
    {
        public static RSRegexpReplacement Unchanged
            => new(RSRegexpReplacementOutcome.Unchanged, string.Empty);

        public static RSRegexpReplacement EscapedDollarBeforeDigit
            => new(RSRegexpReplacementOutcome.EscapedDollarBeforeDigit, string.Empty);

        public static RSRegexpReplacement Declined
            => new(RSRegexpReplacementOutcome.Declined, string.Empty);
    }

    public static class RSRegexpReplacementRewriter
    {
        public const int ReplacementIndex = 2;

        private const char Dollar = '$';
        private const char Backslash = '\\';
        private const char Quote = '\'';
        private const char OpenBrace = '{';
        private const char CloseBrace = '}';

        public static RSRegexpReplacement Rewrite(SqlFunctionExpr node)
        {
            var arguments = node.ArgumentList.Arguments;
            // Declined when there is no third argument, it is not a plain literal, or its text
            // cannot be decoded.
            if (arguments.Count <= ReplacementIndex
                || arguments[ReplacementIndex] is not SqlArgument { Expr: SqlLiteralExpr replacement }
                || !TryDecode(replacement.GetLiteral(LiteralFormat.Unquoted), out var value))
            {
                return RSRegexpReplacement.Declined;
            }

            var output = new StringBuilder();
            bool changed = false;
            bool activeGroup = false;
            int index = 0;

            while (index < value.Count)
            {
                char character = value[index].Value;
                char next = CharAt(value, index + 1);

                // \$ and $$ stand for one literal dollar. If a digit follows, the outcome is
                // EscapedDollarBeforeDigit instead, so '$$1' is never rewritten.
                if (character == Backslash && next == Dollar || character == Dollar && next == Dollar)
                {
                    if (char.IsAsciiDigit(CharAt(value, index + 2)))
                    {
                        return RSRegexpReplacement.EscapedDollarBeforeDigit;
                    }

                    AppendDollar(output);
                    changed = true;
                    index += 2;
                    continue;
                }

                // Any other backslash pair is copied as spelled, so the escaped character cannot
                // start a reference.
                if (character == Backslash && index + 1 < value.Count)
                {
                    output.Append(value[index].Spelling).Append(value[index + 1].Spelling);
                    index += 2;
                    continue;
                }

                // Only one digit is taken: '$1x' gives \\1x, while '$12' sets activeGroup and the
                // whole call is declined.
                if (character == Dollar && char.IsAsciiDigit(next))
                {
                    activeGroup |= char.IsAsciiDigit(CharAt(value, index + 2));
                    AppendGroupReference(output, next);
                    changed = true;
                    index += 2;
                    continue;
                }

                // ${N} with one digit and a closing brace becomes \\N. Otherwise only the dollar
                // is emitted and scanning resumes at the brace; two digits inside the brace set
                // activeGroup.
                if (character == Dollar && next == OpenBrace
                    && char.IsAsciiDigit(CharAt(value, index + 2)))
                {
                    if (CharAt(value, index + 3) == CloseBrace)
                    {
                        AppendGroupReference(output, CharAt(value, index + 2));
                        changed = true;
                        index += 4;
                        continue;
                    }

                    activeGroup |= char.IsAsciiDigit(CharAt(value, index + 3));
                    AppendDollar(output);
                    index++;
                    continue;
                }

                if (character == Dollar)
                {
                    AppendDollar(output);
                    index++;
                    continue;
                }

                output.Append(value[index].Spelling);
                index++;
            }

            // A multi-digit group anywhere overrides every other change made during the scan.
            if (activeGroup)
            {
                return RSRegexpReplacement.Declined;
            }

            return changed
                ? new RSRegexpReplacement(RSRegexpReplacementOutcome.Rewritten, output.ToString())
                : RSRegexpReplacement.Unchanged;
        }

        /// <summary>
        /// Fails unless the text starts and ends with a quote and every quote or backslash in the
        /// body starts a recognised escape; each escape becomes one character with its
        /// two-character spelling kept.
        /// </summary>
        private static bool TryDecode(string rawText, out List<ValueCharacter> value)
        {
            value = [];
            if (rawText.Length < 2 || rawText[0] != Quote || rawText[^1] != Quote)
            {
                return false;
            }

            string text = rawText[1..^1];
            for (int index = 0; index < text.Length; index++)
            {
                char character = text[index];
                if (character == Quote || character == Backslash)
                {
                    if (index + 1 >= text.Length || !IsDecodedEscape(character, text[index + 1]))
                    {
                        return false;
                    }

                    value.Add(new ValueCharacter(DecodeEscaped(text[index + 1]), text.Substring(index, 2)));
                    index++;
                    continue;
                }

                value.Add(new ValueCharacter(character, character.ToString()));
            }

            return true;
        }

        /// <summary>
        /// A quote may only escape a quote; a backslash may escape $, quote, backslash or one of b,
        /// f, n, r, t.
        /// </summary>
        private static bool IsDecodedEscape(char escape, char escaped)
        {
            return escape == Quote
                ? escaped == Quote
                : escaped is Dollar or Quote or Backslash or 'b' or 'f' or 'n' or 'r' or 't';
        }

        private static char DecodeEscaped(char escaped) => escaped switch
        {
            'b' => '\b',
            'f' => '\f',
            'n' => '\n',
            'r' => '\r',
            't' => '\t',
            _ => escaped,
        };

        /// <summary>
        /// Past the end returns '\0', so lookahead there never matches a dollar, digit or brace.
        /// </summary>
        private static char CharAt(List<ValueCharacter> value, int index)
            => index < value.Count ? value[index].Value : '\0';

        /// <summary>
        /// A backslash goes before a dollar that would follow another dollar, so '$$$' becomes $\$
        /// rather than forming a new $$ pair.
        /// </summary>
        private static void AppendDollar(StringBuilder output)
        {
            if (output.Length > 0 && output[^1] == Dollar)
            {
                output.Append(Backslash);
            }

            output.Append(Dollar);
        }

        /// <summary>
        /// Writes two backslash characters, then the digit.
        /// </summary>
        private static void AppendGroupReference(StringBuilder output, char group)
        {
            output.Append(Backslash).Append(Backslash).Append(group);
        }

        private readonly record struct ValueCharacter(char Value, string Spelling);
    }
}
