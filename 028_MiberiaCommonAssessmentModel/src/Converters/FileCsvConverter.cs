/*
 * Converts file records to and from seven-cell CSV rows in a fixed order. Enums are written and
 * parsed by member name, and the byte count is written as decimal text. When reading, the seventh
 * cell, processed status, may be missing, and a default fills it in.
 */
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Converters;

internal class FileCsvConverter : ITableRecordConverter<FileInfoEntry>
{
    public string[] ObjectToStringArray(FileInfoEntry obj)
    {
        return
        [
            obj.Path,
            obj.Technology,
            obj.FileKind.ToString(),
            obj.BinaryKind.ToString(),
            obj.Bytes.ToString(),
            obj.SupportedStatus.ToString(),
            obj.Processed.ToString()
        ];
    }

    public FileInfoEntry StringArrayToObject(string[] value)
    {
        // The processed status is resolved before the constructor call because value[6] may not
        // exist, and indexing it directly would throw.
        var processedStatus = GetProcessedStatusFromStringArray(value);

        return new FileInfoEntry(
            value[0],
            value[1],
            (FileKind)Enum.Parse(typeof(FileKind), value[2]),
            (FileBinaryKind)Enum.Parse(typeof(FileBinaryKind), value[3]),
            Convert.ToInt32(value[4]),
            (SupportedStatus)Enum.Parse(typeof(SupportedStatus), value[5]),
            processedStatus
        );
    }

    private static ProcessedStatus GetProcessedStatusFromStringArray(string[] value)
    {
        var processedStatusValuePosition = 6;

        // Index 6 is the seventh cell. For example, a row of length 7 parses "Failed"-style text
        // by name, while a row of length 6 falls through to Success.
        if (value.Length > processedStatusValuePosition)
        {
            return (ProcessedStatus)Enum.Parse(typeof(ProcessedStatus), value[6]);
        }


        // Determined by previously included entries where processed
        return ProcessedStatus.Success;
    }

    public bool UseHeader { get; set; } = true;

    public string[] ColumnNames { get; set; } =
    [
        "Path",
        "Technology",
        "FileKind",
        "BinaryKind",
        "Bytes",
        "SupportedStatus",
    ];
}
