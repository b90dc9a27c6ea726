/*
 * Writes an assessment model as a set of .pam files under one output directory. The constructor
 * creates the directory, opens one CsvObjectWriter per row type, builds three managers for
 * inventory, conversion-rate and library-element data, and writes tool_execution.pam right away.
 * Most Add methods turn their arguments into an entry and pass it to the writer for that file.
 * Inventory, conversion-rate and library-element data go to the managers instead and reach disk
 * only through PersistData during Dispose. SetAdditionalOutputPaths gives every writer and manager
 * extra target files, and CopyFingerprintOnAdditionalOutputPaths copies the file that
 * AddFingerprint wrote to those extra directories.
 */
using Miberia.Common.AssessmentModel.Converters;
using Miberia.Common.AssessmentModel.Execution;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Utils.CsvUtils;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using Miberia.Common.Contracts.Fingerprint;

namespace Miberia.Common.AssessmentModel.Writer
{
    /// <summary>
    /// Callers must dispose an instance, because the managers' PersistData calls and the writers'
    /// Dispose calls happen only in Dispose(true).
    /// </summary>
    public class CodeModelWriter : ICodeModelWriter, IDisposable
    {
        /// <summary>
        /// The three manager fields collect data in memory and write it only when Dispose calls
        /// PersistData. The conversion-rate and library-element managers write only when HasEntries
        /// reports data.
        /// </summary>
        private readonly AstConversionRateManager _conversionRateManager;
        private readonly InventoryManager _inventoryManager;
        private readonly LibraryElementManager _libraryElementManager;
        /// <summary>
        /// Each writer field is bound to one fixed file name in the constructor, and the same name
        /// is repeated in SetAdditionalOutputPaths. Adding a file means touching the constructor,
        /// SetAdditionalOutputPaths and Dispose together.
        /// </summary>
        private readonly CsvObjectWriter<NotificationEntry> _notificationsWriter;
        private readonly CsvObjectWriter<ParseErrorEntry> _parseErrorWriter;
        private readonly CsvObjectWriter<FileInfoEntry> _fileInfoWriter;
        private readonly CsvObjectWriter<ProjectInfoEntry> _projectInfoWriter;
        private readonly CsvObjectWriter<ElementEntry> _elementWriter;
        private readonly CsvObjectWriter<ElementPropertyEntry> _elementPropertyWriter;
        private readonly CsvObjectWriter<RelationshipEntry> _relationshipWriter;
        private readonly CsvObjectWriter<RelationshipPropertyEntry> _relationshipPropertyWriter;
        private readonly CsvObjectWriter<WordCountsEntry> _wordCountWriter;
        private readonly CsvObjectWriter<LineCountsEntry> _lineCountWriter;
        private readonly CsvObjectWriter<InternalProjectReference> _internalProjectReferenceWriter;
        private readonly CsvObjectWriter<FileInProjectEntry> _fileInProjectEntryWriter;
        private readonly CsvObjectWriter<ExternalLibraryEntry> _externalLibraryEntryWriter;
        private readonly CsvObjectWriter<ExternalLibraryReferenceEntry> _externalLibraryReferenceEntryWriter;
        private readonly CsvObjectWriter<CustomProperty> _customPropertyWriter;
        /// <summary>
        /// Kept so SetAdditionalOutputPaths can write the same execution record into each extra
        /// directory, and so the fingerprint copy can read ToolName.
        /// </summary>
        private readonly ToolExecution _currentToolExecution;
        /// <summary>
        /// Negation of the disableToolExecution argument. It gates tool_execution.pam, the
        /// fingerprint copy and the value of _toolName.
        /// </summary>
        private readonly bool _isToolExecutionWritingEnabled;
        /// <summary>
        /// Empty when tool-execution writing is disabled. For ToolName "Scan", AddFingerprint
        /// writes "Scan.fgp" when enabled but just ".fgp" when disabled.
        /// </summary>
        private readonly string _toolName;

        /// <summary>
        /// Starts at 0 and is raised with Interlocked.Increment, so concurrent AddRelationship
        /// calls get distinct IDs and the first relationship gets 1.
        /// </summary>
        private int _globalRelationshipID;
        /// <summary>
        /// Stays null until SetAdditionalOutputPaths runs; CopyFingerprintOnAdditionalOutputPaths
        /// checks for that before using it.
        /// </summary>
        private List<string> _additionalPaths;

        /// <summary>
        /// Reads OutputPath, which has a public setter. Changing it later affects AddFingerprint
        /// and the fingerprint copy, but not the files the writers opened in the constructor.
        /// </summary>
        public string Path => OutputPath;

        /// <summary>
        /// When disableToolExecution is true, toolExecution is never dereferenced here or in later
        /// calls, because every use of it is behind _isToolExecutionWritingEnabled.
        /// </summary>
        public CodeModelWriter(ToolExecution toolExecution, string outputPath, bool disableToolExecution = false)
        {
            PostDisposeCodeModelWriter = new PostDisposeCodeModelWriter(this);

            OutputPath = outputPath;

            // The directory must exist before the writers and managers below create files inside
            // it.
            if (!Directory.Exists(outputPath))
                Directory.CreateDirectory(outputPath);

            _isToolExecutionWritingEnabled = !disableToolExecution;

            _conversionRateManager = new AstConversionRateManager(System.IO.Path.Combine(outputPath, "conversion_rates.pam"));
            _libraryElementManager = new LibraryElementManager(System.IO.Path.Combine(outputPath, "library_elements.pam"));
            // Unlike the other two managers, the inventory manager receives the directory itself
            // rather than a file path.
            _inventoryManager = new InventoryManager(outputPath);

            // Every writer gets a fixed file name joined to outputPath, paired with the converter
            // that turns its entry type into a CSV row.
            _fileInfoWriter = new CsvObjectWriter<FileInfoEntry>(System.IO.Path.Combine(outputPath, "files.pam"), new FileCsvConverter());
            _notificationsWriter = new CsvObjectWriter<NotificationEntry>(System.IO.Path.Combine(outputPath, "notifications.pam"), new NotificationCsvConverter());
            _parseErrorWriter = new CsvObjectWriter<ParseErrorEntry>(System.IO.Path.Combine(outputPath, "parse_errors.pam"), new ParseErrorCsvConverter());
            _projectInfoWriter = new CsvObjectWriter<ProjectInfoEntry>(System.IO.Path.Combine(outputPath, "projects.pam"), new ProjectCsvConverter());
            _elementWriter = new CsvObjectWriter<ElementEntry>(System.IO.Path.Combine(outputPath, "elements.pam"), new ElementCsvConverter());
            _elementPropertyWriter = new CsvObjectWriter<ElementPropertyEntry>(System.IO.Path.Combine(outputPath, "element_properties.pam"), new ElementPropertyCsvConverter());
            _relationshipWriter = new CsvObjectWriter<RelationshipEntry>(System.IO.Path.Combine(outputPath, "relationships.pam"), new RelationshipCsvConverter());
            _relationshipPropertyWriter = new CsvObjectWriter<RelationshipPropertyEntry>(System.IO.Path.Combine(outputPath, "relationship_properties.pam"), new RelationshipPropertyCsvConverter());
            _wordCountWriter = new CsvObjectWriter<WordCountsEntry>(System.IO.Path.Combine(outputPath, "word_counts.pam"), new WordCountsConverter());
            _lineCountWriter = new CsvObjectWriter<LineCountsEntry>(System.IO.Path.Combine(outputPath, "line_counts.pam"), new LineCountsConverter());
            _internalProjectReferenceWriter = new CsvObjectWriter<InternalProjectReference>(System.IO.Path.Combine(outputPath, "internal_project_references.pam"), new InternalProjectReferenceCsvConverter());
            _fileInProjectEntryWriter = new CsvObjectWriter<FileInProjectEntry>(System.IO.Path.Combine(outputPath, "file_in_project_entries.pam"), new FileInProjectEntryCsvConverter());
            _externalLibraryEntryWriter = new CsvObjectWriter<ExternalLibraryEntry>(System.IO.Path.Combine(outputPath, "external_libraries.pam"), new ExternalLibraryCsvConverter());
            _externalLibraryReferenceEntryWriter = new CsvObjectWriter<ExternalLibraryReferenceEntry>(System.IO.Path.Combine(outputPath, "external_library_references.pam"), new ExternalLibraryReferenceCsvConverter());
            _customPropertyWriter = new CsvObjectWriter<CustomProperty>(System.IO.Path.Combine(outputPath, "custom_properties.pam"), new CustomPropertyCsvConverter());

            // ToolName is read only when writing is enabled, so a null toolExecution is tolerated
            // when it is disabled.
            _toolName = _isToolExecutionWritingEnabled ? toolExecution.ToolName : string.Empty;
            _currentToolExecution = toolExecution;
            // The execution record is written during construction, before any Add call, through a
            // short-lived writer that WriteToolExecution disposes immediately.
            WriteToolExecution(toolExecution, outputPath);
        }

        public string OutputPath { get; set; }
        public bool DisposedValue { get; set; }
        public IPostDisposeCodeModelWriter PostDisposeCodeModelWriter { get; }

        [ExcludeFromCodeCoverage]
        public void AddCustomDataset(string name, string sourceFile)
        {
        }

        /// <summary>
        /// Supported and processed status default to DoesNotApply when the caller omits them.
        /// </summary>
        public void AddFile(string filePath, string technology, FileKind fileKind, FileBinaryKind binaryKind, int bytes,
            SupportedStatus supportedStatus = SupportedStatus.DoesNotApply, ProcessedStatus processed = ProcessedStatus.DoesNotApply)
        {
            _fileInfoWriter.WriteRow(new FileInfoEntry(filePath, technology, fileKind, binaryKind, bytes, supportedStatus, processed));
        }

        public void AddInventory(string inventoryName, params string[] additionalFieldsNames)
        {
            // Inventories live in the inventory manager rather than in a CSV writer, so nothing is
            // written until Dispose calls PersistData.
            _inventoryManager.AddInventory(inventoryName, additionalFieldsNames);
        }

        public void AddInventoryEntry(string inventoryName, string element, string projectId, string fileId, int count, params string[] additionalFieldsValues)
        {
            // Element, project, file and the extra field values together form the InventoryKey,
            // and count is passed to the manager separately.
            _inventoryManager.AddData(inventoryName, new InventoryKey(element, projectId, fileId, additionalFieldsValues), count);
        }

        public void AddNotification(string code, string[] args, string projectId = null, string fileId = null, int? line = null, int? column = null)
        {
            _notificationsWriter.WriteRow(new NotificationEntry(code, args, projectId, fileId, line, column));
        }

        public void AddNotification(string code, string projectId = null, string fileId = null, int? line = null, int? column = null)
        {
            // Passes an empty array, so the args handed to NotificationEntry are never null
            // through this overload.
            AddNotification(code, [], projectId, fileId, line, column);
        }

        public void AddLibraryElement(string libraryId, string declaringTypeId, string elementSignature, EntityKind entityKind,
            SupportByThen supportByThen, int count, string signatureAttribute = null, string referenceTypeId = null, string domain = null)
        {
            // Eight values are packed into one LibraryElementKey, with count passed beside it. The
            // manager writes only at Dispose, and only if HasEntries is true.
            _libraryElementManager.AddLibraryElement(new LibraryElementKey(libraryId, declaringTypeId, elementSignature, signatureAttribute, entityKind, referenceTypeId, supportByThen, domain), count);
        }

        public void AddParseErrorEntry(string errorMessage, string file, int line, int column, int charCount, string nodeType = null)
        {
            _parseErrorWriter.WriteRow(new ParseErrorEntry(errorMessage, file, line, column, charCount, nodeType));
        }

        public void AddConversionRateEntry(string nodeType, ConversionResult conversionResult, int charCount,
            int occurrences = 1, ConversionResult? accumulatedResult = null, int? accumulatedCharCount = null)
        {
            // Forwards all values unchanged. The accumulated result and char count stay null
            // unless the caller supplies them.
            _conversionRateManager.UpdateConversionRateEntries(nodeType, conversionResult, charCount, occurrences, accumulatedResult, accumulatedCharCount);
        }

        public void AddProject(string path, string name, ProjectKind projectKind, SupportedStatus supported, ProcessedStatus processed)
        {
            _projectInfoWriter.WriteRow(new ProjectInfoEntry(path, name, projectKind, supported, processed));
        }

        /// <summary>
        /// Writes the element row first, then one property row per pair carrying the same id. With
        /// no pairs, params supplies an empty array and only the element row is written.
        /// </summary>
        public void AddElement(string id, EntityKind kind, string fileId, string projectId, params KeyValuePair<string, string>[] elementProperties)
        {
            _elementWriter.WriteRow(new ElementEntry(id, kind, fileId, projectId));
            if (elementProperties.Length > 0)
                foreach (var kvp in elementProperties)
                    AddElementProperty(id, kvp.Key, kvp.Value);
        }

        public void AddElementProperty(string elementId, string name, string value)
        {
            _elementPropertyWriter.WriteRow(new ElementPropertyEntry(elementId, name, value));
        }

        /// <summary>
        /// Each call takes the next counter value as the relationship ID and stamps it on every
        /// property row. The first call yields ID 1 for the relationship and its properties; the
        /// second yields 2. A null properties array writes only the relationship row.
        /// </summary>
        public void AddRelationship(string elementId1, string elementId2, RelationshipKind relKind, params KeyValuePair<string, string>[] relationshipProperties)
        {
            var id = Interlocked.Increment(ref _globalRelationshipID);
            _relationshipWriter.WriteRow(new RelationshipEntry(id, elementId1, elementId2, relKind));
            if (relationshipProperties != null)
                foreach (var kvp in relationshipProperties)
                    AddRelationshipProperty(id, kvp.Key, kvp.Value);
        }

        public void AddWordCounts(string fileId, string keyword, int count)
        {
            _wordCountWriter.WriteRow(new WordCountsEntry(fileId, keyword, count));
        }

        public void AddLineCounts(string fileId, LineKind lineKind, int count)
        {
            _lineCountWriter.WriteRow(new LineCountsEntry(fileId, lineKind, count));
        }

        public void AddProjectReference(string sourceId, string targetId)
        {
            _internalProjectReferenceWriter.WriteRow(new InternalProjectReference(sourceId, targetId));
        }

        public void Dispose()
        {
            // Runs the real cleanup and then skips finalization, since Dispose(true) has already
            // released the writers.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void AddFileInProjectEntry(string fileId, string projectId)
        {
            _fileInProjectEntryWriter.WriteRow(new FileInProjectEntry(fileId, projectId));
        }

        public void AddExternalLibrary(string libraryId, string version, string friendlyName, string binaryName, LibraryKind kind)
        {
            _externalLibraryEntryWriter.WriteRow(new ExternalLibraryEntry(libraryId, version, friendlyName, binaryName, kind));
        }

        public void AddExternalLibraryReferences(string projectId, string externalLibraryId)
        {
            _externalLibraryReferenceEntryWriter.WriteRow(new ExternalLibraryReferenceEntry(projectId, externalLibraryId));
        }

        /// <summary>
        /// relationshipId is stored as given, so it should match an ID produced by AddRelationship.
        /// </summary>
        public void AddRelationshipProperty(int relationshipId, string name, string value)
        {
            _relationshipPropertyWriter.WriteRow(new RelationshipPropertyEntry(relationshipId, name, value));
        }

        public void AddCustomProperty(string name, string value)
        {
            _customPropertyWriter.WriteRow(new CustomProperty(name, value));
        }

        /// <summary>
        /// The file lands in OutputPath under _toolName. When writing is enabled, this is the same
        /// name that CopyFingerprintOnAdditionalOutputPaths later reads.
        /// </summary>
        public void AddFingerprint(IFingerprint fingerprint)
        {
            fingerprint.SerializeToFile(System.IO.Path.Combine(OutputPath, _toolName + ".fgp"));
        }

        /// <summary>
        /// paths itself must not be null, because LINQ's Where throws ArgumentNullException on a
        /// null source. Null entries are dropped for every file-based writer, but the inventory
        /// manager receives the list unfiltered. The directories are not created here, unlike the
        /// main output path.
        /// </summary>
        public void SetAdditionalOutputPaths(List<string> paths)
        {
            _additionalPaths = paths;
            _inventoryManager.SetAdditionalPaths(paths);
            _conversionRateManager.SetAdditionalPaths(paths.Where(path => path != null).Select(path => System.IO.Path.Combine(path, "conversion_rates.pam")).ToList());
            _libraryElementManager.SetAdditionalPaths(paths.Where(path => path != null).Select(path => System.IO.Path.Combine(path, "library_elements.pam")).ToList());
            _fileInfoWriter.SetAdditionalOutputPaths(paths.Where(path => path != null).Select(path => System.IO.Path.Combine(path, "files.pam")).ToList());
            _notificationsWriter.SetAdditionalOutputPaths(paths.Where(path => path != null).Select(path => System.IO.Path.Combine(path, "notifications.pam")).ToList());
            _parseErrorWriter.SetAdditionalOutputPaths(paths.Where(path => path != null).Select(path => System.IO.Path.Combine(path, "parse_errors.pam")).ToList());
            _projectInfoWriter.SetAdditionalOutputPaths(paths.Where(path => path != null).Select(path => System.IO.Path.Combine(path, "projects.pam")).ToList());
            _elementWriter.SetAdditionalOutputPaths(paths.Where(path => path != null).Select(path => System.IO.Path.Combine(path, "elements.pam")).ToList());
            _elementPropertyWriter.SetAdditionalOutputPaths(paths.Where(path => path != null).Select(path => System.IO.Path.Combine(path, "element_properties.pam")).ToList());
            _relationshipWriter.SetAdditionalOutputPaths(paths.Where(path => path != null).Select(path => System.IO.Path.Combine(path, "relationships.pam")).ToList());
            _relationshipPropertyWriter.SetAdditionalOutputPaths(paths.Where(path => path != null).Select(path => System.IO.Path.Combine(path, "relationship_properties.pam")).ToList());
            _wordCountWriter.SetAdditionalOutputPaths(paths.Where(path => path != null).Select(path => System.IO.Path.Combine(path, "word_counts.pam")).ToList());
            _lineCountWriter.SetAdditionalOutputPaths(paths.Where(path => path != null).Select(path => System.IO.Path.Combine(path, "line_counts.pam")).ToList());
            _internalProjectReferenceWriter.SetAdditionalOutputPaths(paths.Where(path => path != null).Select(path => System.IO.Path.Combine(path, "internal_project_references.pam")).ToList());
            _fileInProjectEntryWriter.SetAdditionalOutputPaths(paths.Where(path => path != null).Select(path => System.IO.Path.Combine(path, "file_in_project_entries.pam")).ToList());
            _externalLibraryEntryWriter.SetAdditionalOutputPaths(paths.Where(path => path != null).Select(path => System.IO.Path.Combine(path, "external_libraries.pam")).ToList());
            _externalLibraryReferenceEntryWriter.SetAdditionalOutputPaths(paths.Where(path => path != null).Select(path => System.IO.Path.Combine(path, "external_library_references.pam")).ToList());
            _customPropertyWriter.SetAdditionalOutputPaths(paths.Where(path => path != null).Select(path => System.IO.Path.Combine(path, "custom_properties.pam")).ToList());

            // Only non-null paths that are not all spaces get their own tool_execution.pam. A path
            // of " " still reaches the writers above but is skipped here.
            foreach (var path in paths)
            {
                if (path != null && !string.IsNullOrEmpty(path.Replace(" ", string.Empty)))
                    WriteToolExecution(_currentToolExecution, path);
            }
        }

        /// <summary>
        /// Must run after AddFingerprint, because it copies the .fgp file from OutputPath. It does
        /// nothing when tool-execution writing is disabled or no extra paths were set.
        /// </summary>
        public void CopyFingerprintOnAdditionalOutputPaths()
        {
            if (_isToolExecutionWritingEnabled && _additionalPaths != null && _additionalPaths.Count > 0)
            {
                var fingerprintFileName = $"{_currentToolExecution.ToolName}.fgp";
                var originalFilePath = System.IO.Path.Combine(OutputPath, fingerprintFileName);
                foreach (var path in _additionalPaths)
                {
                    // File.Copy is called without overwrite, so an existing fingerprint file at a
                    // target, for example from a second call, makes it throw IOException.
                    if (path != null)
                        File.Copy(originalFilePath, System.IO.Path.Combine(path, fingerprintFileName));
                }
            }
        }

        /// <summary>
        /// DisposedValue makes repeated calls do nothing. Because its setter is public, setting it
        /// to true beforehand skips all cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!DisposedValue)
            {
                // Managed writers and managers are touched only when disposing is true; a call
                // with false just marks the instance as disposed.
                if (disposing)
                {
                    _notificationsWriter.Dispose();
                    _parseErrorWriter.Dispose();
                    _fileInfoWriter.Dispose();
                    _projectInfoWriter.Dispose();
                    _elementWriter.Dispose();
                    _elementPropertyWriter.Dispose();
                    _relationshipWriter.Dispose();
                    _relationshipPropertyWriter.Dispose();
                    // Inventory data is persisted unconditionally, between the writer disposals,
                    // unlike the two managers below, which persist only when they hold entries.
                    _inventoryManager.PersistData();
                    _wordCountWriter.Dispose();
                    _lineCountWriter.Dispose();
                    _internalProjectReferenceWriter.Dispose();
                    _fileInProjectEntryWriter.Dispose();
                    _externalLibraryEntryWriter.Dispose();
                    _externalLibraryReferenceEntryWriter.Dispose();
                    _customPropertyWriter.Dispose();
                    if (_conversionRateManager.HasEntries())
                        _conversionRateManager.PersistData();
                    if (_libraryElementManager.HasEntries())
                        _libraryElementManager.PersistData();
                }

                DisposedValue = true;
            }
        }

        /// <summary>
        /// Opens a separate writer for each target directory, writes a single row and disposes the
        /// writer through using, so each tool_execution.pam is complete when the call returns.
        /// </summary>
        private void WriteToolExecution(ToolExecution toolExecution, string outputPath)
        {
            if (_isToolExecutionWritingEnabled)
            {
                using (var writer = new CsvObjectWriter<ToolExecution>(System.IO.Path.Combine(outputPath, "tool_execution.pam"), new ToolExecutionConverter()))
                {
                    writer.WriteRow(toolExecution);
                }
            }
        }
    }
}
