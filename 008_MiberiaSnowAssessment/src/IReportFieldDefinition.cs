namespace Miberia.Snow.Assessment;

/// <summary>
/// Maps assessment report fields to documentation fields and CSV column ownership.
/// </summary>
public interface IReportFieldDefinition
{
    /// <summary>
    /// Maps each assessment key to the name of its documentation field.
    /// </summary>
    IDictionary<IAssessmentKey, string> DocxFields { get; }

    /// <summary>
    /// Keys whose values belong in the CSV output.
    /// </summary>
    IEnumerable<IAssessmentKey> CsvFields { get; }
}
