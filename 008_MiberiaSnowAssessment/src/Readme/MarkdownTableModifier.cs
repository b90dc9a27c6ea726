// Part of the Readme namespace written from its callers (see TotalValueInformation.cs).
using Markdig.Extensions.Tables;
using Markdig.Syntax;
using Markdig.Syntax.Inlines;

namespace Miberia.Snow.Assessment.Readme;

/// <summary>Builds and changes the rows of the Markdig tables of the README template.</summary>
public static class MarkdownTableModifier
{
    /// <summary>A body row with one cell per value, in order.</summary>
    public static TableRow CreateTableRow(IEnumerable<string> values)
    {
        var row = new TableRow();
        foreach (var value in values)
        {
            row.Add(CreateCell(value));
        }

        return row;
    }

    /// <summary>Replaces the content of the cell at <paramref name="row"/>, <paramref name="column"/> (zero-based) with <paramref name="value"/>.</summary>
    public static void UpdateTableCell(Table table, int row, int column, string value)
    {
        var tableRow = (TableRow)table[row];
        var cell = (TableCell)tableRow[column];
        cell.Clear();
        cell.Add(CreateParagraph(value));
    }

    /// <summary>The plain text of a cell (its literals), as the template holds it.</summary>
    public static string GetCellText(TableCell cell) =>
        string.Concat(cell.Descendants<LiteralInline>().Select(literal => literal.Content.ToString())).Trim();

    /// <summary>
    /// Adds the rows of <paramref name="item"/> to a table the calculator fills: after the rows already
    /// there, but before the totals rows the template ends with (<see cref="IReadmeTableCalculator.TotalRows"/>).
    /// </summary>
    public static void AddRowToDynamicTable(this IMarkdownTableItem item, Table table, IReadmeTableCalculator calculator)
    {
        var index = Math.Max(table.Count - calculator.TotalRows, 0);
        foreach (var row in item.RepresentAsRows())
        {
            table.Insert(index++, row);
        }
    }

    private static TableCell CreateCell(string value)
    {
        var cell = new TableCell();
        cell.Add(CreateParagraph(value));
        return cell;
    }

    private static ParagraphBlock CreateParagraph(string value)
    {
        var paragraph = new ParagraphBlock { Inline = new ContainerInline() };
        paragraph.Inline.AppendChild(new LiteralInline(value ?? string.Empty));
        return paragraph;
    }
}
