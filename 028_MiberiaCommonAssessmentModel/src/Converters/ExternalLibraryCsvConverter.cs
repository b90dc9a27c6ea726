/*
 * Converts external library records to five-field rows and back by position. Identity, version and
 * names stay as plain text, while the library kind is written as its enum member name and parsed
 * back from it.
 */
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;

namespace Miberia.Common.AssessmentModel.Converters
{
    public class ExternalLibraryCsvConverter : ITableRecordConverter<ExternalLibraryEntry>
    {
        public bool UseHeader { get; set; } = true;

        public string[] ColumnNames { get; set; } = { "LibraryId", "Version", "FriendlyName", "BinaryName", "LibraryKind" };

        public string[] ObjectToStringArray(ExternalLibraryEntry obj)
        {
            string[] value =
            {
                obj.LibraryId,
                obj.Version,
                obj.FriendlyName,
                obj.BinaryName,
                obj.Kind.ToString(),
            };
            return value;
        }

        public ExternalLibraryEntry StringArrayToObject(string[] value)
        {
            var externalLibraryId = value[0];
            var version = value[1];
            var friendlyName = value[2];
            var binaryName = value[3];
            // A kind name that is not in LibraryKind makes Enum.Parse throw, so the whole row
            // fails rather than getting a default kind.
            var libraryKind = (LibraryKind)Enum.Parse(typeof(LibraryKind), value[4]);

            return new ExternalLibraryEntry(externalLibraryId, version, friendlyName, binaryName, libraryKind);
        }
    }
}
