using System.Text;

namespace Miberia.Common.Utils.CsvUtils;

/// <summary>
/// Comma-separated values as RFC 4180 writes them: a field holding a comma, a quote or a line break
/// is quoted, and quotes inside it are doubled.
/// </summary>
internal static class CsvFormat
{
    public const char Separator = ',';
    public const char Quote = '"';

    public static readonly Encoding Encoding = new UTF8Encoding(false);

    public static string FormatRow(IEnumerable<string?> fields) => string.Join(Separator, fields.Select(FormatField));

    private static string FormatField(string? field)
    {
        if (string.IsNullOrEmpty(field))
        {
            return string.Empty;
        }

        if (field.IndexOfAny([Separator, Quote, '\r', '\n']) < 0 && field.Trim() == field)
        {
            return field;
        }

        return Quote + field.Replace("\"", "\"\"") + Quote;
    }

    /// <summary>
    /// Reads the next row, or null at the end of the text. A quoted field may span lines.
    /// </summary>
    public static string[]? ReadRow(TextReader reader)
    {
        var first = reader.Peek();
        if (first < 0)
        {
            return null;
        }

        var fields = new List<string>();
        var field = new StringBuilder();
        var inQuotes = false;
        while (true)
        {
            var read = reader.Read();
            if (read < 0)
            {
                fields.Add(field.ToString());
                return fields.ToArray();
            }

            var character = (char)read;
            if (inQuotes)
            {
                if (character == Quote)
                {
                    if (reader.Peek() == Quote)
                    {
                        reader.Read();
                        field.Append(Quote);
                    }
                    else
                    {
                        inQuotes = false;
                    }
                }
                else
                {
                    field.Append(character);
                }

                continue;
            }

            switch (character)
            {
                case Quote:
                    inQuotes = true;
                    break;
                case Separator:
                    fields.Add(field.ToString());
                    field.Clear();
                    break;
                case '\r':
                    if (reader.Peek() == '\n')
                    {
                        reader.Read();
                    }

                    fields.Add(field.ToString());
                    return fields.ToArray();
                case '\n':
                    fields.Add(field.ToString());
                    return fields.ToArray();
                default:
                    field.Append(character);
                    break;
            }
        }
    }
}
