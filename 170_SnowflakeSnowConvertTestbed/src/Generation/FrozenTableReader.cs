/*
 * Reads one table's frozen CSV text, splits it into records with a single-pass RFC 4180 parser,
 * checks the header for empty or duplicate names and every row for the header's field count, then
 * finds each recorded column in the header ignoring case. Each cell is test-converted to its
 * column's type, but the stored value is the untouched CSV text, so typing serves only as
 * validation. Every checked problem returns one TBD0027 failure naming the table and path. The
 * parser, EndsField and AddField share one StringBuilder and one row list during that pass.
 */
using System.IO.Abstractions;
using System.Text;
namespace Snowflake.SnowConvert.Testbed.Generation;

using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

/// <summary>Reads a table's frozen baseline CSV and matches it to its recorded columns.</summary>
internal static class FrozenTableReader
{
    /// <summary>
    /// Reads a frozen CSV. Every failure names the table and file path; nothing is
    /// exported and nothing is rewritten.
    /// </summary>
    public static async Task<Result<FrozenTableData>> ReadAsync(
        IFileSystem fileSystem,
        TestbedTableState table,
        string path,
        CancellationToken cancellationToken)
    {
        // Only I/O and access errors become failures here; any other exception, including
        // cancellation, propagates to the caller.
        string text;
        try
        {
            text = await fileSystem.File.ReadAllTextAsync(path, cancellationToken);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            return Failure(table, path, "could not be read: " + ex.Message);
        }

        // The parser leaves error null when it succeeds but finds no record, as for empty text,
        // hence the fallback message.
        if (!TryParse(text, out var records, out var error) || records.Count == 0)
        {
            return Failure(table, path, error ?? "has no header row");
        }

        var header = records[0];
        // IsNullOrEmpty covers both forms AddField produces: null for an empty unquoted name and
        // "" for a quoted empty one.
        if (header.Any(string.IsNullOrEmpty))
        {
            return Failure(table, path, "contains an empty column name in its header");
        }

        var headerFields = header.Select(field => field!).ToArray();
        var headerOrdinals = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (var i = 0; i < headerFields.Length; i++)
        {
            // Names collide after IdentifierNormalizer.StripPart and ignoring case, so two
            // spellings that strip to the same key are rejected as duplicates.
            if (!headerOrdinals.TryAdd(IdentifierNormalizer.StripPart(headerFields[i]), i))
            {
                return Failure(table, path, $"contains duplicate header column '{headerFields[i]}'");
            }
        }

        var rows = records.Skip(1).ToArray();
        for (var r = 0; r < rows.Length; r++)
        {
            // Reported row numbers are one-based and count the header, so r = 0 is reported as row
            // 2.
            if (rows[r].Count != headerFields.Length)
            {
                return Failure(
                    table,
                    path,
                    $"row {r + 2} has {rows[r].Count} field(s), but the header has {headerFields.Length}");
            }
        }

        var rawColumns = new Dictionary<string, object?[]>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in table.Columns)
        {
            // Lookup uses the same stripping as the header keys; header columns absent from
            // table.Columns are simply ignored.
            var name = IdentifierNormalizer.StripPart(column.Name);
            if (!headerOrdinals.TryGetValue(name, out var ordinal))
            {
                return Failure(table, path, $"does not contain required column '{name}'");
            }

            var cells = new object?[rows.Length];
            for (var r = 0; r < rows.Length; r++)
            {
                var text2 = rows[r][ordinal];
                // The converted value is discarded: "1.50" in a number column parses to 1.5, yet
                // "1.50" is what gets stored.
                if (!TryConvert(text2, column, out var typed))
                {
                    return Failure(
                        table,
                        path,
                        $"row {r + 2}, column '{name}' has value '{text2}' incompatible with {column.Type}; " +
                        "correct the cell, or delete the CSV and generate the table again");
                }

                cells[r] = text2;
            }

            // Keyed by the unstripped column name in a case-insensitive dictionary, matching how
            // FrozenTableData.ColumnCells looks columns up.
            rawColumns[column.Name] = cells;
        }

        return Result<FrozenTableData>.Success(
            new FrozenTableData(table, headerFields, rows, rawColumns));
    }

    /// <summary>
    /// All read failures share this one code and message shape, differing only in the detail text.
    /// </summary>
    private static Result<FrozenTableData> Failure(TestbedTableState table, string path, string detail)
    {
        return Result<FrozenTableData>.Failure(
            "TBD0027",
            $"Frozen CSV for '{table.Object}' at '{path}' {detail}. The file was not rewritten.");
    }

    /// <summary>
    /// Whether a frozen CSV field can be carried forward as this column's value:
    /// in the column's own typed representation, as the states generator would have
    /// produced. Anything else is reported and the run refuses.
    /// </summary>
    private static bool TryConvert(string? text, ColumnState column, out object? value)
    {
        value = null;
        // An empty or null cell passes for every column type as null, so nullability is not
        // checked here.
        if (string.IsNullOrEmpty(text))
        {
            return true;
        }

        // The first matching flag decides the check, so integer is tried before number and
        // datetime before date.
        if (column.IsInteger)
        {
            // value is assigned even on a failed parse, but the false result makes ReadAsync stop
            // anyway.
            var ok = long.TryParse(text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out var n);
            value = n;
            return ok;
        }

        if (column.IsNumber)
        {
            // Explicit exponents are valid number-precision input; do not drop them.
            var ok = double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var n);
            value = n;
            return ok;
        }

        if (column.IsTime)
        {
            var ok = DateTimeText.TryParseTime(text, out var t);
            value = t;
            return ok;
        }

        if (column.IsDatetime)
        {
            // Text without an offset is taken as UTC and text with one is converted, so 05:00 at
            // +02:00 becomes 03:00 UTC.
            var ok = DateTime.TryParse(
                text,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal,
                out var t);
            value = t;
            return ok;
        }

        if (column.IsDate)
        {
            var ok = DateOnly.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var t);
            value = t;
            return ok;
        }

        if (column.IsBoolean)
        {
            if (bool.TryParse(text, out var b))
            {
                value = b;
                return true;
            }

            // Besides the words accepted by bool.TryParse, only the exact digits "1" and "0" pass.
            if (text is "1" or "0")
            {
                value = text == "1";
                return true;
            }

            return false;
        }

        // Columns with none of these flags accept any text as it stands.
        value = text;
        return true;
    }

    /// <summary>
    /// Parses RFC 4180 CSV into records of fields, honoring quoted fields with embedded
    /// separators, quotes (doubled), and line breaks. A quoted field whose closing
    /// quote is missing or followed by other characters is an error.
    /// </summary>
    private static bool TryParse(string text, out List<IReadOnlyList<string?>> records, out string? error)
    {
        records = new List<IReadOnlyList<string?>>();
        error = null;
        var row = new List<string?>();
        var field = new StringBuilder();
        // inQuotes is true while inside quotes; quoted remembers that the current field began with
        // a quote, so an empty quoted field becomes "" rather than null.
        var inQuotes = false;
        var quoted = false;
        for (var i = 0; i < text.Length; i++)
        {
            var c = text[i];
            if (inQuotes)
            {
                if (c == '"')
                {
                    if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        // Skips the second quote of a doubled pair so it is not read as a closing
                        // quote.
                        i++;
                    }
                    else if (EndsField(text, i + 1))
                    {
                        inQuotes = false;
                    }
                    else
                    {
                        // records.Count + 1 counts records, not physical lines, so a record with
                        // embedded line breaks is still one row.
                        error = $"has text after the closing quote of a field in row {records.Count + 1}";
                        return false;
                    }
                }
                else
                {
                    field.Append(c);
                }
            }
            else if (c == '"' && field.Length == 0)
            {
                inQuotes = true;
                quoted = true;
            }
            else if (c == '"')
            {
                error = $"has a quote inside an unquoted field in row {records.Count + 1}";
                return false;
            }
            else if (c == ',')
            {
                AddField(row, field, quoted);
                quoted = false;
            }
            else if (c == '\n')
            {
                // Drops a trailing carriage return so CRLF endings yield the same fields as LF; a
                // blank line still yields a one-field record holding null.
                var length = field.Length > 0 && field[field.Length - 1] == '\r' ? field.Length - 1 : field.Length;
                field.Length = length;
                AddField(row, field, quoted);
                records.Add(row);
                row = new List<string?>();
                quoted = false;
            }
            else
            {
                field.Append(c);
            }
        }

        if (inQuotes)
        {
            error = "contains an unterminated quoted field";
            return false;
        }

        // Flushes a last record lacking a final newline; text ending in a newline adds nothing
        // more here.
        if (field.Length > 0 || quoted || row.Count > 0)
        {
            AddField(row, field, quoted);
            records.Add(row);
        }

        return true;
    }

    /// <summary>Whether <paramref name="next"/> begins the separator or row terminator that closes a quote.</summary>
    private static bool EndsField(string text, int next)
    {
        // A closing quote is valid at the end of text, before a comma or LF, or before a CR that
        // is last or followed by LF.
        return next >= text.Length
            || text[next] is '\n' or ','
            || (text[next] == '\r' && (next + 1 >= text.Length || text[next + 1] == '\n'));
    }

    private static void AddField(List<string?> row, StringBuilder field, bool quoted)
    {
        var value = field.ToString();
        // For input a,,"" this yields "a", null and "", keeping empty quoted text distinct from a
        // missing value.
        row.Add(value.Length == 0 && !quoted ? null : value);
        field.Clear();
    }
}
