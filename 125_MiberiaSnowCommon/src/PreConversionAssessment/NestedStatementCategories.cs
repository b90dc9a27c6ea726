namespace Miberia.Snow.Common.PreConversionAssessment;

/// <summary>
/// Categories of statements found inside stored procedures, functions, triggers, etc.
/// </summary>
public enum NestedStatementCategories
{
    /// <summary>
    /// Statement categories counted inside procedural bodies during assessment.
    /// </summary>
    DML,
    DDL,
    // A SELECT (099 TSqlSelectPreConversionAssessment): statements nested in it are neither inside DML nor DDL.
    Select
}
