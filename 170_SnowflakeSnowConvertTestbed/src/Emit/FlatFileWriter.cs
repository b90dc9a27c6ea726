using System.Globalization;
using System.Text;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// Renders a <see cref="TableData"/> as a delimited flat file.
/// </summary>
/// <remarks>
/// <para>
/// The layout is data, not presets: one config object is all of it (header row, delimiter, text
/// qualifier, row delimiter).
/// </para>
/// <para>
/// A null cell is written as an empty field, and an empty field is never qualified.
/// </para>
/// </remarks>
internal sealed class FlatFileWriter
{
    /// <summary>Returns the file's bytes: the configured encoding (byte-order mark included when unicode).</summary>
    internal byte[] Write(TableData table, FlatFileLayoutState layout, string fileName, ICollection<string> warnings)
    {
        var sourceIndex = ResolveColumns(table, layout, warnings);
        var qualifier = layout.EffectiveQualifier;
        var text = new StringBuilder();

        // Rows the source file carries before its header, written first so the consumer's skip-rows
        // lands on them instead of on real content.
        AppendLeadingRows(text, layout, qualifier);

        AppendRecord(text, layout, Render(layout.HeaderRecord, fileName, table.Rows.Count, warnings, table.Name, "header"));

        // Hoisted: computed once rather than per cell.
        var structural = layout.StructuralTokens();

        // A value carrying a structural token reads differently downstream than it was written.
        // Such a column is reported once — never silently.
        var affectedByColumn = new int[layout.Columns.Count];
        // A column's entry stays null until its first hit, so a null entry here later means no
        // warning for that column.
        var foundByColumn = new List<(string Token, string Role)>[layout.Columns.Count];

        foreach (var row in table.Rows)
        {
            AppendRow(text, layout, qualifier, index =>
            {
                // A package column with no match in the generated table has slot -1 and is written
                // empty for every row.
                var value = sourceIndex[index] >= 0 ? row[sourceIndex[index]] : null;
                // Detection runs on the value before qualifying, so a qualified field is still
                // counted when its value holds a delimiter.
                Detect(value, structural, index, affectedByColumn, foundByColumn);
                return value;
            });
        }

        // The trailer is the last physical line of the file — after every generated row.
        AppendRecord(text, layout, Render(layout.TrailerRecord, fileName, table.Rows.Count, warnings, table.Name, "trailer"));

        for (var index = 0; index < layout.Columns.Count; index++)
        {
            if (foundByColumn[index] is { } found)
            {
                warnings.Add(
                    $"Flat file '{table.Name}' column '{layout.Columns[index].Name}': {affectedByColumn[index].ToString(CultureInfo.InvariantCulture)} " +
                    $"value(s) contain {string.Join(" or ", found.Select(entry => $"the {entry.Role} '{Visible(entry.Token)}'"))}; " +
                    $"the file will not parse as the package expects.");
            }
        }

        var encoding = layout.ResolveEncoding();
        // Unicode output gets the encoding's preamble (byte-order mark) in front; any other
        // encoding is written with no preamble.
        return layout.Unicode ? encoding.GetPreamble().Concat(encoding.GetBytes(text.ToString())).ToArray() : encoding.GetBytes(text.ToString());
    }

    /// <summary>
    /// Skip-rows stand-ins for the source file's own leading lines: <see cref="FlatFileLayoutState.HeaderRowsToSkip"/>
    /// free-form banner lines, then (when <see cref="FlatFileLayoutState.HeaderRow"/>) the column-name line,
    /// then <see cref="FlatFileLayoutState.DataRowsToSkip"/> empty data rows — placed before the writer's
    /// own header/rows so the consumer's skip-rows lands on them instead of on real content.
    /// </summary>
    private static void AppendLeadingRows(StringBuilder text, FlatFileLayoutState layout, string? qualifier)
    {
        // Each banner line is terminated here, or the first following row would start on the banner's line.
        var rowDelimiter = layout.HeaderRowDelimiter ?? layout.RowDelimiter ?? "\r\n";

        for (var index = 0; index < layout.HeaderRowsToSkip; index++)
        {
            // The banner text is fixed and numbered from 1; with HeaderRowsToSkip of 2 it writes
            // two lines, "header row 1" and "header row 2".
            text.Append(string.Create(CultureInfo.InvariantCulture, $"header row {index + 1} (skipped by the package)")).Append(rowDelimiter);
        }

        if (layout.HeaderRow)
        {
            AppendRow(
                text,
                layout,
                qualifier,
                index => layout.Columns[index].Name);
        }

        for (var index = 0; index < layout.DataRowsToSkip; index++)
        {
            // A skipped data row still carries every column delimiter, so the consumer sees a full
            // row of empty fields.
            AppendRow(text, layout, qualifier, _ => string.Empty);
        }
    }

    /// <summary>
    /// Expands the two tokens a record template may carry — <c>{row_count}</c> and <c>{file_name}</c>.
    /// Every other <c>{name}</c> is left untouched.
    /// </summary>
    private static string? Render(string? template, string fileName, int rowCount, ICollection<string> warnings, string table, string role)
    {
        // Expansion is ordinal and literal; with 42 rows, "TOTAL {row_count}" becomes "TOTAL 42".
        var rendered = template?.Replace("{row_count}", rowCount.ToString(CultureInfo.InvariantCulture), StringComparison.Ordinal)
                                .Replace("{file_name}", fileName, StringComparison.Ordinal);

        ReportLineBreak(table, role, rendered, warnings);

        return rendered;
    }

    private static void AppendRecord(StringBuilder text, FlatFileLayoutState layout, string? record)
    {
        // With no template configured, Render returns null and no line is written at all.
        if (record is not null)
        {
            // A header or trailer record ends with the same terminator as the last column of a
            // data row.
            text.Append(record).Append(layout.DelimiterAfter(layout.Columns.Count - 1));
        }
    }

    /// <summary>Warns when a rendered header or trailer record holds a line break.</summary>
    private static void ReportLineBreak(string table, string role, string? record, ICollection<string> warnings)
    {
        if (record is not null && FlatFileLayoutState.LineBreaks.Any(lineBreak => record.Contains(lineBreak, StringComparison.Ordinal)))
        {
            warnings.Add($"Flat file '{table}': its {role} record holds a line break; the package will read it as more than one line.");
        }
    }

    private static void AppendRow(StringBuilder text, FlatFileLayoutState layout, string? qualifier, Func<int, string?> valueAt)
    {
        for (var index = 0; index < layout.Columns.Count; index++)
        {
            var value = valueAt(index) ?? string.Empty;

            // A null cell is an empty field, not a null token.
            if (qualifier is not null && layout.Columns[index].TextQualified && value.Length > 0)
            {
                text.Append(qualifier).Append(value).Append(qualifier);
            }
            else
            {
                text.Append(value);
            }

            // DelimiterAfter takes the column index, so the last column can end in the row
            // delimiter instead of the column delimiter.
            text.Append(layout.DelimiterAfter(index));
        }
    }

    /// <summary>Counts the rows where a generated value reads back differently downstream — once per column.</summary>
    private static void Detect(
        string? value,
        IReadOnlyList<(string Token, string Role)> structural,
        int index,
        int[] affected,
        List<(string Token, string Role)>[] found)
    {
        // Null and empty values can hold no token and are skipped before the scan.
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        var matched = false;

        foreach (var entry in structural)
        {
            if (value.Contains(entry.Token, StringComparison.Ordinal))
            {
                matched = true;
                found[index] ??= [];

                // Each token and role pair is listed once per column, however many values carry
                // it; the count in affected is kept separately.
                if (!found[index].Contains(entry))
                {
                    found[index].Add(entry);
                }
            }
        }

        // A row counts once per column even when its value holds several structural tokens.
        if (matched)
        {
            affected[index]++;
        }
    }

    /// <summary>A delimiter token made visible, for the warning text — a raw CRLF reads as a blank.</summary>
    private static string Visible(string token)
    {
        // Only CR, LF and tab are escaped; any other delimiter already shows as itself.
        return token.Replace("\r", @"\r", StringComparison.Ordinal)
                    .Replace("\n", @"\n", StringComparison.Ordinal)
                    .Replace("\t", @"\t", StringComparison.Ordinal);
    }

    /// <summary>
    /// Maps each package column to its slot in the table's payload row (case-insensitive, bracket- and
    /// qualifier-stripped both ways), warning once per column the generated table does not carry.
    /// </summary>
    private static int[] ResolveColumns(TableData table, FlatFileLayoutState layout, ICollection<string> warnings)
    {
        var index = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        for (var position = 0; position < table.Columns.Count; position++)
        {
            // TryAdd keeps the first position when two table columns normalise to the same name.
            index.TryAdd(IdentifierNormalizer.StripPart(table.Columns[position]), position);
        }

        var resolved = new int[layout.Columns.Count];

        for (var position = 0; position < layout.Columns.Count; position++)
        {
            var column = layout.Columns[position];

            // TableColumn is tried first, and the layout's display Name is used only when
            // TableColumn finds no match.
            if (index.TryGetValue(IdentifierNormalizer.StripPart(column.TableColumn), out var source) ||
                index.TryGetValue(IdentifierNormalizer.StripPart(column.Name), out source))
            {
                resolved[position] = source;
                continue;
            }

            resolved[position] = -1;
            // One warning per unmatched layout column, added before any rows are written.
            warnings.Add($"Flat file '{table.Name}' column '{column.Name}' matches no generated column; it is written empty.");
        }

        return resolved;
    }
}
