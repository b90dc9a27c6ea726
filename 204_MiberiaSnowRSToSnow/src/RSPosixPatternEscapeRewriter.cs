/*
 * Takes a single-quoted SQL literal holding a POSIX pattern, decodes it into characters that keep
 * their source spelling, and re-emits it with each backslash-y pair outside a bracket expression
 * reduced to the y. Decoding folds each doubled quote or doubled backslash into one pattern
 * character, so re-emitting with the stored spelling keeps the literal's escaping intact. Bracket
 * expressions go through a separate scanner, because inside them backslashes and [: :] classes
 * follow other rules. On any input the scanners cannot read, TryRewrite returns false and hands
 * back the text unchanged.
 */
using System.Collections.Generic;
using System.Text;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Rewrites the deprecated Redshift <c>\y</c> POSIX-pattern escape. <c>\y</c> remains literal <c>y</c>.
    /// </summary>
    public static class RSPosixPatternEscapeRewriter
    {
        private const char Quote = '\'';
        private const char Backslash = '\\';
        private const char LiteralEscapeLetter = 'y';
        private const char BracketOpen = '[';
        private const char BracketClose = ']';
        private const char BracketNegation = '^';
        private const char CharacterClassDelimiter = ':';
        private const char CollatingElementDelimiter = '.';
        private const char EquivalenceClassDelimiter = '=';

        /// <summary>
        /// Example: the literal '\\y' decodes to a backslash (spelled as two) and y; the pair is
        /// found, the backslash is dropped, and the result is 'y'. A pattern with no backslash-y
        /// also returns false.
        /// </summary>
        public static bool TryRewrite(string literalText, out string rewrittenText)
        {
            rewrittenText = literalText;
            List<PatternCharacter>? pattern = DecodeLiteral(literalText);
            if (pattern is null)
            {
                return false;
            }

            var output = new StringBuilder(literalText.Length + 2);
            output.Append(Quote);
            bool hasDeprecatedEscape = false;
            int index = 0;

            while (index < pattern.Count)
            {
                char character = pattern[index].Value;
                if (character == BracketOpen)
                {
                    index = AppendBracketExpression(pattern, index, output, ref hasDeprecatedEscape);
                    if (index < 0)
                    {
                        return false;
                    }

                    continue;
                }

                // A backslash is always consumed together with the next character, so an escaped
                // bracket never opens a bracket expression, and a trailing lone backslash
                // declines.
                if (character == Backslash)
                {
                    if (index + 1 >= pattern.Count)
                    {
                        return false;
                    }

                    // Only the backslash is left out; the escaped character itself is appended
                    // below in both cases.
                    if (pattern[index + 1].Value == LiteralEscapeLetter)
                    {
                        hasDeprecatedEscape = true;
                    }
                    else
                    {
                        output.Append(pattern[index].Text);
                    }

                    output.Append(pattern[index + 1].Text);
                    index += 2;
                    continue;
                }

                output.Append(pattern[index].Text);
                index++;
            }

            // Patterns without the deprecated escape are declined even though output was built, so
            // the caller keeps the original literal.
            if (!hasDeprecatedEscape)
            {
                return false;
            }

            rewrittenText = output.Append(Quote).ToString();
            return true;
        }

        /// <summary>
        /// Returns the index just past the closing bracket, or -1 when the bracket never closes or
        /// holds something not handled. A ^ right after the opening bracket, and then a ] right
        /// after that, are copied as members rather than taken as the end.
        /// </summary>
        private static int AppendBracketExpression(
            List<PatternCharacter> pattern, int index, StringBuilder output, ref bool rewritten)
        {
            output.Append(pattern[index].Text);
            index++;

            if (index < pattern.Count && pattern[index].Value == BracketNegation)
            {
                output.Append(pattern[index].Text);
                index++;
            }

            if (index < pattern.Count && pattern[index].Value == BracketClose)
            {
                output.Append(pattern[index].Text);
                index++;
            }

            while (index < pattern.Count)
            {
                char character = pattern[index].Value;
                if (character == BracketClose)
                {
                    output.Append(pattern[index].Text);
                    return index + 1;
                }

                // [. and [= elements make the bracket unreadable; [:name:] is copied whole up to
                // its :] so the ] inside it does not end the bracket.
                if (character == BracketOpen && index + 1 < pattern.Count)
                {
                    char nested = pattern[index + 1].Value;
                    if (IsUnreadableBracketElement(nested))
                    {
                        return -1;
                    }

                    if (nested == CharacterClassDelimiter)
                    {
                        int classEnd = FindCharacterClassEnd(pattern, index + 2);
                        if (classEnd < 0)
                        {
                            return -1;
                        }

                        while (index <= classEnd)
                        {
                            output.Append(pattern[index].Text);
                            index++;
                        }

                        continue;
                    }
                }

                // Inside brackets only backslash-y and backslash-backslash are accepted, and both
                // are copied as spelled; backslash-y still marks the pattern as having the
                // deprecated escape.
                if (character == Backslash)
                {
                    if (index + 1 >= pattern.Count)
                    {
                        return -1;
                    }

                    char escaped = pattern[index + 1].Value;
                    if (escaped == LiteralEscapeLetter)
                    {
                        rewritten = true;
                    }
                    else if (escaped != Backslash)
                    {
                        return -1;
                    }

                    output.Append(pattern[index].Text).Append(pattern[index + 1].Text);
                    index += 2;
                    continue;
                }

                output.Append(pattern[index].Text);
                index++;
            }

            return -1;
        }

        private static bool IsUnreadableBracketElement(char character)
        {
            return character == CollatingElementDelimiter || character == EquivalenceClassDelimiter;
        }

        /// <summary>
        /// Scans from just after [: for the first :] and returns the index of its ], or -1 if there
        /// is none.
        /// </summary>
        private static int FindCharacterClassEnd(List<PatternCharacter> pattern, int index)
        {
            while (index + 1 < pattern.Count)
            {
                if (pattern[index].Value == CharacterClassDelimiter
                    && pattern[index + 1].Value == BracketClose)
                {
                    return index + 1;
                }

                index++;
            }

            return -1;
        }

        /// <summary>
        /// Returns null unless the text is quote-delimited and every quote or backslash in the body
        /// is doubled; each pair becomes one character whose Text keeps both. For 'it''s' the body
        /// yields i, t, a quote spelled '' and s, while 'it's' returns null.
        /// </summary>
        private static List<PatternCharacter>? DecodeLiteral(string literalText)
        {
            if (literalText.Length < 2
                || literalText[0] != Quote
                || literalText[^1] != Quote)
            {
                return null;
            }

            int limit = literalText.Length - 1;
            var pattern = new List<PatternCharacter>(limit);
            int index = 1;
            while (index < limit)
            {
                char character = literalText[index];
                if (character != Quote && character != Backslash)
                {
                    pattern.Add(new PatternCharacter(character, character.ToString()));
                    index++;
                    continue;
                }

                if (index + 1 >= limit || literalText[index + 1] != character)
                {
                    return null;
                }

                pattern.Add(new PatternCharacter(character, literalText.Substring(index, 2)));
                index += 2;
            }

            return pattern;
        }

        /// <summary>
        /// Value drives the scanning; Text is what gets written back.
        /// </summary>
        private readonly record struct PatternCharacter(char Value, string Text);
    }
}
