using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Json.AST
{

    /// <summary>
    /// Converts notebook cell code between its JSON string form and plain source text.
    /// </summary>
    public static class JsonUtils
    {
        /// <summary>
        /// Normalize line feed character in python and scala string source code
        /// </summary>
        /// <param name="source">Method String Source Code</param>
        /// <param name="isScala">Determine if the decode option is Scala or not</param>
        /// <returns>Normalized Method String Source Code</returns>
        
        public static string JsonDecode(string source, bool isScala = false)
        {
            // Expects the input to be wrapped in one quote character on each side; inputs shorter
            // than two characters throw.
            string sourceCode = source.Substring(1, source.Length - 2);
            // Quotes are unescaped first and backslashes second, the reverse of EscapeSource, so
            // an escaped backslash before a quote is rebuilt correctly.
            sourceCode = UnescapeSource(sourceCode);

            /*
             * The main problem to encoding source code in json format is the escape sequences.
             * Some escape sequences must be kept untouched (\n, \r, \f, \v and \t), the rest are valid characters and don't
             * require the escape character, then Regex.Escape doesn't recognize the difference between these kind
                of scape sequences. The scape character can also appear in text literals, so it is also hard to distinguish.  
             * Given above, it was necessary to replace all possible escape sequences to a temporal allowed escape sequence
             * Then normalize all the temporal escape sequences.
                */
            sourceCode = isScala
                ? ReplaceEmbeddedNewLinesScala(sourceCode)
                : ReplaceEmbeddedNewLinesPython(sourceCode);
            // Any remaining literal \r\n, \r or \n sequences outside literals and comments become
            // real CRLF breaks.
            sourceCode = Regex.Replace(sourceCode, EscapeNewLineRegex, NormalizedNewLine);
            // Must run last: the placeholders keep escapes inside literals away from the newline
            // regex above.
            sourceCode = ReplaceTemporalChars(sourceCode);

            return sourceCode;
        }

        /// <summary>
        /// Temporal chars are going to normalize at the end of the decode process, because of 
        /// the replace  between lines with and without carriage returns
        /// </summary>
        /// <param name="code">NoteBook cell code</param>
        /// <returns>Restored code</returns>
        private static string ReplaceTemporalChars(string code)
        {
            // Each placeholder becomes a backslash-free letter (for example, n), not a control
            // character.
            code = code.Replace(LineFeedCharTemporal, NChar.ToString());
            code = code.Replace(CarriageReturnCharTemporal, RChar.ToString());
            code = code.Replace(TabCharTemporal, TChar.ToString());
            code = code.Replace(VCharTemporal, VChar.ToString());
            code = code.Replace(FCharTemporal, FChar.ToString());
            return code;
        }

        /// <summary>
        /// Use a character by character logic to normalize embedded new lines or
        /// backslashes after double quotes in scala code.
        /// Using this method is more complex but also recommended for Scala sources,
        /// Scala Source Files can contain comments and the normalization can be inside a comment
        /// then It can produce invalid code or process unnecessary code
        /// </summary>
        /// <param name="code">Scala code</param>
        /// <returns>Normalized code</returns>
        private static string ReplaceEmbeddedNewLinesScala(string code)
        {
            StringBuilder newCode = new();

            // The index is advanced by each helper, not by the loop header.
            for (int i = 0; i < code.Length;)
            {

                string currentSubstring;
                if (code[i] == '/' && i + 1 < code.Length && code[i + 1] == '/')
                {
                    currentSubstring = GetUntilNewLine(code, ref i);
                }

                else if (code[i] == '/' && i + 1 < code.Length && code[i + 1] == '*')
                {
                    currentSubstring = GetUntilCloseMultiLine(code, ref i);
                }

                else if (code[i] == '"')
                {
                    currentSubstring = ProcessQuotes(code, ref i, code[i]);
                }

                else if (code[i] == '\'')
                {
                    currentSubstring = ProcessSingleQuote(code, ref i);
                }
                else
                {
                    currentSubstring = code[i].ToString();
                    i++;
                }

                newCode.Append(currentSubstring);
            }

            return newCode.ToString();
        }

        private static string ReplaceEmbeddedNewLinesPython(string code)
        {
            StringBuilder newCode = new();

            for (int i = 0; i < code.Length;)
            {
                string currentSubstring;
                // For Python, # begins a comment that runs up to the first escaped line break.
                if (code[i] == '#')
                {
                    currentSubstring = GetUntilNewLine(code, ref i);
                }
                else if (code[i] == '\'' || code[i] == '"')
                {
                    currentSubstring = ProcessQuotes(code, ref i, code[i]);
                }
                else
                {
                    currentSubstring = code[i].ToString();
                    i++;
                }
                newCode.Append(currentSubstring);
            }
            return newCode.ToString();
        }

        /// <summary>
        ///  Process the text between quotes or single quote to replace the escaped character
        ///  '\n' and '\n' according to the requirements of decode process.
        ///  New line character has to be replaced only in comment lines.
        ///  Python assumes single quote as a text literal very similar to double quote literals.
        /// </summary>
        /// <param name="embedded">Literal between quotes</param>
        /// <param name="openChar">Character to get meaning of literal type</param>
        /// <returns>Literal between quotes or single quotes normalized</returns>
        private static string ProcessEmbeddedNewLines(string embedded, char openChar)
        {
            // Starts the result with openChar and skips embedded[0], which is assumed to be that
            // same opening character.
            StringBuilder sb = new(openChar.ToString());

            for (int i = 1; i < embedded.Length; i++)
            {
                // A character is replaced only when the character before it is a backslash; the
                // backslash itself is still copied unchanged.
                if (embedded[i - 1] != BackSlash)
                {
                    sb.Append(embedded[i]);
                    continue;
                }
                var currentSpecialChar = embedded[i] switch
                {
                    NChar => LineFeedCharTemporal,
                    RChar => CarriageReturnCharTemporal,
                    TChar => TabCharTemporal,
                    FChar => FCharTemporal,
                    VChar => VCharTemporal,
                    _ => embedded[i].ToString()
                };
                sb.Append(currentSpecialChar);
            }

            return sb.ToString();
        }

        /*
          * Python single quote strings has a behavior very similar to double quote strings,
        but also it can be found in python docstrings, for example,
        the begin of a contraction has a very similar behavior to a string opening:
        Example: "strings, docstrings and contractions"
        Python will interpret the 'docstrings and contractions' as a text literal
        This literal will be normalized because the further normalization
        will be inside the literal and that is valid
        */
        private static string ProcessSingleQuote(string code, ref int index)
        {
            StringBuilder singleStr = new();
            singleStr.Append(code[index]);
            index++;
            // Collects only letters, digits, quotes and backslashes, so a Scala char literal such
            // as 'a' or '\n' is taken whole; a stray apostrophe stops at the next other character.
            Regex charactersRegex = new("[a-zA-Z0-9']");

            while (index < code.Length && (charactersRegex.IsMatch(code[index].ToString()) || code[index] == '\\'))
            {
                singleStr.Append(code[index]);
                index++;
                // Stops after the first quote that follows the opening one.
                if (code[index - 1] == '\'')
                {
                    break;
                }
            }

            return ProcessEmbeddedNewLines(singleStr.ToString(), '\'');
        }

        private static string ProcessQuotes(string code, ref int index, char openChar)
        {
            string text = IsTripleQuote(code, index, openChar)
                ? GetUntilTripleQuote(code, ref index, openChar)
                : GetUntilCloseQuote(code, ref index, openChar);

            return ProcessEmbeddedNewLines(text, openChar);
        }

        private static string GetUntilCloseMultiLine(string code, ref int index)
        {
            StringBuilder comment = new();
            while (index < code.Length)
            {
                if (code[index] == '*' && index + 1 < code.Length && code[index + 1] == '/')
                {
                    comment.Append(code, index, 2);
                    index += 2;
                    break;
                }
                comment.Append(code[index]);
                index++;
            }
            return comment.ToString();
        }

        private static string GetUntilCloseQuote(string code, ref int index, char openChar)
        {
            StringBuilder embedded = new();
            embedded.Append(code[index]);
            index++;
            while (index < code.Length)
            {
                embedded.Append(code[index]);
                index++;
                // A quote closes the literal unless the character before it is a backslash.
                bool isNotEscapedChar = index - 2 >= 0 && code[index - 2] != BackSlash;
                if (code[index - 1] == openChar && isNotEscapedChar)
                {
                    break;
                }
            }
            return embedded.ToString();
        }

        private static string GetUntilTripleQuote(string code, ref int index, char openChar)
        {
            StringBuilder tripleQuote = new();
            // Copies the opening three quote characters that IsTripleQuote confirmed.
            tripleQuote.Append(code, index, 3);
            index += 3;
            bool isInCloseTripleQuote = IsTripleQuote(code, index, openChar);
            // Stops three characters before the end; when no closing triple quote is found, the
            // last three characters are left for the caller's loop.
            while (index < code.Length - 3 && !isInCloseTripleQuote)
            {
                tripleQuote.Append(code[index]);
                index++;
                isInCloseTripleQuote = IsTripleQuote(code, index, openChar);
            }

            if (isInCloseTripleQuote)
            {
                tripleQuote.Append(code, index, 3);
                index += 3;
            }

            return tripleQuote.ToString();
        }

        private static bool IsTripleQuote(string code, int index, char openChar)
        {
            return index < code.Length && code[index] == openChar
                   && index + 1 < code.Length && code[index + 1] == openChar
                   && index + 2 < code.Length && code[index + 2] == openChar;
        }

        private static string GetUntilNewLine(string code, ref int index)
        {
            StringBuilder comment = new();
            comment.Append(code[index]);
            index++;

            while (index < code.Length)
            {
                // New line character has to be replaced only in comment lines.

                /* The further processing character by character will take the escape characters
                * of texts and comments, to normalize the string must be reconstructed
                * in the correct form. That is why we convert the string again in following line
                */
                bool newLineFound = code[index] == BackSlash && index + 1 < code.Length && code[index + 1] == NChar;
                // Despite its name, this flag is true when the previous character is a backslash,
                // meaning the \n is itself escaped.
                bool isNotEscapedCharWindows = index - 1 > 0 && code[index - 1] == BackSlash;

                if (newLineFound && !isNotEscapedCharWindows)
                {
                    // An unescaped \n or \r ends the comment and is emitted as a real line break.
                    comment.Append("\n");
                    index += 2;
                    break;
                }
                if (code[index] == BackSlash && index + 1 < code.Length && code[index + 1] == RChar && !isNotEscapedCharWindows)
                {
                    comment.Append("\r");
                    index += 2;
                    break;
                }

                comment.Append(code[index]);
                index++;
            }
            // The first character, # or /, is passed as the opening character only so that
            // ProcessEmbeddedNewLines can skip it.
            return ProcessEmbeddedNewLines(comment.ToString(), comment[0]);
        }

        /// <summary>
        /// Normalize literal characters in source code
        /// </summary>
        /// <param name="source">Source code</param>
        /// <param name="shouldEscape">Should escape the source code</param>
        /// <returns>NoteBook cell code</returns>

        public static string JsonEncode(string source, bool shouldEscape = true)
        {
            // Backslashes are escaped before quotes; the other order would double the backslashes
            // added for the quotes.
            var newSource = source;

            if (shouldEscape)
            {
                newSource = EscapeSource(newSource);
            }

            // Real CR, CRLF or LF breaks become the two-character sequence \n, for example
            // "a\r\nb" becomes a\nb.
            newSource = Regex.Replace(newSource, NewLineRegex, NewLine);
            newSource = WrapSourceWithQuotes(newSource);

            return newSource;
        }

        public static string RemoveFirstNewLine(string code)
        {
            if (code.StartsWith(Environment.NewLine))
            {
                code = code.Remove(0, Environment.NewLine.Length);
            }

            return code;
        }

        public static string RemoveStartAndFinalQuotes(string text)
        {
            if (text.StartsWith(DoubleQuotes) && text.EndsWith(DoubleQuotes))
            {
                text = text.Substring(1, text.Length - 2);
            }

            return text;
        }

        private const string NewLine = "\\n";
        private const string NormalizedNewLine = "\r\n";
        private const string EscapeNewLineRegex = @"\\r\\n?|\\n";
        private const string NewLineRegex = @"\r\n?|\n";
        private const string Backslash = @"\";
        private const char BackSlash = '\\';
        private const string DoubleQuotes = @""""; 
        private const string LineFeedCharTemporal = "<*TemporalLineFeedChar*>";
        private const string CarriageReturnCharTemporal = "<*TemporalCarriageReturnChar*>";
        private const string TabCharTemporal = "<*TemporalTabChar*>";
        private const string VCharTemporal = "<*TemporalVChar*>";
        private const string FCharTemporal = "<*TemporalFChar*>";
        private const char NChar = 'n';
        private const char RChar = 'r';
        private const char TChar = 't';
        private const char FChar = 'f';
        private const char VChar = 'v';
        private const string CommentPattern = @"(#.*|//.*|/\*[^*]*(\*[^/][^*]*)*\*/|'''(?:[^']|')*'''|""""""(?:[^""""]|"")*"""""")";

        /// <summary>
        /// True when any matched comment or docstring holds an odd number of apostrophes, for
        /// example # don't.
        /// </summary>
        public static bool HasSingleQuoteInComment(string code)
        {

            foreach (var singleMatch in Regex.Matches(code, CommentPattern))
            {
                if (singleMatch.ToString()?.Count(charac => charac.Equals('\'')) % 2 == 1)
                {
                    return true;
                }
            }

            return false;
        }

        public static string WrapSourceWithQuotes(string source)
        {
            return DoubleQuotes + source + DoubleQuotes;
        }

        private static string EscapeSource(string source)
        {
            source = EscapeCharacter(source, Backslash);
            return EscapeCharacter(source, DoubleQuotes);
        }

        private static string EscapeCharacter(string source, string character)
        {
            return source.Replace(character, Backslash + character);
        }

        private static string UnescapeSource(string source)
        {
            // The order is the reverse of EscapeSource, so the two helpers round-trip.
            source = Unescapecharacter(source, DoubleQuotes);
            return Unescapecharacter(source, Backslash);
        }

        private static string Unescapecharacter(string source, string character)
        {
            return source.Replace(Backslash + character, character);
        }

    }
}
