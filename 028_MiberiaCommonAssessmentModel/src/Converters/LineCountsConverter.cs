/*
 * Holds per-file line counts as rows of file id, line kind name and count. Reading parses the kind
 * with Enum.Parse and the count with Convert.ToInt32, which throw on unknown names or non-numeric
 * text.
 */
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Converters;

internal class LineCountsConverter : ITableRecordConverter<LineCountsEntry>
{
    public string[] ObjectToStringArray(LineCountsEntry obj)
    {
        return
        [
            obj.FileId,
            obj.LineKind.ToString(),
            obj.Count.ToString(),
        ];
    }

    public LineCountsEntry StringArrayToObject(string[] value)
    {
        // Convert.ToInt32 turns a null cell into 0, while empty text throws FormatException.
        return new LineCountsEntry(
            value[0],
            (LineKind)Enum.Parse(typeof(LineKind), value[1]),
            Convert.ToInt32(value[2])
        );
    }

    public bool UseHeader { get; set; } = true;

    public string[] ColumnNames { get; set; } =
    [
        "FileId",
        "LineKind",
        "Count",
    ];
}
