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
    /// This hash uses the exact case of the key, while equality ignores case. Keys that differ only
    /// in case are equal but can hash differently.
    /// </summary>
    public override int GetHashCode()
        => EqualityComparer<object>.Default.GetHashCode(ToString()!);

    public override string ToString() => key;
}
