/*
 * Maps each file-to-project link to a two-cell row, file id first and project id second, and reads
 * rows back by those same positions.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Converters;

public class FileInProjectEntryCsvConverter : ITableRecordConverter<FileInProjectEntry>
{
    public string[] ObjectToStringArray(FileInProjectEntry obj)
    {
        return
        [
            obj.FileId,
            obj.ProjectId
        ];
    }

    /// <summary>
    /// Cells past index 1 are ignored, and a row with fewer than two cells throws
    /// IndexOutOfRangeException.
    /// </summary>
    public FileInProjectEntry StringArrayToObject(string[] value)
    {
        return new FileInProjectEntry(
            value[0],
            value[1]
        );
    }

    public bool UseHeader { get; set; } = true;

    public string[] ColumnNames { get; set; } =
    [
        "FileId",
        "ProjectId",
    ];
}
