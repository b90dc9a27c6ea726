/*
 * Gathers the fixed strings of the assessment model: file extensions, a few grouping names, and
 * lower snake_case names that each pair with one kind of record, such as files, projects or
 * relationships.
 */
namespace Miberia.Common.AssessmentModel.Utils;

internal static class Constants
{
    /// <summary>
    /// Extension string kept as a constant so every use of it agrees.
    /// </summary>
    public const string Extension = ".pam";
    public const string Inventories = "Inventories";
    public const string ToolExecution = "tool_execution";
    public const string ConversionRateManager = "conversion_rates";
    public const string LibraryElementManager = "library_elements";

    /// <summary>
    /// Each name below is paired with the record type in its constant name, for example
    /// FileInfoEntry with "files".
    /// </summary>
    public const string FileInfoEntry = "files";
    public const string NotificationsEntry = "notifications";
    public const string ParseErrorEntry = "parse_errors";
    public const string ProjectInfoEntry = "projects";
    public const string ElementEntry = "elements";
    public const string ElementPropertyEntry = "element_properties";
    public const string RelationshipEntry = "relationships";
    public const string RelationshipPropertyEntry = "relationship_properties";
    public const string WordCountsEntry = "word_counts";
    public const string LineCountsEntry = "line_counts";
    public const string InternalProjectReferences = "internal_project_references";

    /// <summary>
    /// These names cover project membership, external libraries and custom properties.
    /// </summary>
    public const string FileInProjectEntry = "file_in_project_entries";
    public const string ExternalLibraryEntry = "external_libraries";
    public const string ExternalLibraryReferenceEntry = "external_library_references";
    public const string CustomProperty = "custom_properties";
    /// <summary>
    /// A second extension, distinct from the ".pam" one above.
    /// </summary>
    public const string FingerprintFileExtension = ".fgp";
}
