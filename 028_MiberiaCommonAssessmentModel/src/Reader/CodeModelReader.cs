/*
 * Reads the ".pam" tables of one code model folder. Most tables go through a shared
 * DeserializeObjects helper that pairs an entry type with its converter and returns an empty
 * sequence when the file is absent. Inventories live in an Inventories subfolder and throw when
 * the requested file is missing. ReadFingerprint depends on ReadToolExecution, because the tool
 * name from tool_execution.pam names the ".fgp" file.
 */
using Miberia.Common.AssessmentModel.Converters;
using Miberia.Common.AssessmentModel.Models;
using Miberia.Common.AssessmentModel.Utils;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Contracts.Fingerprint;
using Miberia.Common.Utils.CsvUtils;
using Miberia.Fingerprint;
using System.Linq;

namespace Miberia.Common.AssessmentModel.Reader
{
    /// <summary>
    /// inputPath is one code model folder, typically built by AssessmentModelReader from the root
    /// folder plus a code model name.
    /// </summary>
    public class CodeModelReader(string inputPath) : ICodeModelReader
    {
        private readonly string inputPath = inputPath;

        public IEnumerable<AstConversionRateEntry> ReadAstConversions() => DeserializeObjects<AstConversionRateEntry, AstConversionRateConverter>("conversion_rates");

        public IEnumerable<FileInfoEntry> ReadFileEntries() => DeserializeObjects<FileInfoEntry, FileCsvConverter>("files");

        /// <summary>
        /// Unlike the other tables, a missing inventory throws instead of yielding nothing, because
        /// an inventory name is asked for explicitly. For example, "Classes" resolves to
        /// Inventories/Classes.pam.
        /// </summary>
        public IEnumerable<InventoryEntry> ReadInventory(string inventoryName)
        {
            var filePath = Path.Combine(Path.Combine(inputPath, "Inventories"), inventoryName + ".pam");
            if (!File.Exists(filePath))
            {
                throw new InvalidOperationException("The inventory file was not generated.");
            }
            return CsvObjectReader<InventoryEntry>.ReadAll(filePath, new InventoryConverter());
        }

        public IEnumerable<LibraryElementEntry> ReadLibraryElements() => DeserializeObjects<LibraryElementEntry, LibraryElementCsvConverter>("library_elements");

        public IEnumerable<NotificationEntry> ReadNotifications() => DeserializeObjects<NotificationEntry, NotificationCsvConverter>("notifications");

        public IEnumerable<ParseErrorEntry> ReadParseErrors() => DeserializeObjects<ParseErrorEntry, ParseErrorCsvConverter>("parse_errors");

        public IEnumerable<ProjectInfoEntry> ReadProjects() => DeserializeObjects<ProjectInfoEntry, ProjectCsvConverter>("projects");

        public IEnumerable<ElementEntry> ReadElements() => DeserializeObjects<ElementEntry, ElementCsvConverter>("elements");
        public IEnumerable<ElementPropertyEntry> ReadElementProperties() => DeserializeObjects<ElementPropertyEntry, ElementPropertyCsvConverter>("element_properties");
        public IEnumerable<RelationshipEntry> ReadRelationships() => DeserializeObjects<RelationshipEntry, RelationshipCsvConverter>("relationships");
        public IEnumerable<RelationshipPropertyEntry> ReadRelationshipProperties() => DeserializeObjects<RelationshipPropertyEntry, RelationshipPropertyCsvConverter>("relationship_properties");

        public IEnumerable<WordCountsEntry> ReadWordCounts() => DeserializeObjects<WordCountsEntry, WordCountsConverter>("word_counts");

        public IEnumerable<LineCountsEntry> ReadLineCounts() => DeserializeObjects<LineCountsEntry, LineCountsConverter>("line_counts");


        /// <summary>
        /// First() throws when tool_execution.pam is absent or empty, and so does everything that
        /// depends on it, such as ReadFingerprint.
        /// </summary>
        public ToolExecution ReadToolExecution()
        {
             return DeserializeObjects<ToolExecution, Execution.ToolExecutionConverter>("tool_execution").First();
        }

        public IEnumerable<InternalProjectReference> ReadProjectReferences() => DeserializeObjects<InternalProjectReference, InternalProjectReferenceCsvConverter>("internal_project_references");

        /// <summary>
        /// Directory enumeration runs lazily inside this iterator, so a missing Inventories folder
        /// throws only when the result is first enumerated, not at the call.
        /// </summary>
        public IEnumerable<string> ReadInventoryNames()
        {
            var inventoriesFolderPath = Path.Combine(inputPath, "Inventories");
            var names = Directory.EnumerateFiles(inventoriesFolderPath);
            foreach (var name in names)
            {
                yield return Utils.Utils.ExtractNameFromFullPath(name);
            }
        }

        public IEnumerable<FileInProjectEntry> ReadFileInProjectEntries() => DeserializeObjects<FileInProjectEntry, FileInProjectEntryCsvConverter>("file_in_project_entries");

        public IEnumerable<ExternalLibraryEntry> ReadExternalLibraries() => DeserializeObjects<ExternalLibraryEntry, ExternalLibraryCsvConverter>("external_libraries");
        public IEnumerable<ExternalLibraryReferenceEntry> ReadExternalLibrariesReferences() => DeserializeObjects<ExternalLibraryReferenceEntry, ExternalLibraryReferenceCsvConverter>("external_library_references");

        /// <summary>
        /// Checks the same path as ReadInventory, so asking for the fields of a missing inventory
        /// throws the same InvalidOperationException.
        /// </summary>
        public IEnumerable<string> ReadAdditionalFieldsOfInventory(string inventoryName)
        {
            var filePath = Path.Combine(Path.Combine(inputPath, "Inventories"), inventoryName + ".pam");
            if (!File.Exists(filePath))
            {
                throw new InvalidOperationException("The inventory file was not generated.");
            }
            return InventoryConverter.GetAdditionalFieldNames(filePath);
        }

        public IEnumerable<CustomProperty> ReadCustomProperties() => DeserializeObjects<CustomProperty, CustomPropertyCsvConverter>("custom_properties");

        /// <summary>
        /// The fingerprint file is named after the tool, for example "&lt;tool&gt;.fgp" in this
        /// folder, so tool_execution.pam must be readable first.
        /// </summary>
        public IFingerprint ReadFingerprint()
        {
            var ToolExecutionName = GetToolExecutionName();
            return Miberia.Fingerprint.Fingerprint.DeserializeFromFile(Path.Combine(inputPath, ToolExecutionName + ".fgp"));
        }

        private string GetToolExecutionName() => ReadToolExecution().ToolName;


        /// <summary>
        /// Resolves "&lt;inputPath&gt;/&lt;fileName&gt;.pam". An absent file yields an empty
        /// sequence, and TConverter is created fresh for each read.
        /// </summary>
        private IEnumerable<TEntity> DeserializeObjects<TEntity, TConverter>(string fileName) where TEntity : class where TConverter : ITableRecordConverter<TEntity>, new()
        {
            var filePath = Path.Combine(inputPath, fileName + ".pam");
            if (!File.Exists(filePath))
            {
                return Enumerable.Empty<TEntity>();
            }
            return CsvObjectReader<TEntity>.ReadAll(filePath, new TConverter());
        }

    }
}
