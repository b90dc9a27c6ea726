using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Equality holds only when Key is non-null, so two attributes that both have a null key are never
/// equal.
/// </summary>
public class AssessmentFieldAttribute(string? key = null, string value = "")
    : Attribute, IAssessmentField
{
    public string? Key { get; set; } = key;

    public string Value { get; set; } = value;

    public override bool Equals([NotNullWhen(true)] object? obj)
        => obj is AssessmentFieldAttribute a &&
           Key != null &&
           Key.Equals(a.Key) &&
           Value.Equals(a.Value);

    /// <summary>
    /// The hash comes from the "Key: Value" text, so items that are equal give the same hash.
    /// </summary>
    public override int GetHashCode()
        => EqualityComparer<object>.Default.GetHashCode(ToString()!);

    public override string ToString()
        => $"{Key}: {Value}";
}
