using System.Text;

namespace Snowflake.SnowConvert.Testing.Coverage.Alignment
{
    /// <summary>
    /// The source, with the converter's naming convention applied while preserving the rest of the text.
    /// </summary>
    /// <remarks>
    /// A <c>#</c> temp-table name is written as <c>T_&lt;name&gt;</c>, and a bracketed name as a
    /// double-quoted one. Comments and quoted literals are copied unchanged.
    /// </remarks>
    internal static class SourceStatementSpelling
    {
        /// <summary>
        /// Respells every recognized temp-table reference. An unrecognized piece of text is written
        /// unchanged.
        /// </summary>
        public static string AsConverted(string sourceText)
        {
            var result = new StringBuilder(sourceText.Length);
            var index = 0;

            while (index < sourceText.Length)
            {
                switch (sourceText[index])
                {
                    // Comments are copied unchanged before any other check, so a # or [ inside a
                    // comment is never respelled.
                    case '-' when Peek(sourceText, index + 1) == '-':
                        index = CopyComment(sourceText, index, "\n", result);
                        continue;
                    case '/' when Peek(sourceText, index + 1) == '*':
                        index = CopyComment(sourceText, index, "*/", result);
                        continue;
                    // Quoted identifiers and string literals are copied whole, so a "#x" inside
                    // them keeps its #.
                    case '"':
                    case '\'':
                        index = CopyQuoted(sourceText, index, result);
                        continue;
                    case '[':
                        index = CopyBracketedName(sourceText, index, result);
                        continue;
                    // Only the # or ## prefix is replaced; the name itself is copied afterwards
                    // one character at a time, so #tmp becomes T_tmp.
                    case '#' when TempTablePrefixLength(sourceText, index) is { } prefixLength:
                        index = Respell(result, prefixLength, index);
                        continue;
                    default:
                        index = Copy(result, sourceText[index], index);
                        continue;
                }
            }

            return result.ToString();
        }

        private static char Peek(string text, int index) =>
            index < text.Length ? text[index] : '\0';

        private static int Copy(StringBuilder result, char current, int index)
        {
            result.Append(current);
            return index + 1;
        }

        private static int Respell(StringBuilder result, int prefixLength, int index)
        {
            result.Append("T_");
            return index + prefixLength;
        }

        private static int CopyQuoted(string text, int start, StringBuilder result)
        {
            var delimiter = text[start];
            result.Append(delimiter);

            for (var index = start + 1; index < text.Length; index++)
            {
                result.Append(text[index]);
                if (text[index] != delimiter)
                {
                    continue;
                }

                // A doubled delimiter escapes itself; anything else closes the literal.
                if (Peek(text, index + 1) != delimiter)
                {
                    return index + 1;
                }

                result.Append(delimiter);
                index++;
            }

            // A literal that is never closed runs to the end of the text.
            return text.Length;
        }

        /// <summary>
        /// <c>[T_WORK]</c>, delimited, is written as the same name delimited as <c>"T_WORK"</c>.
        /// <c>]]</c> is one literal <c>]</c>.
        /// </summary>
        private static int CopyBracketedName(string text, int start, StringBuilder result)
        {
            var name = new StringBuilder();

            for (var index = start + 1; index < text.Length; index++)
            {
                if (text[index] != ']')
                {
                    name.Append(text[index]);
                    continue;
                }

                // A doubled ]] inside a bracketed name adds one ] to the name and does not end it.
                if (Peek(text, index + 1) == ']')
                {
                    name.Append(']');
                    index++;
                    continue;
                }

                // Any double quote inside the name is doubled so that it stays valid once the name
                // is delimited with double quotes.
                result.Append('"').Append(name.Replace("\"", "\"\"")).Append('"');
                return index + 1;
            }

            // No closing bracket: nothing here was a name to delimit.
            result.Append(text, start, text.Length - start);
            return text.Length;
        }

        private static int CopyComment(string text, int start, string terminator, StringBuilder result)
        {
            var bodyStart = start + 2;
            // An unterminated comment runs to the end of the text; a line comment's closing
            // newline is copied as part of the comment.
            var close = bodyStart >= text.Length ? -1 : text.IndexOf(terminator, bodyStart, System.StringComparison.Ordinal);
            var end = close < 0 ? text.Length : close + terminator.Length;

            result.Append(text, start, end - start);
            return end;
        }

        /// <summary>
        /// A <c>#</c> opens a temp-table name only when it is not part of an identifier (<c>user#x</c>
        /// keeps its <c>#</c>) and the name after it starts with a letter or underscore. A <c>##</c>
        /// global temp table has both characters replaced.
        /// </summary>
        private static int? TempTablePrefixLength(string text, int index)
        {
            // A # that follows an identifier character, including another #, is part of that
            // identifier; this is also what stops the second # of ## from being matched again.
            if (index > 0 && (char.IsLetterOrDigit(text[index - 1]) || text[index - 1] is '#' or '$' or '@' or '_'))
            {
                return null;
            }

            var prefixLength = Peek(text, index + 1) == '#' ? 2 : 1;
            var first = Peek(text, index + prefixLength);
            // For "##g" the prefix length is 2, giving T_g; for "#1" nothing is returned, because
            // a name must start with a letter or underscore.
            return first == '_' || char.IsLetter(first) ? prefixLength : null;
        }
    }
}
