using System.Text;

namespace Snowflake.SnowConvert.Databases.Core.Identifiers;

/// <summary>
/// Reads the dotted name at the head of a SQL text for the engines that quote identifiers with
/// double quotes (PostgreSQL and Redshift): each part is either a quoted identifier (with doubled
/// quotes inside) or a run of identifier characters, and the parts are returned as written.
/// </summary>
internal static class QuotedIdentifierParts
{
    public static List<string> Read(string text)
    {
        var parts = new List<string>();
        var index = 0;
        while (index < text.Length)
        {
            var start = index;
            if (text[index] == '"')
            {
                index++;
                while (index < text.Length)
                {
                    if (text[index] == '"')
                    {
                        // A doubled quote stays inside the identifier.
                        if (index + 1 < text.Length && text[index + 1] == '"')
                        {
                            index += 2;
                            continue;
                        }

                        index++;
                        break;
                    }

                    index++;
                }
            }
            else
            {
                while (index < text.Length && IsIdentifierChar(text[index]))
                {
                    index++;
                }
            }

            if (index == start)
            {
                break;
            }

            parts.Add(text[start..index]);
            // Only a dot directly after a part continues the name.
            if (index < text.Length && text[index] == '.')
            {
                index++;
                continue;
            }

            break;
        }

        return parts;
    }

    public static bool IsQuoted(string part) => part.Length >= 2 && part[0] == '"' && part[^1] == '"';

    public static string Unquote(string part)
        => IsQuoted(part) ? part[1..^1].Replace("\"\"", "\"") : part;

    public static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

    /// <summary>
    /// True for a name the engine reads back unchanged when written bare: it folds unquoted names
    /// to lower case, so only lower-case letters, digits, underscores and dollars (not leading) qualify.
    /// </summary>
    public static bool IsPlainLowerCase(string name)
    {
        if (name.Length == 0 || !(name[0] is (>= 'a' and <= 'z') or '_'))
        {
            return false;
        }

        foreach (var c in name)
        {
            if (!(c is (>= 'a' and <= 'z') or (>= '0' and <= '9') or '_' or '$'))
            {
                return false;
            }
        }

        return true;
    }

    private static bool IsIdentifierChar(char c) => char.IsLetterOrDigit(c) || c is '_' or '$' || c > 0x7F;
}
