/*
 * Converts project records to five-cell rows holding path, name and three enum values, and parses
 * them back by position. The processed status cell is required here, so a four-cell row throws
 * IndexOutOfRangeException instead of taking a default.
 */
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Converters;

internal class ProjectCsvConverter : ITableRecordConverter<ProjectInfoEntry>
{
    public string[] ObjectToStringArray(ProjectInfoEntry obj)
    {
        return
        [
            obj.Path,
            obj.Name,
            obj.ProjectKind.ToString(),
            obj.Supported.ToString(),
            obj.Processed.ToString()
        ];
    }

    /// <summary>
    /// Enum.Parse accepts member names and also numeric text, so "1" in a status cell parses to
    /// that underlying value.
    /// </summary>
    public ProjectInfoEntry StringArrayToObject(string[] value)
    {
        return new ProjectInfoEntry(
            value[0],
            value[1],
            (ProjectKind)Enum.Parse(typeof(ProjectKind), value[2]),
            (SupportedStatus)Enum.Parse(typeof(SupportedStatus), value[3]),
            (ProcessedStatus)Enum.Parse(typeof(ProcessedStatus), value[4])
        );
    }

    public bool UseHeader { get; set; } = true;

    public string[] ColumnNames { get; set; } =
    [
        "Path",
        "Name",
        "ProjectKind",
        "Supported",
        "Processed"
    ];
}
