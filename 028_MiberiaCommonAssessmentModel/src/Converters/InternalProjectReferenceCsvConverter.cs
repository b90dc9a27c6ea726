/*
 * Stores a reference between two projects as a two-cell row, source id first and target id second.
 * Writing and reading use the same fixed positions and pass the id strings through unchanged.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Converters;

public class InternalProjectReferenceCsvConverter : ITableRecordConverter<InternalProjectReference>
{
    public string[] ObjectToStringArray(InternalProjectReference obj)
    {
        return [
            obj.SourceProjectId,
            obj.TargetProjectId
        ];
    }

    /// <summary>
    /// Swapping value[0] and value[1] here would reverse the direction of every reference read
    /// back.
    /// </summary>
    public InternalProjectReference StringArrayToObject(string[] value)
    {
        return new InternalProjectReference(
            value[0],
            value[1]
        );
    }

    public bool UseHeader { get; set; } = true;

    public string[] ColumnNames { get; set; } =
    [
        "SourceProjectId",
        "TargetProjectId",
    ];
}
