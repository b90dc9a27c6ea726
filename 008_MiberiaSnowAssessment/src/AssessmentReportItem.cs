/*
 * A key/value row for assessment reports, with both properties marked as report columns and
 * defaulting to empty strings.
 */
namespace Miberia.Snow.Assessment;

public class AssessmentReportItem : IReportField
{
    public AssessmentReportItem(string key, string value)
    {
        Key = key;
        Value = value;
    }
    public AssessmentReportItem()
    {
    }
    [ReportColumn]
    public string Key { get; set; } = string.Empty;
    [ReportColumn]
    public string Value { get; set; } = string.Empty;
    /// <summary>
    /// Hashes the "Key: Value" text, so items that are equal under Equals hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        return EqualityComparer<object>.Default.GetHashCode(ToString()!);
    }

    public override bool Equals(object? obj) =>
        obj is AssessmentReportItem a &&
        Key.Equals(a.Key) &&
        Value.Equals(a.Value);

    public override string ToString()
    {
        return $"{Key}: {Value}";
    }
}
