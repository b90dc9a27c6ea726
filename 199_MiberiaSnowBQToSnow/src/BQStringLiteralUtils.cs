/*
 * Rewrites BigQuery string literal bodies for Snowflake. EscapeEspecialCharsSingleQuote walks the
 * text once, rewriting backslash escapes and escaping bare single quotes, and returns the result
 * together with the last \a, \v and \U text it met. GetRawLiteral strips the repeated quote
 * characters around a raw literal and escapes its backslashes and quotes.
 */
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow;

[Export(typeof(IBQStringLiteralUtils))]
public class BQStringLiteralUtils : IBQStringLiteralUtils
{
        public string[] EscapeEspecialCharsSingleQuote(string originalText)
        {
            string aLiteral = string.Empty;
            string vLiteral = string.Empty;
            string xFormatLiteral = string.Empty;
            string cleanedText = string.Empty;
            for (int position = 0; position < originalText.Length; position++)
            {
                // Check for escape sequence
                if (originalText[position] == '\\')
                {
                    // The pre-increment consumes the escaped character, so the loop's own
                    // increment moves past it. Text ending in a lone backslash throws
                    // IndexOutOfRangeException here.
                    char nextChar = originalText[++position];

                    switch (nextChar)
                    {
                        // Characters that are valid to keep or convert
                        case 'a':
                            // Preserve as alert/bell character
                            aLiteral = "\\a";
                            cleanedText += aLiteral;
                            break;
                        case 'v':
                            // Preserve vertical tab character
                            vLiteral = "\\v";
                            cleanedText += vLiteral;
                            break;
                        // Valid escape sequences that are accepted
                        case '\'':
                            // Keep single quote
                            cleanedText += "\\'";
                            break;
                        case '?':
                            // Keep question mark
                            cleanedText += "?";
                            break;
                        case '"':
                            // Keep double quote
                            cleanedText += "\"";
                            break;
                        case '`':
                            // Keep backtick
                            cleanedText += "`";
                            break;
                        case 'U':
                            // Copies exactly the eight characters after \U, so \U12345678 stays
                            // \U12345678. Fewer than eight remaining characters throws.
                            xFormatLiteral = $"\\U{originalText[++position]}{originalText[++position]}{originalText[++position]}{originalText[++position]}{originalText[++position]}{originalText[++position]}{originalText[++position]}{originalText[++position]}";
                            cleanedText += xFormatLiteral;
                            break;
                        case 'X':
                            cleanedText += @"\x";
                            break;
                        default:
                            // Invalid escape - keep the backslash and the original character
                            cleanedText += "\\" + originalText[position];
                            break;
                    }

                    continue;
                }

                // Escape single quote
                if (originalText[position] == '\'')
                {
                    // A bare quote becomes \', so it's is emitted as it\'s.
                    cleanedText += "\\'"; // To Snowflake we need \'
                }
                else
                {
                    cleanedText += originalText[position];
                }
            }
            // Index 0 holds the rewritten text. Indexes 1 to 3 hold the last \a, \v and \U
            // sequences found, or empty strings when none occurred.
            string[] literals = [cleanedText, aLiteral, vLiteral, xFormatLiteral];
            return literals;
        }

    public string GetRawLiteral(string text)
    {
        char quotationChar = text[0];
        int hashTagNumber = 0;
        // Counts the leading copies of the first character, capped below half the length so the
        // opening and closing runs cannot overlap. For '''ab''' (length 8) the count is 3, and
        // Substring(3, 2) leaves "ab". The same count is then cut from the end.
        while (hashTagNumber < text.Length / 2 && text[hashTagNumber] == quotationChar)
        {
            hashTagNumber++;
        }

        //Get the text without the quotes
        text = text.Substring(hashTagNumber, text.Length - hashTagNumber - hashTagNumber);
        // Backslashes are doubled before quotes are escaped, so the backslashes added by the next
        // step are not doubled again. For example, a'b\c becomes a'b\\c and then a\'b\\c.
        text = text.Replace("\\", "\\\\");
        text = text.Replace("'", "\\'");
        return text;
    }
}
