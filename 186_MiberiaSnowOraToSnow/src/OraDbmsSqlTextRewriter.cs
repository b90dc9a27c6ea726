/*
 * Reads Oracle SQL text once, character by character, with a small state machine that tracks
 * whether the scan is in code, a quoted string or identifier, or a comment. Rewrite copies the
 * text into a builder and applies its rewrites only in code. FindBindPlaceholders runs the same
 * scan without output and collects placeholder names instead. Both scans share the same states and
 * the same placeholder rule, so the n-th ? written by Rewrite lines up with the n-th name returned
 * by FindBindPlaceholders. Neither method keeps state between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Normalizes a standalone Oracle SQL text before it's handed to the Oracle
/// SQL parser. Outside strings and comments it rewrites:
/// • a colon-prefixed bind placeholder (<c>:name</c>) -> a plain <c>?</c>;
/// • <c>SYSDATE</c> -> <c>CURRENT_TIMESTAMP()</c>;
/// • a <c>FROM DUAL</c> clause -> dropped, keeping the whitespace before
///   <c>DUAL</c>.
/// Quoted text and comments are copied unchanged.
/// </summary>
public static class OraDbmsSqlTextRewriter
{
    /// <summary>
    /// A null sql throws at sql.Length, and an empty one returns an empty string. Worked trace:
    /// "SELECT :id FROM DUAL" becomes "SELECT ?" followed by two spaces, the one before FROM and
    /// the one between FROM and DUAL.
    /// </summary>
    public static string Rewrite(string sql)
    {
        var builder = new StringBuilder(sql.Length);
        var state = ScanState.Code;

        for (var index = 0; index < sql.Length; index++)
        {
            var character = sql[index];
            // The '\0' sentinel matches none of the tested characters, so two-character checks on
            // the last character simply fail.
            var nextCharacter = index + 1 < sql.Length
                ? sql[index + 1]
                : '\0';

            if (state == ScanState.SingleQuote)
            {
                builder.Append(character);

                // A doubled quote is an escaped quote, so both characters are copied and the scan
                // stays inside the literal; 'it''s' remains one string.
                if (character == '\'' && nextCharacter == '\'')
                {
                    builder.Append(nextCharacter);
                    index++;
                }
                else if (character == '\'')
                {
                    state = ScanState.Code;
                }

                continue;
            }

            if (state == ScanState.DoubleQuote)
            {
                builder.Append(character);

                if (character == '"' && nextCharacter == '"')
                {
                    builder.Append(nextCharacter);
                    index++;
                }
                else if (character == '"')
                {
                    state = ScanState.Code;
                }

                continue;
            }

            if (state == ScanState.LineComment)
            {
                builder.Append(character);

                // The line break is appended before returning to Code, so it survives in the
                // output.
                if (character == '\n' || character == '\r')
                {
                    state = ScanState.Code;
                }

                continue;
            }

            if (state == ScanState.BlockComment)
            {
                builder.Append(character);

                if (character == '*' && nextCharacter == '/')
                {
                    builder.Append(nextCharacter);
                    index++;
                    state = ScanState.Code;
                }

                continue;
            }

            if (character == '\'')
            {
                builder.Append(character);
                state = ScanState.SingleQuote;
                continue;
            }

            if (character == '"')
            {
                builder.Append(character);
                state = ScanState.DoubleQuote;
                continue;
            }

            if (character == '-' && nextCharacter == '-')
            {
                builder.Append(character).Append(nextCharacter);
                index++;
                state = ScanState.LineComment;
                continue;
            }

            if (character == '/' && nextCharacter == '*')
            {
                builder.Append(character).Append(nextCharacter);
                index++;
                state = ScanState.BlockComment;
                continue;
            }

            // A colon-prefixed bind placeholder (`:name`) -> a positional `?`.
            if (character == ':' && IsIdentifierStart(nextCharacter))
            {
                // The leading colon is dropped and index moves to the first name character; the
                // loop then advances over the remaining name characters. For example, ":p_1$x"
                // becomes a single "?".
                builder.Append('?');
                index++;

                while (index + 1 < sql.Length &&
                    IsIdentifierPart(sql[index + 1]))
                {
                    index++;
                }

                continue;
            }

            // Digits and punctuation outside words are copied one at a time.
            if (!IsIdentifierStart(character))
            {
                builder.Append(character);
                continue;
            }

            // Words are scanned whole, so only a complete word can match; MY_SYSDATE or SYSDATE2
            // is copied as is.
            var wordStart = index;
            while (index + 1 < sql.Length &&
                IsIdentifierPart(sql[index + 1]))
            {
                index++;
            }

            var word = sql.Substring(wordStart, index - wordStart + 1);

            // The match ignores case, so "sysdate" is rewritten as well.
            if (word.Equals("SYSDATE", StringComparison.OrdinalIgnoreCase))
            {
                builder.Append("CURRENT_TIMESTAMP").Append("()");
                continue;
            }

            // If no DUAL follows, the FROM is copied at the end and the whitespace after it is
            // handled by later iterations as usual.
            if (word.Equals("FROM", StringComparison.OrdinalIgnoreCase) &&
                TryFindFollowingWord(sql, index + 1, "DUAL",
                    out var dualStart, out var dualEnd))
            {
                // FROM itself is not written; only the whitespace between FROM and DUAL is kept.
                builder.Append(sql, index + 1, dualStart - index - 1);
                // The loop increment then lands on the first character after DUAL.
                index = dualEnd - 1;
                continue;
            }

            builder.Append(word);
        }

        return builder.ToString();
    }

    private static bool TryFindFollowingWord(string sql, int start,
        string expected, out int wordStart, out int wordEnd)
    {
        wordStart = start;
        while (wordStart < sql.Length && char.IsWhiteSpace(sql[wordStart]))
        {
            wordStart++;
        }

        wordEnd = wordStart;
        while (wordEnd < sql.Length && IsIdentifierPart(sql[wordEnd]))
        {
            wordEnd++;
        }

        // Returns false at the end of the text or on an empty run. Because the run is maximal,
        // DUAL_X does not count as DUAL.
        return wordEnd > wordStart &&
            sql.Substring(wordStart, wordEnd - wordStart).Equals(expected,
                StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Finds the `:name` bind placeholders of a standalone SQL text --
    /// upper-cased and in order of appearance. Outside strings and
    /// comments only.
    /// </summary>
    public static List<string> FindBindPlaceholders(string sql)
    {
        // Every occurrence is added, so a name used twice appears twice.
        var order = new List<string>();
        var state = ScanState.Code;

        for (var index = 0; index < sql.Length; index++)
        {
            var character = sql[index];
            var nextCharacter = index + 1 < sql.Length
                ? sql[index + 1]
                : '\0';

            // This mirrors Rewrite's scan without output. Changing one scan without the other
            // breaks the positional pairing of names and ? markers.
            if (state == ScanState.SingleQuote)
            {
                if (character == '\'' && nextCharacter == '\'')
                {
                    index++;
                }
                else if (character == '\'')
                {
                    state = ScanState.Code;
                }

                continue;
            }

            if (state == ScanState.DoubleQuote)
            {
                if (character == '"' && nextCharacter == '"')
                {
                    index++;
                }
                else if (character == '"')
                {
                    state = ScanState.Code;
                }

                continue;
            }

            if (state == ScanState.LineComment)
            {
                if (character == '\n' || character == '\r')
                {
                    state = ScanState.Code;
                }

                continue;
            }

            if (state == ScanState.BlockComment)
            {
                if (character == '*' && nextCharacter == '/')
                {
                    state = ScanState.Code;
                    index++;
                }

                continue;
            }

            if (character == '\'')
            {
                state = ScanState.SingleQuote;
                continue;
            }

            if (character == '"')
            {
                state = ScanState.DoubleQuote;
                continue;
            }

            if (character == '-' && nextCharacter == '-')
            {
                state = ScanState.LineComment;
                index++;
                continue;
            }

            if (character == '/' && nextCharacter == '*')
            {
                state = ScanState.BlockComment;
                index++;
                continue;
            }

            if (character == ':' && IsIdentifierStart(nextCharacter))
            {
                // The pre-increment makes nameStart the first character after the colon.
                var nameStart = ++index;

                while (index + 1 < sql.Length &&
                    IsIdentifierPart(sql[index + 1]))
                {
                    index++;
                }

                // Upper-casing makes :a and :A the same name.
                order.Add(
                    sql.Substring(nameStart, index - nameStart + 1)
                        .ToUpperInvariant());
            }
        }

        return order;
    }

    /// <summary>
    /// Rewrites and placeholder detection happen only in Code.
    /// </summary>
    private enum ScanState
    {
        Code,
        SingleQuote,
        DoubleQuote,
        LineComment,
        BlockComment
    }

    /// <summary>
    /// Any Unicode letter counts. Because a digit, '$' or '#' cannot start a name, ":1" is not a
    /// placeholder and is copied unchanged.
    /// </summary>
    private static bool IsIdentifierStart(char character) =>
        char.IsLetter(character) || character == '_';

    /// <summary>
    /// Name characters include '$' and '#', so ":a#1" is read as one placeholder named a#1.
    /// </summary>
    private static bool IsIdentifierPart(char character) =>
        char.IsLetterOrDigit(character) ||
        character == '_' ||
        character == '$' ||
        character == '#';
}
