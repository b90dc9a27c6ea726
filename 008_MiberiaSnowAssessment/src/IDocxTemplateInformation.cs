namespace Miberia.Snow.Assessment;

/// <summary>
/// General information about the Docx template used for generating the Assessment report output.
/// </summary>
public interface IDocxTemplateInformation
{
    /// <summary>
    /// Gets the name of the Docx file.
    /// </summary>
    string FileName { get; }
    /// <summary>
    /// Gets the table zero-based index for the &apos;Unassessed File Details&apos; table
    /// </summary>
    int UnAssessedFileDetailsTableIndex { get; }
    /// <summary>
    /// Gets the table zero-based index for the &apos;Top-Level Code Units&apos; table
    /// </summary>
    int TopLevelCodeUnitsTableIndex { get; }
    /// <summary>
    /// Gets the table zero-based index for the &apos;Actions Required&apos; table
    /// </summary>
    int ActionRequiredTableIndex { get; }
    /// <summary>
    /// Gets the table zero-based index for the &apos;Parsing Issues&apos; table
    /// </summary>
    int ParsingIssuesTableIndex { get; }
    /// <summary>
    /// Gets the table zero-based index for the &apos;Other Issues&apos; table
    /// </summary>
    int OtherIssuesTableIndex { get; }
    /// <summary>
    /// Gets the table zero-based index for the &apos;Performance Reviews&apos; table
    /// </summary>
    int PerformanceReviewsTableIndex { get; }
}
