/*
 * Reads back one code processor's part of the assessment model, covering the same kinds of data
 * ICodeModelWriter records. These are files, projects and the links between them, inventories,
 * library elements, notifications, parse errors, elements and relationships with their properties,
 * word and line counts, external libraries, custom properties and the fingerprint. Each collection
 * is returned as an IEnumerable, so results may be produced only as they are enumerated.
 */
using Miberia.Common.Contracts.AssessmentModel.Models;

namespace Miberia.Common.Contracts.AssessmentModel;

public interface ICodeModelReader
{
    ToolExecution ReadToolExecution();
    IEnumerable<AstConversionRateEntry> ReadAstConversions();
    IEnumerable<FileInfoEntry> ReadFileEntries();
    /// <summary>
    /// Inventories are addressed by name, and ReadInventoryNames lists the available names.
    /// </summary>
    IEnumerable<InventoryEntry> ReadInventory(string inventoryName);
    IEnumerable<string> ReadAdditionalFieldsOfInventory(string inventoryName);
    IEnumerable<Common.AssessmentModel.Models.LibraryElementEntry> ReadLibraryElements();
    IEnumerable<ProjectInfoEntry> ReadProjects();
    IEnumerable<NotificationEntry> ReadNotifications();
    IEnumerable<ParseErrorEntry> ReadParseErrors();
    IEnumerable<ElementEntry> ReadElements();
    IEnumerable<ElementPropertyEntry> ReadElementProperties();
    IEnumerable<RelationshipEntry> ReadRelationships();
    IEnumerable<RelationshipPropertyEntry> ReadRelationshipProperties();
    IEnumerable<WordCountsEntry> ReadWordCounts();
    IEnumerable<LineCountsEntry> ReadLineCounts();
    IEnumerable<InternalProjectReference> ReadProjectReferences();
    IEnumerable<string> ReadInventoryNames();
    IEnumerable<FileInProjectEntry> ReadFileInProjectEntries();
    IEnumerable<ExternalLibraryEntry> ReadExternalLibraries();
    IEnumerable<ExternalLibraryReferenceEntry> ReadExternalLibrariesReferences();
    IEnumerable<CustomProperty> ReadCustomProperties();
    Fingerprint.IFingerprint ReadFingerprint();
}
