using System.Text;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// Serializes a <see cref="TableData"/> snapshot to CSV — the on-disk format loaded with
/// <see cref="LoadFileFormat"/>.
/// </summary>
/// <remarks>
/// <para>
/// Encoding: a header row of the column names, then one LF-terminated row per data row. A field is emitted bare when
/// it needs no quoting; it is wrapped in double-quotes — with any embedded double-quote doubled — only when it
/// contains a comma, a double-quote, a CR, or a LF. An empty string is emitted as the two-character <c>""</c> (never an
/// empty field) because the load format sets <c>EMPTY_FIELD_AS_NULL = TRUE</c>, which would otherwise collapse an
/// empty-string cell into SQL <c>NULL</c>; the encoding therefore distinguishes NULL (the CSV empty field) from an empty
/// string (<c>""</c>).
/// </para>
/// </remarks>
internal static class CsvWriter
{
    /// <summary>
    /// The file format every emitted CSV must be loaded with.
    /// </summary>
    /// <remarks>
    /// It sits here because <see cref="CsvWriter"/>'s encoding is what sets its requirements: it quotes a field only when
    /// it must, it writes a NULL as an empty field, and it writes an empty string as <c>""</c>. These settings must stay
    /// in step with <see cref="EncodeField"/>, or the importer reads differently from how the file was written.
    /// </remarks>
    internal const string LoadFileFormat =
        "TYPE = CSV " +
        "FIELD_DELIMITER = ',' " +
        "FIELD_OPTIONALLY_ENCLOSED_BY = '\"' " +
        "ESCAPE_UNENCLOSED_FIELD = NONE " +
        "SKIP_HEADER = 1 " +
        "EMPTY_FIELD_AS_NULL = TRUE " +
        "NULL_IF = ()";

    /// <summary>
    /// Whether <paramref name="value"/> is NULL — the one value the CSV encoding writes as an empty, unquoted field.
    /// </summary>
    /// <remarks>
    /// Every caller that has to agree with the file about NULL asks this, because <c>EMPTY_FIELD_AS_NULL = TRUE</c>
    /// reads an empty field back as NULL.
    /// </remarks>
    internal static bool EncodesAsNull([System.Diagnostics.CodeAnalysis.NotNullWhen(false)] string? value) => value == null;

    /// <summary>
    /// Formats <paramref name="table"/> (header plus rows) as CSV, one LF-terminated line per row, the header
    /// row first.
    /// </summary>
    internal static string Write(TableData table)
    {
        var sb = new StringBuilder();
        AppendLine(sb, table.Columns);
        foreach (IReadOnlyList<string> row in table.Rows)
        {
            // Rows pass through UtcOffsetCells before encoding, so the file holds the adjusted
            // cells rather than the raw row values. The header is written unchanged.
            AppendLine(sb, UtcOffsetCells.Apply(row, table.UtcOffsetColumns));
        }

        return sb.ToString();
    }

    private static void AppendLine(StringBuilder sb, IReadOnlyList<string> fields)
    {
        for (int i = 0; i < fields.Count; i++)
        {
            if (i > 0)
            {
                sb.Append(',');
            }

            sb.Append(EncodeField(fields[i]));
        }

        // Lines end in a bare LF. CR and LF inside a value are kept only because such fields are
        // quoted.
        sb.Append('\n');
    }

    /// <summary>
    /// Encoding of one logical value: NULL → empty; an empty string → <c>""</c>; a bare value when it needs no
    /// quoting; otherwise a double-quoted, quote-escaped value.
    /// </summary>
    /// <remarks>
    /// A value needs quoting when it holds a comma, a double-quote, a CR, or a LF. Anything else stays bare.
    /// </remarks>
    private static string EncodeField(string? value)
    {
        if (EncodesAsNull(value))
        {
            return string.Empty;
        }

        // The empty string must be checked after the NULL check and before the bare-value path.
        // Otherwise an empty string would be written as an empty field and load back as NULL.
        if (value.Length == 0)
        {
            return "\"\"";
        }

        // A value with leading or trailing spaces, or with a backslash, is emitted bare. The load
        // format sets ESCAPE_UNENCLOSED_FIELD = NONE, so a backslash is taken literally.
        if (value.IndexOfAny(MustQuoteChars) < 0)
        {
            return value;
        }

        return "\"" + value.Replace("\"", "\"\"") + "\"";
    }

    /// <summary>
    /// The characters whose presence forces a field into quotes.
    /// </summary>
    private static readonly char[] MustQuoteChars = ['"', ',', '\r', '\n'];
}
