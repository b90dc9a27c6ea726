namespace Miberia.Snow.Assessment;

/// <summary>
/// Keys are compared without regard to case, and any IAssessmentKey can be equal to this one.
/// DefaultValue plays no part in equality.
/// </summary>
public class AssessmentKey(string key, string defaultValue = "0") : IAssessmentKey
{
    public string Key => key;

    public string DefaultValue => defaultValue;

    public override bool Equals(object? obj)
        => obj is IAssessmentKey a &&
           a.Key.Equals(key, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// This hash ignores the case of the key, as equality does. Keys that differ only
    /// in case are equal and hash the same.
    /// </summary>
    public override int GetHashCode()
        => StringComparer.OrdinalIgnoreCase.GetHashCode(key);

    public override string ToString() => key;
}
