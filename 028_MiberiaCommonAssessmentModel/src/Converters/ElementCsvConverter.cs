/*
 * Converts element records to four-field rows (id, kind, file, project) and back by position. The
 * kind is written as its enum member name and parsed back from that name, so the text round-trips
 * only while the member names stay the same.
 */
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Converters
{
    internal class ElementCsvConverter : ITableRecordConverter<ElementEntry>
    {
        public bool UseHeader { get; set; } = true;

        public string[] ColumnNames { get; set; } = { "ElementId", "EntityKind", "FileId", "ProjectId" };

        public string[] ObjectToStringArray(ElementEntry obj)
        {
            string[] value =
            {
                obj.ElementId,
                obj.Kind.ToString(),
                obj.FileId,
                obj.ProjectId
            };
            return value;
        }

        public ElementEntry StringArrayToObject(string[] value)
        {
            var entityId = value[0];
            // Enum.Parse here is case-sensitive and throws on an unknown name. It also accepts a
            // numeric string such as "3", even when no member has that value.
            var kind = (EntityKind)Enum.Parse(typeof(EntityKind), value[1]);
            var fileId = value[2];
            var projectId = value[3];

            return new ElementEntry(entityId, kind, fileId, projectId);
        }
    }
}
