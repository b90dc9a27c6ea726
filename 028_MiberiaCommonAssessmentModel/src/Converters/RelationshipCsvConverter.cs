/*
 * Serializes links between two element ids as rows holding a numeric relationship id, the first
 * element, the second element and the relationship kind name. Reading converts the id back with
 * Convert.ToInt32 and the kind with Enum.Parse.
 */
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Converters;

internal class RelationshipCsvConverter : ITableRecordConverter<RelationshipEntry>
{
    public string[] ObjectToStringArray(RelationshipEntry obj)
    {
        return
        [
            obj.RelationshipId.ToString(),
            obj.ElementId1,
            obj.ElementId2,
            obj.RelationshipKind.ToString()
        ];
    }

    public RelationshipEntry StringArrayToObject(string[] value)
    {
        return new RelationshipEntry(
            Convert.ToInt32(value[0]),
            value[1],
            value[2],
            (RelationshipKind)Enum.Parse(typeof(RelationshipKind), value[3])
        );
    }

    public bool UseHeader { get; set; } = true;
    /// <summary>
    /// The headers FirstElementId, SecondElementId and RelationKind do not match the property
    /// names, but reading maps cells by position.
    /// </summary>
    public string[] ColumnNames { get; set; } =
    [
        "RelationshipId",
        "FirstElementId",
        "SecondElementId",
        "RelationKind",
    ];
}
