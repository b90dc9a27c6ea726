/*
 * Adds an explicit NULLS FIRST or NULLS LAST to each key of a command's last top-level ORDER BY,
 * working on plain text. ScanTopLevel is the shared lexer: it skips string literals, bracketed
 * identifiers and parenthesized text, and reports each comma and letter run with its start index.
 * FindTopLevelOrderBy, SplitTopLevel and the OFFSET check all build on it. Rewrite cuts the
 * command into prefix, keywords, keys and suffix, changes only the keys and joins the pieces
 * again. Text with no top-level ORDER BY comes back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlOrderByNullOrderingRewriter
{
    private const string OrderKeyword = "ORDER";
    private const string ByKeyword = "BY";
    private const string DescKeyword = "DESC";
    private const string NullsKeyword = "NULLS";
    private const string FirstKeyword = "FIRST";
    private const string LastKeyword = "LAST";
    private const string OffsetKeyword = "OFFSET";

    /// <summary>
    /// Example: "SELECT a FROM t ORDER BY a, b DESC;" splits into prefix "SELECT a FROM t ",
    /// keywords "ORDER BY", keys " a, b DESC" and suffix ";". It comes back as "SELECT a FROM t
    /// ORDER BY a NULLS FIRST, b DESC NULLS LAST;".
    /// </summary>
    public static string Rewrite(string command)
    {
        var orderByStart = FindTopLevelOrderBy(command);
        if (orderByStart < 0)
        {
            return command;
        }

        var prefix = command.Substring(0, orderByStart);
        var orderByClause = command.Substring(orderByStart);
        var suffix = string.Empty;
        var trimmedClause = orderByClause.TrimEnd();
        if (trimmedClause.EndsWith(';'))
        {
            // The suffix keeps the semicolon together with any whitespace after it, so the
            // command's ending is carried over as it was.
            suffix = orderByClause[(trimmedClause.Length - 1)..];
            orderByClause = trimmedClause[..^1];
        }

        var keysStart = FindByKeywordEnd(orderByClause);
        if (keysStart < 0)
        {
            return command;
        }

        var keywords = orderByClause[..keysStart];
        var orderKeys = orderByClause[keysStart..];
        // A top-level OFFSET/FETCH paging clause after the keys is set aside like the semicolon.
        // OFFSET counts only after a complete key, so a column named offset (t.offset, a + offset)
        // stays a key.
        var pagingStart = -1;
        ScanTopLevel(orderKeys, (index, word) =>
        {
            if (pagingStart >= 0 || !string.Equals(word, OffsetKeyword, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            var preceding = orderKeys[..index].TrimEnd();
            if (preceding.Length > 0 &&
                (char.IsLetterOrDigit(preceding[^1]) || ")]\"'".Contains(preceding[^1])))
            {
                // Example: in " a OFFSET 10 ROWS" the text before OFFSET ends with a letter, so
                // paging starts there and moves into the suffix.
                pagingStart = index;
            }
        });
        if (pagingStart >= 0)
        {
            suffix = orderKeys[pagingStart..] + suffix;
            orderKeys = orderKeys[..pagingStart];
        }

        // Keys are joined again with bare commas, and each key keeps its own leading whitespace,
        // so the original spacing stays.
        var keys = SplitTopLevel(orderKeys).Select(AddNullOrdering);
        return prefix + keywords + string.Join(",", keys) + suffix;
    }

    /// <summary>
    /// Ascending keys get NULLS FIRST and DESC keys get NULLS LAST, which keeps nulls at the low
    /// end of the order either way. A key whose last word is already FIRST or LAST is returned as
    /// is, so an existing NULLS clause is not doubled.
    /// </summary>
    private static string AddNullOrdering(string key)
    {
        var trimmedKey = key.TrimEnd();
        if (EndsWithWord(trimmedKey, FirstKeyword) || EndsWithWord(trimmedKey, LastKeyword))
        {
            return key;
        }

        var nullPlacement = " FIRST";
        if (EndsWithWord(trimmedKey, DescKeyword))
        {
            nullPlacement = " LAST";
        }

        // The key's trailing whitespace is put back after the inserted words, so " a " becomes " a
        // NULLS FIRST ".
        return $"{trimmedKey} {NullsKeyword}{nullPlacement}{key[trimmedKey.Length..]}";
    }

    private static int FindTopLevelOrderBy(string value)
    {
        var result = -1;
        // Each top-level ORDER followed by BY overwrites the result, so the last one wins and an
        // ORDER BY inside parentheses or a string is never picked.
        ScanTopLevel(value, (index, word) =>
        {
            if (string.Equals(word, OrderKeyword, StringComparison.OrdinalIgnoreCase) &&
                TryReadNextWord(value, index + word.Length, out var nextWord, out _) &&
                string.Equals(nextWord, ByKeyword, StringComparison.OrdinalIgnoreCase))
            {
                result = index;
            }
        });

        return result;
    }

    private static int FindByKeywordEnd(string value)
    {
        // The clause starts with ORDER, so the search begins just after its five letters. The
        // value -1 means BY was not found there.
        if (!TryReadNextWord(value, OrderKeyword.Length, out var byKeyword, out var byKeywordEnd) ||
            !string.Equals(byKeyword, ByKeyword, StringComparison.OrdinalIgnoreCase))
        {
            return -1;
        }

        return byKeywordEnd;
    }

    private static IReadOnlyList<string> SplitTopLevel(string value)
    {
        var result = new List<string>();
        var start = 0;
        ScanTopLevel(value, (index, word) =>
        {
            if (word == ",")
            {
                result.Add(value[start..index]);
                start = index + 1;
            }
        });

        // The text after the last comma is always added, so the list holds at least one element.
        result.Add(value[start..]);
        return result;
    }

    private static void ScanTopLevel(string value, Action<int, string> visit)
    {
        var depth = 0;
        var inString = false;
        var inIdentifier = false;
        for (var i = 0; i < value.Length; i++)
        {
            var current = value[i];
            if (current == '\'' && !inIdentifier)
            {
                // A doubled quote inside a literal is an escaped quote and does not end the
                // string.
                if (inString && i + 1 < value.Length && value[i + 1] == '\'')
                {
                    i++;
                    continue;
                }

                inString = !inString;
                continue;
            }

            if (inString)
            {
                continue;
            }

            if (current == '[')
            {
                inIdentifier = true;
                continue;
            }

            if (current == ']' && inIdentifier)
            {
                inIdentifier = false;
                continue;
            }

            if (inIdentifier)
            {
                continue;
            }

            if (current == '(')
            {
                depth++;
            }
            else if (current == ')')
            {
                depth--;
            }
            else if (depth == 0 && current == ',')
            {
                visit(i, ",");
            }
            else if (depth == 0 && char.IsLetter(current))
            {
                // A word is a maximal run of letters, so digits and underscores end it. i is left
                // on the word's last letter for the loop to advance.
                var start = i;
                while (i + 1 < value.Length && char.IsLetter(value[i + 1]))
                {
                    i++;
                }

                visit(start, value[start..(i + 1)]);
            }
        }
    }

    /// <summary>
    /// Skips whitespace from start, then reads letters. end is the index just past the word, and
    /// false means no letter followed.
    /// </summary>
    private static bool TryReadNextWord(string value, int start, out string word, out int end)
    {
        while (start < value.Length && char.IsWhiteSpace(value[start]))
        {
            start++;
        }

        end = start;
        while (end < value.Length && char.IsLetter(value[end]))
        {
            end++;
        }

        word = value[start..end];
        return word.Length > 0;
    }

    private static bool EndsWithWord(string value, string word)
    {
        if (!value.EndsWith(word, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // The match must start the value or follow a character that is not a letter or digit, so
        // "xdesc" does not count as ending with DESC.
        var boundaryIndex = value.Length - word.Length;
        return boundaryIndex == 0 || !char.IsLetterOrDigit(value[boundaryIndex - 1]);
    }
}
