/*
 * Write checks the sheet names, then builds each package part as an XML string and adds it to a
 * zip archive held in memory; Add puts the XML declaration in front of every part. Several parts
 * must agree with each other. Sheet N is stored as part sheetN.xml and is linked through
 * relationship id rIdN in both workbook.xml and its relationships file. The styles part takes the
 * next free id. DateStyle and DatetimeStyle are positions in the cellXfs list that Styles writes.
 * Worksheet turns each cell into a reference built by ColumnLetters, then picks a typed or text
 * cell through AppendCell.
 */
using System.Globalization;
using System.IO.Compression;
using System.Security;
using System.Text;
using Snowflake.SnowConvert.Testbed.Emit;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Writes an Office Open XML (<c>.xlsx</c>) workbook without a spreadsheet dependency: one worksheet per
/// <see cref="Sheet"/>, its header row (when asked) then its rows, each cell typed by its column's
/// <see cref="ExcelCellKind"/>. Text is written inline; a number, boolean or date that does not parse as its kind is
/// written as text, and a NULL leaves the cell empty. The archive carries a fixed timestamp, so the same sheets give
/// the same bytes.
/// </summary>
internal sealed class ExcelWorkbookWriter
{
    private const string SpreadsheetNamespace = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
    private const string RelationshipNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
    private const string PackageRelationshipNamespace = "http://schemas.openxmlformats.org/package/2006/relationships";

    // Style indexes in styles.xml: 0 general, 1 date (built-in format 14), 2 date and time (built-in format 22).
    private const int DateStyle = 1;
    private const int DatetimeStyle = 2;

    /// <summary>
    /// 1980-01-01 is the earliest moment a zip entry's DOS date field can hold, so every entry gets
    /// the same valid stamp whenever the workbook is written.
    /// </summary>
    private static readonly DateTimeOffset FixedTimestamp = new(1980, 1, 1, 0, 0, 0, TimeSpan.Zero);

    /// <summary>
    /// One worksheet: its name, whether the column names are written as a first row, the columns with the kind of
    /// their cells, and the rows (a missing or null cell is left empty).
    /// </summary>
    internal sealed record Sheet(
        string Name,
        bool HeaderRow,
        IReadOnlyList<string> Columns,
        IReadOnlyList<ExcelCellKind> Kinds,
        IReadOnlyList<IReadOnlyList<string?>> Rows);

    /// <summary>The column letters of a zero-based column index: 0 is A, 25 is Z, 26 is AA.</summary>
    internal static string ColumnLetters(int index)
    {
        var letters = new StringBuilder();
        // This is bijective base 26, which has no zero digit, hence the shift by one on each step.
        // For index 27, remaining starts at 28 and gives 'B'; then (28 - 1) / 26 = 1 gives 'A';
        // the result is "AB".
        for (var remaining = index + 1; remaining > 0; remaining = (remaining - 1) / 26)
        {
            letters.Insert(0, (char)('A' + (remaining - 1) % 26));
        }

        return letters.ToString();
    }

    /// <summary>The workbook holding <paramref name="sheets"/>, in order.</summary>
    internal byte[] Write(IReadOnlyList<Sheet> sheets)
    {
        // A workbook part with no sheets is refused up front rather than written as a package that
        // spreadsheet readers reject.
        if (sheets.Count == 0)
        {
            throw new ArgumentException("A workbook needs at least one sheet.", nameof(sheets));
        }

        // The duplicate check ignores case, so "Data" and "DATA" count as the same name.
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var sheet in sheets)
        {
            if (XlsWorkbookWriter.UnwritableSheetName(sheet.Name) is { } problem)
            {
                throw new ArgumentException($"Sheet name '{sheet.Name}' {problem}.", nameof(sheets));
            }

            if (!names.Add(sheet.Name))
            {
                throw new ArgumentException($"Sheet name '{sheet.Name}' is used twice in one workbook.", nameof(sheets));
            }
        }

        using var stream = new MemoryStream();
        // leaveOpen keeps the memory stream usable after the archive is disposed. The archive
        // writes its central directory only on dispose, so ToArray must come after this block
        // closes.
        using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, leaveOpen: true))
        {
            // Parts are added in a fixed order, which, with the fixed timestamp, keeps the output
            // bytes the same for the same input.
            Add(archive, "[Content_Types].xml", ContentTypes(sheets.Count));
            Add(archive, "_rels/.rels",
                $"<Relationships xmlns=\"{PackageRelationshipNamespace}\">"
                + $"<Relationship Id=\"rId1\" Type=\"{RelationshipNamespace}/officeDocument\" Target=\"xl/workbook.xml\"/>"
                + "</Relationships>");
            Add(archive, "xl/workbook.xml", Workbook(sheets));
            Add(archive, "xl/_rels/workbook.xml.rels", WorkbookRelationships(sheets.Count));
            Add(archive, "xl/styles.xml", Styles());
            for (var index = 0; index < sheets.Count; index++)
            {
                Add(archive, $"xl/worksheets/sheet{index + 1}.xml", Worksheet(sheets[index]));
            }
        }

        return stream.ToArray();
    }

    private static void Add(ZipArchive archive, string name, string xml)
    {
        var entry = archive.CreateEntry(name, CompressionLevel.Optimal);
        entry.LastWriteTime = FixedTimestamp;
        // The encoding writes no byte order mark; the declaration written next already names
        // UTF-8.
        using var writer = new StreamWriter(entry.Open(), new UTF8Encoding(false));
        writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n");
        writer.Write(xml);
    }

    private static string ContentTypes(int sheetCount)
    {
        var builder = new StringBuilder("<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">");
        builder.Append("<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>");
        builder.Append("<Default Extension=\"xml\" ContentType=\"application/xml\"/>");
        builder.Append("<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>");
        builder.Append("<Override PartName=\"/xl/styles.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml\"/>");
        // One override per sheet, numbered from 1 to match the part names Write uses.
        for (var index = 1; index <= sheetCount; index++)
        {
            builder.Append($"<Override PartName=\"/xl/worksheets/sheet{index}.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>");
        }

        return builder.Append("</Types>").ToString();
    }

    private static string Workbook(IReadOnlyList<Sheet> sheets)
    {
        var builder = new StringBuilder($"<workbook xmlns=\"{SpreadsheetNamespace}\" xmlns:r=\"{RelationshipNamespace}\"><sheets>");
        for (var index = 0; index < sheets.Count; index++)
        {
            // sheetId and r:id both use index + 1, which pairs this sheet with Target sheet{index
            // + 1}.xml in WorkbookRelationships.
            builder.Append($"<sheet name=\"{Escape(sheets[index].Name)}\" sheetId=\"{index + 1}\" r:id=\"rId{index + 1}\"/>");
        }

        return builder.Append("</sheets></workbook>").ToString();
    }

    private static string WorkbookRelationships(int sheetCount)
    {
        var builder = new StringBuilder($"<Relationships xmlns=\"{PackageRelationshipNamespace}\">");
        for (var index = 1; index <= sheetCount; index++)
        {
            builder.Append($"<Relationship Id=\"rId{index}\" Type=\"{RelationshipNamespace}/worksheet\" Target=\"worksheets/sheet{index}.xml\"/>");
        }

        // Styles take the id after the last sheet's, so they never collide with a sheet
        // relationship.
        builder.Append($"<Relationship Id=\"rId{sheetCount + 1}\" Type=\"{RelationshipNamespace}/styles\" Target=\"styles.xml\"/>");
        return builder.Append("</Relationships>").ToString();
    }

    /// <summary>
    /// The two fills are the reserved pair spreadsheet readers expect first. The three cellXfs
    /// entries are, in order, general, format 14 and format 22, which DateStyle and DatetimeStyle
    /// point at.
    /// </summary>
    private static string Styles() =>
        $"<styleSheet xmlns=\"{SpreadsheetNamespace}\">"
        + "<fonts count=\"1\"><font><sz val=\"11\"/><name val=\"Calibri\"/></font></fonts>"
        + "<fills count=\"2\"><fill><patternFill patternType=\"none\"/></fill><fill><patternFill patternType=\"gray125\"/></fill></fills>"
        + "<borders count=\"1\"><border><left/><right/><top/><bottom/><diagonal/></border></borders>"
        + "<cellStyleXfs count=\"1\"><xf numFmtId=\"0\" fontId=\"0\" fillId=\"0\" borderId=\"0\"/></cellStyleXfs>"
        + "<cellXfs count=\"3\">"
        + "<xf numFmtId=\"0\" fontId=\"0\" fillId=\"0\" borderId=\"0\" xfId=\"0\"/>"
        + "<xf numFmtId=\"14\" fontId=\"0\" fillId=\"0\" borderId=\"0\" xfId=\"0\" applyNumberFormat=\"1\"/>"
        + "<xf numFmtId=\"22\" fontId=\"0\" fillId=\"0\" borderId=\"0\" xfId=\"0\" applyNumberFormat=\"1\"/>"
        + "</cellXfs>"
        + "<cellStyles count=\"1\"><cellStyle name=\"Normal\" xfId=\"0\" builtinId=\"0\"/></cellStyles>"
        + "</styleSheet>";

    private static string Worksheet(Sheet sheet)
    {
        var builder = new StringBuilder($"<worksheet xmlns=\"{SpreadsheetNamespace}\"><sheetData>");
        // Row numbers are 1-based and shared by the header and the data rows. With a header row,
        // the first data row becomes row 2.
        var rowNumber = 0;
        if (sheet.HeaderRow)
        {
            rowNumber++;
            builder.Append($"<row r=\"{rowNumber}\">");
            for (var column = 0; column < sheet.Columns.Count; column++)
            {
                AppendText(builder, column, rowNumber, sheet.Columns[column]);
            }

            builder.Append("</row>");
        }

        foreach (var row in sheet.Rows)
        {
            rowNumber++;
            builder.Append($"<row r=\"{rowNumber}\">");
            // This loops over the row's own cell count, not the column count. A cell past the
            // declared kinds is written as text, and a null cell emits no element at all, so the
            // cell stays empty.
            for (var column = 0; column < row.Count; column++)
            {
                if (row[column] is not { } value)
                {
                    continue;
                }

                var kind = column < sheet.Kinds.Count ? sheet.Kinds[column] : ExcelCellKind.Text;
                AppendCell(builder, column, rowNumber, kind, value);
            }

            builder.Append("</row>");
        }

        return builder.Append("</sheetData></worksheet>").ToString();
    }

    private static void AppendCell(StringBuilder builder, int column, int row, ExcelCellKind kind, string value)
    {
        var reference = ColumnLetters(column) + row.ToString(CultureInfo.InvariantCulture);
        switch (kind)
        {
            // NumberStyles.Float accepts surrounding whitespace, hence the Trim. The original text
            // is kept rather than the parsed double, so its digits are not reformatted. Non-finite
            // values such as NaN or Infinity fall to text.
            case ExcelCellKind.Number when double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number)
                                           && double.IsFinite(number):
                builder.Append($"<c r=\"{reference}\"><v>{value.Trim()}</v></c>");
                return;
            case ExcelCellKind.Boolean when BooleanLiteral.TryParse(value, out var logical):
                // The t="b" type stores true as 1 and false as 0.
                builder.Append($"<c r=\"{reference}\" t=\"b\"><v>{(logical ? 1 : 0)}</v></c>");
                return;
            // Dates before 1900 fall to text because the serial number would come out below the
            // spreadsheet's date epoch. ToOADate gives whole days plus a fraction of the day, so
            // noon adds .5 to that day's serial. The "R" format keeps the double's full precision.
            case ExcelCellKind.Date or ExcelCellKind.Datetime
                when DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var moment)
                     && moment.Year >= 1900:
                var serial = moment.ToOADate().ToString("R", CultureInfo.InvariantCulture);
                var style = kind == ExcelCellKind.Date ? DateStyle : DatetimeStyle;
                builder.Append($"<c r=\"{reference}\" s=\"{style}\"><v>{serial}</v></c>");
                return;
            // Text kinds land here, as does any number, boolean or date whose parse or range check
            // failed.
            default:
                AppendText(builder, column, row, value);
                return;
        }
    }

    private static void AppendText(StringBuilder builder, int column, int row, string value)
    {
        var reference = ColumnLetters(column) + row.ToString(CultureInfo.InvariantCulture);
        // xml:space="preserve" keeps leading and trailing spaces, which XML readers would
        // otherwise be free to drop.
        builder.Append($"<c r=\"{reference}\" t=\"inlineStr\"><is><t xml:space=\"preserve\">{Escape(value)}</t></is></c>");
    }

    /// <summary>XML-escapes text, dropping the control characters XML 1.0 cannot carry.</summary>
    private static string Escape(string text)
    {
        // Tab, LF and CR are the only control characters XML 1.0 allows, so every other one is
        // removed. SecurityElement.Escape then escapes the characters &, <, >, " and '.
        var kept = new string(text.Where(character => character is '\t' or '\n' or '\r' || !char.IsControl(character)).ToArray());
        return SecurityElement.Escape(kept);
    }
}
