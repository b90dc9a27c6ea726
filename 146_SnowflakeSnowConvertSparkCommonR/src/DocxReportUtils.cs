/*
 * Works on Word documents in two ways: as raw XML text and as OpenXml elements. CopyTemplateFile
 * copies a template from beside the running assembly to the report path. ReadFile and WriteFile
 * read and replace the main document part as one XML string, which ReplaceTag edits with regular
 * expressions in between. The table helpers treat row index 1 of a table as a template row.
 * GenerateTableRow clones and fills that row, and the caller must insert the result.
 */
using System.Reflection;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

public static class DocxReportUtils
{
    public static string ReadFile(string filePath)
    {
        // The document is opened read-only, and the whole main part is returned as its XML markup
        // rather than as plain visible text.
        using var document = WordprocessingDocument.Open(filePath, false);
        using var reader = new StreamReader(
            document.MainDocumentPart.GetStream()
        );
        return reader.ReadToEnd();
    }

    public static void WriteFile(string reportFilePath, string content)
    {
        using var document = WordprocessingDocument.Open(
            reportFilePath,
            true
        );
        // FileMode.Create truncates the main part, so the content must be the complete part XML.
        // Any fragment left out is lost when the document is saved on dispose.
        using var writer = new StreamWriter(
            document.MainDocumentPart.GetStream(FileMode.Create)
        );
        writer.Write(content);
    }

    public static void CopyTemplateFile(
        string templateDirectoryPath,
        string templateFileName,
        string reportFilePath
    )
    {
        // The template path is relative to the directory of the executing assembly, not the
        // working directory. An existing report file is overwritten.
        var rootPath = Path.GetDirectoryName(
            Assembly.GetExecutingAssembly().Location
        );
        var templatePath = Path.Combine(
            rootPath,
            templateDirectoryPath,
            templateFileName
        );
        File.Copy(templatePath, reportFilePath, true);
    }

    public static void ReplaceTag(
        string tag,
        string information,
        ref string text,
        bool useDefaultValueForZero = true
    )
    {
        // Where DefaultSummaryInformation.IsZero accepts the value, a dash is written in its
        // place; pass false to keep the literal value.
        if (useDefaultValueForZero && DefaultSummaryInformation.IsZero(information))
        {
            information = "-";
        }
        // The tag is a regular-expression pattern, so metacharacters in it are not matched
        // literally, and every match in the text is replaced.
        var regex = new Regex(tag);
        text = regex.Replace(text, information);
    }

    public static WordprocessingDocument GetWordDocumentReference(
        string path,
        bool isEditable
    )
    {
        return WordprocessingDocument.Open(path, isEditable);
    }

    public static Body GetBody(WordprocessingDocument documentReference)
    {
        return documentReference.MainDocumentPart.Document.Body;
    }

    public static Table GetTable(
        ICollection<Table> tablesList,
        int tableIndex
    )
    {
        // ElementAt throws when the index is past the end of the collection.
        return tablesList.ElementAt(tableIndex);
    }

    public static bool RemoveTable(Body documentBody, Table table)
    {
        return documentBody.RemoveChild(table) != null;
    }

    public static bool RemoveTemplateRow(Table table)
    {
        // Index 1 is the template row; a table with fewer than two rows makes ElementAt throw.
        var row = table.Elements<TableRow>().ElementAt(1);
        return table.RemoveChild(row) != null;
    }

    public static TableRow GenerateTableRow(
        Table table,
        ICollection<string> rowValues,
        string color
    )
    {
        int cellNumber = 0;
        // Each call works on a fresh clone, so bold runs added here never accumulate on the
        // template.
        var templateTableRow = GetTemplateRow(table);
        // Only an exact, case-sensitive "Total" in the first value makes the row bold.
        bool shouldBeBold = ShouldBeBold(rowValues.ElementAt(0));

        foreach (var cell in templateTableRow.Elements<TableCell>())
        {
            // Each template cell must have shading properties and a first paragraph, run and text.
            // Cells are filled by position, so rowValues needs at least as many entries as there
            // are cells.
            cell.TableCellProperties.Shading.Fill = color;
            var run = cell
                .Elements<Paragraph>()
                .FirstOrDefault()
                .Elements<Run>()
                .FirstOrDefault();
            run.Elements<Text>().FirstOrDefault().Text = rowValues.ElementAt(
                cellNumber
            );

            if (shouldBeBold)
            {
                run.RunProperties ??= new();
                run.RunProperties.AppendChild(new Bold());
            }

            cellNumber++;
        }
        return templateTableRow;
    }

    public static void RemoveTopBorderFromTableRow(TableRow tableRow)
    {
        foreach (var cell in tableRow.Elements<TableCell>())
        {
            var borders = cell.TableCellProperties?.TableCellBorders;
            if (borders != null)
            {
                borders.TopBorder = new TopBorder { Val = BorderValues.None };
            }
        }
    }

    public static void RemoveRowsFromTable(Table table, IEnumerable<int> rowsToRemove)
    {
        // The row list is captured before any removal, so indexes always refer to the original
        // positions. Removing from the highest index down keeps the lower ones valid.
        var rows = table.Elements<TableRow>().ToList();
        var sortedIndexes = rowsToRemove
            .OrderByDescending(index => index)
            .ToList();

        foreach (var index in sortedIndexes)
        {
            var row = rows.ElementAtOrDefault(index);
            table.RemoveChild(row);
        }
    }

    public static int GetTableRowCount(Table table)
    {
        // Every direct child element is counted, not only rows, and three is subtracted. For
        // example, a table with 8 children gives 5.
        return table.ChildElements.Count - 3;
    }

    #region Private Methods

    private static TableRow GetTemplateRow(Table table)
    {
        var templateRow = table.Elements<TableRow>().ElementAt(1);
        // Rebuilding the row from its OuterXml gives a detached deep copy that can be inserted
        // anywhere.
        var clonedTemplateRowFromTable = new TableRow(templateRow.OuterXml);
        return clonedTemplateRowFromTable;
    }

    private static bool ShouldBeBold(string value)
    {
        return value.Equals("Total");
    }

    #endregion
}
