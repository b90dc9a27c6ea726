using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Converters
{
    /// <summary>
    /// Maps links between a project and an external library to two-field rows of ids. Each row
    /// pairs a project id with a library id, so one project can appear on many rows.
    /// </summary>
    public class ExternalLibraryReferenceCsvConverter : ITableRecordConverter<ExternalLibraryReferenceEntry>
    {
        public bool UseHeader { get; set; } = true;

        public string[] ColumnNames { get; set; } = { "ProjectId", "ExternalLibraryId" };

        public string[] ObjectToStringArray(ExternalLibraryReferenceEntry obj)
        {
            string[] value =
            {
                obj.ProjectId,
                obj.ExternalLibraryId
            };
            return value;
        }

        /// <summary>
        /// The ids are copied as text with no lookup, so an id with no matching project or library
        /// row is still accepted.
        /// </summary>
        public ExternalLibraryReferenceEntry StringArrayToObject(string[] value)
        {
            var projectId = value[0];
            var ExternalLibraryId = value[1];

            return new ExternalLibraryReferenceEntry(projectId, ExternalLibraryId);
        }
    }
}
