namespace Miberia.Snow.Assessment;

/// <summary>
/// Classifies issues by kind for reporting; Other catches anything unknown.
/// </summary>
public enum IssueType
{
    /// <summary>
    /// Represents EWIs which are related to functional difference between original and converted code.
    /// </summary>
    FunctionalDifference,

    /// <summary>
    /// Represents PRFs.
    /// </summary>
    PerformanceReview,

    /// <summary>
    /// Represents Parsing issues
    /// </summary>
    Parsing,

    /// <summary>
    /// Represents unassessed files 
    /// </summary>
    UnassessedFile,

    /// <summary>
    /// Represents other unknown issues.
    /// </summary>
    Other
}
