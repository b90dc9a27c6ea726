/*
 * Base for table rows that fill a Word row template with the values from GetAsList, setting each
 * cell's shading and text.
 */
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;

public abstract class DocxRow : IDocxRow
{
    public abstract IList<string> GetAsList();
    public virtual TableRow GetAsTableRow(string rowFormat, CellProps? rowProps, CellProps[]? colProps)
    {
        var row = new TableRow(rowFormat);
        var tableCells = row.Elements<TableCell>();
        var values = GetAsList();
        var idx = 0;
        // Each template cell takes the next value in order, so GetAsList must return at least as
        // many entries as the template has cells. Each cell also needs cell properties and a text
        // element.
        foreach (var cell in tableCells)
        {
            var txt = cell.Elements<Paragraph>().FirstOrDefault()?.Elements<Run>()
                .FirstOrDefault()?.Elements<Text>().FirstOrDefault()!;
            // Row-level settings win over column-level ones. With no row props and two column
            // props, a third cell falls back to fill "fff" and gets no unit.
            var color = rowProps?.Color ?? (idx < colProps?.Length ? colProps[idx]?.Color : null) ?? "fff";
            cell.TableCellProperties!.Shading = new Shading { Fill = color };
            var unit = rowProps?.Unit ?? (idx < colProps?.Length ? colProps[idx]?.Unit : null) ?? null;
            var value = values[idx++];
            txt.Text = unit != null ? $"{value} {unit}" : value;
        }

        return row;
    }
}
