/*
 * Round-trips parse error records through six-cell rows: message, file, line, column, character
 * count and node type. The three numeric fields are written with ToString and read back with
 * Convert.ToInt32.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Converters;

internal class ParseErrorCsvConverter : ITableRecordConverter<ParseErrorEntry>
{
    public string[] ObjectToStringArray(ParseErrorEntry obj)
    {
        return
        [
            obj.ErrorMessage,
            obj.File,
            obj.Line.ToString(),
            obj.Column.ToString(),
            obj.CharCount.ToString(),
            obj.NodeType
        ];
    }

    /// <summary>
    /// Line, column and character count must hold integer text. Empty or non-numeric cells throw
    /// FormatException instead of producing a default.
    /// </summary>
    public ParseErrorEntry StringArrayToObject(string[] value)
    {
        return new ParseErrorEntry(
            value[0],
            value[1],
            Convert.ToInt32(value[2]),
            Convert.ToInt32(value[3]),
            Convert.ToInt32(value[4]),
            value[5]
        );
    }

    public bool UseHeader { get; set; } = true;

    public string[] ColumnNames { get; set; } =
    [
        "ErrorMessage",
        "File",
        "Line",
        "Column",
        "CharCount",
        "NodeType",
    ];
}
