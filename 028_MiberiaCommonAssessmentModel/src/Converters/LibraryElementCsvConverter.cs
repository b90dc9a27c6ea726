/*
 * Turns library element records into nine-cell CSV rows and back, with one cell per constructor
 * argument in the order of ColumnNames. Enum fields round-trip through their member names and
 * Count through decimal text, so an unknown enum name or a non-numeric count makes reading throw.
 */
using Miberia.Common.AssessmentModel.Models;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Converters;

internal class LibraryElementCsvConverter : ITableRecordConverter<LibraryElementEntry>
{
    public string[] ObjectToStringArray(LibraryElementEntry obj)
    {
        return new[]
        {
            obj.LibraryId,
            obj.DeclaringTypeId,
            obj.ElementSignature,
            obj.EntityKind.ToString(),
            obj.SupportByThen.ToString(),
            obj.Count.ToString(),
            obj.SignatureAttribute,
            obj.ReferenceTypeId,
            obj.Domain
        };
    }

    /// <summary>
    /// Every row needs at least nine cells, because reading value[8] on a shorter row throws
    /// IndexOutOfRangeException.
    /// </summary>
    public LibraryElementEntry StringArrayToObject(string[] value)
    {
        return new LibraryElementEntry(
            value[0],
            value[1],
            value[2],
            (EntityKind)Enum.Parse(typeof(EntityKind), value[3]),
            (SupportByThen)Enum.Parse(typeof(SupportByThen), value[4]),
            Convert.ToInt32(value[5]),
            value[6],
            value[7],
            value[8]
        );
    }

    public bool UseHeader { get; set; } = true;

    /// <summary>
    /// Some header names differ from the property names (Library, DeclaringType, ReferenceType),
    /// but reading maps cells by position only.
    /// </summary>
    public string[] ColumnNames { get; set; } =
    [
        "Library",
        "DeclaringType",
        "ElementSignature",
        "EntityKind",
        "SupportByThen",
        "Count",
        "SignatureAttribute",
        "ReferenceType",
        "Domain",
    ];
}
