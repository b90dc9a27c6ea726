/*
 * Stores a named value for a relationship as rows of relationship id, name and value. Reading
 * parses only the id as an integer and keeps name and value as raw text.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Converters;

internal class RelationshipPropertyCsvConverter : ITableRecordConverter<RelationshipPropertyEntry>
{
    public string[] ObjectToStringArray(RelationshipPropertyEntry obj)
    {
        return
        [
            obj.RelationshipId.ToString(),
            obj.Name,
            obj.Value
        ];
    }

    public RelationshipPropertyEntry StringArrayToObject(string[] value)
    {
        // A non-numeric id cell throws FormatException, and a row with fewer than three cells
        // throws IndexOutOfRangeException.
        return new RelationshipPropertyEntry(
            Convert.ToInt32(value[0]),
            value[1],
            value[2]
        );
    }

    public bool UseHeader { get; set; } = true;

    public string[] ColumnNames { get; set; } =
    [
        "RelationshipId",
        "Name",
        "Value"
    ];
}
