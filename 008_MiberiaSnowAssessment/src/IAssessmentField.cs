namespace Miberia.Snow.Assessment;

/// <summary>
/// Defines the minimum contract for a single assessment field item.
/// </summary>
public interface IAssessmentField : IReportField
{
    /// <summary>
    /// Gets the field key.
    /// </summary>
    string Key { get; }
    /// <summary>
    /// Gets the field value.
    /// </summary>
    string Value { get; }
}
